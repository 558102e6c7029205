/*
 * Registers the three file system commands on a ShellHostBuilder under the keys cd, fs and dir,
 * each with the help text shown to the user. It returns the builder so that further calls can be
 * chained.
 */
using Ixvivan.Shell.Abstractions;

namespace Ixvivan.Shell.FileSystem
{
    public static class ShellHostBuilderExtensions
    {
        public static ShellHostBuilder AddFileSystem(this ShellHostBuilder shell)
        {
            


            // AddCommand returns the builder, which lets the three registrations chain into one
            // expression.
            return shell.AddCommand<ChangeDirectoryCommand>(options => {

                options.Key = "cd"; 
                options.Description = "切换目录 支持相对目录(.\\开头),绝对目录";

            }).AddCommand<FileOperationCommand>(options =>
            {
                options.Key = "fs";
                options.Description = @"
    -s   :原始路径 默认:当前目录 支持 .\相对目录
    -o   :输出路径 默认:当前目录,支持 .\相对目录
    -n   :命名规范 0:原始名称,1:序号,2:扩展名 默认:{0}-{1}.{2}
    -p   :匹配模式 *.jpg*  默认:空
    -d   :文件夹模式 0:当前目录,1:包括子目录 默认:0
    -m   :操作模式 0:移动 1:复制 2:删除  默认:0
";
            }).AddCommand<DirectoryOperationCommand>(options =>
            {
                options.Key = "dir";
                options.Description = @"
    -s   :原始路径 默认:当前目录 支持 .\相对目录
    -o   :输出路径 默认:当前目录,支持 .\相对目录
    -n   :命名规范 0:原始名称,1:序号 默认:{0}-{1}
    -p   :匹配模式 *文件夹名称*  默认:空
    -d   :文件夹模式 0:当前目录,1:包括子目录 默认:0
    -m   :操作模式 0:移动 1:复制 2:删除  默认:0
    -ls  :列出列表 all:所有,dir:文件夹,fs:文件 默认 all
";
            });
        }
    }

}
