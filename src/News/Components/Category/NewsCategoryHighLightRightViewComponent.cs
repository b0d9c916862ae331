/*
 * Renders the right-hand highlight slot of a news category page. It runs the base module
 * processing on the module JSON and re-maps the result with AutoMapperUtils. It then resolves the
 * view path for the NewsCategoryHighLightRight view and puts the categoryCode query value on the
 * model's Code, so the view receives the category code and no article data.
 */
using Microsoft.AspNetCore.Mvc;
using GALREVAN.Framework.Common;
using GALREVAN.Framework.MvcModules;
using GALREVAN.PortalModules.Base.Business;
using Weikio.PluginFramework.Abstractions;

namespace GALREVAN.PortalModules.News.Components.Category
{
    public class NewsCategoryHighLightRightViewComponent : BaseModuleComponent
    {
        public NewsCategoryHighLightRightViewComponent(IServiceProvider serviceProvider, IPluginCatalog pluginCatalog, IPortalSettingService portalSettingService, TenantSettings tenantSetting)
            : base(serviceProvider, pluginCatalog, portalSettingService, tenantSetting)
        {
        }

      
        public async override Task<IViewComponentResult> InvokeAsync(string moduleViewModel)
        {
            // Request.Query returns StringValues, so a missing key yields an empty value; on
            // conversion to the string Code, several values are joined with commas.
            var categoryCode = Request.Query["categoryCode"];
            var defaultViewModel = await Process(moduleViewModel);
            defaultViewModel = AutoMapperUtils.AutoMap<ModuleViewModel, ModuleViewModel>(defaultViewModel);
            var path = GetViewPath(defaultViewModel, "NewsCategoryHighLightRight", "NewsCategoryHighLightRight.cshtml");
            defaultViewModel.Code = categoryCode;
            return View(path, defaultViewModel);
        }
    }
}
