/*
 * Adds a CategoryResponseModel to an article item view model, so one item carries both the article
 * and a category.
 */
using GALREVAN.Framework.Common;
using GALREVAN.NewsMng.Business.Models;
using GALREVAN.PortalModules.News.Models;
using GALREVAN.PortalNewsMng.Business.Models;

namespace GALREVAN.PortalModules.News.Models
{
    public class NewsCategoryItemViewModel : NewsArticleItemViewModel
    {
        public CategoryResponseModel CategoryModel { get; set; }
    }
}
