/*
 * Renders one portal article chosen by the page's articleId query value. InvokeAsync turns the
 * module JSON into a NewsArticleViewModel through Process and AutoMap. It then lets GetViewModel
 * fill in the article and shows the view named after ModuleName. When GetViewModel gives null, the
 * module writes empty content instead. Subclasses can rename the module or override GetViewModel.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using GALREVAN.Framework.Common;
using GALREVAN.Framework.MvcModules;
using GALREVAN.PortalModules.Base.Business;
using GALREVAN.PortalModules.News.Models;
using GALREVAN.PortalNewsMng.Business;
using Weikio.PluginFramework.Abstractions;

namespace GALREVAN.PortalModules.News.Components.Article
{
    /// <summary>
    /// Module hiển thị bài viết có articleId trên query của trang
    /// </summary>
    public abstract class BaseNewsArticleComponent : BaseModuleComponent
    {
        protected readonly IPortalArticleService _portalArticleService;
        /// <summary>
        /// The name is passed to GetViewPath both as the module name and, with .cshtml added, as
        /// the file name, so the default asks for NewsArticle.cshtml.
        /// </summary>
        protected virtual string ModuleName { get; } = "NewsArticle";

        protected BaseNewsArticleComponent(
            IServiceProvider serviceProvider,
            IPluginCatalog pluginCatalog,
            IPortalSettingService portalSettingService,
            TenantSettings tenantSetting,
            IPortalArticleService portalArticleService
        ) : base(serviceProvider, pluginCatalog, portalSettingService, tenantSetting)
        {
            _portalArticleService = portalArticleService;
        }

        protected virtual async Task<NewsArticleViewModel> GetViewModel(NewsArticleViewModel viewModel)
        {
            // The purgeCache flag reaches the service as true only for a single value exactly
            // "true"; "True", "1" or a missing value give false.
            var purgeCacheStr = Request.Query["purgeCache"];
            // A missing or malformed articleId returns null, so the page shows nothing for this
            // module.
            if (!Guid.TryParse(Request.Query["articleId"], out var articleId))
            {
                return null;
            }

            viewModel.ArticleModel = await GetViewData(() => _portalArticleService.FindPortalArticleAsync(GetApplicationId(), articleId, true, purgeCacheStr == "true"), "FindPortalArticleAsync" + articleId);
            return viewModel.ArticleModel == null ? null : viewModel;
        }

        public override async Task<IViewComponentResult> InvokeAsync(string moduleViewModel)
        {
            var viewModel = (await Process(moduleViewModel)).AutoMap<ModuleViewModel, NewsArticleViewModel>();
            viewModel = await GetViewModel(viewModel);
            if (viewModel == null)
            {
                return Content(string.Empty);
            }
            var viewPath = this.GetViewPath(viewModel, ModuleName, $"{ModuleName}.cshtml");
            return View(viewPath, viewModel);
        }
    }
}
