/*
 * Renders the top banner of a category page. The module is processed, copied into a new
 * ModuleViewModel, and given the categoryCode query value as its Code before the resolved
 * NewsCategoryTop view is rendered.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Primitives;
using GALREVAN.Framework.Common;
using GALREVAN.Framework.MvcModules;
using GALREVAN.PortalModules.Base.Business;
using Weikio.PluginFramework.Abstractions;

namespace GALREVAN.PortalModules.News.Components.Category
{
    /// <summary>
    /// Banner top category
    /// </summary>
    public class NewsCategoryTopViewComponent : BaseModuleComponent
    {
        public NewsCategoryTopViewComponent(IServiceProvider serviceProvider, IPluginCatalog pluginCatalog,
            IPortalSettingService portalSettingService, TenantSettings tenantSetting) : base(serviceProvider, pluginCatalog, portalSettingService, tenantSetting)
        {
        }

        public override async Task<IViewComponentResult> InvokeAsync(string moduleViewModel)
        {
            // Unlike the title block, the code is passed on as received, without lowering its
            // case.
            StringValues categoryCode = Request.Query["categoryCode"];

            ModuleViewModel viewModel = await Process(moduleViewModel);
            var nextBlockViewModel = AutoMapperUtils.AutoMap<ModuleViewModel, ModuleViewModel>(viewModel);
            var view = GetViewPath(viewModel, "NewsCategoryTop", "NewsCategoryTop.cshtml");

            nextBlockViewModel.Code = categoryCode;

            return View(view, nextBlockViewModel);
        }
    }
}
