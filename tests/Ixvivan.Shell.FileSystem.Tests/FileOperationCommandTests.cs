/*
 * Exercise the fs command, which acts on files as dir does on folders, with -p adding a file
 * pattern and -n a name format. The tests show files moved without -m, copied with -m 1 and
 * deleted with -m 2, and by default renamed with a sequence number before the extension.
 */
using System.IO;
using Xunit;

namespace Ixvivan.Shell.FileSystem.Tests
{
    public class FileOperationCommandTests : CommandTestBase
    {
        [Fact]
        public void FsMovesFilesIntoTheOutFolderWithTheDefaultPattern()
        {
            Create("a.jpg", "b.txt", "out/");

            Run("fs", "-o", Path.Combine(Root, "out"));

            // Sequence numbers follow the order in which the file system returns the files.
            Assert.Contains(Names("out"), new[] { "a-0.jpg,b-1.txt", "a-1.jpg,b-0.txt" });
            // Only the out folder is left in Root, since fs moves files and not folders.
            Assert.Equal("out", Names(""));
            Assert.Contains("success-> total 2 files", Output);
        }

        [Fact]
        public void FsCopiesMatchingFilesFromSubfoldersAndKeepsTheSources()
        {
            Create("a.jpg", "b.txt", "sub/c.jpg", "out/");

            // In -n, {0} is the name without its extension and {2} the extension, so a.jpg becomes
            // a_copy.jpg; -p leaves b.txt out and -d 1 reaches sub/c.jpg.
            Run("fs", "-o", Path.Combine(Root, "out"), "-p", "*.jpg", "-n", "{0}_copy.{2}", "-d", "1", "-m", "1");

            Assert.Equal("a_copy.jpg,c_copy.jpg", Names("out"));
            Assert.Equal("c.jpg", Names("sub"));
            Assert.Equal("a.jpg,b.txt,out,sub", Names(""));
        }

        [Fact]
        public void FsDeletesTheFiles()
        {
            Create("a.jpg", "b.txt", "sub/c.jpg");

            // Without -d only Root's own files are deleted; sub/c.jpg stays.
            Run("fs", "-m", "2");

            Assert.Equal("sub", Names(""));
            Assert.Equal("c.jpg", Names("sub"));
        }

        [Fact]
        public void FsFindsSourceAndOutFoldersGivenRelativeToTheCurrentFolder()
        {
            Create("sub/c.jpg", "out/");

            // Both .\ paths resolve against Current, which is Root.
            Run("fs", "-s", ".\\sub", "-o", ".\\out", "-m", "1");

            Assert.Equal("c-0.jpg", Names("out"));
        }

        [Fact]
        public void FsWithAMissingSourceFolderLogsAndTouchesNothing()
        {
            Create("a.jpg");

            Run("fs", "-s", Path.Combine(Root, "missing"), "-m", "2");

            // The bad -s is reported before a.jpg is touched.
            Assert.StartsWith("-s:文件夹不存在", Errors);
            Assert.Equal("a.jpg", Names(""));
        }

        [Fact]
        public void FsCopyOntoAnExistingTargetLogsTheErrorAndStops()
        {
            Create("a.jpg", "out/a.jpg");

            // {0}.{2} gives the target name a.jpg, which already exists in out.
            Run("fs", "-o", Path.Combine(Root, "out"), "-n", "{0}.{2}", "-m", "1");

            Assert.NotEqual("", Errors);
            Assert.DoesNotContain("success", Output);
            // Create writes each path into its file, so this text proves the existing file was not
            // overwritten.
            Assert.Equal("out/a.jpg", File.ReadAllText(Path.Combine(Root, "out", "a.jpg")));
        }
    }
}
