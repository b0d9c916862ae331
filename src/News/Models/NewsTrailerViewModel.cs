/*
 * Module view model carrying a list of trailer articles together with the article config and image
 * proxy setting for rendering them.
 */
using GALREVAN.Framework.MvcModules;
using GALREVAN.PortalMng.Business.Models;
using GALREVAN.PortalNewsMng.Business.Models;

namespace GALREVAN.PortalModules.News.Models;

public class NewsTrailerViewModel: ModuleViewModel
{
    public List<PortalArticleModel> Trailers { get; set; }
    public ArticleConfigModel ArticleConfig { get; set; }
    public IImgProxyPortalSetting ImgProxyPortalSetting { get; set; }
}
