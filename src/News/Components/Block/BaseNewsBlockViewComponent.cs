/*
 * Renders a configurable block of news articles. A default configuration for the block's style is
 * merged with the module's stored settings. Regular and featured articles are then fetched by
 * category code, and lists that come up short are topped up from the title category. Category and
 * sub-category links can be attached for the view. InvokeAsync maps the incoming module data to a
 * NewsBlockViewModel, runs GetViewModel, and picks a view from ModuleName. GetViewModel changes
 * one config object in place and passes extra view values as MetaField entries appended to
 * ModuleConfig.
 */
using System;
using Serilog;
using GALREVAN.Framework.Entities.Metadata;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GALREVAN.Framework.Common;
using GALREVAN.NewsMng.Business.Models;
using GALREVAN.PortalModules.Base.Business;
using GALREVAN.PortalModules.Base.Helper;
using GALREVAN.PortalMng.Business.Models;
using GALREVAN.PortalNewsMng.Business;
using Weikio.PluginFramework.Abstractions;
using Newtonsoft.Json;
using GALREVAN.Framework.MvcModules;
using GALREVAN.PortalModules.News.Models;
using GALREVAN.PortalNewsMng.Business.Models;

namespace GALREVAN.PortalModules.News.Components.Block
{
    /// <summary>
    /// Subclasses can change the view by overriding ModuleName, or override GetViewModel and call
    /// it with their own default config.
    /// </summary>
    public class BaseNewsBlockViewComponent : BaseModuleComponent
    {
        private readonly IPortalArticleService _portalArticleService;
        private readonly IPortalCategoryService _portalCategoryService;
        /// <summary>
        /// InvokeAsync passes this name to GetViewPath together with "&lt;ModuleName&gt;.cshtml".
        /// </summary>
        protected virtual string ModuleName { get; } = "NewsBlock";

        public BaseNewsBlockViewComponent(IServiceProvider serviceProvider,
            IPluginCatalog pluginCatalog,
            IPortalSettingService portalSettingService,
            TenantSettings tenantSetting,
            IPortalArticleService portalArticleService,
            IPortalCategoryService portalCategoryService
        ) : base(
            serviceProvider, pluginCatalog, portalSettingService, tenantSetting)
        {
            _portalArticleService = portalArticleService;
            _portalCategoryService = portalCategoryService;
        }

        /// <summary>
        /// The config is built in three layers: defaults for the style, then module settings for
        /// the whole config, then module settings for each nested config under its own prefix.
        /// </summary>
        protected virtual async Task<NewsBlockViewModel> GetViewModel(NewsBlockViewModel viewModel, NewsBlockConfigModel defaultConfig = null)
        {
            Log.Debug("Render block" + viewModel.Title);
            // Style picks the default config and later decides the category-link layout. An empty
            // FeaturedSort falls back to Sort when featured articles are fetched on their own.
            var style = GetMetaFieldValue(viewModel.ModuleConfig, "Style", "");
            var dataSortOrder = GetMetaFieldValue(viewModel.ModuleConfig, "Sort", "");
            var featuredSort = GetMetaFieldValue(viewModel.ModuleConfig, "FeaturedSort", "");
            var appId = GetApplicationId();
            var portalSetting = await GetPortalSetting();
            //Khởi tạo Config ban đầu
            if (defaultConfig == null)
            {
                defaultConfig = new NewsBlockConfigModel(style);
            }
            // Whole-config settings are applied first, so the nested ArticleConfig,
            // FeaturedArticleConfig and SliderConfig calls start from what this call left.
            defaultConfig = GetModuleSetting(
                viewModel.ModuleConfig,
                defaultConfig,
                "");
            //Ghi đè config từ config Module
            defaultConfig.ArticleConfig = GetModuleSetting(
                viewModel.ModuleConfig,
                defaultConfig.ArticleConfig,
                "ArticleConfig");
            defaultConfig.FeaturedArticleConfig = GetModuleSetting(
                viewModel.ModuleConfig,
                defaultConfig.FeaturedArticleConfig,
                "FeaturedArticleConfig");
            defaultConfig.SliderConfig = GetModuleSetting(
                viewModel.ModuleConfig,
                defaultConfig.SliderConfig,
                "SliderConfig");
            
            viewModel.Config = defaultConfig;

            //Gán config PortalSetting
            ImgProxyPortalSetting imgProxyPortalSetting = new ImgProxyPortalSetting()
            {
                ImgProxyEnable = portalSetting.ImgProxyEnable,
                ImgProxyHost = portalSetting.ImgProxyHost,
                ImgProxyKey = portalSetting.ImgProxyKey,
                ImgProxySalt = portalSetting.ImgProxySalt
            };
            //Khởi tạo config cho các Model con (để xử lý phần html)
            defaultConfig.ArticleConfig.ImgProxyPortalSetting = imgProxyPortalSetting;
            // Both article configs share one ImgProxyPortalSetting instance; SliderConfig is not
            // given one.
            defaultConfig.FeaturedArticleConfig.ImgProxyPortalSetting = imgProxyPortalSetting;
            // A categoryCode query value only fills gaps. With no configured CategoryCode,
            // categoryCode=sport gives CategoryCode "sport-highlight-bottom" (the default suffix)
            // and TitleCategoryCode "sport". A configured CategoryCode is kept, and only an empty
            // TitleCategoryCode is taken from the query.
            if (!string.IsNullOrEmpty(Request.Query["categoryCode"]))
            {
                if (string.IsNullOrEmpty(defaultConfig.CategoryCode))
                {
                    var suffix = PortalHelper.GetMetaFieldValue(viewModel.ModuleConfig, "SuffixCode", "-highlight-bottom");
                    defaultConfig.CategoryCode = Request.Query["categoryCode"] + suffix;

                    defaultConfig.TitleCategoryCode = Request.Query["categoryCode"];
                }

                if (string.IsNullOrEmpty(defaultConfig.TitleCategoryCode))
                {
                    defaultConfig.TitleCategoryCode = Request.Query["categoryCode"];
                }
            }

            viewModel.ArticlesModel = new List<PortalArticleModel>();
            viewModel.FeaturedArticlesModel = new List<PortalArticleModel>();
            // When featured articles are the newest, or come from the same category, a single
            // fetch of N+F articles is split. For example, N=5 and F=2 fetch 7: the first 2 become
            // featured and the rest regular.
            if (defaultConfig.ShowFeatured && defaultConfig.ShowFeaturedType == "newest")
            {
                var allArticles = (await GetArticlesData(
                    appId,
                    defaultConfig.NumberOfArticles + defaultConfig.NumberOfFeaturedArticles,
                    defaultConfig.CategoryCode,
                    dataSortOrder)).ToList();

                viewModel.FeaturedArticlesModel = allArticles.Take(defaultConfig.NumberOfFeaturedArticles).ToList();

                viewModel.ArticlesModel = allArticles.Skip(defaultConfig.NumberOfFeaturedArticles).ToList();
            }
            else if (defaultConfig.ShowFeatured && defaultConfig.CategoryCode == defaultConfig.CategoryFeaturedCode)
                {
                    var allArticles = (await GetArticlesData(
                        appId,
                        defaultConfig.NumberOfArticles + defaultConfig.NumberOfFeaturedArticles,
                        defaultConfig.CategoryCode,
                        dataSortOrder)).ToList();
    
                    viewModel.FeaturedArticlesModel = allArticles.Take(defaultConfig.NumberOfFeaturedArticles).ToList();
    
                    viewModel.ArticlesModel = allArticles.Skip(defaultConfig.NumberOfFeaturedArticles).ToList();
                }
            else
            {
                viewModel.ArticlesModel = (await GetArticlesData(
                    appId,
                    defaultConfig.NumberOfArticles,
                    defaultConfig.CategoryCode,
                    dataSortOrder)).ToList();
                if (defaultConfig.ShowFeatured)
                {
                    viewModel.FeaturedArticlesModel = (await GetArticlesData(
                        appId,
                        defaultConfig.NumberOfFeaturedArticles,
                        defaultConfig.CategoryFeaturedCode,
                        string.IsNullOrEmpty(featuredSort) ? dataSortOrder : featuredSort
                        )).ToList();
                }
                else
                {
                    // Zeroing the featured count keeps the shortfall below from filling a featured
                    // list that is not shown.
                    defaultConfig.NumberOfFeaturedArticles = 0;
                }
            }


            // Each shortfall is how far a list falls below its configured size, and
            // SkipRecordNumber extra items are requested so they can be dropped. Example: 3 of 5
            // regular, 0 of 2 featured and skip 1 give 2+2+1 = 5 fetched from TitleCategoryCode.
            var numberOfExtendArticle = defaultConfig.NumberOfArticles - viewModel.ArticlesModel.Count();
            var numberOfExtendFeaturedArticle = defaultConfig.NumberOfFeaturedArticles - viewModel.FeaturedArticlesModel.Count();
            var extendArticles = numberOfExtendArticle + numberOfExtendFeaturedArticle + defaultConfig.SkipRecordNumber;
            if (extendArticles > 0 && defaultConfig.AutoFillArticleByTitleCategoryCode)
            {
                var extendArticlesModel = (await GetArticlesData(
                    appId,
                    extendArticles,
                    defaultConfig.TitleCategoryCode,
                    dataSortOrder)).ToList();
                // Drops SkipRecordNumber items, or all items when fewer came back, leaving an
                // empty list instead of an error.
                extendArticlesModel = extendArticlesModel.Skip(extendArticlesModel.Count >= defaultConfig.SkipRecordNumber ? defaultConfig.SkipRecordNumber : extendArticlesModel.Count).ToList();
                // The first numberOfExtendFeaturedArticle fill-ins go to featured and the next
                // numberOfExtendArticle to regular. In the example, the 4 items left after the
                // skip give featured items 1-2 and regular items 3-4.
                if (extendArticlesModel.Count > numberOfExtendArticle)
                {
                    viewModel.ArticlesModel.AddRange(extendArticlesModel.Skip(numberOfExtendFeaturedArticle).Take(numberOfExtendArticle));
                    if (extendArticlesModel.Count > numberOfExtendArticle)
                    {
                        viewModel.FeaturedArticlesModel.AddRange(extendArticlesModel.Take(numberOfExtendFeaturedArticle));
                    }
                }
                else
                {
                    // When there are too few fill-ins to split, all of them go to the regular list
                    // and the featured list stays short.
                    viewModel.ArticlesModel.AddRange(extendArticlesModel.Take(extendArticlesModel.Count));
                }

            }

            #region GetDataCategoryLink

            // Each early return below keeps the articles already loaded; only the category link
            // data is missing.
            if (!defaultConfig.ShowCategoryLink)
            {
                return viewModel;
            }
            // Cached under a key built from the title category code; published categories with
            // that code are requested and the first one is used.
            var category = await GetViewData(
                () => _portalCategoryService.GetPublishedCategoriesAsync(appId, new CategoryQueryModel()
                {
                    CategoryCodes = new[] { defaultConfig.TitleCategoryCode },
                    IsPublish = true
                }),
                "GetPublishedCategoriesAsync" + defaultConfig.TitleCategoryCode);
            if (category == null)
            {
                return viewModel;
            }
            if (category.Content == null || !category.Content.Any())
            {
                return viewModel;
            }
            var categoryFirst = category.Content.FirstOrDefault();

            viewModel.ModuleConfig ??= new List<MetaField>();
            if (categoryFirst == null)
            {
                return viewModel;
            }
            viewModel.ModuleConfig.Add(new MetaField()
            {
                FieldName = "TitleCategoryName",
                FieldValues = categoryFirst.Name
            });
            viewModel.ModuleConfig.Add(new MetaField()
            {
                FieldName = "TitleCategoryUri",
                FieldValues = categoryFirst.SeoUri
            });

            // Sub-categories load only when sub-category links are on or the style is NewsPodcast,
            // NewsTitleCategoryTag or NewsTitleCategorySelect. NewsProvincial needs
            // ShowSubCategoryLink to get past this point.
            if (!defaultConfig.ShowSubCategoryLink && style != "NewsPodcast" && style != "NewsTitleCategoryTag" && style != "NewsTitleCategorySelect")
            {
                return viewModel;
            }
            var subCategory = await GetViewData(() => _portalCategoryService.GetSubCategoryAsync(appId, categoryFirst.Id), "GetSubCategoryAsync" + categoryFirst.Id);
            // The select style lists every sub-category in ListRelativeCategory, whether or not it
            // has articles.
            if (style == "NewsTitleCategorySelect")
            {
                viewModel.ModuleConfig.Add(new MetaField()
                {
                    FieldName = "ListRelativeCategory",
                    FieldSelectionValues = subCategory.Select(x => new MetaKeyValue()
                    {
                        Key = x.Name,
                        Value = x.SeoUri,
                        Code = x.Id.ToString()
                    }).ToList()
                });
            }

            // These styles replace the fetched articles with one top article per sub-category. A
            // sub-category is linked only when it has an article, so article i matches link i.
            // Other styles link every sub-category without fetching articles.
            if (style == "NewsPodcast" || style == "NewsProvincial" || style == "NewsTitleCategoryTag" || style == "NewsTitleCategorySelect")
            {
                List<MetaKeyValue> listMetaKeyValue = new List<MetaKeyValue>();
                List<MetaKeyValue> listMetaRelativeCategoryDescription = new List<MetaKeyValue>();
                viewModel.ArticlesModel = new List<PortalArticleModel>();

                foreach (var itemCategory in subCategory)
                {
                    var articles = (await GetArticlesData(
                        appId,
                        1,
                        itemCategory.Code,
                        dataSortOrder
                    )).ToList();

                    if (articles.Any())
                    {
                        viewModel.ArticlesModel.Add(articles[0]);

                        listMetaKeyValue.Add(new MetaKeyValue()
                        {
                            Key = itemCategory.Name,
                            Value = itemCategory.SeoUri,
                            Code = itemCategory.Id.ToString()
                        });
                        // A RelativeCategory field is added on each hit, but all of them point to
                        // the same listMetaKeyValue, so each ends up holding the full list. The
                        // NewsProvincial description fields work the same way.
                        viewModel.ModuleConfig.Add(new MetaField()
                        {
                            FieldName = "RelativeCategory",
                            FieldSelectionValues = listMetaKeyValue
                        });
                        if (style == "NewsProvincial")
                        {
                            listMetaRelativeCategoryDescription.Add(new MetaKeyValue()
                            {
                                Value = itemCategory.Description
                            });
                            viewModel.ModuleConfig.Add(new MetaField()
                            {
                                FieldName = "RelativeCategoryDescription",
                                FieldSelectionValues = listMetaRelativeCategoryDescription
                            });
                        }

                    }
                }
            }
            else viewModel.ModuleConfig.Add(new MetaField()
            {
                FieldName = "RelativeCategory",
                FieldSelectionValues = subCategory.Select(x => new MetaKeyValue()
                {
                    Key = x.Name,
                    Value = x.SeoUri,
                    Code = x.Id.ToString()
                }).ToList()
            });
            #endregion
            return viewModel;
        }

        /// <summary>
        /// Process and AutoMap turn the raw module string into a NewsBlockViewModel. No default
        /// config is passed here, so the style alone sets the defaults.
        /// </summary>
        public override async Task<IViewComponentResult> InvokeAsync(string moduleViewModel)
        {
            var viewModel = (await Process(moduleViewModel)).AutoMap<ModuleViewModel, NewsBlockViewModel>();
            viewModel = await GetViewModel(viewModel);
            var viewPath = this.GetViewPath(viewModel, ModuleName, $"{ModuleName}.cshtml");
            return View(viewPath, viewModel);
        }

        /// <summary>
        /// An empty category code returns an empty list without calling the service. Otherwise the
        /// service's top list for the code and sort is cut to pageSize after the call; for example,
        /// pageSize 1 keeps only the first article.
        /// </summary>
        private async Task<IEnumerable<PortalArticleModel>> GetArticlesData(Guid appId, int pageSize, string categoryCode, string dataSortOrder)
        {
            if (string.IsNullOrEmpty(categoryCode))
            {
                return new List<PortalArticleModel>();
            }
            var listPortalArticleModel = await _portalArticleService.GetTopArticlesByCategoryAsync(appId, categoryCode, dataSortOrder);
            listPortalArticleModel = listPortalArticleModel.Take(pageSize);
            return listPortalArticleModel;
        }
    }

    /// <summary>
    /// A concrete component that keeps the base ModuleName "NewsBlock" and all base behaviour.
    /// </summary>
    public class NewsBlockViewComponent : BaseNewsBlockViewComponent
    {
        public NewsBlockViewComponent(
            IServiceProvider serviceProvider,
            IPluginCatalog pluginCatalog,
            IPortalSettingService portalSettingService,
            TenantSettings tenantSetting,
            IPortalArticleService portalArticleService,
            IPortalCategoryService portalCategoryService
        ) : base(
            serviceProvider, pluginCatalog, portalSettingService, tenantSetting, portalArticleService, portalCategoryService)
        {
        }
    }

}
