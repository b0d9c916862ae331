/*
 * Renders a paged list of the newest published articles for a category, including its direct
 * subcategories, with a load-more button. It reads categoryCode, pageNumber and pageSize from the
 * query string. It then collects the requested code and its subcategory codes, and fetches one
 * page sorted by PublishStartDate descending. The page and the portal's image proxy settings go
 * into a NewsArticleListViewModel. The pagination model carries serialized category codes, article
 * styling and proxy settings, so further pages can be requested with the same filter.
 */
using Microsoft.AspNetCore.Mvc;
using GALREVAN.Framework.Common;
using GALREVAN.Framework.MvcModules;
using GALREVAN.PortalModules.Base.Business;
using GALREVAN.PortalModules.News.Components.Block;
using GALREVAN.PortalModules.News.Models;
using GALREVAN.PortalMng.Business.Models;
using GALREVAN.NewsMng.Business.Models;
using GALREVAN.PortalNewsMng.Business;
using GALREVAN.PortalNewsMng.Business.Models;
using System.Text.Json;
using Weikio.PluginFramework.Abstractions;
using Microsoft.AspNetCore.WebUtilities;

namespace GALREVAN.PortalModules.News.Components.Category
{
    public class NewsCategoryProvincialNewsestViewComponent : BaseModuleComponent
    {
        private readonly IPortalArticleService _portalArticleService;
        private readonly FileManagementService.Business.IFileService _fileService;
        private readonly IPortalCategoryService _portalCategoryService;
        public NewsCategoryProvincialNewsestViewComponent(IServiceProvider serviceProvider, IPluginCatalog pluginCatalog, IPortalSettingService portalSettingService, TenantSettings tenantSetting, FileManagementService.Business.IFileService fileService, IPortalArticleService portalArticleService, IPortalCategoryService portalCategoryService)
            : base(serviceProvider, pluginCatalog, portalSettingService, tenantSetting)
        {
            _portalArticleService = portalArticleService;
            _portalCategoryService = portalCategoryService;
        }

        public async override Task<IViewComponentResult> InvokeAsync(string moduleViewModel)
        {

            var categoryCode = Request.Query["categoryCode"];
            var query = Request.Query;

            var appId = GetApplicationId();

            // TryGetValue leaves an empty StringValues when a key is absent, which int.TryParse
            // rejects, so the defaults below apply.
            query.TryGetValue("pageNumber", out var pageNumberStr);
            query.TryGetValue("pageSize", out var pageSizeStr);

            var isParsePageNumber = int.TryParse(pageNumberStr, out int pageNumber);
            var isParsePageSize = int.TryParse(pageSizeStr, out int pageSize);

            // Missing or non-numeric values fall back to page 1 with 8 articles. Any value that
            // parses, including zero or a negative number, is kept as given.
            if (isParsePageNumber == false)
            {
                pageNumber = 1;
            }

            if (isParsePageSize == false)
            {
                pageSize = 8;
            }

            // The requested code is always the first entry, kept in its original case, even when
            // it is empty.
            var categoryCodes = new List<string>
            {
                categoryCode
            };

            // Only one level of subcategories is added, found through the category's Id. Example:
            // code "news" with subcategories "A" and "B" gives ["news", "a", "b"].
            if (!string.IsNullOrEmpty(categoryCode))
            {
                var category = await _portalCategoryService.FindCategoryByCodeAsync(appId, categoryCode);
                if (category != null)
                {
                    var subCategory = await _portalCategoryService.GetSubCategoryAsync(appId, category.Id);
                    if (subCategory != null)
                    {
                        foreach (var item in subCategory)
                        {
                            categoryCodes.Add(item.Code.ToLower());
                        }
                    }
                }
            }

            // Only published articles are requested, newest first, for the selected page across
            // all collected category codes.
            var res = await _portalArticleService.GetArticlesPaginationAsync(appId,
                new PublishedArticleQueryModel()
                {
                    PageSize = pageSize,
                    CategoryCodes = categoryCodes,
                    CurrentPage = pageNumber,
                    Sort = "-PublishStartDate",
                    IsPublish = true,
                });

            // Module processing runs after the article query; the view model is created from its
            // result and only then filled with the page data.
            var defaultViewModel = await Process(moduleViewModel);
            var viewModel = AutoMapperUtils.AutoMap<ModuleViewModel, NewsArticleListViewModel>(defaultViewModel);
            viewModel.Code = categoryCode;
            viewModel.PageSize = pageSize;
            viewModel.ListArticleModel = res.Content.ToList();
            var portalSetting = await GetPortalSetting();
            viewModel.ImgProxyPortalSetting = new ImgProxyPortalSetting()
            {
                ImgProxyEnable = portalSetting.ImgProxyEnable,
                ImgProxyHost = portalSetting.ImgProxyHost,
                ImgProxyKey = portalSetting.ImgProxyKey,
                ImgProxySalt = portalSetting.ImgProxySalt,
            };

            // Styling for items loaded by the load-more button: white title and date over a
            // background overlay, with no lead text and no main-category label.
            var articleConfig = new ArticleConfigModel
            {
                ShowLead = false,
                InfoClass = "p-4 h-full",
                TitleTextSize = "xl",
                TitleClass = "!text-white !hover:text-black",
                ShowMainCategory = false,
                ShowPublishDate = true,
                PublishDateClass = "text-white",

                ShowBgOverlay = true,

            };

            // Paging figures come from the service result rather than the parsed query values. The
            // serialized proxy settings carry only the enable flag and host, not the key or salt,
            // and NumberOfArticle counts the articles on this page.
            viewModel.Pagination = new LoadMoreBtnViewModel()
            {
                PageSize = res.PageSize,
                CurrentPage = res.CurrentPage,
                TotalPages = res.TotalPages,
                TotalRecords = res.TotalRecords,
                NumberOfRecords = res.NumberOfRecords,
                CategoryCodes = JsonSerializer.Serialize(categoryCodes),
                ArticleConfig = JsonSerializer.Serialize(articleConfig),
                ImgProxyPortalSetting = JsonSerializer.Serialize(new ImgProxyPortalSetting()
                {
                    ImgProxyEnable = portalSetting.ImgProxyEnable,
                    ImgProxyHost = portalSetting.ImgProxyHost,
                }),
                ArticleStyle = "ImageTop",

                ButtonMoreClass = "hover:bg-[rgba(0,0,0,0.3)]",
                ButtonMoreBgColor = "[rgba(0,0,0,0.15)]",
                NumberOfArticle = res.Content.Count()
            };

            var path = GetViewPath(defaultViewModel, "NewsCategoryProvincialNewsest", "NewsCategoryProvincialNewsest.cshtml");
            return View(path, viewModel);

        }

    }
}
