/*
 * Renders an article title module. It reads the article id and purge flag from the query string,
 * loads that article through the portal article service, and combines it with the processed module
 * settings into an ArticleTitleViewModel. When the id is not a GUID, the component outputs empty
 * content instead of a view. The base class supplies the application id, the settings processing
 * and the view path.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Primitives;
using GALREVAN.Framework.Common;
using GALREVAN.NewsMng.Business;
using GALREVAN.PortalMng.Business;
using GALREVAN.PortalModules.Article.Models;
using GALREVAN.PortalModules.Base.Business;
using GALREVAN.PortalModules.Base.Models;
using System;
using System.Threading.Tasks;
using Weikio.PluginFramework.Abstractions;

namespace GALREVAN.PortalModules.Article.Components
{
    public class ArticleTitleViewComponent : BaseModuleComponent
    {
        private readonly IPortalArticleService _portalArticleService;
        public ArticleTitleViewComponent(IServiceProvider serviceProvider,
            IPluginCatalog pluginCatalog,
            IPortalSettingService portalSettingService,
            IPortalArticleService portalArticleService
           ) : base(serviceProvider: serviceProvider, pluginCatalog: pluginCatalog, portalSettingService: portalSettingService)
        {
            _portalArticleService = portalArticleService;
        }
        public override async Task<IViewComponentResult> InvokeAsync(string moduleViewModel)
        {
            // A missing articleId converts to null and so fails the GUID parse below.
            StringValues articleId = Request.Query["articleId"], purgeCache = Request.Query["purgeCache"];
            if (!Guid.TryParse(articleId, out Guid idGuid))
            {
                return Content(string.Empty);
            }
            // Only a purgeCache value exactly equal to "true" passes true to the lookup; "True",
            // "1" or a missing value all pass false.
            var article = await _portalArticleService.FindArticleAsync(base.GetApplicationId(), idGuid, purgeCache == "true");
            var viewModel = await Process(moduleViewModel);
            var model = AutoMapperUtils.AutoMap<Base.Models.ModuleViewModel, ArticleTitleViewModel>(viewModel);
            // The article is attached after the mapping step, which builds the model only from the
            // processed module settings.
            model.ArticleModel = article;
            string viewPath = GetViewPath(viewModel, "ArticleTitle", "ArticleTitleDefault.cshtml");

            return View(viewPath, model);
        }
    }
}
