/*
 * Renders the next page of published articles for a "load more" button. GetArticle deserializes
 * filters that arrive as JSON text in the POST body and queries published articles for the current
 * application. It pairs each result with the shared article config and renders a partial view
 * chosen by ArticleStyle. GetViewData memoizes an async result in ViewData for the rest of the
 * request.
 */
using Microsoft.AspNetCore.Mvc;
using GALREVAN.FileManagementService.Business;
using GALREVAN.Framework.Common;
using GALREVAN.Framework.MvcModules;
using GALREVAN.NewsMng.Business.Models;
using GALREVAN.PortalModules.News.Models;
using GALREVAN.PortalMng.Business.Models;
using GALREVAN.PortalMVC.Controller;
using GALREVAN.PortalNewsMng.Business;
using GALREVAN.PortalNewsMng.Business.Models;
using System.Text.Json;
using Controller = Microsoft.AspNetCore.Mvc.Controller;

namespace GALREVAN.PortalModules.News.Controller;
public class LoadMoreController : BaseMvcController
{
    private readonly IPortalArticleService _portalArticleService;
    private readonly IFileService _fileService;
    private readonly IPortalCategoryService _portalCategoryService;
    private readonly IPortalSettingService _portalSettingService;
    public LoadMoreController(
        TenantSettings tenantSetting,
        IPortalArticleService portalArticleService,
        IPortalCategoryService portalCategoryService,
        IPortalSettingService portalSettingService
        ) : base(tenantSetting)
    {
        _portalArticleService = portalArticleService;
        _portalCategoryService = portalCategoryService;
        _portalSettingService = portalSettingService;
    }
    [HttpPost]
    public async Task<IActionResult> GetArticle([FromBody] FilterModel filterModel)
    {
            // ArticleStyle is concatenated into the partial view path below, so a value containing
            // a slash, backslash or NUL is rejected with 400 before any query runs.
            if (!string.IsNullOrEmpty(filterModel.ArticleStyle)
                && filterModel.ArticleStyle.IndexOfAny(new[] { '/', '\\', '\0' }) >= 0)
            {
                return BadRequest();
            }

            // CategoryCodes holds a JSON array string: "[\"a\",\"b\"]" yields two codes, and an
            // empty string leaves the filter null.
            var categoryCodes = !string.IsNullOrEmpty(filterModel.CategoryCodes)
            ? JsonSerializer.Deserialize<List<string>>(filterModel.CategoryCodes) : null;

            // Both fields must hold JSON objects; a null field makes Deserialize throw
            // ArgumentNullException.
            var articleConfig = JsonSerializer.Deserialize<ArticleConfigModel>(filterModel.ArticleConfig);
            var imgProxyPortalSetting = JsonSerializer.Deserialize<ImgProxyPortalSetting>(filterModel.ImgProxyPortalSetting);

            var mainCategoryId = string.IsNullOrEmpty(filterModel.MainCategoryId)
                ? (Guid?)null
                : Guid.Parse(filterModel.MainCategoryId);

            var label = !string.IsNullOrEmpty(filterModel.Labels)
                ? JsonSerializer.Deserialize<List<string>>(filterModel.Labels) : null;

            var workflowStates = !string.IsNullOrEmpty(filterModel.WorkflowStates)
                ? JsonSerializer.Deserialize<IEnumerable<string>>(filterModel.WorkflowStates) : null;

            // Date fields are parsed as JSON, so each must be a quoted JSON string literal inside
            // the text, not bare date text.
            var publishDateFrom = string.IsNullOrEmpty(filterModel.PublishDateFrom)
                ? (DateTime?)null
                : JsonSerializer.Deserialize<DateTime?>(filterModel.PublishDateFrom);

            var publishDateTo = string.IsNullOrEmpty(filterModel.PublishDateTo)
                ? (DateTime?)null
                : JsonSerializer.Deserialize<DateTime?>(filterModel.PublishDateTo);

            articleConfig.ImgProxyPortalSetting = imgProxyPortalSetting;

            var applicationId = GetApplicationId();
            var res = await _portalArticleService.GetArticlesPaginationAsync(applicationId, new PublishedArticleQueryModel
            {
                PageSize = filterModel.PageSize,
                CurrentPage = filterModel.CurrentPage,
                Sort = "-PublishStartDate",
                IsPublish = true,
                CategoryCodes = categoryCodes,
                MainCategoryId = mainCategoryId,
                Filter= filterModel.Filter,
                Labels = label,
                WorkflowStates = workflowStates,
                PublishDateFrom = publishDateFrom,
                PublishDateTo = publishDateTo,
            });
            // Key and salt come from the stored portal setting, replacing whatever the client sent
            // in ImgProxyPortalSetting.
            var portalSetting = await _portalSettingService.GetPortalSetting(GetApplicationId());
            imgProxyPortalSetting.ImgProxyKey = portalSetting.ImgProxyKey;
            imgProxyPortalSetting.ImgProxySalt = portalSetting.ImgProxySalt;
            var news = new List<NewsArticleItemViewModel>();
            // A null result renders the partial with an empty list instead of failing.
            if (res != null)
            {
                foreach (var item in res.Content.ToList())
                {
                    news.Add(new NewsArticleItemViewModel() { ArticleModel = item, Config = articleConfig });
                }
            }
            
            // The view name is built from ArticleStyle: "Grid" selects ArticleListMoreGrid.cshtml,
            // and an empty or null style selects ArticleListMore.cshtml.
            return PartialView("/Views/PortalModules/Partial/ArticleList/ArticleListMore" + filterModel.ArticleStyle + ".cshtml", news);
    }

    /// <summary>
    /// Returns the value cached under key in ViewData if there is one; otherwise it awaits func
    /// once and stores the result. A null result does not count as cached, so func runs again on
    /// the next call.
    /// </summary>
    protected async Task<T> GetViewData<T>(Func<Task<T>> func, string key)
    {
        if (ViewData[key] != null)
        {
            return (T)ViewData[key];
        }

        var result = await func();
        //add data to view on first time called
        ViewData[key] = result;
        return result;
    }

    /// <summary>
    /// Request body for GetArticle. The string properties carry JSON text rather than typed values,
    /// and PageSize and CurrentPage fall back to 8 and 1 when omitted.
    /// </summary>
    public class FilterModel
    {
        public string CategoryCodes { get; set; }
        public string ArticleConfig { get; set; }
        public string ImgProxyPortalSetting { get; set; }
        public string ArticleStyle { get; set; }
        public string Filter { get; set; }
        public string MainCategoryId { get; set; }
        public string Labels { get; set; }
        public string WorkflowStates { get; set; }
        public string PublishDateFrom { get; set; }
        public string PublishDateTo { get; set; }
        public int PageSize { get; set; } = 8; //default value is 8
        public int CurrentPage { get; set; } = 1;

    }
}
