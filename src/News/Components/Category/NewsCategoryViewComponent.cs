/*
 * Renders the news category module by processing the module input, mapping it to a
 * NewsArticleListViewModel and passing it to the resolved NewsCategory view.
 */
using Microsoft.AspNetCore.Mvc;
using GALREVAN.Framework.Common;
using GALREVAN.Framework.MvcModules;
using GALREVAN.PortalModules.Base.Business;
using GALREVAN.PortalModules.News.Models;
using Weikio.PluginFramework.Abstractions;

namespace GALREVAN.PortalModules.News.Components.Category
{
    /// <summary>
    /// Module danh mục tin bài
    /// </summary>
    public class NewsCategoryViewComponent : BaseModuleComponent
    {
        public NewsCategoryViewComponent(IServiceProvider serviceProvider,
            IPluginCatalog pluginCatalog,
            IPortalSettingService portalSettingService, TenantSettings tenantSetting) : base(serviceProvider, pluginCatalog, portalSettingService, tenantSetting)
        {
        }

        public override async Task<IViewComponentResult> InvokeAsync(string moduleViewModel)
        {
            ModuleViewModel viewModel = await Process(moduleViewModel);
            // No articles are loaded here, so the model carries only what the mapping copies from
            // the processed module.
            var nextBlockViewModel = AutoMapperUtils.AutoMap<ModuleViewModel, NewsArticleListViewModel>(viewModel);
            var view = GetViewPath(viewModel, "NewsCategory", "NewsCategory.cshtml");

            return View(view, nextBlockViewModel);
        }
    }
}
