/*
 * Named image profiles; GetModuleSetting would match "large" to Large.
 */
namespace GALREVAN.PortalModules.Common.Components
{
    public enum ImageProfileEnum
    {
        featured_articles,
        html,
        mobile,
        highlight,
        portrait,
        MinSize,
        MaxSize,
        Large,
        Default,
        ImageA2
    }
}
