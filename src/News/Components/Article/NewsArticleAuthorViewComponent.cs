/*
 * A view component that changes nothing in BaseNewsArticleComponent except the module name it
 * reports; its constructor passes all five dependencies straight to the base class.
 */
using System;
using GALREVAN.PortalModules.Base.Business;

using Weikio.PluginFramework.Abstractions;
using GALREVAN.PortalModules.News.Models;
using GALREVAN.PortalNewsMng.Business;
using GALREVAN.Framework.MvcModules;

namespace GALREVAN.PortalModules.News.Components.Article
{
    public class NewsArticleAuthorViewComponent : BaseNewsArticleComponent
    {
        /// <summary>
        /// This name is the only thing that separates this component from its base class.
        /// </summary>
        protected override string ModuleName { get; } = "NewsArticleAuthor";
        public NewsArticleAuthorViewComponent(
            IServiceProvider serviceProvider,
            IPluginCatalog pluginCatalog,
            IPortalSettingService portalSettingService,
            TenantSettings tenantSetting,
            IPortalArticleService portalArticleService
        ) : base(serviceProvider, pluginCatalog, portalSettingService, tenantSetting, portalArticleService)
        {
        }
    }
}
