/*
 * Holds one category, a list of articles and a style name together as one item.
 */
using System.Collections.Generic;
using GALREVAN.NewsMng.Business.Models;

namespace GALREVAN.PortalModules.News.Models
{
    public class NewsBlockItemModel
    {
        public CategoryResponseModel CategoryInfo { get; set; }
        public List<ArticleResponseModel> ListArticleModel { get; set; }
        /// <summary>
        /// Starts as "ArticleItem" unless a caller assigns another style.
        /// </summary>
        public string Style { get; set; } = "ArticleItem";
    }
}
