/*
 * Renders a single news article module whose article id comes from the module's configured "Id"
 * meta field rather than from the query string. It processes the module settings first and returns
 * empty content when that field is not a GUID. Otherwise it renders the view resolved from the
 * settings, with Article.cshtml as the default name and the processed module view model as the
 * model.
 */
using Microsoft.AspNetCore.Mvc;
using GALREVAN.NewsMng.Business;
using GALREVAN.PortalMng.Business;
using GALREVAN.PortalModules.Base.Business;
using GALREVAN.PortalModules.Base.Models;
using System;
using System.Threading.Tasks;
using Weikio.PluginFramework.Abstractions;

namespace GALREVAN.PortalModules.Article.Components
{
    public class NewsArticleViewComponent : BaseModuleComponent
    {
       
        protected readonly IArticleService _articleService;      
        public NewsArticleViewComponent(IServiceProvider serviceProvider,
            IPluginCatalog pluginCatalog,
            IPortalSettingService portalSettingService,
            IArticleService articleService
             ) : base(serviceProvider: serviceProvider, pluginCatalog: pluginCatalog, portalSettingService: portalSettingService)
        {         
            _articleService = articleService;
        }
        public override async Task<IViewComponentResult> InvokeAsync(string moduleViewModel)
        {
            // Processing has to come first because the id is read from the processed module
            // configuration.
            ModuleViewModel viewModel = await Process(moduleViewModel);
            string idValue = base.GetMetaFieldValue(viewModel.ModuleConfig, "Id");
            if (!Guid.TryParse(idValue, out Guid idGuid))
            {
                return Content(string.Empty);
            }
            await _articleService.FindAsync(base.GetApplicationId(), idGuid);
            string viewPath = GetViewPath(viewModel, "Article", "Article.cshtml");
            return View(viewPath, viewModel);
        }
     
    }
}
