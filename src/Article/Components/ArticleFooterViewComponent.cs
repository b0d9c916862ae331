/*
 * Renders the footer of a single article chosen by the request's query string. It reads the
 * article id and a cache flag, loads the article through the portal article service, then
 * processes the module's own settings. The two results are merged into one view model for the
 * footer view. Processing runs only after the id parses, so a request without a valid id gets
 * empty content at no further cost.
 */
using System;
using System.Threading.Tasks;
using GALREVAN.PortalModules.Article.Models;
using GALREVAN.NewsMng.Business.Models;
using GALREVAN.Framework.Common;
using Microsoft.AspNetCore.Mvc;
using GALREVAN.PortalModules.Base.Business;
using GALREVAN.PortalModules.Base.Models;
using GALREVAN.PortalMng.Business;
using Weikio.PluginFramework.Abstractions;

namespace GALREVAN.PortalModules.Article.Components
{
    public class ArticleFooterViewComponent : BaseModuleComponent
    {
        protected readonly IPortalArticleService _portalArticleService;

        public ArticleFooterViewComponent(IServiceProvider serviceProvider, IPluginCatalog pluginCatalog,
            IPortalSettingService portalSettingService, IPortalArticleService portalArticleService) :
            base(serviceProvider, pluginCatalog, portalSettingService)
        {
            _portalArticleService = portalArticleService;
        }

        public override async Task<IViewComponentResult> InvokeAsync(string moduleViewModel)
        {
            //Get from Query parameters
            var articleId = Request.Query["articleId"];
            // A missing or repeated articleId yields a string that Guid.TryParse rejects, so the
            // component renders nothing rather than failing.
            var purgeCache = Request.Query["purgeCache"];

            if (!Guid.TryParse(articleId, out var id))
            {
                return Content(string.Empty);
            }
            // The cache is bypassed only when purgeCache is exactly "true", as the comparison is
            // case-sensitive, so "True" or "1" still read through the cache.
            var article = await _portalArticleService.FindArticleAsync(GetApplicationId(), id,
                purgeCache == "true");

            // Get content
            var viewModel = await Process(moduleViewModel);
            // The footer reuses the header's view model type, copying the module fields across and
            // then attaching the loaded article.
            var articleViewModel = AutoMapperUtils.AutoMap<ModuleViewModel, ArticleHeaderViewModel>(viewModel);
            articleViewModel.ArticleModel = article;

            // The view name comes from the processed module model, with the footer name and
            // default file given for the lookup.
            var viewPath = GetViewPath(viewModel, "ArticleFooter", "ArticleFooterDefault.cshtml");
            return View(viewPath, articleViewModel);
        }
    }
}
