/*
 * Builds the breadcrumb model for one news article, identified by the articleId query value. The
 * article is loaded through the cached GetViewData wrapper, then its main category is looked up.
 * The category's slash-separated CompleteCode is walked so that each ancestor becomes a breadcrumb
 * entry, placed before the main category. Home page and image proxy settings are added last. The
 * GetViewModel override holds all the logic and returns null when the article id is invalid or no
 * article is found.
 */
using System;
using GALREVAN.Framework.Entities.Metadata;
using System.Threading.Tasks;
using GALREVAN.PortalModules.Base.Business;
using GALREVAN.Framework.Common;
using Weikio.PluginFramework.Abstractions;
using GALREVAN.PortalModules.News.Models;
using GALREVAN.PortalModules.Base.Helper;
using GALREVAN.PortalNewsMng.Business;
using GALREVAN.NewsMng.Business.Models;
using System.Linq;
using System.Collections.Generic;
using Serilog;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.AspNetCore.Http;
using GALREVAN.Framework.MvcModules;
using GALREVAN.PortalMng.Business.Models;

namespace GALREVAN.PortalModules.News.Components.Article
{

    public class NewsArticleBreadcrumbViewComponent : BaseNewsArticleComponent
    {
        protected override string ModuleName { get; } = "NewsArticleBreadcrumb";
        protected IPortalCategoryService _portalCategoryService { get; set; }

        public NewsArticleBreadcrumbViewComponent(
            IServiceProvider serviceProvider,
            IPluginCatalog pluginCatalog,
            IPortalSettingService portalSettingService,
            TenantSettings tenantSetting,
            IPortalArticleService portalArticleService,
            IPortalCategoryService portalCategoryService
        ) : base(serviceProvider, pluginCatalog, portalSettingService, tenantSetting, portalArticleService)
        {
            _portalCategoryService = portalCategoryService;
        }
        /// <summary>
        /// Starts from the given model, or from a new one when null, so callers may pass null.
        /// </summary>
        protected override async Task<NewsArticleViewModel> GetViewModel(NewsArticleViewModel viewModel)
        {
            if (viewModel == null)
            {
                viewModel = new NewsArticleViewModel();
            }
            Guid articleId;
            var articleIdStr = Request.Query["articleId"];
            var purgeCacheStr = Request.Query["purgeCache"];
            // The slide timer comes from the AutoPlaySlideTimer module field and defaults to 3500
            // when empty; a non-numeric value makes int.Parse throw.
            viewModel.AutoPlaySlideTimer =
                !string.IsNullOrEmpty(GetMetaFieldValue(viewModel.ModuleConfig, "AutoPlaySlideTimer", ""))
                    ? int.Parse(GetMetaFieldValue(viewModel.ModuleConfig, "AutoPlaySlideTimer", ""))
                    : 3500;
            // Scheme and host are written before the id check, so a model passed in by the caller
            // already carries them even when null is returned.
            viewModel.ArticleContentViewScheme = Request.Scheme;
            viewModel.ArticleContentViewHost = Request.Host.Value;
            // A missing or malformed articleId is logged and ends the method with null.
            if (!Guid.TryParse(articleIdStr, out articleId))
            {
                Log.Error("ArticleId is not valid in " + viewModel.ModuleName);
                return null;
            }

            // The lookup is cached under a key built from the article id; purgeCache=true in the
            // query is passed on to the service as its last argument.
            viewModel.ArticleModel = await GetViewData(async () => await _portalArticleService.FindPortalArticleAsync(GetApplicationId(), articleId, true, purgeCacheStr == "true"), "FindPortalArticleAsync" + articleId);
            if (viewModel.ArticleModel == null)
            {
                return null;
            }

            // An article with no main category is looked up with Guid.Empty.
            Guid mainCategoryId = viewModel.ArticleModel.MainCategoryId ?? Guid.Empty;
            CategoryResponseModel mainCategory = await _portalCategoryService.FindCategoryAsync(GetApplicationId(), mainCategoryId);
            viewModel.CompleteName = mainCategory.CompleteName;
            #region Breadcrumb

            // CompleteCode is the category path joined by '/'. For example, "news/sport/football"
            // gives the parents ["news", "sport"]; the last segment is dropped because the main
            // category is appended after the loop.
            var completeCode = mainCategory.CompleteCode.Split("/").ToList();

            var completeCodeParent = completeCode.Take(completeCode.Count - 1).ToList();

            List<Dictionary<string, string>> listBreadcrumb = new List<Dictionary<string, string>>();


            foreach (var item in completeCodeParent)
            {
                // Parents are resolved by code one at a time, in path order; codes that do not
                // resolve are skipped, so the trail just gets shorter.
                var categoryItem = await _portalCategoryService.FindCategoryByCodeAsync(GetApplicationId(), item);
                if (categoryItem == null)
                {
                    continue;
                }
                listBreadcrumb.Add(new Dictionary<string, string>
                {
                    {
                        "SeoUri",
                        categoryItem.SeoUri.ToString()
                    }, {
                        "CategoryName",
                        categoryItem.Name.ToString()
                    }
                });
            }

            // The main category is always the final entry, so the list runs from the top ancestor
            // down to the article's own category.
            listBreadcrumb.Add(new Dictionary<string, string>
            {
                {
                    "SeoUri",
                    mainCategory.SeoUri.ToString()
                }, {
                    "CategoryName",
                    mainCategory.Name.ToString()
                }
            });

            viewModel.ListBreadcrumb = listBreadcrumb;

            #endregion
            var portalSetting = await GetPortalSetting();
            viewModel.HomePageUrl = portalSetting.HomePageUrl;
            viewModel.ImgProxyPortalSetting = new ImgProxyPortalSetting()
            {
                ImgProxyEnable = portalSetting.ImgProxyEnable,
                ImgProxyHost = portalSetting.ImgProxyHost,
                ImgProxyKey = portalSetting.ImgProxyKey,
                ImgProxySalt = portalSetting.ImgProxySalt
            };

            return viewModel;
        }

    }
}
