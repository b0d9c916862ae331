/*
 * Renders a news block module from its processed settings alone, the same steps as the category
 * component with different view names. No request data or service call is involved.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using GALREVAN.PortalModules.Base.Business;
using GALREVAN.PortalModules.Base.Models;
using Weikio.PluginFramework.Abstractions;
using GALREVAN.PortalMng.Business;

namespace GALREVAN.PortalModules.NewsArticle.NewsBlock
{
    public class NewsBlockViewComponent : BaseModuleComponent
    {
        public NewsBlockViewComponent (IServiceProvider serviceProvider, IPluginCatalog pluginCatalog, IPortalSettingService portalSettingService) :
            base(serviceProvider, pluginCatalog, portalSettingService) { }

        public override async Task<IViewComponentResult> InvokeAsync(string moduleViewModel)
        {
            // The processed model is both the input to the view lookup and the model rendered.
            var viewModel = await Process(moduleViewModel);

            // "NewsBlockDefault.cshtml" is passed as the default view file for this module.
            var viewPath = GetViewPath(viewModel, "NewsBlock", "NewsBlockDefault.cshtml");
            return View(viewPath, viewModel);
        }
    }

}
