/*
 * View model for a highlighted category block that extends NewsBlockViewModel with three article
 * lists, main, right and bottom. Each list has its own ArticleConfigModel, so every area can be
 * configured separately.
 */
using GALREVAN.Framework.Common;
using GALREVAN.NewsMng.Business.Models;
using GALREVAN.PortalNewsMng.Business.Models;

namespace GALREVAN.PortalModules.News.Models
{
    public class NewsCategoryHighLightViewModel : NewsBlockViewModel
    {
        public List<PortalArticleModel>? ArticlesHighLightMain { get; set; }
        public List<PortalArticleModel>? ArticlesHighLightRight { get; set; }
        public List<PortalArticleModel>? ArticlesHighLightBottom { get; set; }

        public ArticleConfigModel ArticleHighLightMainConfig { get; set; }
        public ArticleConfigModel ArticleHighLightRightConfig { get; set; }
        public ArticleConfigModel ArticleHighLightBottomConfig { get; set; }
    }
}
