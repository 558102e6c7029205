/*
 * Moves, copies or deletes the files of a folder in bulk. Execute resolves the source and output
 * folders from -s and -o against the current directory and builds the file list from -p and -d. It
 * then handles each file in list order with the mode from -m. Moved and copied files are named by
 * the -n format string.
 */
using System;
using System.IO;
using System.Linq;
using Ixvivan.Shell.Abstractions;

namespace Ixvivan.Shell.FileSystem
{
    /// <summary>
    /// 文件处理
    /// </summary>
    public class FileOperationCommand : IShellCommand
    {
        public void Dispose()
        {
        }

        public void Execute(ShellContext context)
        {
            var parameters = context.Parameters.ToDictionary(t => t.Key, t => (string)t.Value);

            var sourceFolder = context.CurrentDirectory;
            var outFolder = context.CurrentDirectory;

            // {0} is the file name without extension, {1} its index in the list and {2} the
            // extension without its dot, so "a.jpg" at index 3 becomes "a-3.jpg".
            string reName = "{0}-{1}.{2}";
            int operationMode = 0;

            var currentPath = context.CurrentDirectory;

            context.Log("starting ...", LogLeve.Information, true);
            if (parameters.ContainsKey("-s"))
            {
                sourceFolder = parameters["-s"];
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

            try
            {
                // A non-numeric -m or -d throws inside this try and is only logged.
                if (parameters.ContainsKey("-m")) operationMode = int.Parse(parameters["-m"]);

                SearchOption deepLevel = parameters.ContainsKey("-d") ? (SearchOption)int.Parse(parameters["-d"]) : SearchOption.TopDirectoryOnly;

                string[] sourceFileNames = Directory.GetFiles(sourceFolder, parameters.ContainsKey("-p") ? parameters["-p"] : "", deepLevel);

                for (int i = 0; i < sourceFileNames.Length; i++)
                {
                    try
                    {
                        string sourceFileName = sourceFileNames[i];
                        // Path.GetExtension keeps the leading dot, so it is trimmed here to keep
                        // the format's own dot from doubling it.
                        var outFileName = string.Format(reName, Path.GetFileNameWithoutExtension(sourceFileName), i, Path.GetExtension(sourceFileName).TrimStart('.'));
                        string targetFileName = Path.Combine(outFolder, outFileName);
                        // Mode 0 and any unknown number move the file. Mode 1 copies without
                        // overwrite, so an existing target throws. Mode 2 deletes and ignores the
                        // target name.
                        switch (operationMode)
                        {
                            case 0:
                                File.Move(sourceFileName, targetFileName);
                                break;
                            case 1:
                                File.Copy(sourceFileName, targetFileName);
                                break;
                            case 2:
                                File.Delete(sourceFileName);
                                break;
                            default:
                                File.Move(sourceFileName, targetFileName);
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        // The first failure stops the loop, and files already moved, copied or
                        // deleted are left as they are.
                        context.Log(ex.Message, LogLeve.error, false);
                        return;
                    }

                }
                context.Log($"success-> total {sourceFileNames.Length} files", LogLeve.Information, true);
            }
            catch (Exception ex)
            {
                context.Log(ex.Message, LogLeve.error, false);
            }




        }
    }
}
