/*
 * Lists published articles for the category in the query string, together with the sub-categories
 * GetSubCategoryAsync returns for it, one page at a time. GetViewModel reads paging from the
 * query, builds the category code list and fetches one page of articles. It then fills the view
 * model with the articles, the image proxy settings and a pagination model that carries the query
 * inputs and display options as JSON. InvokeAsync processes the module, maps it to a
 * NewsArticleListViewModel, runs GetViewModel and renders the resolved view.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Primitives;
using GALREVAN.FileManagementService.Business;
using GALREVAN.Framework.Common;
using GALREVAN.Framework.MvcModules;
using GALREVAN.NewsMng.Business.Models;
using GALREVAN.PortalModules.Base.Business;
using GALREVAN.PortalModules.News.Models;
using GALREVAN.PortalNewsMng.Business;
using GALREVAN.PortalNewsMng.Business.Models;
using Weikio.PluginFramework.Abstractions;

namespace GALREVAN.PortalModules.News.Components.Category
{
    /// <summary>
    /// Module tin bài liên quan
    /// </summary>
    public class NewsCategoryVideoRelativeViewComponent : BaseModuleComponent
    {
        private readonly IPortalArticleService _portalArticleService;
        private readonly IFileService _fileService;
        private readonly IPortalCategoryService _portalCategoryService;

        public NewsCategoryVideoRelativeViewComponent(IServiceProvider serviceProvider,
            IPluginCatalog pluginCatalog,
            IPortalSettingService portalSettingService, TenantSettings tenantSetting,
            IFileService fileService,
            IPortalArticleService portalArticleService,
            IPortalCategoryService portalCategoryService) : base(serviceProvider, pluginCatalog, portalSettingService, tenantSetting)
        {
            _portalArticleService = portalArticleService;
            _portalCategoryService = portalCategoryService;
        }

        protected virtual async Task<NewsArticleListViewModel> GetViewModel(NewsArticleListViewModel viewModel, NewsBlockConfigModel? defaultConfig = null)
        {
            StringValues categoryCode = Request.Query["categoryCode"];
            StringValues pageNumberValue = Request.Query["pageNumber"];
            StringValues pageSizeValue = Request.Query["pageSize"];

            // A missing or non-numeric pageNumber falls back to 1 and pageSize to 12. Numeric
            // values, including zero or negatives, are passed through unchanged.
            if (!int.TryParse(pageNumberValue, out int pageNumber))
            {
                pageNumber = 1;
            }

            if (!int.TryParse(pageSizeValue, out int pageSize))
            {
                pageSize = 12;
            }

            // Unlike the title block, no Style seed is used. Module settings and the two article
            // sub-configs are layered onto the default.
            if (defaultConfig == null)
            {
                defaultConfig = new NewsBlockConfigModel();
            }

            defaultConfig = GetModuleSetting(viewModel.ModuleConfig, defaultConfig);

            defaultConfig.ArticleConfig = GetModuleSetting<ArticleConfigModel>(viewModel.ModuleConfig, defaultConfig.ArticleConfig, "ArticleConfig");
            defaultConfig.FeaturedArticleConfig = GetModuleSetting<ArticleConfigModel>(viewModel.ModuleConfig, defaultConfig.FeaturedArticleConfig, "FeaturedArticleConfig");
            viewModel.Config = defaultConfig;

            // The list always starts with the query code as given, then gets each sub-category
            // code in lower case. For example, categoryCode=sport with sub-categories Football and
            // Tennis yields sport, football, tennis. Without a code, or when it matches no
            // category, the list holds only that first entry.
            var categoryCodes = new List<string>() { categoryCode! };
            var appId = this.GetApplicationId();
            if (!string.IsNullOrEmpty(categoryCode))
            {
                var currentCategory = await _portalCategoryService.FindCategoryByCodeAsync(appId, categoryCode);
                if (currentCategory != null)
                {
                    var subCategories = await _portalCategoryService.GetSubCategoryAsync(appId, currentCategory.Id);
                    if (subCategories != null)
                    {
                        foreach (var category in subCategories)
                        {
                            categoryCodes.Add(category.Code.ToLower());
                        }
                    }
                }
            }
            // Only published articles are requested, for the requested page and size, with the
            // sort key -PublishStartDate.
            var res = await _portalArticleService.GetArticlesPaginationAsync(appId, new PublishedArticleQueryModel
            {
                PageSize = pageSize,
                CategoryCodes = categoryCodes,
                CurrentPage = pageNumber,
                Sort = "-PublishStartDate",
                IsPublish = true
            });

            // ShowLead defaults to true when the meta field is missing or empty. Otherwise
            // Convert.ToBoolean parses it, which accepts only true or false in any letter case and
            // throws FormatException on other text.
            var showLead = string.IsNullOrEmpty(GetMetaFieldValue(viewModel.ModuleConfig, "ShowLead")) ? true : Convert.ToBoolean(GetMetaFieldValue(viewModel.ModuleConfig, "ShowLead"));
            viewModel.ShowLead = showLead;
            viewModel.ListArticleModel = res.Content.ToList();

            // A null portal setting throws NullReferenceException at the first property read
            // below.
            var portalSetting = await GetPortalSetting();
            viewModel.ImgProxyPortalSetting = new GALREVAN.PortalMng.Business.Models.ImgProxyPortalSetting
            {
                ImgProxyEnable = portalSetting!.ImgProxyEnable,
                ImgProxyHost = portalSetting.ImgProxyHost,
                ImgProxyKey = portalSetting.ImgProxyKey,
                ImgProxySalt = portalSetting.ImgProxySalt,
            };

            // These fixed display options, plus ShowLead and the image profiles from the resolved
            // config, are not applied to the articles shown now; they are only serialized into the
            // pagination model.
            var option = new ArticleConfigModel
            {
                TitleTextSize = "lg",
                ShowMainCategory = true,
                NumberOfLeadLine = 5,
                ShowPublishDate = true,
                BlockImageContainerClass = "mb-2",
                InfoClass = "mt-2",
                ShowLead = showLead,
                ImageProfile = viewModel.Config.ImageProfile,
                ImageProfileMobile = viewModel.Config.ImageProfileMobile,
                ImageProfileTablet = viewModel.Config.ImageProfileTablet
            };

            // Paging figures are copied from the service result, while the category list, article
            // options and proxy settings are carried as JSON strings. This proxy JSON holds only
            // the enable flag and host, not the key and salt set on the view model.
            // NumberOfArticle counts the articles on the returned page, not the total.
            viewModel.Pagination = new Models.LoadMoreBtnViewModel
            {
                PageSize = res.PageSize,
                CurrentPage = res.CurrentPage,
                TotalPages = res.TotalPages,
                TotalRecords = res.TotalRecords,
                NumberOfRecords = res.NumberOfRecords,
                CategoryCodes = System.Text.Json.JsonSerializer.Serialize(categoryCodes),
                ArticleConfig = System.Text.Json.JsonSerializer.Serialize(option),
                ImgProxyPortalSetting = System.Text.Json.JsonSerializer.Serialize(new GALREVAN.PortalMng.Business.Models.ImgProxyPortalSetting
                {
                    ImgProxyEnable = portalSetting.ImgProxyEnable,
                    ImgProxyHost = portalSetting.ImgProxyHost,
                }),
                ArticleStyle = "ImageTop",
                NumberOfArticle = res.Content.Count()
            };

            return viewModel;
        }

        public override async Task<IViewComponentResult> InvokeAsync(string moduleViewModel)
        {
            var viewModel = await Process(moduleViewModel);
            var nextBlockViewModel = AutoMapperUtils.AutoMap<ModuleViewModel, NewsArticleListViewModel>(viewModel);
            // The mapped model must exist before GetViewModel, which reads its ModuleConfig; the
            // view path comes from the processed ModuleViewModel.
            nextBlockViewModel = await GetViewModel(nextBlockViewModel);

            string view = GetViewPath(viewModel, "NewsCategoryVideoRelative", "NewsCategoryVideoRelative.cshtml");

            return View(view, nextBlockViewModel);
        }
    }
}
