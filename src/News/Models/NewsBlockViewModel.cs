/*
 * News block view data with block configuration and two separate article lists, ordinary and
 * featured, both null until assigned.
 */
using System.Collections.Generic;
using GALREVAN.PortalNewsMng.Business.Models;

namespace GALREVAN.PortalModules.News.Models
{
    public class NewsBlockViewModel : ModuleViewModel
    {
        public NewsBlockConfigModel Config { get; set; }
        public List<PortalArticleModel> ArticlesModel { get; set; }
        public List<PortalArticleModel> FeaturedArticlesModel { get; set; }
    }
}
