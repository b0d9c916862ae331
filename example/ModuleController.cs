// Example host: the portal's page slot, rendering one module by its full name with the module's JSON.
using Microsoft.AspNetCore.Mvc;

namespace GALREVAN.PortalModules.Example
{
    public class ModuleController : Controller
    {
        /// <summary>GET /module/GALREVAN.PortalModules.Article.Components.ArticleTitle?moduleViewModel={...}&amp;articleId=...</summary>
        [HttpGet("/module/{name}")]
        public IActionResult Render(string name, string moduleViewModel)
        {
            return ViewComponent(name, new { moduleViewModel });
        }
    }
}
