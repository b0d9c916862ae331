/*
 * Builds the title block for a news category page. The categoryCode from the query string is
 * looked up, its top-level category is found from the first segment of its stored path, and that
 * top-level category's sub-categories become the related-category list. InvokeAsync runs the base
 * module processing, maps the result to a NewsBlockViewModel, lets GetViewModel fill in the
 * configuration and category data, then renders the resolved view. GetViewModel hands its category
 * data to the view by appending meta fields to ModuleConfig, not through dedicated properties.
 */
using Microsoft.AspNetCore.Mvc;
using GALREVAN.FileManagementService.Business;
using GALREVAN.Framework.Common;
using GALREVAN.Framework.MvcModules;
using GALREVAN.NewsMng.Business.Models;
using GALREVAN.PortalModules.Base.Business;
using GALREVAN.PortalModules.News.Models;
using GALREVAN.PortalNewsMng.Business;
using GALREVAN.PortalNewsMng.Business.Models;
using GALREVAN.RatingService.Business;
using Weikio.PluginFramework.Abstractions;
using GALREVAN.Framework.Common.Extensions;
using System.Collections.Generic;

namespace GALREVAN.PortalModules.News.Components.Category
{
    /// <summary>
    /// Tin tức
    /// </summary>
    public class NewsCategoryTitleViewComponent : BaseModuleComponent
    {
        private readonly IPortalCategoryService _portalCategoryService;

        public NewsCategoryTitleViewComponent(IServiceProvider serviceProvider, IPluginCatalog pluginCatalog,
            IPortalSettingService portalSettingService, TenantSettings tenantSetting,
            IPortalCategoryService portalCategoryService) : base(serviceProvider, pluginCatalog, portalSettingService, tenantSetting)
        {
            _portalCategoryService = portalCategoryService;
        }

        protected virtual async Task<NewsBlockViewModel> GetViewModel(NewsBlockViewModel viewModel, NewsBlockConfigModel? defaultConfig = null)
        {
            var categoryCode = Request.Query["categoryCode"];
            // The query value is lower-cased before the lookup and before it is joined into the
            // GetViewData key string, so codes that differ only in case produce the same key.
            categoryCode = categoryCode.ToString().ToLower();

            // The Style meta field seeds a default config only when the caller passes none.
            // Settings from ModuleConfig are then layered over it, and the two article sub-configs
            // are read separately under their own field names.
            var style = GetMetaFieldValue(viewModel.ModuleConfig, "Style");

            if (defaultConfig == null)
            {
                defaultConfig = new NewsBlockConfigModel(style);
            }

            defaultConfig = GetModuleSetting(viewModel.ModuleConfig, defaultConfig);

            defaultConfig.ArticleConfig = GetModuleSetting<ArticleConfigModel>(viewModel.ModuleConfig, defaultConfig.ArticleConfig, "ArticleConfig");
            defaultConfig.FeaturedArticleConfig = GetModuleSetting<ArticleConfigModel>(viewModel.ModuleConfig, defaultConfig.FeaturedArticleConfig, "FeaturedArticleConfig");
            viewModel.Config = defaultConfig;

            // Lấy thông tin category hiện tại
            var category = await GetViewData(async () => await _portalCategoryService.FindCategoryByCodeAsync(GetApplicationId(), categoryCode), "FindCategoryByCodeAsync" + categoryCode);

            // With no matching category, or one with an empty CompletePath, the model is returned
            // with only Config set and Code left as mapped.
            if (category != null && !string.IsNullOrEmpty(category.CompletePath))
            {
                // The first segment of CompletePath is taken as the top-level category id. For
                // example, a path "R/C" whose first part R parses as a Guid makes R the main
                // category. A category whose path starts with its own Id is its own main category
                // and keeps the clone. If the segment is not a Guid, no category data is added.
                if (Guid.TryParse(category.CompletePath.Split("/").FirstOrDefault(), out Guid mainCategoryId))
                {
                    var mainCategory = category.Clone();
                    // A category without a parent is used as its own main category with no second
                    // lookup, and a lookup that returns null also falls back to the current
                    // category.
                    if (mainCategoryId != category.Id)
                    {
                        // Lấy thông tin category cha
                        mainCategory = await GetViewData(async () => category.ParentId == null ? category : await _portalCategoryService.FindCategoryAsync(GetApplicationId(), mainCategoryId), "FindCategoryAsync" + mainCategoryId.ToString()) ?? category;
                    }
                    // Lấy danh sách các danh mục liên quan
                    var categories = await GetViewData(async () => await _portalCategoryService.GetSubCategoryAsync(GetApplicationId(), mainCategoryId), "GetSubCategoryAsync" + mainCategoryId.ToString());


                    // ModuleConfig is created if absent. The appended fields (current id, main
                    // category name and URI, related list) are what the view reads, and each call
                    // appends them again to whatever list it was given.
                    viewModel.ModuleConfig ??= new List<Framework.Entities.Metadata.MetaField>();
                    viewModel.ModuleConfig.Add(new Framework.Entities.Metadata.MetaField { FieldName = "CategoryId", FieldValues = category.Id.ToString() });
                    viewModel.ModuleConfig.Add(new Framework.Entities.Metadata.MetaField { FieldName = "MainCategoryName", FieldValues = mainCategory.Name });
                    viewModel.ModuleConfig.Add(new Framework.Entities.Metadata.MetaField { FieldName = "MainCategoryUri", FieldValues = mainCategory.SeoUri });
                    // Each related sub-category becomes a key/value pair of its name and SEO URI,
                    // with its Id as Code.
                    viewModel.ModuleConfig.Add(new Framework.Entities.Metadata.MetaField
                    {
                        FieldName = "RelativeCategory", FieldSelectionValues = categories.Select(x => new Framework.Entities.Metadata.MetaKeyValue { Key = x.Name, Value = x.SeoUri, Code = x.Id.ToString() }).ToList()
                    });
                    viewModel.Code = category.Code;
                }
            }
            return viewModel;
        }

        public override async Task<IViewComponentResult> InvokeAsync(string moduleViewModel)
        {
            var viewModel = await Process(moduleViewModel);
            var moduleNewsBlockViewModel = AutoMapperUtils.AutoMap<ModuleViewModel, NewsBlockViewModel>(viewModel);

            // GetViewModel must run after the mapping because it reads ModuleConfig from the
            // mapped model, while the view path is resolved from the processed ModuleViewModel.
            moduleNewsBlockViewModel = await GetViewModel(moduleNewsBlockViewModel);

            string view = GetViewPath(viewModel, "NewsCategoryTitle", "NewsCategoryTitle.cshtml");

            return View(view, moduleNewsBlockViewModel);
        }
    }
}
