/*
 * Module view model for newspaper category lists; GetPublishedCategories in
 * NewspaperLoadMoreController fills only ListCategoryModel, Config and PortalSetting.
 */
using GALREVAN.Framework.MvcModules;
using GALREVAN.NewsMng.Business.Models;
using GALREVAN.PortalMng.Business.Models;

namespace GALREVAN.PortalModules.News.Models
{
    public class NewspaperCategoryViewModel : ModuleViewModel
    {
        public WebPortalSetting PortalSetting { get; set; }
        public NewsBlockConfigModel Config { get; set; }
        public PaginationViewModel Pagination { get; set; }
        public List<CategoryResponseModel> ListCategoryModel { get; set; }
        public IImgProxyPortalSetting ImgProxyPortalSetting { get; set; }
        /// <summary>
        /// Separate lists for the Daily, Weekly and Special newspaper types, matching the
        /// TypeSysParam values used by the newspaper filter.
        /// </summary>
        public List<CategoryResponseModel> ListNewspaperDaily { get; set; }
        public List<CategoryResponseModel> ListNewspaperWeekly { get; set; }
        public List<CategoryResponseModel> ListNewspaperSpecial { get; set; }
        public string NewspaperTypeConfig {  get; set; }
    }
}
