/*
 * Holds what one article page needs on top of ModuleViewModel. That means the article itself,
 * sequences of related and same-category articles, pagination, breadcrumb entries, per-device
 * image profiles, a rate point, a slide timer and a reCAPTCHA site key.
 */
using GALREVAN.Framework.MvcModules;
using GALREVAN.PortalMng.Business.Models;
using GALREVAN.PortalModules.Common.Components;
using GALREVAN.PortalNewsMng.Business.Models;
using System.Collections.Generic;

namespace GALREVAN.PortalModules.News.Models
{
	public class NewsArticleViewModel : ModuleViewModel
	{
		public string HomePageUrl { get; set; }
		public string ArticleContentViewScheme { get; set; }
		public string ArticleContentViewHost { get; set; }
		public string ArticleContentViewPath { get; set; }
        /// <summary>
        /// Starts at 5 when nothing assigns it, the same count NewsBlockConfigModel starts from.
        /// </summary>
        public int NumberOfArticles { get; set; } = 5;
        public PaginationViewModel Pagination { get; set; }
        public PortalArticleModel ArticleModel { get; set; }
		public IEnumerable<PortalArticleModel> ListArticleRelativeModel { get; set; }

		public IEnumerable<PortalArticleModel> ListArticleCategoryModel { get; set; }

		/// <summary>
		/// Typed as the IImgProxyPortalSetting interface here, whereas LoadMoreBtnViewModel and
		/// ArticleConfigJsonModel carry this setting as a string.
		/// </summary>
		public IImgProxyPortalSetting ImgProxyPortalSetting { get; set; }

		public int RatePoint { get; set; }

        public int AutoPlaySlideTimer { get; set; }

        public string ArticleTitleClass { get; set; }
        public string CompleteName { get; set; }

        public List<Dictionary<string, string>> ListBreadcrumb { get; set; }

        public ImageProfileEnum ImageProfile { get; set; }
        public ImageProfileEnum ImageProfileTablet { get; set; }
        public ImageProfileEnum ImageProfileMobile { get; set; }

        public string ReCaptchaSiteKey { get; set; }
    }
}
