/*
 * Renders the video highlight slot of a news category page. It runs the base module processing on
 * the module JSON and re-maps the result with AutoMapperUtils. It then picks the view through
 * GetViewPath with the NewsCategoryHighLightVideo names and hands the view the category code from
 * the query in Code. No articles are loaded here.
 */
using Microsoft.AspNetCore.Mvc;
using GALREVAN.Framework.Common;
using GALREVAN.Framework.MvcModules;
using GALREVAN.PortalModules.Base.Business;
using GALREVAN.PortalModules.News.Models;
using Weikio.PluginFramework.Abstractions;

namespace GALREVAN.PortalModules.News.Components.Category
{
    public class NewsCategoryHighLightVideoViewComponent : BaseModuleComponent
    {
        public NewsCategoryHighLightVideoViewComponent(IServiceProvider serviceProvider, IPluginCatalog pluginCatalog, IPortalSettingService portalSettingService, TenantSettings tenantSetting)
            : base(serviceProvider, pluginCatalog, portalSettingService, tenantSetting)
        {
        }

        public override async Task<IViewComponentResult> InvokeAsync(string moduleViewModel)
        {
            var categoryCode = Request.Query["categoryCode"];
            var defaultViewModel = await Process(moduleViewModel);
            defaultViewModel = AutoMapperUtils.AutoMap<ModuleViewModel, ModuleViewModel>(defaultViewModel);

            var path = GetViewPath(defaultViewModel, "NewsCategoryHighLightVideo", "NewsCategoryHighLightVideo.cshtml");
            // Code is filled only after the view path is resolved, so GetViewPath sees the
            // processed module model without the category code.
            defaultViewModel.Code = categoryCode;
            return View(path, defaultViewModel);
        }
    }
}
