/*
 * Shared shape of a module's view data: descriptive text and naming, two MetaField lists looked up
 * by field name (ModuleConfig supplies the "View" field), plus error and return-URL slots.
 */
using System.Collections.Generic;
using GALREVAN.Framework.Entities.Metadata;

namespace GALREVAN.PortalModules.Base.Models
{
    public interface IModuleViewModel
    {
        string Title { get; set; }
        string Code { get; set; }
        string Description { get; set; }
        string ModuleName { get; set; }
        string ModulePath { get; set; }
        List<MetaField> ModuleConfig { get; set; }
        List<MetaField> PluginData { get; set; }
        string ErrorMessage { get; set; }
        string ReturnUrl { get; set; }
    }
}
