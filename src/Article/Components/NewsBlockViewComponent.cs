/*
 * Renders a news block module without any data lookup of its own: the module settings are
 * processed and passed straight to the view, which is resolved from those settings with
 * NewsBlockDefault.cshtml as the default name.
 */
using Microsoft.AspNetCore.Mvc;
using GALREVAN.PortalMng.Business;
using GALREVAN.PortalModules.Base.Business;
using GALREVAN.PortalModules.Base.Models;
using System;
using System.Threading.Tasks;
using Weikio.PluginFramework.Abstractions;

namespace GALREVAN.PortalModules.Article.Components
{
    public class NewsBlockViewComponent : BaseModuleComponent
    {
        public NewsBlockViewComponent(IServiceProvider serviceProvider,
            IPluginCatalog pluginCatalog,
            IPortalSettingService portalSettingService
             ) : base(serviceProvider: serviceProvider, pluginCatalog: pluginCatalog, portalSettingService: portalSettingService)
        {

        }

        public override async Task<IViewComponentResult> InvokeAsync(string moduleViewModel)
        {
            // There is no query or id check, so a view is returned whenever processing succeeds.
            ModuleViewModel viewModel = await Process(moduleViewModel);
            var viewPath = GetViewPath(viewModel, "NewsBlock", "NewsBlockDefault.cshtml");
            return View(viewPath, viewModel);
        }
    }
}
