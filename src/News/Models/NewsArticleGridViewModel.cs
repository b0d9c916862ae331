/*
 * Carries one block title, a flag for using an H1 heading, a position index and a list of articles
 * that all share a single ArticleConfigModel.
 */
using GALREVAN.PortalNewsMng.Business.Models;
using System;
using System.Collections.Generic;

namespace GALREVAN.PortalModules.News.Models
{
	public class NewsArticleGridViewModel
	{
		public string ParentBlockTitle { get; set; }
		public bool TitleUsingH1Tag { get; set; }

        public int Index { get; set; }

		public List<PortalArticleModel> ArticlesModel { get; set; }

		public ArticleConfigModel Config { get; set; }
	}
}
