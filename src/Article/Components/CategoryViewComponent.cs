/*
 * Renders one page of articles in a category. The category id and page number come from the query
 * string, and the portal article service returns articles for that page. The list and the page
 * number are then put into a CategoryViewModel built from the processed module settings. A
 * category id that is not a GUID yields empty content rather than a view. The view path is
 * resolved from the module settings, with CategoryDefault.cshtml passed as the default name.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Primitives;
using GALREVAN.Framework.Common;
using GALREVAN.NewsMng.Business.Models;
using GALREVAN.PortalMng.Business;
using GALREVAN.PortalModules.Article.Models;
using GALREVAN.PortalModules.Base.Business;
using GALREVAN.PortalModules.Base.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Weikio.PluginFramework.Abstractions;

namespace GALREVAN.PortalModules.Article.Components
{
    public class CategoryViewComponent :BaseModuleComponent
    {
        private readonly IPortalArticleService _portalArticleService;
        public CategoryViewComponent(IServiceProvider serviceProvider,
            IPluginCatalog pluginCatalog,
            IPortalSettingService portalSettingService ,
            IPortalArticleService portalArticleService
           ) : base(serviceProvider: serviceProvider, pluginCatalog: pluginCatalog, portalSettingService: portalSettingService)
        {
            _portalArticleService = portalArticleService;
        }

        public override async Task<IViewComponentResult> InvokeAsync(string moduleViewModel)
        {
            StringValues categoryId = Request.Query["categoryId"];
            // A missing or non-numeric pageNumber such as "abc" becomes 1; any numeric value,
            // including 0 or a negative number, is used as given.
            if(!int.TryParse(Request.Query["pageNumber"], out int pageNumber))
            {
                pageNumber = 1;
            }
            // The page number is parsed first, but a bad category id still ends the call here
            // before any lookup.
            if (!Guid.TryParse(categoryId, out Guid idGuid))
            {
                return Content(string.Empty);
            }

            // Page size is fixed at 10 here, and the parsed page number is passed as CurrentPage.
            IEnumerable<ArticleResponseModel> listArticle =  await _portalArticleService.GetArticlesByCategoryAsync(GetApplicationId(), idGuid, new PublishedArticleQueryModel() {PageSize = 10, CurrentPage= pageNumber });
            var viewModel = await Process(moduleViewModel);
            var model = AutoMapperUtils.AutoMap<Base.Models.ModuleViewModel, CategoryViewModel>(viewModel);
            // ToList materializes the returned sequence so the view receives a concrete list.
            model.ListArticleModel = listArticle.ToList();
            model.PageNumber = pageNumber;
            string viewPath = GetViewPath(viewModel, "Category", "CategoryDefault.cshtml");
            return View(viewPath, model);
        }
    }
}
