/*
 * Turns the search page's query string (keyword, type, category, time) into a published-article
 * query and passes it to the shared pagination base class, which builds the list view model.
 * GetViewModel discards the query model it receives and builds a new one, so only the fields set
 * here reach the base call. The keyword always becomes a Title filter. The content type, main
 * category and publish-date window are each added only when their parameter parses or matches.
 * Results are limited to a single workflow state and sorted newest-created first.
 */
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using GALREVAN.NewsMng.Business.Models;
using GALREVAN.PortalModules.News.Components.ArticlePagination;
using GALREVAN.PortalModules.News.Models;
using GALREVAN.PortalNewsMng.Business;
using GALREVAN.Framework.MvcModules;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Weikio.PluginFramework.Abstractions;

namespace GALREVAN.PortalModules.News.Components.Search
{
    public class NewsSearchContentViewComponent : BaseNewsArticlePaginationViewComponent
    {
        protected override string ModuleName => "NewsSearchContent";

        public NewsSearchContentViewComponent(
            System.IServiceProvider serviceProvider,
            IPluginCatalog pluginCatalog,
            IPortalSettingService portalSettingService,
            TenantSettings tenantSetting,
            IPortalArticleService portalArticleService)
            : base(serviceProvider, pluginCatalog, portalSettingService, tenantSetting, portalArticleService)
        {
        }

        protected override async Task<NewsArticleListViewModel> GetViewModel(NewsArticleListViewModel viewModel, PublishedArticleQueryModel queryModel)
        {
            // Lấy query param từ view search
            string keywords = Request.Query["keyword"];
            string type = Request.Query["type"];
            string category = Request.Query["category"];
            string time = Request.Query["time"];
            // A missing or non-numeric type yields 0, which means no content-type filter; type=3
            // yields 3.
            int filterType = int.TryParse(type, out var typeValue) ? typeValue : 0;

            // Tạo filter theo keyword nhập và type article
            Dictionary<string, string> filters = new Dictionary<string, string>();
            // Title is added even when keyword is absent, so the serialized filter then carries a
            // null Title value.
            filters.Add("Title", keywords);
            if (filterType != 0)
            {
                // The raw string is stored, not the parsed int, so "3" goes into the JSON filter
                // as text.
                filters.Add("ContentTypeObj", type);
            }

            queryModel = new PublishedArticleQueryModel()
            {
                Filter = JsonConvert.SerializeObject(filters),
                MainCategoryId = (Guid.TryParse(category, out var categoryId) ? categoryId : null),
                WorkflowStates = new List<string>() { "Đã xuất bản" },
                Sort = "-CreatedOnDate",

            };

            // Each range starts at today's local midnight or a derived day, and ends at 23:59:59
            // of its last day. Any other time value, or none, leaves both bounds unset.
            var now = DateTime.Today;
            switch (time)
            {
                case "1": //Ngày
                    queryModel.PublishDateFrom = now;
                    queryModel.PublishDateTo = now.AddHours(23).AddMinutes(59).AddSeconds(59);
                    break;
                case "2": //Tuần
                    // Steps back to Monday: on Wednesday (3) the offset is 1 - 3 = -2. Sunday is 0
                    // in DayOfWeek, so it needs -6 rather than +1.
                    var startDayOfWeek = now.DayOfWeek == DayOfWeek.Sunday ? -6 : (1 - (int)now.DayOfWeek);
                    var startOfWeek = now.AddDays(startDayOfWeek); // Monday
                    var endOfWeek = startOfWeek.AddDays(6).AddHours(23).AddMinutes(59).AddSeconds(59);   // Sunday

                    queryModel.PublishDateFrom = startOfWeek;
                    queryModel.PublishDateTo = endOfWeek;
                    break;
                case "3": //Tháng
                    var startDate = new DateTime(now.Year, now.Month, 1);
                    // The first of next month minus one day is the last day of this month; in a
                    // 30-day month, day 1 plus one month minus one day gives day 30, and then
                    // 23:59:59 is added.
                    var endDate = startDate.AddMonths(1).AddDays(-1).AddHours(23).AddMinutes(59).AddSeconds(59);

                    queryModel.PublishDateFrom = startDate;
                    queryModel.PublishDateTo = endDate;
                    break;
                case "4": //Năm
                    queryModel.PublishDateFrom = new DateTime(now.Year, 1, 1);
                    queryModel.PublishDateTo = new DateTime(now.Year, 12, 31).AddHours(23).AddMinutes(59).AddSeconds(59);
                    break;
                default:
                    break;
            }

            return await base.GetViewModel(viewModel, queryModel);
        }
    }
}
