/*
 * Renders a list of the articles in the main category of the article named by the articleId query
 * parameter. InvokeAsync loads that article and fetches the articles of its MainCategoryId using a
 * default PublishedArticleQueryModel. It then runs the base Process step and maps the result into
 * ArticleCategoryViewModel. Finally it renders the configured or default ArticleCategory view.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using GALREVAN.Framework.Common;
using GALREVAN.Framework.Entities.Metadata;
using GALREVAN.NewsMng.Business.Models;
using GALREVAN.PortalModules.Article.Models;
using GALREVAN.PortalModules.Base.Business;
using GALREVAN.PortalModules.Base.Models;
using GALREVAN.PortalMng.Business;
using Weikio.PluginFramework.Abstractions;

namespace GALREVAN.PortalModules.Article.Components
{
    public class ArticleCategoryViewComponent : BaseModuleComponent
    {
        private readonly IPortalArticleService _portalArticleService;
        public ArticleCategoryViewComponent(IServiceProvider serviceProvider, IPluginCatalog pluginCatalog,
            IPortalSettingService portalSettingService, IPortalArticleService portalArticleService) : base(serviceProvider, pluginCatalog, portalSettingService)
        {
            _portalArticleService = portalArticleService;
        }

        public override async Task<IViewComponentResult> InvokeAsync(string moduleViewModel)
        {
            var id = HttpContext.Request.Query["articleId"];
            var purgeCache = HttpContext.Request.Query["purgeCache"];
            // An absent, repeated or non-Guid articleId yields empty content with no lookup.
            if (!System.Guid.TryParse(id, out var articleId)) return Content(string.Empty);

            var article = await _portalArticleService.FindArticleAsync(this.GetApplicationId(), articleId, purgeCache == "true");
            // Returns empty content both when no article came back and when it has no main
            // category, before Process runs; this guard is why .Value on the next line always has
            // a value.
            if (article?.MainCategoryId == null) return Content(string.Empty);
            var articleOfCategory = await _portalArticleService.GetArticlesByCategoryAsync(this.GetApplicationId(), article.MainCategoryId.Value, new PublishedArticleQueryModel());

            var returnModel = await Process(moduleViewModel);
            var model = AutoMapperUtils.AutoMap<ModuleViewModel, ArticleCategoryViewModel>(returnModel);
            // Copies the returned sequence into the List the view model holds; the current article
            // is not attached here, only its category's articles.
            model.ListArticleModel = articleOfCategory.ToList();

            var viewPath = GetViewPath(returnModel, "ArticleCategory", "ArticleCategoryDefault.cshtml");
            return View<ArticleCategoryViewModel>(viewPath, model);
        }
    }
}
