/*
 * Renders a paged list of newspaper publication articles narrowed to one newspaper kind, picked
 * from the request's "type" query value. InvokeAsync reads the paging values from the query
 * string, builds a metadata filter and an article query, and fetches one page from the article
 * service. It then layers the module configuration and the portal's image proxy settings onto a
 * view model before rendering the view that the base class resolves.
 */
using Microsoft.AspNetCore.Mvc;
using GALREVAN.Framework.Common;
using GALREVAN.Framework.Entities.Enums;
using GALREVAN.FileManagementService.Business;
using GALREVAN.Metadata.Models.Query;
using GALREVAN.NewsMng.Business.Models;
using GALREVAN.PortalModules.Base.Business;
using GALREVAN.PortalModules.News.Models;
using GALREVAN.Framework.MvcModules;
using GALREVAN.PortalMng.Business;
using GALREVAN.PortalMng.Business.Models;
using GALREVAN.PortalNewsMng.Business;
using GALREVAN.PortalNewsMng.Business.Models;
using Weikio.PluginFramework.Abstractions;

namespace GALREVAN.PortalModules.News.Components.NewspaperArticle;

public class NewspaperArticleViewComponent : BaseModuleComponent
{
    private readonly IPortalArticleService _portalArticleService;
    private readonly IFileService _fileService;

    public NewspaperArticleViewComponent(
        IServiceProvider serviceProvider,
        IPluginCatalog pluginCatalog,
        IPortalSettingService portalSettingService,
        TenantSettings tenantSetting,
        IPortalArticleService portalArticleService,
        IFileService fileService
    )
        : base(serviceProvider, pluginCatalog, portalSettingService, tenantSetting)
    {
        _portalArticleService = portalArticleService;
        _fileService = fileService;
    }

    public override async Task<IViewComponentResult> InvokeAsync(string moduleViewModel)
    {
        var pageNumberStr = Request.Query["pageNumber"];
        var pageSizeStr = Request.Query["pageSize"];

        var typeCheck = Request.Query["type"];
        // Only a missing or non-numeric value falls back to page 1; any other integer goes to the
        // query as parsed.
        if (!int.TryParse(pageNumberStr, out var pageNumber))
        {
            pageNumber = 1;
        }
        const int maxPageSize = 10000;
        // A missing, non-numeric or out-of-range size becomes 10000, so pageSize=0 and
        // pageSize=20000 both request up to 10000 articles in one page.
        if (!int.TryParse(pageSizeStr, out var pageSize) || pageSize < 1 || pageSize > maxPageSize)
        {
            pageSize = maxPageSize;
        }

        var applicationId = GetApplicationId();
        var type = string.Empty;
        // Only the exact, case-sensitive names "DailyNewspaper" and "WeeklyNewspaper" choose those
        // kinds; every other value, including none, selects the yearly code.
        if (typeCheck == "DailyNewspaper")
        {
            type = NewspaperType.DailyNewspaper;
        }
        else if (typeCheck == "WeeklyNewspaper")
        {
            type = NewspaperType.WeeklyNewspaper;
        }
        else
        {
            type = NewspaperType.YearlyNewspaper;
        }
        // A single AND group holds one condition: the TypeSysParam metadata field must equal the
        // chosen code, compared as text.
        var metaFilter = new List<MetadataFilterQuery>()
        {
            new()
            {
                CombineOperators = "AND",
                LinkCombineOperators = "AND",
                Filters =
                [
                    new()
                    {
                        LinkCombineOperators = "AND",
                        FieldName = "TypeSysParam",
                        Compare =
                        [
                            new CompareModel()
                            {
                                FieldValues = type,
                                FieldOperator = "EQ",
                                DataType = "TEXT",
                            },
                        ],
                    },
                ],
            },
        };
        // Asks for active articles of the NewspaperPublicationsCategory type, using the parsed
        // page size and page number and the metadata filter above.
        var query = new PublishedArticleQueryModel()
        {
            MainCategoryId = Guid.Empty,
            ParentId = Guid.Empty,
            StatusObj = StatusEnum.Active,
            Type = "NewspaperPublicationsCategory",
            Types = new List<string> { "NewspaperPublicationsCategory" },
            PageSize = pageSize,
            CurrentPage = pageNumber,
            MetaDataQueries = metaFilter
        };

        var res = await _portalArticleService.GetArticlesPaginationAsync(applicationId, query);
        // Process runs after the article fetch. Its result is mapped into the newspaper view model
        // here and later supplies the view path.
        var defaultViewModel = await Process(moduleViewModel);
        var viewModel = defaultViewModel.AutoMap<ModuleViewModel, NewspaperArticleViewModel>();
        // The Style value seeds the default config. The module settings in ModuleConfig are then
        // merged over that default.
        var style = GetMetaFieldValue(viewModel.ModuleConfig, "Style", "");
        var defaultConfig = new NewsBlockConfigModel(style);

        defaultConfig = GetModuleSetting<NewsBlockConfigModel>(viewModel.ModuleConfig, defaultConfig);
        // Each nested article config is resolved separately under its own key, with its current
        // value as the fallback.
        defaultConfig.ArticleConfig = GetModuleSetting(
            viewModel.ModuleConfig,
            defaultConfig.ArticleConfig,
            "ArticleConfig"
        );
        defaultConfig.FeaturedArticleConfig = GetModuleSetting(
            viewModel.ModuleConfig,
            defaultConfig.FeaturedArticleConfig,
            "FeaturedArticleConfig"
        );

        viewModel.Config = defaultConfig;

        viewModel.ListArticleModel = res.Content.ToList();
        // The paging figures are copied from the service result rather than from the request, so
        // the view shows the values the service returned.
        viewModel.Pagination = new PaginationViewModel()
        {
            PageSize = res.PageSize,
            CurrentPage = res.CurrentPage,
            TotalPages = res.TotalPages,
            TotalRecords = res.TotalRecords,
            NumberOfRecords = res.NumberOfRecords
        };

        // The portal settings come through GetViewData under the "PortalSetting" key, with
        // GetPortalSetting supplying the value.
        var portalSetting = await this.GetViewData(async () => await GetPortalSetting(), "PortalSetting");

        viewModel.ImgProxyPortalSetting = new ImgProxyPortalSetting()
        {
            ImgProxyEnable = portalSetting.ImgProxyEnable,
            ImgProxyHost = portalSetting.ImgProxyHost,
            ImgProxyKey = portalSetting.ImgProxyKey,
            ImgProxySalt = portalSetting.ImgProxySalt,
        };
        viewModel.PortalSetting = portalSetting;
        // These two assignments run after the settings merge, so they replace whatever the module
        // configuration held for the image proxy and the image profile.
        defaultConfig.ArticleConfig.ImgProxyPortalSetting = viewModel.ImgProxyPortalSetting;
        defaultConfig.ArticleConfig.ImageProfile = Common.Components.ImageProfileEnum.portrait;

        var path = GetViewPath(defaultViewModel, "NewspaperArticle", "NewspaperArticle.cshtml");
        return View(path, viewModel);
    }

    /// <summary>
    /// The codes are matched as text against the TypeSysParam metadata field in the filter above.
    /// </summary>
    protected class NewspaperType
    {
        public const string DailyNewspaper = "3";
        public const string WeeklyNewspaper = "7";
        public const string YearlyNewspaper = "37";
    }
}
