// Stand-in for the shell's abstractions package (Ixvivan.Shell.Abstractions), which is not published.
using System;

namespace Ixvivan.Shell.Abstractions
{
    /// <summary>
    /// A command that the shell runs under its key.
    /// </summary>
    public interface IShellCommand : IDisposable
    {
        void Execute(ShellContext context);
    }
}
