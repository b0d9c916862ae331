/*
 * Renders the news block module as an ASP.NET Core view component. The inherited Process turns the
 * incoming string into a ModuleViewModel, which then drives view selection and is rendered.
 */
using Microsoft.AspNetCore.Mvc;
using GALREVAN.PortalModules.Base.Business;
using GALREVAN.PortalModules.Base.Models;
using GALREVAN.PortalMng.Business;
using Weikio.PluginFramework.Abstractions;

namespace GALREVAN.PortalModules.Article.NewsBlock
{
    public class NewsBlockViewComponent : BaseModuleComponent
    {
        public NewsBlockViewComponent(IServiceProvider serviceProvider,
            IPluginCatalog pluginCatalog,
            IPortalSettingService portalSettingService

            ) : base(serviceProvider, pluginCatalog, portalSettingService)
        {
        }

        public async override Task<IViewComponentResult> InvokeAsync(string moduleViewModel)
        {
            ModuleViewModel model = await Process(moduleViewModel);
            // The path depends on the model returned by Process, so that call comes first.
            // "NewsBlock" and "NewsBlockDefault.cshtml" are the arguments handed to the inherited
            // GetViewPath alongside it.
            string viewPath = GetViewPath(model, "NewsBlock", "NewsBlockDefault.cshtml");
            return View(viewPath, model);
        }

    }
}
