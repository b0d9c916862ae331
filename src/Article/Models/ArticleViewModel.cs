/*
 * Gives the portal its own type with exactly ArticleResponseModel's members.
 */
using GALREVAN.NewsMng.Business.Models;

namespace GALREVAN.PortalModules.Article.Models
{
    public class ArticleViewModel : ArticleResponseModel
    {
    }
}
