// Stand-in for the shell's abstractions package (Ixvivan.Shell.Abstractions), which is not published.
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace Ixvivan.Shell.Abstractions
{
    /// <summary>
    /// The entry point through which the shell loads a plug-in.
    /// </summary>
    public interface IStartup
    {
        void Configure(ShellHostBuilder app);

        void ConfigureServices(IConfiguration configuration, IServiceCollection services);
    }
}
