/*
 * Two class-name settings that start as empty strings, not null.
 */
namespace GALREVAN.PortalModules.Common.Models
{
    public class ModuleBaseConfig
    {
        public string ClassName { get; set; } = "";
        public string BackgroundImageClass { get; set; } = "";
    }
}
