/*
 * Checks that Startup.Configure and the AddFileSystem extension register the same three commands,
 * cd, fs and dir, each with its command type and a non-blank description.
 */
using System;
using System.Linq;
using Ixvivan.Shell.Abstractions;
using Xunit;

namespace Ixvivan.Shell.FileSystem.Tests
{
    public class StartupTests
    {
        [Fact]
        public void StartupAndAddFileSystemRegisterTheThreeCommands()
        {
            var startupBuilder = new ShellHostBuilder();
            new Startup().Configure(startupBuilder);
            var expected = new[] { ("cd", typeof(ChangeDirectoryCommand)), ("fs", typeof(FileOperationCommand)), ("dir", typeof(DirectoryOperationCommand)) };

            foreach (var builder in new[] { startupBuilder, new ShellHostBuilder().AddFileSystem() })
            {
                // Assert.Equal compares the sequences item by item, so the count and order of
                // registrations both count.
                Assert.Equal(expected, builder.Commands.Select(c => (c.Key, c.CommandType)));
                Assert.All(builder.Commands, c => Assert.False(string.IsNullOrWhiteSpace(c.Description)));
            }
        }
    }
}
