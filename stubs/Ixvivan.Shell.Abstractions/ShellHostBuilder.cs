// Stand-in for the shell's abstractions package (Ixvivan.Shell.Abstractions), which is not published.
using System;
using System.Collections.Generic;

namespace Ixvivan.Shell.Abstractions
{
    /// <summary>
    /// One registered command: its key, its help text and the type the shell creates for it.
    /// </summary>
    public class ShellCommandOptions
    {
        public string Key { get; set; }

        public string Description { get; set; }

        public Type CommandType { get; set; }
    }

    public class ShellHostBuilder
    {
        /// <summary>
        /// Every registration, in the order it was added; the shell finds a command here by its key.
        /// </summary>
        public List<ShellCommandOptions> Commands { get; } = new List<ShellCommandOptions>();

        public ShellHostBuilder AddCommand<T>(Action<ShellCommandOptions> configure) where T : IShellCommand
        {
            var options = new ShellCommandOptions { CommandType = typeof(T) };
            configure(options);
            Commands.Add(options);
            return this;
        }
    }
}
