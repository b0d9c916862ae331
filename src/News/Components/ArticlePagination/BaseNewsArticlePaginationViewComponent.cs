/*
 * Renders one page of a published-article list plus a load-more button that carries the paging
 * numbers and filters. InvokeAsync maps the module JSON to a NewsArticleListViewModel, passes it
 * with an empty query to GetViewModel, and shows the view named after ModuleName. GetViewModel
 * sets the page number and size from the query string and fetches that page from the article
 * service. It also reads the image-proxy portal setting and the ArticleConfig module setting, then
 * writes both the article list and the button model.
 */
using System;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using GALREVAN.Framework.Common;
using GALREVAN.Framework.MvcModules;
using GALREVAN.NewsMng.Business.Models;
using GALREVAN.PortalModules.Base.Business;
using GALREVAN.PortalModules.News.Models;
using GALREVAN.PortalMng.Business.Models;
using GALREVAN.PortalNewsMng.Business;
using Weikio.PluginFramework.Abstractions;

namespace GALREVAN.PortalModules.News.Components.ArticlePagination
{
    /// <summary>
    /// Module danh sách bài viết phân trang, nút "xem thêm" mang theo điều kiện lọc để LoadMoreController lấy trang tiếp theo
    /// </summary>
    public abstract class BaseNewsArticlePaginationViewComponent : BaseModuleComponent
    {
        protected readonly IPortalArticleService _portalArticleService;
        /// <summary>
        /// Each subclass supplies the name that GetViewPath uses for the view; the file name is
        /// this name plus .cshtml.
        /// </summary>
        protected abstract string ModuleName { get; }

        protected BaseNewsArticlePaginationViewComponent(
            IServiceProvider serviceProvider,
            IPluginCatalog pluginCatalog,
            IPortalSettingService portalSettingService,
            TenantSettings tenantSetting,
            IPortalArticleService portalArticleService)
            : base(serviceProvider, pluginCatalog, portalSettingService, tenantSetting)
        {
            _portalArticleService = portalArticleService;
        }

        protected virtual async Task<NewsArticleListViewModel> GetViewModel(NewsArticleListViewModel viewModel, PublishedArticleQueryModel queryModel)
        {
            // A missing or non-numeric pageNumber becomes 1; any integer, zero or negative
            // included, is passed on unchanged.
            if (!int.TryParse(Request.Query["pageNumber"], out var pageNumber))
            {
                pageNumber = 1;
            }
            if (!int.TryParse(Request.Query["pageSize"], out var pageSize))
            {
                pageSize = 8; // như mặc định của LoadMoreController.FilterModel
            }
            // For ?pageNumber=3 with no pageSize, the service is asked for page 3 with 8 articles
            // per page.
            queryModel.CurrentPage = pageNumber;
            queryModel.PageSize = pageSize;

            var res = await _portalArticleService.GetArticlesPaginationAsync(GetApplicationId(), queryModel);
            var portalSetting = await GetPortalSetting();
            var imgProxyPortalSetting = new ImgProxyPortalSetting()
            {
                ImgProxyEnable = portalSetting.ImgProxyEnable,
                ImgProxyHost = portalSetting.ImgProxyHost,
                ImgProxyKey = portalSetting.ImgProxyKey,
                ImgProxySalt = portalSetting.ImgProxySalt,
            };
            // This setting is always serialized into the button, so a null setting travels as the
            // JSON text null.
            var articleConfig = GetModuleSetting<ArticleConfigModel>(viewModel.ModuleConfig, null, "ArticleConfig");

            // PageSize here is the size asked for, while the button below takes its paging numbers
            // from the service's result.
            viewModel.PageSize = pageSize;
            viewModel.ListArticleModel = res.Content.ToList();
            // The view model keeps the full setting, key and salt included. In the button, null
            // filters stay null and the others become JSON text: category codes become an array
            // such as ["a","b"] and dates become quoted ISO 8601 strings. Filter is copied as is,
            // ArticleStyle is always ImageTop, and NumberOfArticle counts this page's items.
            viewModel.ImgProxyPortalSetting = imgProxyPortalSetting;
            // Các trường giữ nguyên điều kiện lọc, theo dạng LoadMoreController.FilterModel đọc lại
            viewModel.Pagination = new LoadMoreBtnViewModel()
            {
                PageSize = res.PageSize,
                CurrentPage = res.CurrentPage,
                TotalPages = res.TotalPages,
                TotalRecords = res.TotalRecords,
                NumberOfRecords = res.NumberOfRecords,
                CategoryCodes = queryModel.CategoryCodes == null ? null : JsonSerializer.Serialize(queryModel.CategoryCodes),
                Filter = queryModel.Filter,
                Labels = queryModel.Labels == null ? null : JsonSerializer.Serialize(queryModel.Labels),
                WorkflowStates = queryModel.WorkflowStates == null ? null : JsonSerializer.Serialize(queryModel.WorkflowStates),
                PublishDateFrom = queryModel.PublishDateFrom == null ? null : JsonSerializer.Serialize(queryModel.PublishDateFrom),
                PublishDateTo = queryModel.PublishDateTo == null ? null : JsonSerializer.Serialize(queryModel.PublishDateTo),
                MainCategoryId = queryModel.MainCategoryId,
                ArticleConfig = JsonSerializer.Serialize(articleConfig),
                // Khóa và salt ký ảnh không gửi về trình duyệt, LoadMoreController lấy lại từ cấu hình portal
                ImgProxyPortalSetting = JsonSerializer.Serialize(new ImgProxyPortalSetting() { ImgProxyEnable = imgProxyPortalSetting.ImgProxyEnable, ImgProxyHost = imgProxyPortalSetting.ImgProxyHost }),
                ArticleStyle = "ImageTop",
                NumberOfArticle = res.Content.Count()
            };
            return viewModel;
        }

        public override async Task<IViewComponentResult> InvokeAsync(string moduleViewModel)
        {
            var viewModel = (await Process(moduleViewModel)).AutoMap<ModuleViewModel, NewsArticleListViewModel>();
            // The empty query carries no category, label or date filters; an override of
            // GetViewModel can set them on queryModel before calling this one.
            viewModel = await GetViewModel(viewModel, new PublishedArticleQueryModel());
            var viewPath = GetViewPath(viewModel, ModuleName, $"{ModuleName}.cshtml");
            return View(viewPath, viewModel);
        }
    }
}
