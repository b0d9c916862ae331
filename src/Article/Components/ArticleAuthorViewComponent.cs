/*
 * Renders the author block for the article named by the articleId query parameter. InvokeAsync
 * reads that id and loads the article through IPortalArticleService. It then runs the base Process
 * step on the module settings and maps the result into ArticleAuthorViewModel. Finally it attaches
 * the article and renders the configured or default ArticleAuthor view.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using GALREVAN.Framework.Common;
using GALREVAN.PortalModules.Article.Models;
using GALREVAN.PortalModules.Base.Business;
using GALREVAN.PortalModules.Base.Models;
using GALREVAN.PortalMng.Business;
using Weikio.PluginFramework.Abstractions;

namespace GALREVAN.PortalModules.Article.Components
{
    public class ArticleAuthorViewComponent : BaseModuleComponent
    {
        private readonly IPortalArticleService _portalArticleService;
        public ArticleAuthorViewComponent(IServiceProvider serviceProvider, IPluginCatalog pluginCatalog,
            IPortalSettingService portalSettingService, IPortalArticleService portalArticleService) : base(serviceProvider, pluginCatalog, portalSettingService)
        {
            _portalArticleService = portalArticleService;
        }

        public override async Task<IViewComponentResult> InvokeAsync(string moduleViewModel)
        {
            var id = HttpContext.Request.Query["articleId"];
            // Only the exact value "true" makes FindArticleAsync receive true for purging its
            // cache; any other value, or no parameter, passes false.
            var purgeCache = HttpContext.Request.Query["purgeCache"];
            // A missing, repeated or malformed articleId fails the Guid parse, so the component
            // renders empty content without calling the service.
            if (!System.Guid.TryParse(id, out var articleId)) return Content(string.Empty);

            var article = await _portalArticleService.FindArticleAsync(this.GetApplicationId(), articleId, purgeCache == "true");

            var returnModel = await Process(moduleViewModel);
            var model = AutoMapperUtils.AutoMap<ModuleViewModel, ArticleAuthorViewModel>(returnModel);
            model.ArticleModel = article;

            var viewPath = GetViewPath(returnModel, "ArticleAuthor", "ArticleAuthorDefault.cshtml");
            return View<ArticleAuthorViewModel>(viewPath, model);
        }
    }
}
