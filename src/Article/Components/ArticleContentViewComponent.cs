/*
 * Renders the generated body of the article named by the articleId query parameter. Unlike the
 * other article components, it asks IPageGeneratorService to build the content and passes that
 * result straight to the component's default view. It does not map module settings or resolve a
 * configured view path.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using GALREVAN.Framework.Common;
using GALREVAN.PortalModules.Article.Models;
using GALREVAN.PortalModules.Base.Business;
using GALREVAN.PortalMng.Business;
using Weikio.PluginFramework.Abstractions;
using GALREVAN.PortalMVC.Business;

namespace GALREVAN.PortalModules.Article.Components
{
    public class ArticleContentViewComponent : BaseModuleComponent
    {
        private readonly IPageGeneratorService _pageGeneratorService;
        public ArticleContentViewComponent(IServiceProvider serviceProvider, IPluginCatalog pluginCatalog,
            IPortalSettingService portalSettingService, IPageGeneratorService pageGeneratorService) : base(serviceProvider, pluginCatalog, portalSettingService)
        {
            _pageGeneratorService = pageGeneratorService;
        }

        public override async Task<IViewComponentResult> InvokeAsync(string moduleViewModel)
        {
            var id = HttpContext.Request.Query["articleId"];
            var purgeCache = HttpContext.Request.Query["purgeCache"];
            // A missing, repeated or malformed articleId yields empty content and no generation.
            if (!System.Guid.TryParse(id, out var articleId)) return Content(string.Empty);

            // The purge flag is true only when purgeCache is exactly "true".
            var articleContent = await _pageGeneratorService.GenerateArticleContent(this.GetApplicationId(), articleId, purgeCache == "true");
            return View(articleContent);
        }
    }
}
