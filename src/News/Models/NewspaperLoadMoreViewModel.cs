/*
 * Load-more button model carrying the newspaper type and the JSON config strings that
 * NewspaperBtnLoadMoreModel receives.
 */
namespace GALREVAN.PortalModules.News.Models
{
    public class NewspaperLoadMoreViewModel :LoadMoreBtnViewModel
    {
        public string NewspaperType { get; set; }
        public string Config { get; set; }
        public string PortalSetting { get; set; }
    }
}
