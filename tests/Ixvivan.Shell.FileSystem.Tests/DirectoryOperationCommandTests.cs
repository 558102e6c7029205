/*
 * Exercise the dir command: -ls picks what to list, -s and -o give the source and out folders, -m
 * picks the action and -d how deep to go. Without -m the folders are moved, -m 1 copies them and
 * -m 2 deletes them. Moved or copied folders get a sequence number after their name.
 */
using System.IO;
using Xunit;

namespace Ixvivan.Shell.FileSystem.Tests
{
    public class DirectoryOperationCommandTests : CommandTestBase
    {
        [Fact]
        public void DirListsFoldersFilesOrBoth()
        {
            Create("folder/", "file.txt");

            Run("dir", "-ls", "dir");
            Assert.Contains("folder", Output);
            Assert.DoesNotContain("file.txt", Output);

            Run("dir", "-ls", "fs");
            Assert.Contains("file.txt", Output);
            Assert.DoesNotContain("folder", Output);

            Run("dir", "-ls", "all");
            // With all, each line gives the kind, the name and the full path; FS takes an extra
            // space to line up with DIR.
            Assert.Contains("DIR folder " + Path.Combine(Root, "folder"), Output);
            Assert.Contains("FS  file.txt " + Path.Combine(Root, "file.txt"), Output);

            Run("dir");
            Assert.Contains("folder", Output);
            Assert.Contains("file.txt", Output);
        }

        [Fact]
        public void DirMovesFoldersIntoTheOutFolderWithTheDefaultPattern()
        {
            Create("source/x/", "source/y/", "out/");

            Run("dir", "-s", Path.Combine(Root, "source"), "-o", Path.Combine(Root, "out"));

            // Numbers follow the order in which the entries come back, so either pairing passes.
            Assert.Contains(Names("out"), new[] { "x-0,y-1", "x-1,y-0" });
            Assert.Equal("", Names("source"));
            Assert.Contains("success-> total 2 folders", Output);

            Create("nested/a/b/", "flat/");
            // -d 1 also reaches b, one level under a, and puts it flat into the out folder beside
            // a.
            Run("dir", "-s", Path.Combine(Root, "nested"), "-o", Path.Combine(Root, "flat"), "-d", "1");
            Assert.Equal("a-0,b-1", Names("flat"));
        }

        [Fact]
        public void DirCopiesAFolderWithItsFilesIntoTargetSlashName()
        {
            Create("source/x/f.txt", "out/");

            Run("dir", "-s", Path.Combine(Root, "source"), "-o", ".\\out", "-m", "1");

            // The renamed folder x-0 holds a copy of x itself, so the file ends up at
            // out/x-0/x/f.txt; .\out resolves against Current.
            Assert.True(File.Exists(Path.Combine(Root, "out", "x-0", "x", "f.txt")));
            Assert.Equal("f.txt", Names("source/x"));
        }

        [Fact]
        public void DirDeletesTheFolders()
        {
            Create("source/x/f.txt", "source/x/z/", "source/y/", "source/keep.txt");

            // The three folders are x, its child z and y; keep.txt is a file and stays.
            Run("dir", "-s", ".\\source", "-m", "2", "-d", "1");

            Assert.Equal("keep.txt", Names("source"));
            Assert.Contains("success-> total 3 folders", Output);
        }

        [Fact]
        public void DirWithAMissingOutFolderLogsAndTouchesNothing()
        {
            Create("x/");

            Run("dir", "-o", Path.Combine(Root, "missing"));

            // The message starts with the name of the failing parameter; Names("") shows Root
            // still holds only x.
            Assert.StartsWith("-o:文件夹不存在", Errors);
            Assert.Equal("x", Names(""));
        }
    }
}
