/*
 * Defines the settings for a news block and for each article item it renders, with a constructor
 * that applies named style presets. NewsBlockConfigModel extends ModuleBaseConfig and holds up to
 * two ArticleConfigModel instances, one for ordinary items and one for featured items, plus an
 * optional SliderConfigModel. Property initializers give every block its default values first. The
 * style constructor then overwrites only the members its case names, so each preset is the
 * defaults plus its own changes. ArticleConfigJsonModel repeats most ArticleConfigModel settings
 * as plain values, and nothing in these classes converts one into the other.
 */
using GALREVAN.PortalMng.Business.Models;
using GALREVAN.PortalModules.Common.Components;
using GALREVAN.PortalModules.Common.Models;

namespace GALREVAN.PortalModules.News.Models
{
	/// <summary>
	/// ClassName and BackgroundImageClass, which several presets assign, are not declared in this
	/// class and so come from ModuleBaseConfig.
	/// </summary>
	public class NewsBlockConfigModel : ModuleBaseConfig
    {
		/// <summary>
		/// These initializers run before either constructor body, so they are the starting point
		/// for every preset; a style with no matching case, including null, leaves all of them
		/// untouched.
		/// </summary>
		public string TitleClass { get; set; } = "";
		public string TitleContainerClass { get; set; } = "";
		public string SubTitleClass { get; set; } = "";
		public string DotIconSubTitleClass { get; set; } = "";
		public bool UseDotIconSubTitle { get; set; } = true;
		public string NewsBlockClass { get; set; } = "";
		public string BlockLayoutContentClass { get; set; } = "";
		/// <summary>
		/// Neither constructor assigns Style; it holds "Default" unless a caller sets it, whatever
		/// preset the constructor applied.
		/// </summary>
		public string Style { get; set; } = "Default";
		public bool AutoFillArticleByTitleCategoryCode { get; set; } = true;
		public int NumberOfArticles { get; set; } = 5;
		public int NumberOfFeaturedArticles { get; set; } = 1;
		public bool ShowFeatured { get; set; } = true;
		public string ShowFeaturedType { get; set; } = "highlight";
		public string BlockLayout { get; set; } = "BlockLayoutHorizontal";
		/// <summary>
		/// Twelve is the width the paired presets split: for example NewsFeatured gives items
		/// ColSpan 4 and the featured item 8, and 4 + 8 = 12.
		/// </summary>
		public int GridCol { get; set; } = 12;
		public ImageProfileEnum ImageProfile { get; set; } = ImageProfileEnum.featured_articles;
		public ImageProfileEnum ImageProfileTablet { get; set; } = ImageProfileEnum.featured_articles;
		public ImageProfileEnum ImageProfileMobile { get; set; } = ImageProfileEnum.featured_articles;

        /// <summary>
        /// Leaves every member at its initializer; ArticleConfig, FeaturedArticleConfig and
        /// SliderConfig have none and stay null.
        /// </summary>
        public NewsBlockConfigModel()
        {
        }
		/// <summary>
		/// Matching on style is exact and case-sensitive, and a null string simply matches no case.
		/// Only the members a case names change, so anything a preset omits keeps its initializer
		/// value.
		/// </summary>
		public NewsBlockConfigModel(string style)
		{
			switch (style)
			{
				// Sets nothing but ClassName, so no article or slider config is built and every
				// other member keeps its initializer value.
				case "Default":
					ClassName = "";
					break;
				// Featured item on the right with ordinary items beside it; the two ColSpan values
				// 4 and 8 add up to the block's GridCol of 12.
				case "NewsFeatured":
					ClassName = "";
					NumberOfArticles = 4;
					NumberOfFeaturedArticles = 1;
					ShowFeatured = true;
					ShowFeaturedType = "highlight";
					BlockLayout = "BlockLayoutGridFeaturedRight";
					GridCol = 12;

					// Items use the html profile on desktop and mobile on tablet;
					// ImageProfileMobile is not set and keeps featured_articles.
					ArticleConfig = new ArticleConfigModel
					{
						ColSpan = 4,
						GridCol = 1,
						GridRow = 100,
						ArticleStyle = "ArticleItemImageLeft",
						ShowPublishDate = false,
						ShowMainCategory = false,
						ShowLead = false,
						TitleTextSize = "sm",
						ImageProfile = ImageProfileEnum.html,
						ImageProfileTablet = ImageProfileEnum.mobile,
                        UseArticleGridTwoCol = false, // Chỉ cho 1 col
                    };

					// Only the featured item shows the publish date and lead, with a 2xl title
					// against the items' sm.
					FeaturedArticleConfig = new ArticleConfigModel
					{
						ColSpan = 8,
						GridCol = 1,
						GridRow = 1,
						ArticleStyle = "ArticleItemImageTop",
						ShowPublishDate = true,
						ShowMainCategory = false,
						ShowLead = true,
						TitleTextSize = "2xl",
						TextAlign = "left",
						ImageProfile = ImageProfileEnum.highlight,
						ImageProfileTablet = ImageProfileEnum.mobile
                    };
					break;

				// Single-column list of four image-left items with no FeaturedArticleConfig;
				// ShowFeatured and NumberOfFeaturedArticles are not assigned and keep their
				// initializer values of true and 1.
				case "HoatDongThuongTrucTinhUy":
					ClassName = "";
					NumberOfArticles = 4;
					BlockLayout = "BlockLayoutSimpleVertical";
					GridCol = 1;

					// No image profile is set, so desktop, tablet and mobile all keep
					// featured_articles.
					ArticleConfig = new ArticleConfigModel
					{
						ColSpan = 5,
						GridCol = 1,
						GridRow = 100,
						ArticleStyle = "ArticleItemImageLeft",
						ShowPublishDate = false,
						ShowMainCategory = false,
						ShowLead = false,
						TitleTextSize = "sm",
					};
					break;
				// Twelve cover-style portrait items in a horizontal slider; GridCol is not set and
				// stays 12.
				case "NewsPortrait":
					ClassName = "";
					NumberOfArticles = 12;
					ShowFeatured = false;
					BlockLayout = "BlockLayoutSliderHorizontal";
					HideNavigationSlider = true;

					ArticleConfig = new ArticleConfigModel
					{
						ArticleStyle = "ArticleItemImageCover",
						ShowPublishDate = false,
						ShowMainCategory = false,
						ShowLead = false,
						TitleTextSize = "lg",
						ImageProfile = ImageProfileEnum.portrait
					};

					// The Hide flags inside SliderConfig stay false; navigation hiding is set on
					// the block's own HideNavigationSlider instead.
					SliderConfig = new SliderConfigModel
					{
						SlidesPerView = 3,
						SlidesPerGroup = 3,
						SpaceBetween = 30
					};
					break;
				// Vertical single-column list of five items in the ArticleItemTitleNumber style,
				// with base titles and no publish date, category or lead.
				case "NewsTitleNumber":
					ClassName = "";
					NumberOfArticles = 5;
					ShowFeatured = false;
					GridCol = 1;
					BlockLayout = "BlockLayoutVertical";

					ArticleConfig = new ArticleConfigModel
					{
						ArticleStyle = "ArticleItemTitleNumber",
						ShowPublishDate = false,
						ShowMainCategory = false,
						ShowLead = false,
						TitleTextSize = "base"
					};
					break;
				// Mirror of NewsHighLightRight: only BlockLayout and the item ArticleStyle swap
				// Left for Right, and ColSpan 6 + 6 fills GridCol 12.
				case "NewsHighLightLeft":
					ClassName = "";
					NumberOfArticles = 4;
					ShowFeatured = true;
					ShowSubCategoryLink = false;
					NumberOfFeaturedArticles = 1;
					BlockLayout = "BlockLayoutGridFeaturedLeft";
					GridCol = 12;

					ArticleConfig = new ArticleConfigModel
					{
						ColSpan = 6,
						GridCol = 1,
						GridRow = 1,
						ArticleStyle = "ArticleItemImageLeft",
						BlockImageContainerClass = "w-1/3",
						ShowPublishDate = false,
						ShowMainCategory = false,
						ShowLead = false,
						TitleTextSize = "base",
						ImageProfile = ImageProfileEnum.featured_articles
					};
                    // Identical to the featured config in NewsHighLightRight.
                    FeaturedArticleConfig = new ArticleConfigModel
					{
						ColSpan = 6,
						GridCol = 1,
						GridRow = 1,
						ArticleStyle = "ArticleItemImageTop",
                        ShowPublishDate = false,
						ShowMainCategory = false,
						ShowLead = true,
						TitleTextSize = "xl",
						TextAlign = "left",
						ImageProfile = ImageProfileEnum.highlight,
						ImageProfileTablet = ImageProfileEnum.mobile
					};
					break;
				// Same settings as NewsHighLightLeft apart from the Right layout and image-right
				// items.
				case "NewsHighLightRight":
					ClassName = "";
					NumberOfArticles = 4;
					ShowFeatured = true;
					ShowSubCategoryLink = false;
					NumberOfFeaturedArticles = 1;
					BlockLayout = "BlockLayoutGridFeaturedRight";
					GridCol = 12;

					ArticleConfig = new ArticleConfigModel
					{
						ColSpan = 6,
						GridCol = 1,
						GridRow = 1,
						ArticleStyle = "ArticleItemImageRight",
						BlockImageContainerClass = "w-1/3",
						ShowPublishDate = false,
						ShowMainCategory = false,
						ShowLead = false,
						TitleTextSize = "base",
						ImageProfile = ImageProfileEnum.featured_articles
					};

					FeaturedArticleConfig = new ArticleConfigModel
					{
						ColSpan = 6,
						GridCol = 1,
						GridRow = 1,
						ArticleStyle = "ArticleItemImageTop",
						ShowPublishDate = false,
						ShowMainCategory = false,
						ShowLead = true,
						TitleTextSize = "xl",
						TextAlign = "left",
						ImageProfile = ImageProfileEnum.highlight,
						ImageProfileTablet = ImageProfileEnum.mobile
					};
					break;
				// Dark block: ClassName, BackgroundImageClass and TitleClass carry the black
				// background and white text, and 24 articles are requested. ShowFeatured is false
				// alongside NumberOfFeaturedArticles 1 and a FeaturedArticleConfig, and GridCol is
				// not set and stays 12.
				case "NewsHighLightSlider":
					ClassName = "p-8 max-md:p-4 max-md:-mx-4 bg-black text-white";
					NumberOfArticles = 24;
					ShowFeatured = false;
					ShowSubCategoryLink = false;
					BackgroundImageClass = "opacity-60 z-0";
					TitleClass = "text-white font-bold text-xl";
					NumberOfFeaturedArticles = 1;
					BlockLayout = "BlockLayoutGridFeaturedTop";

					// This is the only preset that sets UseSlider, with SliderClass for its
					// styling; GridCol 3 and GridRow 2 multiply to six cells, and 24 articles are
					// four times that.
					ArticleConfig = new ArticleConfigModel
					{
						UseSlider = true,
						SliderClass = "bg-black/30 backdrop-blur-sm",
						TitleClass = "font-bold",
						GridCol = 3,
						GridRow = 2,
						ArticleStyle = "ArticleItemImageLeft",
						ShowPublishDate = false,
						ShowMainCategory = false,
						ShowLead = false,
						TitleTextSize = "base",
						ImageClass = "w-[55%]",
						ImageProfile = ImageProfileEnum.html,
						ImageProfileTablet = ImageProfileEnum.mobile
					};
					// No image profile is set, so the featured config keeps featured_articles on
					// all three devices.
					FeaturedArticleConfig = new ArticleConfigModel
					{
						ArticleStyle = "ArticleItemImageHidden",
						ShowPublishDate = false,
						ShowMainCategory = false,
						ShowLead = true,
						TitleTextSize = "xl",
						TextAlign = "left",
					};
					break;
						// BlockLayoutGridFeaturedTop
					case "NewsHighLightTop":
					// Three articles under BlockLayoutGridFeaturedTop, the same layout as
					// NewsHighLightSlider but with ShowFeatured true and no background or title
					// classes.
					ClassName = "";
					NumberOfArticles = 3;
					ShowFeatured = true;
					ShowSubCategoryLink = false;
					NumberOfFeaturedArticles = 1;
					BlockLayout = "BlockLayoutGridFeaturedTop";

					// UseArticleGridTwoCol is switched off here, overriding its true default;
					// ImageClass is assigned the empty value it already has.
					ArticleConfig = new ArticleConfigModel
					{
						ArticleStyle = "ArticleItemImageLeft",
						ShowPublishDate = false,
						ShowMainCategory = false,
						ShowLead = false,
						TitleTextSize = "lg",
						ImageClass = "",		
						ImageProfile = ImageProfileEnum.html
						,
						UseArticleGridTwoCol = false
					};
					FeaturedArticleConfig = new ArticleConfigModel
					{
						ArticleStyle = "ArticleItemImageTop",
						ShowPublishDate = false,
						ShowMainCategory = false,
						ShowLead = true,
						TitleTextSize = "xl",
						TextAlign = "left",
                        ImageClass = "",
                        ImageProfile = ImageProfileEnum.highlight,
						ImageProfileTablet = ImageProfileEnum.mobile
					};
					break;
				// Block settings match NewsHighLightTop; only the article configs differ. Items
				// use ArticleItemImageHidden with base titles, and the featured item uses lg
				// titles and the html profile instead of xl and highlight.
				case "NewsHighLightTopArticleWithoutImage":
					ClassName = "";
					NumberOfArticles = 3;
					ShowFeatured = true;
					ShowSubCategoryLink = false;
					NumberOfFeaturedArticles = 1;
					BlockLayout = "BlockLayoutGridFeaturedTop";

					ArticleConfig = new ArticleConfigModel
					{
						ArticleStyle = "ArticleItemImageHidden",
						ShowPublishDate = false,
						ShowMainCategory = false,
						ShowLead = false,
						TitleTextSize = "base",						
					};
					FeaturedArticleConfig = new ArticleConfigModel
					{
						ArticleStyle = "ArticleItemImageTop",
						ShowPublishDate = false,
						ShowMainCategory = false,
						ShowLead = true,
						TitleTextSize = "lg",
						TextAlign = "left",
						ImageClass = "",
						ImageProfile = ImageProfileEnum.html,
                        ImageProfileTablet = ImageProfileEnum.mobile,
                    };
					break;
				// Four image-top items with GridCol 4, so the article count equals the column
				// count; no featured config is built.
				case "NewsHorizontal":
					ClassName = "";
					NumberOfArticles = 4;
					ShowFeatured = false;
					ShowSubCategoryLink = false;
					BlockLayout = "BlockLayoutHorizontal";
					GridCol = 4;

					ArticleConfig = new ArticleConfigModel
					{
						ArticleStyle = "ArticleItemImageTop",
						ShowPublishDate = false,
						ShowMainCategory = false,
						ShowLead = false,
						TitleTextSize = "lg",
						ImageProfile = ImageProfileEnum.html						
                    };						
					break;
				// NewsMultimedia is the only preset that sets UseNavigationSliderCustom true, and
				// it does so both on the block and inside SliderConfig; HidePaginationSlider false
				// matches its bool default.
				case "NewsMultimedia":
					ClassName = "";
					NumberOfArticles = 12;
					ShowFeatured = false;
					BlockLayout = "BlockLayoutFeatureCenter";
					TitleClass = "text-4xl";
					HidePaginationSlider = false;
					UseNavigationSliderCustom = true;

					SliderConfig = new SliderConfigModel
					{
						SlidesPerView = 3,
						SlidesPerGroup = 1,
						SpaceBetween = 30,
						UseNavigationSliderCustom = true
					};

					// ImageClass mixes breakpoint classes: full width and a fixed height below md,
					// rounded above it; tablet uses the html profile.
					ArticleConfig = new ArticleConfigModel
					{
						ArticleStyle = "ArticleItemImageTop",
						ShowPublishDate = false,
						ShowMainCategory = false,
						ShowLead = false,
						TitleTextSize = "lg",
						ImageClass = "max-md:w-full max-md:h-[22rem] md:rounded-full shadow-none",
						BlockImageClass = "shadow-none my-5",
						ImageProfile = ImageProfileEnum.featured_articles,
						ImageProfileTablet = ImageProfileEnum.html,
                    };					
					break;
				// Video block tied to the "video" title category code. It sets GetRelations and
				// ShowCategoryLink, and attaches a shared partial view path through
				// CategorySuffixPartialHtmlName. CategoryViewHorizontal is assigned twice with the
				// same value.
				case "NewsVideo":
					ClassName = "bg-gray-purple text-white font-bold max-md:px-4 max-md:pb-4 md:mb-8";
					NewsBlockClass = "md:container md:mx-auto";
					NumberOfArticles = 4;
					ShowCategoryLink = true;
					CategoryViewHorizontal = true;
					TitleCategoryCode = "video";
					ShowSubCategoryLink = true;
					CategoryViewHorizontal = true;
					GetRelations = true;
					CategorySuffixPartialHtmlName = "/Views/Shared/_SocialMultimedia.cshtml";
					ShowFeatured = true;
					NumberOfFeaturedArticles = 1;
					BlockLayout = "BlockLayoutGridFeaturedLeft";
					GridCol = 12;
					// Items span 5 columns and the featured item 7, so 5 + 7 = 12 matches GridCol;
					// neither config sets an image profile, so featured_articles applies on every
					// device.
					ArticleConfig = new ArticleConfigModel
					{
						ColSpan = 5,
						GridCol = 1,
						GridRow = 1,
						ArticleStyle = "ArticleItemVideoRight",
						ShowPublishDate = false,
						ShowMainCategory = false,
						ShowLead = false,
						TitleTextSize = "lg",
						AllowToPlayVideo = false,
                    };
					// ShowLead is false here even though LeadClass is given a white text class.
					FeaturedArticleConfig = new ArticleConfigModel
					{
						ColSpan = 7,
						GridCol = 1,
						GridRow = 1,
						ArticleStyle = "ArticleItemVideoTop",
						ShowPublishDate = false,
						ShowMainCategory = false,
						ShowLead = false,
						LeadClass = "text-white",
						TitleTextSize = "2xl",
						TextAlign = "left",
						AllowToPlayVideo = false,
                    };
					break;
				// Block settings and column split repeat NewsVideo. The article configs leave
				// AllowToPlayVideo unassigned, so it keeps the bool default false.
				case "NewsVideoPlayNotAllowed":
					ClassName = "bg-gray-purple text-white font-bold max-md:px-4 max-md:pb-4 md:mb-8";
					NewsBlockClass = "md:container md:mx-auto";
					NumberOfArticles = 4;
					ShowCategoryLink = true;
					CategoryViewHorizontal = true;
					TitleCategoryCode = "video";
					ShowSubCategoryLink = true;
					CategoryViewHorizontal = true;
					GetRelations = true;
					CategorySuffixPartialHtmlName = "/Views/Shared/_SocialMultimedia.cshtml";
					ShowFeatured = true;
					NumberOfFeaturedArticles = 1;
					BlockLayout = "BlockLayoutGridFeaturedLeft";
					GridCol = 12;
					ArticleConfig = new ArticleConfigModel
					{
						ColSpan = 5,
						GridCol = 1,
						GridRow = 1,
						ArticleStyle = "ArticleItemVideoRight",
						ShowPublishDate = false,
						ShowMainCategory = false,
						ShowLead = false,
						TitleTextSize = "lg"
					};
					FeaturedArticleConfig = new ArticleConfigModel
					{
						ColSpan = 7,
						GridCol = 1,
						GridRow = 1,
						ArticleStyle = "ArticleItemVideoTop",
						ShowPublishDate = false,
						ShowMainCategory = false,
						ShowLead = false,
						LeadClass = "text-white",
						TitleTextSize = "2xl",
						TextAlign = "left",						
					};
					break;
				// Twelve image-top items in a slider with SlidesPerView 4 and SlidesPerGroup 1;
				// navigation is hidden at block level and the custom navigation flag is set false.
				case "NewsPodcast":
					ClassName = "";
					NumberOfArticles = 12;
					ShowFeatured = false;
					BlockLayout = "BlockLayoutSliderHorizontal";
					HidePaginationSlider = false;
					UseNavigationSliderCustom = false;
					HideNavigationSlider = true;
					SliderConfig = new SliderConfigModel
					{
						SlidesPerView = 4,
						SlidesPerGroup = 1,
						SpaceBetween = 30
					};
					ArticleConfig = new ArticleConfigModel
					{
						ArticleStyle = "ArticleItemImageTop",
						ShowPublishDate = false,
						ShowMainCategory = false,
						ShowLead = false,
						TitleTextSize = "lg",
						BlockImageClass = "shadow-none my-5",
						ImageProfile = ImageProfileEnum.html,
						ImageProfileTablet = ImageProfileEnum.html,
                    };					
					break;
				// Same block settings as NewsPodcast except SlidesPerView 3; items use
				// featured_articles on desktop where NewsPodcast uses html.
				case "NewsTitleCategorySelect":
					ClassName = "";
					NumberOfArticles = 12;
					ShowFeatured = false;
					BlockLayout = "BlockLayoutSliderHorizontal";
					HidePaginationSlider = false;
					UseNavigationSliderCustom = false;
					HideNavigationSlider = true;
					SliderConfig = new SliderConfigModel
					{
						SlidesPerView = 3,
						SlidesPerGroup = 1,
						SpaceBetween = 30
					};
					ArticleConfig = new ArticleConfigModel
					{
						ArticleStyle = "ArticleItemImageTop",
						ShowPublishDate = false,
						ShowMainCategory = false,
						ShowLead = false,
						TitleTextSize = "lg",
						BlockImageClass = "shadow-none my-5",
                        ImageProfile = ImageProfileEnum.featured_articles,
                        ImageProfileTablet = ImageProfileEnum.html
                    };			
					break;
				// Two articles, one featured, under BlockLayoutGridFeaturedLeft with no ColSpan
				// values, so both configs keep the default 6 and 6 + 6 equals the unchanged
				// GridCol of 12.
				case "NewsTitleCategoryTag":
					ClassName = "";
					NumberOfArticles = 2;
					ShowFeatured = true;
					ShowSubCategoryLink = false;
					NumberOfFeaturedArticles = 1;
					BlockLayout = "BlockLayoutGridFeaturedLeft";

					ArticleConfig = new ArticleConfigModel
					{
						ArticleStyle = "ArticleItemImageTop",
						ShowPublishDate = false,
						ShowMainCategory = false,
						ShowLead = false,
						TitleTextSize = "lg",
						ImageClass = "",
					};    
					FeaturedArticleConfig = new ArticleConfigModel
					{
						ArticleStyle = "ArticleItemImageTop",
						ShowPublishDate = false,
						ShowMainCategory = false,
						ShowLead = true,
						TitleTextSize = "xl",
						TextAlign = "left",
						ImageClass = "",
					};				
					break;
				// ShowSubCategoryLink is assigned false and then true; the later assignment wins,
				// so it ends true. With NumberOfFeaturedArticles 0 and ShowFeatured false, only
				// ArticleConfig is built.
				case "NewsProvincial":
					ClassName = "";
					NumberOfArticles = 3;
					ShowFeatured = false;
					ShowSubCategoryLink = false;
					NumberOfFeaturedArticles = 0;
					BlockLayout = "BlockLayoutProvincial";
					ShowSubCategoryLink = true;
					ShowCategoryLink = true;
					GridCol = 1;

					ArticleConfig = new ArticleConfigModel
					{
						ArticleStyle = "ArticleItemImageHidden",
						ShowPublishDate = false,
						ShowMainCategory = false,
						ShowLead = false,
						TitleTextSize = "sm"
					};
					break;
				// Same assignment sequence as NewsProvincial, with five articles, GridCol 5 and
				// BlockLayoutSocialPlatform; ShowSubCategoryLink again ends true.
				case "NewsSocialPlatform":
					ClassName = "";
					NumberOfArticles = 5;
					ShowFeatured = false;
					ShowSubCategoryLink = false;
					NumberOfFeaturedArticles = 0;
					BlockLayout = "BlockLayoutSocialPlatform";
					ShowSubCategoryLink = true;
					ShowCategoryLink = true;
					GridCol = 5;

					ArticleConfig = new ArticleConfigModel
					{
						ArticleStyle = "ArticleItemImageHidden",
						ShowPublishDate = false,
						ShowMainCategory = false,
						ShowLead = false,
						TitleTextSize = "sm"
					};
					break;
				// ShowSubCategoryLink stays false here, unlike the two presets before it, and the
				// items are the only preset config with ShowMainCategory on.
				case "NewsNotification":
					ClassName = "";
					NumberOfArticles = 5;
					ShowFeatured = false;
					ShowSubCategoryLink = false;
					NumberOfFeaturedArticles = 0;
					BlockLayout = "BlockLayoutNotification";
					ShowCategoryLink = true;
					GridCol = 5;

					ArticleConfig = new ArticleConfigModel
					{
						ArticleStyle = "ArticleItemImageTop",
						ShowPublishDate = false,
						ShowMainCategory = true,
						ShowLead = false,
						TitleTextSize = "sm"
					};
					break;
			}
		}

		public bool TitleUsingH1Tag { get; set; }
		public string CategoryCode { get; set; }

		public int SkipRecordNumber { get; set; }
		public string CategoryFeaturedCode { get; set; }
		public string TitleCategoryCode { get; set; }

		public bool ShowCategoryLink { get; set; }
		public bool ShowSubCategoryLink { get; set; }

		public bool CategoryViewHorizontal { get; set; }
		public string CategorySuffixPartialHtmlName { get; set; }
		public bool ShowViewMore { get; set; }



		/// <summary>
		/// Null unless a preset or caller sets them; presets without a featured item leave
		/// FeaturedArticleConfig null.
		/// </summary>
		public ArticleConfigModel ArticleConfig { get; set; }
		public ArticleConfigModel FeaturedArticleConfig { get; set; }
		public bool GetRelations { get; set; }
		/// <summary>
		/// Built only by NewsPortrait, NewsMultimedia, NewsPodcast and NewsTitleCategorySelect, and
		/// each sets SpaceBetween to 30.
		/// </summary>
		public SliderConfigModel SliderConfig { get; set; }
		public bool HidePaginationSlider { get; set; }
		public bool HideNavigationSlider { get; set; }
		public bool UseNavigationSliderCustom { get; set; }
	}

	/// <summary>
	/// Per-item display settings. A fresh instance shows image and lead, aligns left, uses base
	/// text sizes and three lead lines, and uses featured_articles on every device.
	/// </summary>
	public class ArticleConfigModel
	{
		public bool UseSlider { get; set; }
		public string SliderClass { get; set; }
		public bool IsShowArticleInfo { get; set; }
		public int NumberOfTitleLine { get; set; }
		/// <summary>
		/// Dùng để set số chạy mặc định cho column
		/// </summary>
		/// <example>GridCol = 1</example>
		public int GridCol { get; set; } = 1;
		/// <summary>
		/// GridRow starts at 999 and ColSpan at 6; presets override these, for example GridRow 100
		/// in NewsFeatured and GridRow 1 in the highlight and video layouts.
		/// </summary>
		public int GridRow { get; set; } = 999;
		public int ColSpan { get; set; } = 6;
		public bool ShowPublishDate { get; set; }
		public string TextAlign { get; set; } = "left";
		public string ClassName { get; set; } = "";
		public string InfoClass { get; set; } = "";
		public string MainInfoClass { get; set; } = "";
		public string TitleClass { get; set; } = "";
		public bool ShowMainCategory { get; set; }
		public bool ShowCommentStatistic { get; set; }
		public bool ShowAuthor { get; set; }
		public bool ShowFeedbackStatistic { get; set; }
		public string ArticleStyle { get; set; } = "ArticleItemImageLeft";
		/// <summary>
		/// tên css để sử dụng text-md, text-xs,... | <example>none|xs|sm|md|base|lg|xl|2xl|3xl|4xl|5xl|6xl</example>
		/// </summary>
		public string TitleTextSize { get; set; } = "base";
		/// <summary>
		/// tên css để sử dụng text-md, text-xs,... | <example>none|xs|sm|md|base|lg|xl|2xl|3xl|4xl|5xl|6xl</example>
		/// </summary>
		public string LeadTextSize { get; set; } = "base";
		public int NumberOfLeadLine { get; set; } = 3;
		public string PublishDateClass { get; set; } = "";
		public bool ShowImage { get; set; } = true;
		public bool ShowLead { get; set; } = true;
		public string LeadClass { get; set; } = "";
		/// <summary>
		/// Hiển thị loại content (Video, âm thanh, hình ảnh...)
		/// </summary>
		public bool ShowContentTypeIcon { get; set; }
		/// <summary>
		/// Hiển thị Play icon trên video , podcast, âm thanh...
		/// </summary>
		public bool ShowPlayMediaIcon { get; set; }
		public bool IsNewspaperArticle { get; set; }
		public bool ShowMediaIcon { get; set; } = true;
		public string ImageClass { get; set; } = "";
		public string BlockImageClass { get; set; } = "";
		public string BlockImageContainerClass { get; set; } = "";
		public ImageProfileEnum ImageProfile { get; set; } = ImageProfileEnum.featured_articles;
		public ImageProfileEnum ImageProfileTablet { get; set; } = ImageProfileEnum.featured_articles;
		/// <summary>
		/// No preset assigns it, so it stays null on every preset-built config until something sets
		/// it.
		/// </summary>
		public IImgProxyPortalSetting ImgProxyPortalSetting { get; set; }
		public bool ShowBgOverlay { get; set; }
		public bool AllowToPlayVideo { get; set; }
        /// <summary>Sử dụng ảnh thumbnail gốc của video để hiển thị</summary>
        public bool ShowThumbnailVideoOriginal { get; set; }
		public ImageProfileEnum ImageProfileMobile { get; set; } = ImageProfileEnum.featured_articles;
        /// <summary>Sử dụng hiển thị trên điện thoại, mỗi hàng còn 2cột</summary>
        public bool UseGridTwoColOnTabletAndMobile { get; set; }
        /// <summary>
        /// Starts true; NewsFeatured and NewsHighLightTop are the only presets that set it false.
        /// </summary>
        public bool UseArticleGridTwoCol { get; set; } = true;
        public bool IsArtileGridFull { get; set; }
    }

    /// <summary>
    /// Every member starts at 0 or false, so a slider preset has to set SlidesPerView and
    /// SlidesPerGroup itself, as all four that build one do.
    /// </summary>
    public class SliderConfigModel
    {
        public int SlidesPerView { get; set; }
        public int SlidesPerGroup { get; set; }
        public int SpaceBetween { get; set; }
        /// <summary>
        /// No preset sets these three flags; hiding is set instead through the block's
        /// HidePaginationSlider and HideNavigationSlider.
        /// </summary>
        public bool HidePagination { get; set; }
        public bool HideScrollbar { get; set; }
        public bool HideNavigation { get; set; }
        public bool UseNavigationSliderCustom { get; set; }
	}

    /// <summary>
    /// Mirrors ArticleConfigModel but lacks ShowMediaIcon, ShowBgOverlay, AllowToPlayVideo,
    /// ShowThumbnailVideoOriginal, UseGridTwoColOnTabletAndMobile, UseArticleGridTwoCol and
    /// IsArtileGridFull; every member is a string, number, bool or enum.
    /// </summary>
    public class ArticleConfigJsonModel
    {
        /// <summary>
        /// Dùng để set số chạy mặc định cho column
        /// </summary>
        /// <example>GridCol = 1</example>
        public int GridCol { get; set; } = 1;
        public int GridRow { get; set; } = 999;
        public bool UseSlider { get; set; }
        public bool IsShowArticleInfo { get; set; }
        public int NumberOfTitleLine { get; set; }
        public int ColSpan { get; set; } = 6;
        public string SliderClass { get; set; }
        public bool ShowPublishDate { get; set; }
        public string TextAlign { get; set; } = "left";
        public string ClassName { get; set; } = "";
        public string InfoClass { get; set; } = "";
        public string MainInfoClass { get; set; } = "";
        public string TitleClass { get; set; } = "";
        public bool ShowMainCategory { get; set; }
        public bool ShowCommentStatistic { get; set; }
        public bool ShowAuthor { get; set; }
        public bool ShowFeedbackStatistic { get; set; }
        public string ArticleStyle { get; set; } = "ArticleItemImageLeft";
        /// <summary>
        /// tên css để sử dụng text-md, text-xs,... | <example>xs|sm|md|base|lg|xl|2xl|3xl|4xl|5xl|...</example>
        /// </summary>
        public string TitleTextSize { get; set; } = "base";
        /// <summary>
        /// tên css để sử dụng text-md, text-xs,... | <example>xs|sm|md|base|lg|xl|2xl|3xl|4xl|5xl|...</example>
        /// </summary>
        public string LeadTextSize { get; set; } = "base";
        public int NumberOfLeadLine { get; set; } = 3;
        public string PublishDateClass { get; set; } = "";
        public bool ShowImage { get; set; } = true;
        public bool ShowLead { get; set; } = true;
        public string LeadClass { get; set; } = "";
        /// <summary>
        /// Hiển thị loại content (Video, âm thanh, hình ảnh...)
        /// </summary>
        public bool ShowContentTypeIcon { get; set; }
        /// <summary>
        /// Hiển thị Play icon trên video , podcast, âm thanh...
        /// </summary>
        public bool ShowPlayMediaIcon { get; set; }
        public bool IsNewspaperArticle { get; set; }
        public string ImageClass { get; set; } = "";
        public string BlockImageClass { get; set; } = "";
        public string BlockImageContainerClass { get; set; } = "";
        /// <summary>
        /// Starts at html here but at featured_articles in ArticleConfigModel, so the two types
        /// begin with different desktop profiles.
        /// </summary>
        public ImageProfileEnum ImageProfile { get; set; } = ImageProfileEnum.html;
        public ImageProfileEnum ImageProfileTablet { get; set; } = ImageProfileEnum.featured_articles;
        public ImageProfileEnum ImageProfileMobile { get; set; } = ImageProfileEnum.featured_articles;
        /// <summary>
        /// A string here, where ArticleConfigModel holds an IImgProxyPortalSetting.
        /// </summary>
        public string ImgProxyPortalSetting { get; set; }
	}
}
