// Stand-in for the shell's abstractions package (Ixvivan.Shell.Abstractions), which is not published.
using System;
using System.Collections.Generic;

namespace Ixvivan.Shell.Abstractions
{
    public enum LogLeve
    {
        Information,
        error
    }

    /// <summary>
    /// What the shell hands a command: the typed line, its parameters and the current folder.
    /// </summary>
    public class ShellContext
    {
        /// <summary>
        /// The whole line the user typed, e.g. <c>cd "my dir"</c>.
        /// </summary>
        public string CurrentCommandString { get; set; }

        /// <summary>
        /// Parameter names (e.g. <c>-s</c>) with their string values.
        /// </summary>
        public Dictionary<string, object> Parameters { get; set; } = new Dictionary<string, object>();

        public string CurrentDirectory { get; set; }

        /// <summary>
        /// Stores the new folder; null leaves the folder as it is.
        /// </summary>
        public void SetCurrentDirectory(string path)
        {
            if (path != null) CurrentDirectory = path;
        }

        /// <summary>
        /// Writes one line: errors to standard error, the rest to standard output, with the time
        /// first when <paramref name="showTime"/> is true.
        /// </summary>
        public void Log(string message, LogLeve level, bool showTime)
        {
            var line = showTime ? DateTime.Now.ToString("HH:mm:ss") + " " + message : message;
            if (level == LogLeve.error)
                Console.Error.WriteLine(line);
            else
                Console.WriteLine(line);
        }
    }
}
