/*
 * Module view model pairing a news block config with the list of articles to display.
 */
using GALREVAN.Framework.MvcModules;
using GALREVAN.NewsMng.Business.Models;
using GALREVAN.PortalNewsMng.Business.Models;

namespace GALREVAN.PortalModules.News.Models;

public class ProvincialNewsestViewModel: ModuleViewModel
{
    public NewsBlockConfigModel Config { get; set; }
    public List<PortalArticleModel> ListArticleModel { get; set; }
}
