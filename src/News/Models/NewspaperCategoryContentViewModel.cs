/*
 * Module view model for one newspaper category's content: the category, its block config, a file
 * entity and the URL of the newspaper category page.
 */
using GALREVAN.FileManagementService.Entities;
using GALREVAN.Framework.MvcModules;
using GALREVAN.NewsMng.Business.Models;

namespace GALREVAN.PortalModules.News.Models;

public class NewspaperCategoryContentViewModel: ModuleViewModel
{
    public string NewspaperCategoryPageUrl { get; set; }
    public NewsBlockConfigModel Config { get; set; }
    public CategoryResponseModel CategoryModel { get; set; }
    public FileEntity File { get; set; }
}
