using System;
using System.IO;
using System.Linq;
using Ixvivan.Shell.Abstractions;
using Xunit;

// The commands write to the console, which the tests capture.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ixvivan.Shell.FileSystem.Tests
{
    /// <summary>
    /// Runs a command as the shell joins it: registered by Startup.Configure, found by the first
    /// word of the line and executed over a temporary folder, with the console captured.
    /// </summary>
    public abstract class CommandTestBase : IDisposable
    {
        protected readonly string Root = Directory.CreateTempSubdirectory().FullName;
        protected string Current;
        protected string Output;
        protected string Errors;

        protected CommandTestBase()
        {
            Current = Root;
        }

        /// <summary>
        /// Parameters come in name, value pairs; the folder the command leaves becomes Current.
        /// </summary>
        protected void Run(string line, params string[] parameters)
        {
            var builder = new ShellHostBuilder();
            new Startup().Configure(builder);
            var registration = builder.Commands.Single(c => c.Key == line.Split(' ')[0]);
            var context = new ShellContext { CurrentCommandString = line, CurrentDirectory = Current };
            for (int i = 0; i < parameters.Length; i += 2) context.Parameters[parameters[i]] = parameters[i + 1];

            var output = new StringWriter();
            var errors = new StringWriter();
            var (oldOutput, oldErrors) = (Console.Out, Console.Error);
            Console.SetOut(output);
            Console.SetError(errors);
            try
            {
                using (var command = (IShellCommand)Activator.CreateInstance(registration.CommandType))
                    command.Execute(context);
            }
            finally
            {
                Console.SetOut(oldOutput);
                Console.SetError(oldErrors);
            }
            Output = output.ToString();
            Errors = errors.ToString();
            Current = context.CurrentDirectory;
        }

        /// <summary>
        /// Creates the files (and their folders) under Root; a path ending in / is a folder.
        /// </summary>
        protected void Create(params string[] paths)
        {
            foreach (var path in paths)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(Root, path)));
                if (!path.EndsWith("/")) File.WriteAllText(Path.Combine(Root, path), path);
            }
        }

        /// <summary>
        /// The sorted names of the entries in a folder under Root, joined by commas.
        /// </summary>
        protected string Names(string folder)
        {
            return string.Join(",", Directory.GetFileSystemEntries(Path.Combine(Root, folder)).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
        }

        public void Dispose()
        {
            Directory.Delete(Root, true);
        }
    }
}
