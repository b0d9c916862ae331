/*
 * Model for the category article list. ArticleCategoryViewComponent fills the module fields by
 * mapping from ModuleViewModel, then sets ListArticleModel from the category query.
 */
using System.Collections.Generic;
using GALREVAN.Framework.Entities.Metadata;
using GALREVAN.NewsMng.Business.Models;
using GALREVAN.PortalModules.Base.Models;

namespace GALREVAN.PortalModules.Article.Models
{
    public class ArticleCategoryViewModel : IModuleViewModel
    {
        public string Title { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public string ModuleName { get; set; }
        public string ModulePath { get; set; }
        public List<MetaField> ModuleConfig { get; set; }
        public List<MetaField> PluginData { get; set; }
        public string ErrorMessage { get; set; }
        public string ReturnUrl { get; set; }
        /// <summary>
        /// Filled with the articles of the current article's main category.
        /// </summary>
        public List<ArticleResponseModel> ListArticleModel { get; set; }
        /// <summary>
        /// The component never sets this, so the initializer value reaches the view unless mapping
        /// assigns one.
        /// </summary>
        public string ArticleBlockStyle { get; set; } = "ArticleBlock3";
    }
}
