using System;

namespace GALREVAN.PortalModules.News.Models
{
	/// <summary>
	/// Extends PaginationViewModel with the block settings a load-more request carries;
	/// ArticleConfig and ImgProxyPortalSetting are plain strings here, not the typed models used
	/// elsewhere.
	/// </summary>
	public class LoadMoreBtnViewModel : PaginationViewModel
	{
		public string CategoryCodes { get; set; }

        public string ArticleTitleClass { get; set; }

        public string ArticleConfig { get; set; }

        public string ImgProxyPortalSetting { get; set; }

        public string ArticleStyle { get; set; }

        public string ButtonMoreClass { get; set; }

        public string ButtonMoreBgColor { get; set; } = "primary";

        public Guid? MainCategoryId { get; set; }

        /// <summary>Dùng để chọn Tắt lọc theo: Tắt|Off, Nội dung chính|Main, Nội dung liên quan|Related, Toàn bộ nội dung của Category|All</summary>
        public string Filter { get; set; }

        /// <summary>Nhãn (nếu có) cần để lọc bài viết. Cấu trúc tương tự như ở LMS: ...|teacher|12.4.14f926cf|superadmin
        /// </summary>
        public string Labels { get; set; }
        public int NumberOfArticle { get; set; }

        public string WorkflowStates { get; set; }
        /// <summary>
        /// Both dates stay unparsed strings; this class does no format or range check on them.
        /// </summary>
        public string PublishDateFrom { get; set; }
        public string PublishDateTo { get; set; }
    }
}
