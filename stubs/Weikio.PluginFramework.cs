// Stand-in for Weikio.PluginFramework.Abstractions (not served by NuGet here):
// a plug-in catalog that holds the assemblies handed to it, so the host can add them to MVC.
using System.Reflection;

namespace Weikio.PluginFramework.Abstractions
{
    public interface IPluginCatalog
    {
        Task Initialize();
        List<Plugin> GetPlugins();
    }

    public class Plugin
    {
        public string Name { get; set; }
        public Assembly Assembly { get; set; }
    }

    public class AssemblyPluginCatalog : IPluginCatalog
    {
        private readonly Assembly[] _assemblies;
        private List<Plugin> _plugins = new();

        public AssemblyPluginCatalog(params Assembly[] assemblies)
        {
            _assemblies = assemblies;
        }

        public Task Initialize()
        {
            _plugins = _assemblies.Select(x => new Plugin { Name = x.GetName().Name, Assembly = x }).ToList();
            return Task.CompletedTask;
        }

        public List<Plugin> GetPlugins() => _plugins;
    }
}
