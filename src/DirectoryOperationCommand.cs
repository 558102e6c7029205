/*
 * Lists the entries of a folder, or moves, copies or deletes its subfolders in bulk. Execute
 * copies the parsed options from ShellContext.Parameters and resolves the source and output
 * folders against the current directory. It takes the listing path when -ls is given or when no
 * option is given at all. Otherwise it walks the matched subfolders and applies the chosen
 * operation to each. CopyDirWithFiles is the recursive helper behind the copy mode.
 */
using System;
using System.IO;
using System.Linq;
using Ixvivan.Shell.Abstractions;

namespace Ixvivan.Shell.FileSystem
{
    /// <summary>
    /// Kinds of entry the -ls option can list. The value is parsed by name, so "dir" or "fs" picks
    /// one kind.
    /// </summary>
    public enum EntityType
    {
        all,
        dir,
        fs
    }
    /// <summary>
    /// 文件或文件夹处理
    /// </summary>
    public class DirectoryOperationCommand : IShellCommand
    {
        public void Dispose()
        {
        }

        public void Execute(ShellContext context)
        {
            // Copies the options into a string-keyed dictionary so that a default -ls entry can be
            // added later and values can be read by key.
            var parameters = context.Parameters.ToDictionary(t => t.Key, t => (string)t.Value);

            var sourceFolder = context.CurrentDirectory;
            var outFolder = context.CurrentDirectory;

            // Format for new folder names: {0} is the source folder name without extension and {1}
            // its index in the matched list, so "photos" at index 2 becomes "photos-2".
            string reName = "{0}-{1}";
            int operationMode = 0;

            var currentPath = context.CurrentDirectory;


            //列出文件
            EntityType? entityType = null;
            if (parameters.ContainsKey("-s"))
            {
                sourceFolder = parameters["-s"];
                // A value starting with .\ is taken relative to the current directory, so ".\img"
                // becomes Path.Combine(current, "img"). Any other value is used as given, and in
                // both cases the folder must already exist.
                if (sourceFolder.StartsWith(".\\")) sourceFolder = Path.Combine(currentPath, sourceFolder.Substring(2));

                if (!Directory.Exists(sourceFolder))
                {

                    context.Log("-s:文件夹不存在" + sourceFolder, LogLeve.error, false);
                    return;
                }
            }
            if (parameters.ContainsKey("-o"))
            {
                outFolder = parameters["-o"];
                if (outFolder.StartsWith(".\\")) outFolder = Path.Combine(currentPath, outFolder.Substring(2));
                if (!Directory.Exists(outFolder))
                {
                    context.Log("-o:文件夹不存在" + outFolder, LogLeve.error, false);
                    return;
                }
            }
            if (parameters.ContainsKey("-n")) reName = parameters["-n"];

            // With no options at all, the command falls back to listing every entry of the current
            // directory.
            if (parameters.Count <= 0) parameters.TryAdd("-ls", "0");
            //扫描文件
            try
            {
                if (parameters.ContainsKey("-ls"))
                {
                    // Enum.TryParse accepts numbers as well as names, so "0" selects all. A value
                    // that cannot be parsed also lists all.
                    if (Enum.TryParse(typeof(EntityType), parameters["-ls"], out var t))
                        entityType = (EntityType)t;
                    else
                        entityType = EntityType.all;
                }
                if (parameters.ContainsKey("-m")) operationMode = int.Parse(parameters["-m"]);
               
                // -d is cast straight to SearchOption: 0 keeps to the top folder and 1 includes
                // every subfolder.
                SearchOption deepLevel = parameters.ContainsKey("-d") ? (SearchOption)int.Parse(parameters["-d"]) : SearchOption.TopDirectoryOnly;



                // Listing returns at the end of this block, so -m, -o and -n have no effect when
                // -ls is present.
                if (entityType != null)
                {
                    switch (entityType.Value)
                    {
                        case EntityType.all:
                            // GetFileSystemEntries returns folders and files in one list, so each
                            // entry is checked on disk to tag it DIR or FS.
                            foreach (var f in Directory.GetFileSystemEntries(sourceFolder, parameters.ContainsKey("-p") ? parameters["-p"] : "", deepLevel))
                            {
                                if (Directory.Exists(f))
                                    context.Log("DIR " + Path.GetFileName(f) + " " + f, LogLeve.Information, false);
                                if (File.Exists(f))
                                    context.Log("FS  " + Path.GetFileName(f) + " " + f, LogLeve.Information, false);
                            }

                            break;
                        case EntityType.dir:
                            foreach (var f in Directory.GetDirectories(sourceFolder, parameters.ContainsKey("-p") ? parameters["-p"] : "", deepLevel))
                                context.Log("DIR  " + Path.GetFileName(f) + " " + f, LogLeve.Information, false);
                            break;
                        case EntityType.fs:
                            foreach (var f in Directory.GetFiles(sourceFolder, parameters.ContainsKey("-p") ? parameters["-p"] : "", deepLevel))
                                context.Log("FS " + Path.GetFileName(f) + " " + f, LogLeve.Information, false);
                            break;
                    }
                    Console.WriteLine(string.Empty);
                    return;
                }
                string[] sourceDirNames = Directory.GetDirectories(sourceFolder, parameters.ContainsKey("-p") ? parameters["-p"] : "", deepLevel);

                // Walked from the end so that, with subfolders included, a subfolder is moved or
                // deleted before the folder that holds it.
                for (int i = sourceDirNames.Length - 1; i >= 0; i--)
                {
                    try
                    {
                        string sourceDirName = sourceDirNames[i];
                        // The index comes from the reversed walk, so each name still carries the
                        // folder's position in the original list.
                        var outDirName = string.Format(reName, Path.GetFileNameWithoutExtension(sourceDirName), i);
                        string targetDirName = Path.Combine(outFolder, outDirName);
                        // Mode 0 moves, 1 copies through CopyDirWithFiles and 2 deletes
                        // recursively. Any other number moves, like 0.
                        switch (operationMode)
                        {
                            case 0:
                                Directory.Move(sourceDirName, targetDirName);
                                break;
                            case 1:
                                CopyDirWithFiles(sourceDirName, targetDirName, context);
                                break;
                            case 2:
                                Directory.Delete(sourceDirName, true);
                                break;
                            default:
                                Directory.Move(sourceDirName, targetDirName);
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        // The first failing folder is logged and the command stops. Folders
                        // already handled stay as they are, and the success line is not written.
                        context.Log(ex.Message, LogLeve.error, true);
                        return;
                    }

                } 
                    // Reached only when every matched folder was handled without an exception.
                    context.Log($"success-> total {sourceDirNames.Length} folders", LogLeve.Information, true);
            }
            catch (Exception ex)
            {
                context.Log(ex.Message, LogLeve.error, true);
            }




        }

        /// <summary>
        /// Creates a folder named after source inside target, copies each file into it, and
        /// recurses into each subfolder with that new folder as its target. Copying C:\a\x to C:\b
        /// therefore builds C:\b\x. Called from Execute, the target is the renamed folder, so the
        /// copy lands one level below it. A failing entry is logged and the loop goes on with the
        /// next one.
        /// </summary>
        static  bool CopyDirWithFiles(string source,string target,ShellContext context)
        {
            string subDirName = Path.GetFileName(source); //获取最后一级子文件夹名
            string targetSubDir = Path.Combine(target, subDirName); //拼接子文件夹路径

            // An existing target folder is reused, and File.Copy with overwrite set to true
            // replaces files of the same name.
            if (!Directory.Exists(targetSubDir)) Directory.CreateDirectory(targetSubDir);

            string[] sourceEntries = Directory.GetFileSystemEntries(source);  //获取子级中的文件和文件夹
            foreach (string entry in sourceEntries)
            {
                try
                {
                    if (Directory.Exists(entry)) //如果读取的为文件夹
                        CopyDirWithFiles(entry, targetSubDir, context); //递归读取文件夹

                    if (File.Exists(entry))
                        File.Copy(entry, Path.Combine(targetSubDir, Path.GetFileName(entry)), true); //如果遇到文件，复制文件
                }
                catch(Exception ex)
                {
                    context.Log(ex.Message, LogLeve.error, true);
                }

            }
            return true;
        }


    }
}
