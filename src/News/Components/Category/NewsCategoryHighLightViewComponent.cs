/*
 * Builds the main highlight block of a news category page, split into one main article, two
 * right-hand articles and up to four bottom articles. InvokeAsync processes the module JSON, maps
 * it to NewsCategoryHighLightViewModel and passes it to GetViewModel. GetViewModel merges the
 * module settings into the block config, attaches the portal's image proxy settings and fills the
 * three slots. The main slot prefers an article filed under the category code plus "-highlight".
 * Otherwise it falls back to the newest article in the category itself.
 */
using Microsoft.AspNetCore.Mvc;
using GALREVAN.Framework.Common;
using GALREVAN.Framework.MvcModules;
using GALREVAN.PortalModules.Base.Business;
using GALREVAN.PortalModules.News.Components.Block;
using GALREVAN.PortalModules.News.Models;
using GALREVAN.PortalMng.Business.Models;
using GALREVAN.PortalNewsMng.Business;
using GALREVAN.PortalNewsMng.Business.Models;
using Weikio.PluginFramework.Abstractions;
using Microsoft.AspNetCore.WebUtilities;

namespace GALREVAN.PortalModules.News.Components.Category
{
    public class NewsCategoryHighLightViewComponent : BaseNewsBlockViewComponent
    {
        private readonly IPortalArticleService _portalArticleService;
        /// <summary>
        /// Both services go to the base block component, and the article service is also kept here
        /// for GetArticlesData.
        /// </summary>
        public NewsCategoryHighLightViewComponent(IServiceProvider serviceProvider, IPluginCatalog pluginCatalog, IPortalSettingService portalSettingService,
            TenantSettings tenantSetting, IPortalArticleService portalArticleService, IPortalCategoryService portalCategoryService)
            : base(serviceProvider, pluginCatalog, portalSettingService, tenantSetting, portalArticleService, portalCategoryService)
        {
            _portalArticleService = portalArticleService;
        }

        /// <summary>
        /// defaultConfig is optional; when null, GetModuleSetting builds the config purely from
        /// viewModel.ModuleConfig. The returned object is the same viewModel, now with Config, the
        /// three article lists and the three slot configs set.
        /// </summary>
        public async Task<NewsCategoryHighLightViewModel> GetViewModel(NewsCategoryHighLightViewModel viewModel, NewsBlockConfigModel defaultConfig = null)
        {
            // Slot sizes drive every fetch below: 1 + 2 + 4 gives totalRecord = 7.
            var numberOfHighLightMain = 1;
            var numberOfHighLightRight = 2;
            var numberOfHighLightBottom = 4;

            var appId = GetApplicationId();
            var portalSetting = await GetPortalSetting();

            // Each nested config is read from its own named section of ModuleConfig, layered over
            // whatever defaultConfig already held.
            defaultConfig = GetModuleSetting<NewsBlockConfigModel>(viewModel.ModuleConfig, defaultConfig);
            defaultConfig.ArticleConfig = GetModuleSetting<ArticleConfigModel>(viewModel.ModuleConfig, defaultConfig.ArticleConfig, "ArticleConfig");
            defaultConfig.FeaturedArticleConfig = GetModuleSetting<ArticleConfigModel>(viewModel.ModuleConfig, defaultConfig.FeaturedArticleConfig, "FeaturedArticleConfig");
            defaultConfig.SliderConfig = GetModuleSetting<SliderConfigModel>(viewModel.ModuleConfig, defaultConfig.SliderConfig, "SliderConfig");
            viewModel.Config = defaultConfig;

            var imgProxyPortalSetting = new ImgProxyPortalSetting()
            {
                ImgProxyEnable = portalSetting.ImgProxyEnable,
                ImgProxyHost = portalSetting.ImgProxyHost,
                ImgProxyKey = portalSetting.ImgProxyKey,
                ImgProxySalt = portalSetting.ImgProxySalt,
            };

            // One ImgProxyPortalSetting instance is shared by both article configs, and the
            // featured config is forced to the smallest image profile whatever the module settings
            // say.
            defaultConfig.ArticleConfig.ImgProxyPortalSetting = imgProxyPortalSetting;
            defaultConfig.FeaturedArticleConfig.ImageProfile = Common.Components.ImageProfileEnum.MinSize;
            defaultConfig.FeaturedArticleConfig.ImgProxyPortalSetting = imgProxyPortalSetting;

            // load articles featured
            var categoryCode = Request.Query["categoryCode"];
            // Because of the suffix the highlight code is never empty, so the service is queried
            // for it even when no categoryCode is in the query string.
            string highlightSuffix = "-highlight";
            string categoryHighLightCode = categoryCode + highlightSuffix ;
            var totalRecord = numberOfHighLightMain + numberOfHighLightRight + numberOfHighLightBottom;

            List<PortalArticleModel> articlesHighLightMain = new List<PortalArticleModel>();
            List<PortalArticleModel>  articlesHighLightRight  = new List<PortalArticleModel>();

            List<PortalArticleModel>  articlesHighLightBottom  = new List<PortalArticleModel>();

            // Asks for at most numberOfHighLightMain (1) article under the highlight code, newest
            // first by PublishStartDate.
            var articlesHighLight =  (await GetArticlesData(appId,numberOfHighLightMain,categoryHighLightCode, "-PublishStartDate"))?.ToList();
            if (!articlesHighLight.Any())
            {
                // Lấy ra các bài viết mới nhất, lớn hơn những bài viết ở vị trí đó
                var articles = (await GetArticlesData(appId, totalRecord, categoryCode, "-PublishStartDate"))
                    ?.ToList();
                // No highlight article: the 7 newest category articles are split by position, e.g.
                // indexes 0 → main, 1–2 → right, 3–6 → bottom. Fewer results simply leave the
                // later slots short or empty.
                articlesHighLightMain = articles.Take(numberOfHighLightMain).ToList();
                articlesHighLightRight = articles.Skip(numberOfHighLightMain).Take(numberOfHighLightRight).ToList();
                articlesHighLightBottom = articles.Skip(numberOfHighLightMain + numberOfHighLightRight).ToList();
            }
            else
            {
                 
                // A highlight article fills the main slot, so only 7 − 1 = 6 category articles are
                // fetched. The first 2 go right and the remaining up to 4 go to the bottom.
                var articles = (await GetArticlesData(appId, totalRecord - numberOfHighLightMain, categoryCode, "-PublishStartDate"))
                    ?.ToList();
                
                articlesHighLightMain = articlesHighLight.ToList();
                articlesHighLightRight = articles.Take(numberOfHighLightRight).ToList();
                articlesHighLightBottom = articles.Skip(numberOfHighLightRight).ToList(); 
                
            }
            
            
            viewModel.ArticlesHighLightMain = articlesHighLightMain;
            viewModel.ArticlesHighLightRight = articlesHighLightRight;
            viewModel.ArticlesHighLightBottom = articlesHighLightBottom;
            
            // Slot styling is fixed in code rather than read from module settings. The main slot
            // uses a large title and scales its image down from MaxSize to MinSize across desktop,
            // tablet and mobile.
            viewModel.ArticleHighLightMainConfig = new ArticleConfigModel
            {
                TitleTextSize = "2xl",
                ImageProfile = Common.Components.ImageProfileEnum.MaxSize,
                ImageProfileTablet = Common.Components.ImageProfileEnum.Large,
                ImageProfileMobile = Common.Components.ImageProfileEnum.MinSize,
                ArticleStyle = "ArticleItemImageTop",
                GridCol =  1,
            };
            // The right-hand slot stacks small image-top items in one column without the lead
            // text.
            viewModel.ArticleHighLightRightConfig = new ArticleConfigModel
            {
                TitleTextSize = "lg",
                ArticleStyle = "ArticleItemImageTop",
                ImageProfile = Common.Components.ImageProfileEnum.MinSize,
                ImageProfileTablet = Common.Components.ImageProfileEnum.MinSize,
                ImageProfileMobile = Common.Components.ImageProfileEnum.MinSize,
                GridCol = 1,
                ShowLead = false
            };
            // The bottom slot lays its up to four items out in a four-column grid with the default
            // desktop image profile.
            viewModel.ArticleHighLightBottomConfig = new ArticleConfigModel
            {
                TitleTextSize = "lg",
                ArticleStyle = "ArticleItemImageTop",
                ImageProfile = Common.Components.ImageProfileEnum.Default,
                ImageProfileTablet = Common.Components.ImageProfileEnum.MinSize,
                ImageProfileMobile = Common.Components.ImageProfileEnum.MinSize,
                GridCol =4,
                ShowLead = false
            };
            return viewModel;
        }

        /// <summary>
        /// The view path is resolved from the unmapped defaultViewModel, while the view itself
        /// receives the filled NewsCategoryHighLightViewModel.
        /// </summary>
        public override async Task<IViewComponentResult> InvokeAsync(string moduleViewModel)
        {
            var defaultViewModel = await Process(moduleViewModel);
            var viewModel = AutoMapperUtils.AutoMap<ModuleViewModel, NewsCategoryHighLightViewModel>(defaultViewModel);
            viewModel =  await GetViewModel(viewModel);
            var path = GetViewPath(defaultViewModel, "NewsCategoryHighLight", "NewsCategoryHighLight.cshtml");
            return View(path, viewModel);
        }

      
        /// <summary>
        /// Lấy dữ liệu bài viết
        /// </summary>
        /// <param name="appId">ID ứng dụng</param>
        /// <param name="pageSize">Kích thước trang</param>
        /// <param name="categoryCode">Danh mục</param>
        /// <param name="dataSortOrder">Sắp xếp dữ liệu</param>
        /// <returns></returns>
        private async Task<IEnumerable<PortalArticleModel>> GetArticlesData(Guid appId, int pageSize, string categoryCode, string dataSortOrder)
        {
            // An empty category code skips the service call and yields an empty list, which the
            // callers then split into empty slots.
            if (string.IsNullOrEmpty(categoryCode))
            {
                return new List<PortalArticleModel>();
            }
            // The service call itself takes no page size; Take(pageSize) trims the returned
            // sequence afterwards, so pageSize is an upper bound on the result.
            return ((await _portalArticleService.GetTopArticlesByCategoryAsync(
                       appId, categoryCode, dataSortOrder))
                   .Take(pageSize));
        }
    }
}
