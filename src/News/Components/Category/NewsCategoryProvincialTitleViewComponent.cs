/*
 * Renders a title block for the category named by the request's categoryCode query value.
 * InvokeAsync maps the processed module payload to a NewsBlockViewModel and passes it to
 * GetViewModel. GetViewModel merges module settings into Config, then resolves the category and
 * the root of its path through the injected category service. The results reach the view as extra
 * MetaField entries on ModuleConfig, plus the Code property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using GALREVAN.Framework.Common;
using GALREVAN.PortalModules.Base.Business;
using GALREVAN.Framework.MvcModules;
using GALREVAN.PortalModules.News.Models;
using Weikio.PluginFramework.Abstractions;
using GALREVAN.PortalNewsMng.Business;
using GALREVAN.NewsMng.Business.Models;
using GALREVAN.Framework.Common.Extensions;

namespace GALREVAN.PortalModules.News.Components.Category
{
    public class NewsCategoryProvincialTitleViewComponent : BaseModuleComponent
    {
        #region Properties

        private readonly IPortalCategoryService _portalCategoryService;

        #endregion

        public NewsCategoryProvincialTitleViewComponent(IServiceProvider serviceProvider, IPluginCatalog pluginCatalog,
            IPortalSettingService portalSettingService, TenantSettings tenantSetting,
            IPortalCategoryService portalCategoryService)
            : base(serviceProvider, pluginCatalog, portalSettingService, tenantSetting)
        {
            _portalCategoryService = portalCategoryService;
        }

        protected virtual async Task<NewsBlockViewModel> GetViewModel(NewsBlockViewModel viewModel, NewsBlockConfigModel
            defaultConfig = null)
        {
            var categoryCode = Request.Query["categoryCode"];
            // The code is lowercased before use, so the service query and the key string given to
            // GetViewData both use the lowercase form.
            categoryCode = categoryCode.ToString().ToLower();
            var style = GetMetaFieldValue(viewModel.ModuleConfig, "Style", "");
            // A config passed in by the caller is kept; otherwise one is built from the module's
            // Style field. Module settings are then overlaid. Only after that are the two article
            // configs read under their own keys, using the overlaid config's values as defaults.
            defaultConfig ??= new NewsBlockConfigModel(style);
            defaultConfig = GetModuleSetting<NewsBlockConfigModel>(viewModel.ModuleConfig, defaultConfig);
            defaultConfig.ArticleConfig =
                GetModuleSetting<ArticleConfigModel>(viewModel.ModuleConfig, defaultConfig.ArticleConfig,
                    "ArticleConfig");
            defaultConfig.FeaturedArticleConfig =
                GetModuleSetting<ArticleConfigModel>(viewModel.ModuleConfig, defaultConfig.FeaturedArticleConfig,
                    "FeaturedArticleConfig");
            viewModel.Config = defaultConfig;

            var category = await GetViewData(
                    () => _portalCategoryService.FindCategoryByCodeAsync(GetApplicationId(), categoryCode),
                    "FindCategoryByCodeAsync" + categoryCode);

            if (category != null && !string.IsNullOrEmpty(category.CompletePath))
            {
                // The first CompletePath segment is taken as the root category's id. Example: a
                // child whose path is rootGuid/childGuid gets mainCategoryId = rootGuid, which
                // differs from its Id, so the root is fetched. A root category's path starts with
                // its own id, so the clone is used. If the segment is not a Guid, no fields are
                // added and Code is left as it was.
                if (Guid.TryParse(category.CompletePath.Split("/").FirstOrDefault(), out var mainCategoryId))
                {
                    var mainCategory = category.Clone();
                    if (mainCategoryId != category.Id)
                    {
                        // A category without a ParentId is its own main category, and a failed
                        // lookup also falls back to the current category, so mainCategory is never
                        // null here.
                        mainCategory = await GetViewData(
                            async () => category.ParentId.HasValue ? await _portalCategoryService.FindCategoryAsync(GetApplicationId(), mainCategoryId) : category,
                            "FindCategoryAsync" + mainCategoryId.ToString()) ?? category;
                    }
                 
                    // Fields are appended to any existing module config. The view gets the current
                    // category's id but the main category's name, URI and description.
                    viewModel.ModuleConfig ??= new List<Framework.Entities.Metadata.MetaField>();
                    viewModel.ModuleConfig.Add(new Framework.Entities.Metadata.MetaField()
                        { FieldName = "CategoryId", FieldValues = category.Id.ToString() });
                    viewModel.ModuleConfig.Add(new Framework.Entities.Metadata.MetaField()
                        { FieldName = "MainCategoryName", FieldValues = mainCategory.Name });
                    viewModel.ModuleConfig.Add(new Framework.Entities.Metadata.MetaField()
                        { FieldName = "MainCategoryUri", FieldValues = mainCategory.SeoUri });
                    viewModel.ModuleConfig.Add(new Framework.Entities.Metadata.MetaField()
                        { FieldName = "Description", FieldValues = mainCategory.Description });
                    viewModel.Code = category.Code;
                }
            }

            return viewModel;
        }

        public override async Task<IViewComponentResult> InvokeAsync(string moduleViewModel)
        {
            var defaultViewModel = await Process(moduleViewModel);
            var viewModel = defaultViewModel.AutoMap<ModuleViewModel, NewsBlockViewModel>();
            viewModel = await GetViewModel(viewModel);
            var view = GetViewPath(defaultViewModel, "NewsCategoryProvincialTitle", "NewsCategoryProvincialTitle.cshtml");

            return View(view, viewModel);
        }
    }
}
