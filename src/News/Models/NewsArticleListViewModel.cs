/*
 * View data for a paged news list. It adds block configuration, the articles, image-proxy settings
 * and load-more pagination. ShowLead and PageSize default to false and 0 until set.
 */
using System.Collections.Generic;
using GALREVAN.PortalMng.Business.Models;
using GALREVAN.PortalNewsMng.Business.Models;

namespace GALREVAN.PortalModules.News.Models
{
    public class NewsArticleListViewModel : ModuleViewModel
    {
        public NewsBlockConfigModel Config { get; set; }
        public bool ShowLead { get; set; }
        public int PageSize { get; set; }
        public List<PortalArticleModel> ListArticleModel { get; set; }
        public IImgProxyPortalSetting ImgProxyPortalSetting { get; set; }
        public LoadMoreBtnViewModel Pagination { get; set; }
    }
}
