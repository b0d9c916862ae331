/*
 * Carries a single article with its own ArticleConfigModel, the portal setting and module metadata
 * fields, plus a featured flag and an index, where the grid model instead holds a list sharing one
 * config.
 */
using GALREVAN.PortalMng.Business.Models;
using GALREVAN.PortalNewsMng.Business.Models;
using System;
using System.Collections.Generic;

namespace GALREVAN.PortalModules.News.Models
{
	public class NewsArticleItemViewModel
	{
		public string ParentBlockTitle { get; set; }
		public bool TitleUsingH1Tag { get; set; }

		public bool IsFeaturedArticle { get; set; }

		public int Index { get; set; }

		public WebPortalSetting PortalSetting { get; set; }

		public List<Framework.Entities.Metadata.MetaField> ModuleConfig { get; set; }

		public PortalArticleModel ArticleModel { get; set; }

		public ArticleConfigModel Config { get; set; }
	}
}
