/*
 * Renders another page of top-level newspaper publication categories for a "load more" button.
 * GetPublishedCategories deserializes the block config and portal setting from JSON text in the
 * body. It fetches one published page filtered by newspaper type through
 * GetNewspaperByTypeSysParam, then passes the list and settings to a partial view.
 */
using Microsoft.AspNetCore.Mvc;
using GALREVAN.Framework.Common;
using GALREVAN.Framework.MvcModules;
using GALREVAN.Metadata.Models.Query;
using GALREVAN.NewsMng.Business.Models;
using GALREVAN.PortalModules.News.Models;
using GALREVAN.PortalMVC.Controller;
using GALREVAN.PortalMng.Business.Models;
using GALREVAN.PortalNewsMng.Business;
using System.Text.Json;

namespace GALREVAN.PortalModules.News.Controller;

public class NewspaperLoadMoreController : BaseMvcController
{
    private readonly IPortalCategoryService _portalCategoryService;

    public NewspaperLoadMoreController(
        TenantSettings tenantSetting,
        IPortalCategoryService portalCategoryService
        ) : base(tenantSetting)
    {
        _portalCategoryService = portalCategoryService;
    }

    [HttpPost]
    public async Task<IActionResult> GetPublishedCategories([FromBody] NewspaperBtnLoadMoreModel model)
    {
        var config = JsonSerializer.Deserialize<NewsBlockConfigModel>(model.Config);
        var portalSetting = JsonSerializer.Deserialize<WebPortalSetting>(model.PortalSetting);
        // PageSize and CurrentPage come straight from the body with no defaults applied here, so a
        // missing value arrives as 0.
        var listNewspaperModel = await GetNewspaperByTypeSysParam(model.NewspaperType, model.PageSize, model.CurrentPage);
        var result = new NewspaperCategoryViewModel();
        // With a null result the partial still renders, but with an empty view model whose list,
        // config and portal setting are all unset.
        if (listNewspaperModel != null)
        {
            result.ListCategoryModel = listNewspaperModel.Content.ToList();
            result.Config = config;
            result.PortalSetting = portalSetting;
        }
        return PartialView("/Views/PortalModules/Partial/ArticleList/NewspaperListMore.cshtml", result);
    }

    /// <summary>
    /// Builds a single metadata filter requiring TypeSysParam to equal typeSysParam as TEXT with
    /// EQ. It then asks the category service for published categories of type
    /// NewspaperPublicationsCategory under the empty parent for the current application, paged as
    /// requested.
    /// </summary>
    public async Task<Pagination<CategoryResponseModel>> GetNewspaperByTypeSysParam(string typeSysParam, int pageSize, int currentPage)
    {
        // lọc theo typeSysParam (Daily, Weekly, Special)
        List<MetadataFilterQuery> metadataFilterQuery = new List<MetadataFilterQuery>()
        {
            new MetadataFilterQuery()
            {
                CombineOperators = "AND",
                LinkCombineOperators = "AND",
                Filters = new List<MetadataFilterObject>()
                {
                     new MetadataFilterObject()
                    {
                        LinkCombineOperators = "AND",
                        FieldName = "TypeSysParam",
                        Compare = new List<CompareModel>()
                        {
                            new CompareModel()
                            {
                                FieldValues = typeSysParam,
                                FieldOperator = "EQ",
                                DataType = "TEXT",
                            },
                        },
                    },
                },
            },
        };

        // Lấy các category NewspaperCategory cấp 1 (parentId = emptyGuid), phân trang theo pageSize và currentPage
        CategoryQueryModel categoryQueryModel = new CategoryQueryModel()
        {
            ParentId = Guid.Empty,
            PageSize = pageSize,
            CurrentPage = currentPage,
            Types = new List<string>() { "NewspaperPublicationsCategory" },
            MetaDataQueries = metadataFilterQuery,
            Status = GALREVAN.Framework.Entities.Enums.StatusEnum.Published,
            Sort = "-PublishStartDate",
        };

        return await _portalCategoryService.GetPublishedCategoriesAsync(GetApplicationId(), categoryQueryModel);
    }
    /// <summary>
    /// Request body for GetPublishedCategories. Config and PortalSetting are JSON text deserialized
    /// into NewsBlockConfigModel and WebPortalSetting, and NewspaperType is matched against
    /// TypeSysParam.
    /// </summary>
    public class NewspaperBtnLoadMoreModel
    {
        public int PageSize { get; set; }
        public int CurrentPage { get; set; }
        public string NewspaperType { get; set; }
        public string Config { get; set; }
        public string PortalSetting { get; set; }
    }
}
