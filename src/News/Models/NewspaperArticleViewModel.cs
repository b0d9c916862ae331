/*
 * Article list view data like the news list model. It uses PaginationViewModel paging and carries
 * the whole WebPortalSetting beside the image-proxy settings. All added properties start null.
 */
using System.Collections.Generic;
using GALREVAN.PortalMng.Business.Models;
using GALREVAN.PortalNewsMng.Business.Models;

namespace GALREVAN.PortalModules.News.Models
{
    public class NewspaperArticleViewModel : ModuleViewModel
    {
        public NewsBlockConfigModel Config { get; set; }
        public List<PortalArticleModel> ListArticleModel { get; set; }
        public PaginationViewModel Pagination { get; set; }
        public IImgProxyPortalSetting ImgProxyPortalSetting { get; set; }
        public WebPortalSetting PortalSetting { get; set; }
    }
}
