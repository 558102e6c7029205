using System;
using System.IO;
using System.Linq;
using Ixvivan.Shell.Abstractions;

namespace Ixvivan.Shell.FileSystem
{
    /// <summary>
    ///  切换目录
    /// </summary>
    public class ChangeDirectoryCommand : IShellCommand
    {
        public void Dispose()
        {
        }

        public void Execute(ShellContext context)
        {

            var commandSpan = context.CurrentCommandString.AsSpan();

            // The argument starts after the first space; a bare "cd" has none and is rejected.
            int index = commandSpan.IndexOf(' ');
            if (!(index > -1))
            {
                context.Log("请输入目录参数", LogLeve.error, false);
                return;
            }

            // Quotes are trimmed only at the ends, so a quoted path containing spaces stays whole.
            var value = commandSpan.Slice(index).TrimStart(' ').TrimStart('\"').TrimEnd('\"');
            var pathString = new string(value);


            ///判断路径
            string fullPath = context.CurrentDirectory;




            // An argument of exactly ".\" moves up one level; at a drive root GetParent returns
            // null.
            if(pathString.Equals(".\\") ) 
            {
                context.SetCurrentDirectory(Directory.GetParent(fullPath)?.FullName);
                return;
            }

            if(pathString.StartsWith(".\\"))
            { 
                // Splitting on ".\" yields one empty piece per prefix plus the tail; the first
                // prefix is the current folder and each further one climbs a level. Example:
                // ".\a" is "a" in the current folder, ".\.\a" is "a" in its parent.
                var adddir  =pathString.Split(".\\");
                string parentfullname = fullPath;
                for(int i=0;i<adddir.Length-2;i++){
                    parentfullname =Directory.GetParent(parentfullname??"")?.FullName;
                } 
                pathString = Path.Combine(parentfullname??"",adddir.Where(t=>!string.IsNullOrEmpty(t)).FirstOrDefault()??"");
            } 
            // Anything without a drive marker is treated as relative to the current folder.
            if(!pathString.StartsWith(".\\")&&!pathString.Contains(":\\"))
            {
                pathString = Path.Combine(fullPath,pathString);
            }
            if (!Directory.Exists(pathString))
            {
                context.Log("文件夹不存在", LogLeve.error, false);
                return;
            }
            // Normalised before storing so later relative paths combine against a clean absolute
            // folder.
            fullPath = Path.GetFullPath(pathString);
            context.SetCurrentDirectory(fullPath);


        }
    }
}
