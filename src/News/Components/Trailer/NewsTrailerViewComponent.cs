/*
 * Renders a trailer block showing the newest published articles from one category. InvokeAsync
 * resolves the module settings and reads CategoryCode and NumberOfTrailer from the module config.
 * It fetches that many articles through the portal article service. It then copies the portal's
 * image proxy settings into the view model and the article config before choosing the view.
 */
using Microsoft.AspNetCore.Mvc;
using GALREVAN.Framework.Common;
using GALREVAN.Framework.MvcModules;
using GALREVAN.NewsMng.Business.Models;
using GALREVAN.PortalModules.Base.Business;
using GALREVAN.PortalModules.News.Models;
using GALREVAN.PortalMng.Business.Models;
using GALREVAN.PortalNewsMng.Business;
using System.Linq;
using System.Threading.Tasks;
using Weikio.PluginFramework.Abstractions;

namespace GALREVAN.PortalModules.News.Components.Trailer
{
    public class NewsTrailerViewComponent : BaseModuleComponent
    {
        /// <summary>
        /// Supplies the articles; the base class receives the other injected dependencies.
        /// </summary>
        private readonly IPortalArticleService _portalArticleService;

        public NewsTrailerViewComponent(
            System.IServiceProvider serviceProvider,
            IPluginCatalog pluginCatalog,
            IPortalSettingService portalSettingService,
            TenantSettings tenantSetting,
            IPortalArticleService portalArticleService)
            : base(serviceProvider, pluginCatalog, portalSettingService, tenantSetting)
        {
            _portalArticleService = portalArticleService;
        }

        public override async Task<IViewComponentResult> InvokeAsync(string moduleViewModel)
        {
            // Set default setting from root app
            var defaultViewModel = await Process(moduleViewModel);

            // Process runs first because its module view model supplies the ModuleConfig read
            // below and the view path chosen at the end.
            var viewModel = defaultViewModel.AutoMap<ModuleViewModel, NewsTrailerViewModel>();

            var applicationId = GetApplicationId();
            var categoryCode = GetMetaFieldValue(viewModel.ModuleConfig, "CategoryCode", "");
            var strNumberOfTrailer = GetMetaFieldValue(viewModel.ModuleConfig, "NumberOfTrailer", "");
            // An empty or missing setting means one trailer, "4" requests four, and a non-numeric
            // value makes int.Parse throw.
            int numberOfTrailer = !string.IsNullOrEmpty(strNumberOfTrailer) ? int.Parse(strNumberOfTrailer) : 1;

            var articleConfig = GetModuleSetting<ArticleConfigModel>(viewModel.ModuleConfig, new ArticleConfigModel(), "");
            viewModel.ArticleConfig = articleConfig;

            // Page 1 with page size N, sorted by descending PublishStartDate, returns the N most
            // recently started published articles.
            var trailers = await _portalArticleService.GetArticlesByCategoryAsync(
                applicationId,
                categoryCode,
                new PublishedArticleQueryModel() { CurrentPage = 1, IsPublish = true, PageSize = numberOfTrailer, Sort = "-PublishStartDate" }
                );
            viewModel.Trailers = trailers.ToList();

            var portalSetting = await GetPortalSetting();
            viewModel.ImgProxyPortalSetting = new ImgProxyPortalSetting()
            {
                ImgProxyEnable = portalSetting.ImgProxyEnable,
                ImgProxyHost = portalSetting.ImgProxyHost,
                ImgProxyKey = portalSetting.ImgProxyKey,
                ImgProxySalt = portalSetting.ImgProxySalt
            };
            articleConfig.ImgProxyPortalSetting = viewModel.ImgProxyPortalSetting;
            // Trailer images use the ImageA2 profile, set alongside the proxy settings so the
            // article config carries both.
            articleConfig.ImageProfile = PortalModules.Common.Components.ImageProfileEnum.ImageA2;

            // Resolves this module's NewsTrailer view, with NewsTrailer.cshtml as the file name.
            var viewPath = this.GetViewPath<ModuleViewModel>(defaultViewModel, "NewsTrailer", "NewsTrailer.cshtml");
            return View(viewPath, viewModel);
        }
    }
}
