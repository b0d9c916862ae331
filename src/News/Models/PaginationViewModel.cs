/*
 * Plain settable implementation of IPagination holding current page, page size, total pages and
 * record counts.
 */
using GALREVAN.Framework.Common;

namespace GALREVAN.PortalModules.News.Models
{
    public class PaginationViewModel : IPagination
    {
        public int CurrentPage { get; set; }
        public int TotalPages { get; set; }
        public int PageSize { get; set; }
        public int NumberOfRecords { get; set; }
        public int TotalRecords { get; set; }
    }
}
