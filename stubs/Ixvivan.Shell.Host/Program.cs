// Stand-in for the shell that loads this plug-in, which is not published: it loads the plug-in's
// Startup and runs the commands typed on standard input.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Ixvivan.Shell.Abstractions;
using Ixvivan.Shell.FileSystem;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace Ixvivan.Shell.Host
{
    public static class Program
    {
        public static void Main()
        {
            var builder = new ShellHostBuilder();
            var services = new ServiceCollection();
            IStartup startup = new Startup();
            startup.ConfigureServices(new ConfigurationBuilder().Build(), services);
            startup.Configure(builder);
            var provider = services.BuildServiceProvider();

            var currentDirectory = Directory.GetCurrentDirectory();
            while (true)
            {
                Console.Write(currentDirectory + "> ");
                var line = Console.ReadLine();
                if (line == null || line.Trim() == "exit") return;

                // Spaces split the line; a double-quoted part stays one token, without its quotes.
                var tokens = Regex.Matches(line, "\"([^\"]*)\"|[^ ]+")
                    .Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToList();
                if (tokens.Count == 0) continue;

                var registration = builder.Commands.FirstOrDefault(c => c.Key == tokens[0]);
                if (registration == null)
                {
                    foreach (var command in builder.Commands)
                        Console.WriteLine(command.Key + "  " + command.Description);
                    continue;
                }

                var context = new ShellContext { CurrentCommandString = line, CurrentDirectory = currentDirectory };
                for (int i = 1; i < tokens.Count; i++)
                {
                    if (!tokens[i].StartsWith("-")) continue;
                    bool hasValue = i + 1 < tokens.Count && !tokens[i + 1].StartsWith("-");
                    context.Parameters[tokens[i]] = hasValue ? tokens[++i] : "";
                }
                try
                {
                    using (var command = (IShellCommand)ActivatorUtilities.CreateInstance(provider, registration.CommandType))
                        command.Execute(context);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex.Message);
                }
                currentDirectory = context.CurrentDirectory;
            }
        }
    }
}
