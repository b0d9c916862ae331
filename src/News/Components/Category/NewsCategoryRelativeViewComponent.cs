/*
 * Lists the child categories of the category named by the categoryCode query value, but only when
 * that category is a root, meaning its CompletePath begins with its own id. InvokeAsync maps the
 * processed module payload to a plain ModuleViewModel, looks the category up through the injected
 * service and appends the results to ModuleConfig. It always returns the NewsCategoryRelative
 * view, with or without the extra fields.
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
    public class NewsCategoryRelativeViewComponent : BaseModuleComponent
    {
        #region Properties

        private readonly IPortalCategoryService _portalCategoryService;

        #endregion

        public NewsCategoryRelativeViewComponent(IServiceProvider serviceProvider, IPluginCatalog pluginCatalog,
            IPortalSettingService portalSettingService, TenantSettings tenantSetting,
            IPortalCategoryService portalCategoryService)
            : base(serviceProvider, pluginCatalog, portalSettingService, tenantSetting)
        {
            _portalCategoryService = portalCategoryService;
        }

        public override async Task<IViewComponentResult> InvokeAsync(string moduleViewModel)
        {
            var categoryCode = Request.Query["categoryCode"];
            var defaultViewModel = await Process(moduleViewModel);
            var viewModel = defaultViewModel.AutoMap<ModuleViewModel, ModuleViewModel>();
            // The code is used exactly as received, without lowercasing, both for the lookup and
            // in the key string passed to GetViewData.
            var category = await GetViewData(
                    () => _portalCategoryService.FindCategoryByCodeAsync(GetApplicationId(), categoryCode),
                    "FindCategoryByCodeAsync" + categoryCode);

            if (category != null && !string.IsNullOrEmpty(category.CompletePath))
            {
                // Example: a category whose CompletePath is rootGuid/childGuid has a first segment
                // that differs from its own Id, so no fields are added. Only a category whose path
                // starts with its own id gets its children listed.
                if (Guid.TryParse(category.CompletePath.Split("/").FirstOrDefault(), out var mainCategoryId) && mainCategoryId == category.Id)
                {
                    var listSubCategory = await GetViewData(
                        () => _portalCategoryService.GetSubCategoryAsync(GetApplicationId(),
                            mainCategoryId),
                        "GetSubCategoryAsync" + mainCategoryId.ToString());
                    viewModel.ModuleConfig ??= new List<Framework.Entities.Metadata.MetaField>();
                    viewModel.ModuleConfig.Add(new Framework.Entities.Metadata.MetaField()
                        { FieldName = "CategoryId", FieldValues = category.Id.ToString() });
                    // Here each entry's Code holds the child's category code, not its id.
                    viewModel.ModuleConfig.Add(new Framework.Entities.Metadata.MetaField()
                    {
                        FieldName = "RelativeCategory",
                        FieldSelectionValues = listSubCategory.Select(x => new Framework.Entities.Metadata.MetaKeyValue()
                        {
                            Key = x.Name,
                            Value = x.SeoUri,
                            Code = x.Code.ToString()
                        }).ToList()
                    });
               }
            }

            var view = GetViewPath(defaultViewModel, "NewsCategoryRelative", "NewsCategoryRelative.cshtml");

            return View(view, viewModel);
        }
    }
}
