/*
 * Search keyword title with an optional content type number.
 */
namespace GALREVAN.PortalModules.News.Models;

public class SearchKeyWord
{
    public string Title { get; set; }
    public int? ContentTypeObj { get; set; }
}
