/*
 * Plain property bag implementing IModuleViewModel with no defaults. Every property, including the
 * ModuleConfig and PluginData lists, is null until set, so code reading them must allow for null.
 */
using System.Collections.Generic;
using GALREVAN.Framework.Entities.Metadata;

namespace GALREVAN.PortalModules.Base.Models
{
    public class ModuleViewModel : IModuleViewModel
    {
        public string Title { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public string ModuleName { get; set; }
        public string ModulePath { get; set; }
        public List<MetaField> ModuleConfig { get; set; }
        public List<MetaField> PluginData { get; set; }
        public string ErrorMessage { get; set; }
        public string ReturnUrl { get; set; }
    }
}
