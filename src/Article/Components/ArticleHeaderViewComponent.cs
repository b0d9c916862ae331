/*
 * Renders the header of a single article whose id comes from the query string. The steps are parse
 * the id, load the article through the portal article service (optionally purging its cache),
 * process the module's own settings, then map both into one view model. Its code matches the
 * footer component line for line except for the view names. Changes to parsing or caching likely
 * belong in both places.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using GALREVAN.NewsMng.Business;
using GALREVAN.Framework.Common;
using System.Linq;
using GALREVAN.Framework.Entities.Metadata;
using GALREVAN.NewsMng.Business.Models;
using GALREVAN.PortalMng.Business;
using GALREVAN.PortalModules.Base.Business;
using GALREVAN.PortalModules.Base.Models;
using GALREVAN.PortalModules.Article.Models;
using Weikio.PluginFramework.Abstractions;

namespace GALREVAN.PortalModules.Article.Components
{
    public class ArticleHeaderViewComponent : BaseModuleComponent
    {

        protected readonly IPortalArticleService _portalArticleService;

        public ArticleHeaderViewComponent(IServiceProvider serviceProvider, IPluginCatalog pluginCatalog,
            IPortalSettingService portalSettingService, IPortalArticleService portalArticleService) :
            base(serviceProvider, pluginCatalog, portalSettingService)
        {
            _portalArticleService = portalArticleService;
        }

        public override async Task<IViewComponentResult> InvokeAsync(string moduleViewModel)
        {
            //Get from Query parameters
            var articleId = Request.Query["articleId"];
            var purgeCache = Request.Query["purgeCache"];

            // Query values arrive as StringValues; null, several values or non-GUID text all fail
            // the parse and give empty content.
            if (!Guid.TryParse(articleId, out var id))
            {
                return Content(string.Empty);
            }
            // For example, ?articleId=<guid>&purgeCache=true forces a fresh load, while any other
            // purgeCache value leaves caching on.
            var article = await _portalArticleService.FindArticleAsync(GetApplicationId(), id,
                purgeCache == "true");

            // Get content
            var viewModel = await Process(moduleViewModel);
            // The module fields are copied first; ArticleModel is set afterwards because the
            // module model has no article of its own.
            var articleViewModel = AutoMapperUtils.AutoMap<ModuleViewModel, ArticleHeaderViewModel>(viewModel);
            articleViewModel.ArticleModel = article;

            var viewPath = GetViewPath(viewModel, "ArticleHeader", "ArticleHeaderDefault.cshtml");
            return View(viewPath, articleViewModel);
        }

    }
}
