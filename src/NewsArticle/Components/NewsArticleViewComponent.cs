/*
 * Renders one fixed news article whose id is stored in the module's configuration rather than in
 * the request. The module settings are processed first, because the id is read from them. A
 * missing or malformed "Id" gives empty content. A valid id triggers an article lookup, after
 * which the processed module model is passed to the article view.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using GALREVAN.PortalModules.Base.Business;
using GALREVAN.PortalModules.Base.Models;
using GALREVAN.NewsMng.Business;
using Weikio.PluginFramework.Abstractions;
using GALREVAN.PortalMng.Business;

namespace GALREVAN.PortalModules.NewsArticle.Components
{
    public class NewsArticleViewComponent : BaseModuleComponent
    {
        protected readonly IArticleService _articleService;

        public NewsArticleViewComponent(IServiceProvider serviceProvider, IPluginCatalog pluginCatalog, 
            IPortalSettingService portalSettingService, IArticleService articleService) :
            base(serviceProvider, pluginCatalog, portalSettingService)
        {
            _articleService = articleService;
        }

        public override async Task<IViewComponentResult> InvokeAsync(string moduleViewModel)
        {
            var viewModel = await Process(moduleViewModel);

            // The id is read from the "Id" config field, so each placed module shows the same
            // article for every request.
            var articleId = GetMetaFieldValue(viewModel.ModuleConfig, "Id");
            if (!Guid.TryParse(articleId, out var id))
            {
                return Content(string.Empty);
            }
            // The lookup's return value is not kept; the view receives only the module view model.
            await _articleService.FindAsync(GetApplicationId(), id);

            var viewPath = GetViewPath(viewModel, "Article", "Article.cshtml");
            return View(viewPath, viewModel);
        }
    }
}
