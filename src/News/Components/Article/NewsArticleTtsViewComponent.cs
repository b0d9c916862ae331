/*
 * Renders a text-to-speech view for one news article, picked by the articleId query value. The
 * article is loaded through the portal article service inside GetViewData under the key "Article".
 * It is then placed on a view model mapped from the result of Process.
 */
using Microsoft.AspNetCore.Mvc;
using GALREVAN.Framework.Common;
using GALREVAN.PortalModules.Base.Business;
using GALREVAN.PortalMng.Business;
using GALREVAN.PortalModules.Base.Models;
using GALREVAN.PortalModules.News.Models;
using Weikio.PluginFramework.Abstractions;
using GALREVAN.NewsMng.Business.Models;
using GALREVAN.PortalNewsMng.Business;
using System.Threading.Tasks;
using System;

namespace GALREVAN.PortalModules.News.Components.Article
{
    public class NewsArticleTtsViewComponent : BaseModuleComponent
    {
        private readonly IPortalArticleService _portalArticleService;

        public NewsArticleTtsViewComponent(IServiceProvider serviceProvider, IPluginCatalog pluginCatalog, IPortalSettingService portalSettingService,
            IPortalArticleService portalArticleService) : base(serviceProvider, pluginCatalog, portalSettingService)
        {
            _portalArticleService = portalArticleService;
        }

        public override async Task<IViewComponentResult> InvokeAsync(string moduleViewModel)
        {
            Guid articleId;
            var articleIdStr = Request.Query["articleId"];
            var purgeCacheStr = Request.Query["purgeCache"];
            // A missing or malformed articleId stops here with empty content, before any article
            // lookup or module processing runs.
            if (!Guid.TryParse(articleIdStr, out articleId))
            {
                return Content(string.Empty);
            }

            var article = await GetViewData(
                async () =>
                {
                    // A cache purge is requested only when purgeCache is exactly the lowercase
                    // text "true"; values such as "True" or "1" do not purge.
                    return await _portalArticleService.FindPortalArticleAsync(this.GetApplicationId(), articleId, purgeCacheStr == "true");
                }, "Article"
            );

            var processResult = await Process(moduleViewModel);
            var model = AutoMapperUtils.AutoMap<ModuleViewModel, NewsArticleViewModel>(processResult);

            model.ArticleModel = article;
            var viewPath = GetViewPath(processResult, "NewsArticleTTS", "NewsArticleTTS.cshtml");

            return View(viewPath, model);
        }
    }
}
