/*
 * Passes the categoryCode query value, as received and not lowercased, to the
 * NewsCategoryProvincial view without any category lookup. The processed module payload is mapped
 * to a new ModuleViewModel whose Code is set to that value, and the view path is chosen from the
 * module model with the component name and a default .cshtml file name.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using GALREVAN.Framework.Common;
using GALREVAN.PortalModules.Base.Business;
using GALREVAN.Framework.MvcModules;
using GALREVAN.PortalModules.News.Models;
using Weikio.PluginFramework.Abstractions;

namespace GALREVAN.PortalModules.News.Components.Category
{
    public class NewsCategoryProvincialViewComponent : BaseModuleComponent
    {
        #region Properties

        #endregion

        public NewsCategoryProvincialViewComponent(IServiceProvider serviceProvider, IPluginCatalog pluginCatalog,
            IPortalSettingService portalSettingService, TenantSettings tenantSetting)
            : base(serviceProvider, pluginCatalog, portalSettingService, tenantSetting)
        {
        }

        public override async Task<IViewComponentResult> InvokeAsync(string moduleViewModel)
        {
            var categoryCode = Request.Query["categoryCode"];
            var defaultViewModel = await Process(moduleViewModel);
            var viewModel = defaultViewModel.AutoMap<ModuleViewModel, ModuleViewModel>();

            var view = GetViewPath(defaultViewModel, "NewsCategoryProvincial", "NewsCategoryProvincial.cshtml");
            viewModel.Code = categoryCode;

            return View(view, viewModel);
        }
    }
}
