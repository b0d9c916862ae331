/*
 * Drives the newspaper, search and trailer modules through the shared host using page queries or a
 * module config. It checks the rendered articles and the data attributes that paging and load-more
 * read. Search tests cover title keywords, ordering, content-type and main-category filters, and
 * the time ranges. The time-range tests first add dated articles to the host's data before
 * rendering. Articles are counted by their "<article " openings.
 */
using GALREVAN.PortalNewsMng.Business.Models;

namespace GALREVAN.PortalModules.Tests
{
    /// <summary>The newspaper, search and trailer modules of src/News</summary>
    public class NewspaperSearchTrailerTests : IClassFixture<PortalHost>
    {
        private readonly PortalHost _host;
        public NewspaperSearchTrailerTests(PortalHost host) => _host = host;

        private static int Count(string html) => html.Split("<article ").Length - 1;

        [Theory]
        [InlineData("DailyNewspaper", "Báo ngày 15/3")]
        [InlineData("WeeklyNewspaper", "Báo tuần 12")]
        [InlineData("", "Đặc san Tết")]
        public async Task NewspaperArticleListsTheNewspapersOfTheType(string type, string newspaper)
        {
            // An empty type is expected to list one newspaper that belongs to neither the daily
            // nor the weekly type.
            var (_, body) = await _host.RenderAsync("News.Components.NewspaperArticle.NewspaperArticle", "type=" + type);
            Assert.Equal(1, Count(body));
            Assert.Contains(newspaper, body);
        }

        /// <summary>
        /// A page size above the limit and a zero page size both come out as 10000 on page 1, while
        /// an in-range size and a page number pass through unchanged.
        /// </summary>
        [Theory]
        [InlineData("pageSize=20000", "data-current-page=\"1\" data-page-size=\"10000\"")]
        [InlineData("pageSize=0", "data-current-page=\"1\" data-page-size=\"10000\"")]
        [InlineData("pageSize=1&pageNumber=2", "data-current-page=\"2\" data-page-size=\"1\"")]
        public async Task NewspaperArticleIsPagedWithASizeInRange(string paging, string figures)
        {
            var (_, body) = await _host.RenderAsync("News.Components.NewspaperArticle.NewspaperArticle", "type=DailyNewspaper&" + paging);
            Assert.Contains(figures, body);
        }

        [Fact]
        public async Task SearchFindsPublishedArticlesByTitleNewestCreatedFirst()
        {
            // Twelve titles match the keyword. Number 13 must stay out although its title matches,
            // and 11 must come before 10.
            var (_, body) = await _host.RenderAsync("News.Components.Search.NewsSearchContent", "keyword=hội nghị&pageSize=20");
            Assert.Equal(12, Count(body));
            Assert.DoesNotContain("Hội nghị chính trị số 13", body);
            Assert.True(body.IndexOf("Hội nghị chính trị số 11") < body.IndexOf("Hội nghị chính trị số 10"));
        }

        /// <summary>
        /// Type 2 keeps only that content type's matches. The category id has the same form as
        /// PortalHost.Category(8) and narrows the search by main category.
        /// </summary>
        [Theory]
        [InlineData("keyword=số 1&type=2", "Phóng sự video số 1", 2)]
        [InlineData("keyword=số&category=c0000000-0000-0000-0000-000000000008", "Thị trường tài chính số 2", 2)]
        public async Task SearchFiltersByContentTypeAndMainCategory(string query, string found, int count)
        {
            var (_, body) = await _host.RenderAsync("News.Components.Search.NewsSearchContent", query);
            Assert.Contains(found, body);
            Assert.Equal(count, Count(body));
        }

        [Fact]
        public async Task SearchLoadMoreButtonCarriesTheSameFilter()
        {
            // The key is set on the shared data before rendering, so the last assertion can check
            // that it never reaches the HTML.
            _host.Data.PortalSetting.ImgProxyKey = "khoa-ky-anh";
            var (_, body) = await _host.RenderAsync("News.Components.Search.NewsSearchContent", "keyword=hội&type=1&pageSize=5");
            // The filter is JSON, HTML-encoded, with the content type kept as a string. Three
            // pages of five means eleven to fifteen matches.
            Assert.Contains("data-filter=\"{&quot;Title&quot;:&quot;hội&quot;,&quot;ContentTypeObj&quot;:&quot;1&quot;}\"", body);
            // The workflow states are serialized with non-ASCII characters escaped, then
            // HTML-encoded.
            Assert.Contains("data-workflow-states=\"[&quot;\\u0110\\u00E3 xu\\u1EA5t b\\u1EA3n&quot;]\"", body);
            Assert.Contains("data-total-pages=\"3\"", body);
            Assert.DoesNotContain("khoa-ky-anh", body);
        }

        [Theory]
        [InlineData("1")]
        [InlineData("2")]
        [InlineData("3")]
        [InlineData("4")]
        public async Task SearchTimeRangeHoldsItsFirstDayAndNotTheDayBefore(string time)
        {
            var today = DateTime.Today;
            // Start of each range: today, this week's Monday, the first of the month, or the first
            // of the year. For a Wednesday, (3 + 6) % 7 = 2 steps back to Monday; a Sunday gives
            // 6.
            var first = time switch
            {
                "2" => today.AddDays(-(((int)today.DayOfWeek + 6) % 7)),
                "3" => new DateTime(today.Year, today.Month, 1),
                "4" => new DateTime(today.Year, 1, 1),
                _ => today
            };
            // A keyword per case keeps articles that other cases added to the shared data out of
            // this search.
            var keyword = "kiemtra" + time;
            foreach (var (day, name) in new[] { (first, "first"), (first.AddDays(-1), "before") })
            {
                // Noon places each article well inside its day: one on the range's first day and
                // one on the day before.
                _host.Data.Articles.Add(new PortalArticleModel
                {
                    Id = Guid.NewGuid(), Title = keyword + name, PublishStartDate = day.AddHours(12), WorkflowState = "Đã xuất bản"
                });
            }
            var (_, body) = await _host.RenderAsync("News.Components.Search.NewsSearchContent", $"keyword={keyword}&time={time}");
            Assert.Contains(keyword + "first", body);
            Assert.DoesNotContain(keyword + "before", body);
        }

        [Theory]
        [InlineData("2", new[] { "Trailer phim số 3", "Trailer phim số 2" })]
        [InlineData(null, new[] { "Trailer phim số 3" })]
        public async Task TrailerShowsTheNewestOfItsCategory(string number, string[] trailers)
        {
            // Without NumberOfTrailer, only the newest trailer is expected; with 2, the two
            // newest.
            var config = number == null ? PortalHost.Config(("CategoryCode", "trailer")) : PortalHost.Config(("CategoryCode", "trailer"), ("NumberOfTrailer", number));
            var (_, body) = await _host.RenderAsync("News.Components.Trailer.NewsTrailer", moduleViewModel: config);
            Assert.Equal(trailers.Length, Count(body));
            Assert.All(trailers, x => Assert.Contains(x, body));
        }
    }
}
