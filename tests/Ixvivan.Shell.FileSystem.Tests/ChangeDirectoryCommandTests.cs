/*
 * Checks that the cd command changes the context's folder for child, dot-backslash, quoted and
 * absolute arguments, and that with no argument or a missing folder it logs to standard error and
 * stays put. Run passes no parameters here, so cd reads its argument from the typed line, and
 * Current carries the folder into the next Run.
 */
using System.IO;
using Xunit;

namespace Ixvivan.Shell.FileSystem.Tests
{
    public class ChangeDirectoryCommandTests : CommandTestBase
    {
        [Fact]
        public void CdGoesIntoAChildUpWithDotBackslashIntoAQuotedNameAndToAnAbsolutePath()
        {
            Create("sub/inner/", "my dir/");

            Run("cd sub");
            Assert.Equal(Path.Combine(Root, "sub"), Current);

            // From Root/sub, a bare .\ leads back up to Root.
            Run("cd .\\");
            Assert.Equal(Root, Current);

            Run("cd \"my dir\"");
            Assert.Equal(Path.Combine(Root, "my dir"), Current);

            Run("cd " + Path.Combine(Root, "sub"));
            Assert.Equal(Path.Combine(Root, "sub"), Current);

            // From Root/sub, set just above, .\ followed by a name goes down into that child.
            Run("cd .\\inner");
            Assert.Equal(Path.Combine(Root, "sub", "inner"), Current);
            // Errors holds only the last Run's output.
            Assert.Equal("", Errors);
        }

        [Theory]
        [InlineData("cd", "请输入目录参数")]
        [InlineData("cd missing", "文件夹不存在")]
        public void CdWithoutAnArgumentOrToAMissingFolderLogsAndStays(string line, string message)
        {
            Run(line);

            // Trim drops the line break written after the message.
            Assert.Equal(message, Errors.Trim());
            Assert.Equal(Root, Current);
        }
    }
}
