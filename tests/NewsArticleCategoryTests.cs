/*
 * Renders the article and category modules under News.Components. through the shared PortalHost
 * and checks their HTML against the seeded data. Article modules are keyed by articleId and must
 * answer 200 with an empty body when the id is missing, malformed or unknown. Category modules are
 * keyed by categoryCode and still render, without articles or list items, when the code is
 * unknown. Some tests change the host's data, either adding an orphaned category or setting the
 * image proxy fields of the portal setting. Because a class fixture keeps one host for the whole
 * class, these changes stay in place for the tests that run after them.
 */
using System.Net;

namespace GALREVAN.PortalModules.Tests
{
    /// <summary>The article and category modules of src/News</summary>
    public class NewsArticleCategoryTests : IClassFixture<PortalHost>
    {
        /// <summary>
        /// Prefix that each test completes with "Article." or "Category." and the module name.
        /// </summary>
        private const string News = "News.Components.";
        private readonly PortalHost _host;
        public NewsArticleCategoryTests(PortalHost host) => _host = host;

        [Theory]
        [InlineData(1, "Trần Thị Bình")]
        [InlineData(2, "Lê Hoàng Cường")]
        public async Task NewsArticleAuthorShowsTheAuthor(int article, string author)
        {
            var (_, body) = await _host.RenderAsync(News + "Article.NewsArticleAuthor", "articleId=" + PortalHost.Article(article));
            Assert.Contains($"<p class=\"article-author\">{author}</p>", body);
        }

        [Fact]
        public async Task NewsArticleBreadcrumbLinksHomeThenEachParentRootFirstThenTheMainCategory()
        {
            var (_, body) = await _host.RenderAsync(News + "Article.NewsArticleBreadcrumb", "articleId=" + PortalHost.Article(27));
            var links = new[] { "<a href=\"/\">Trang chủ</a>", "<a href=\"/dia-phuong\">Địa phương</a>", "<a href=\"/dia-phuong-ha-noi\">Hà Nội</a>", "<a href=\"/dia-phuong-ha-noi-ba-dinh\">Ba Đình</a>" };
            // IndexOf gives -1 for a missing link, so presence is checked before order; otherwise
            // a missing link would simply sort to the front.
            var positions = links.Select(x => body.IndexOf(x)).ToList();
            Assert.DoesNotContain(-1, positions);
            // Order() sorts ascending, so the positions must already rise: home, then each
            // ancestor from the root down, then the main category.
            Assert.Equal(positions.Order(), positions);
            // Without a module config the breadcrumb must carry a timer of 3500.
            Assert.Contains("data-auto-play-slide-timer=\"3500\"", body);
        }

        [Fact]
        public async Task NewsArticleBreadcrumbTakesTheTimerFromItsConfig()
        {
            // The module view model's AutoPlaySlideTimer replaces the 3500 default.
            var (_, body) = await _host.RenderAsync(News + "Article.NewsArticleBreadcrumb", "articleId=" + PortalHost.Article(25), PortalHost.Config(("AutoPlaySlideTimer", "5000")));
            Assert.Contains("data-auto-play-slide-timer=\"5000\"", body);
            Assert.Contains("<a href=\"/kinh-te\">Kinh tế</a>", body);
        }

        [Fact]
        public async Task NewsArticleTtsGivesTheArticlesTextWithoutMarkup()
        {
            var (_, body) = await _host.RenderAsync(News + "Article.NewsArticleTts", "articleId=" + PortalHost.Article(29));
            // The expected text joins title, summary and content, with exactly two spaces before
            // the content, and must match that spacing.
            Assert.Contains("Huế tổ chức Festival. Tóm tắt: Huế tổ chức Festival  Nội dung bài viết Huế tổ chức Festival.", body);
            // Rules out the content being HTML-encoded instead of having its tags removed.
            Assert.DoesNotContain("&lt;p&gt;", body);
        }

        [Theory]
        [InlineData("NewsArticleAuthor", "articleId=abc")]
        [InlineData("NewsArticleBreadcrumb", "articleId=abc")]
        [InlineData("NewsArticleTts", "")]
        [InlineData("NewsArticleBreadcrumb", "articleId=a0000000-0000-0000-0000-000000000999")]
        public async Task NewsArticleModuleWithoutAValidArticleIdGivesAnEmptySlot(string module, string query)
        {
            var (status, body) = await _host.RenderAsync(News + "Article." + module, query);
            Assert.Equal(HttpStatusCode.OK, status);
            Assert.Equal("", body);
        }

        [Theory]
        [InlineData("NewsCategoryTop")]
        [InlineData("NewsCategoryProvincial")]
        [InlineData("NewsCategoryRegion")]
        [InlineData("NewsCategoryHighLightRight")]
        [InlineData("NewsCategoryHighLightVideo")]
        public async Task CategoryModuleShowsTitleAndCategoryCode(string module)
        {
            var (_, body) = await _host.RenderAsync(News + "Category." + module, "categoryCode=kinh-te");
            // The categoryCode from the query must reach the heading's data-category-code
            // attribute.
            Assert.Contains("<h2 data-category-code=\"kinh-te\">Tiêu đề module</h2>", body);
        }

        [Fact]
        public async Task NewsCategoryShowsTheModulesTitleAndCode()
        {
            // Here the title and the code come from the module view model, not from the query.
            var (_, body) = await _host.RenderAsync(News + "Category.NewsCategory", moduleViewModel: "{\"Title\":\"Thời sự\",\"Code\":\"thoi-su\"}");
            Assert.Contains("<h2 data-category-code=\"thoi-su\">Thời sự</h2>", body);
        }

        [Fact]
        public async Task NewsCategoryHighLightTakesTheMainFromTheHighlightCategory()
        {
            var (_, body) = await _host.RenderAsync(News + "Category.NewsCategoryHighLight", "categoryCode=thoi-su");
            // Everything before the first highlight-right marker is taken as the main section.
            var main = body.Split("highlight-right")[0];
            Assert.Contains("Sự kiện nổi bật trong tuần", main);
            // Seven article tags in all, written as 1 + 2 + 4.
            Assert.Equal(1 + 2 + 4, body.Split("<article ").Length - 1);
        }

        [Fact]
        public async Task NewsCategoryHighLightTakesAllFromTheCategoryWithoutHighlights()
        {
            var (_, body) = await _host.RenderAsync(News + "Category.NewsCategoryHighLight", "categoryCode=kinh-te");
            var parts = body.Split("highlight-right");
            // For kinh-te, article số 3 must be in the main section, and số 2 in the part between
            // highlight-right and highlight-bottom.
            Assert.Contains("Doanh nghiệp khởi nghiệp số 3", parts[0]);
            Assert.Contains("Doanh nghiệp khởi nghiệp số 2", parts[1].Split("highlight-bottom")[0]);
            // Five article tags here, against seven for thoi-su.
            Assert.Equal(5, body.Split("<article ").Length - 1);
        }

        [Fact]
        public async Task NewsCategoryTitleShowsTheMainCategoryAndItsRelatives()
        {
            // The mixed-case code must still find the category, since the stub data store compares
            // codes ignoring case. The attribute below shows the stored lower-case code.
            var (_, body) = await _host.RenderAsync(News + "Category.NewsCategoryTitle", "categoryCode=KINH-TE-tai-chinh");
            Assert.Contains("<a href=\"/kinh-te\">Kinh tế</a>", body);
            // Sibling links here carry a category id, Category(7), in data-code, while
            // NewsCategoryRelative below puts a code there.
            Assert.Contains("<a href=\"/kinh-te-doanh-nghiep\" data-code=\"" + PortalHost.Category(7) + "\">Doanh nghiệp</a>", body);
            Assert.Contains("data-category-code=\"kinh-te-tai-chinh\"", body);
        }

        [Fact]
        public async Task NewsCategoryProvincialTitleShowsTheMainCategorysDescription()
        {
            var (_, body) = await _host.RenderAsync(News + "Category.NewsCategoryProvincialTitle", "categoryCode=dia-phuong-hue");
            Assert.Contains("<a href=\"/dia-phuong\">Địa phương</a>", body);
            Assert.Contains("<p class=\"description\">Tin tức các tỉnh thành</p>", body);
        }

        [Fact]
        public async Task NewsCategoryRegionBannerShowsTheParentsSubCategoriesAndTheMainCategorys()
        {
            var (_, body) = await _host.RenderAsync(News + "Category.NewsCategoryRegionBanner", "categoryCode=dia-phuong-ha-noi-ba-dinh");
            // The main category's own link must come before the class="RelativeCategory" marker,
            // and a sibling under the same parent after it.
            var parts = body.Split("class=\"RelativeCategory\"");
            Assert.Contains("<a href=\"/dia-phuong-ha-noi-ba-dinh\"", parts[0]);
            Assert.Contains("<a href=\"/dia-phuong-hue\"", parts[1]);
            Assert.Contains("<a href=\"/dia-phuong\">Địa phương</a>", body);
        }

        [Theory]
        [InlineData("NewsCategoryTitle")]
        [InlineData("NewsCategoryProvincialTitle")]
        [InlineData("NewsCategoryRegionBanner")]
        public async Task CategoryTitleWhoseMainCategoryIsGoneShowsTheCategoryItself(string module)
        {
            // ParentId points at a freshly made Guid that no seeded category has, so the lookup of
            // the main category finds nothing.
            var missing = Guid.NewGuid();
            var id = Guid.NewGuid();
            // The added category stays in the shared data after the test. Adding the module name
            // to the code keeps each theory case's code distinct, because FindCategory returns the
            // first category with a matching code.
            _host.Data.Categories.Add(new NewsMng.Business.Models.CategoryResponseModel
            {
                Id = id, ParentId = missing, Code = "mat-goc-" + module, Name = "Mất gốc", SeoUri = "/mat-goc", CompletePath = $"{missing}/{id}"
            });
            var (status, body) = await _host.RenderAsync(News + "Category." + module, "categoryCode=mat-goc-" + module);
            Assert.Equal(HttpStatusCode.OK, status);
            // With its main category gone, the module must fall back to linking the category
            // itself.
            Assert.Contains("<a href=\"/mat-goc\">Mất gốc</a>", body);
        }

        [Fact]
        public async Task NewsCategoryRelativeListsTheSubCategoriesByCode()
        {
            var (_, body) = await _host.RenderAsync(News + "Category.NewsCategoryRelative", "categoryCode=thoi-su");
            // Subcategory links carry their code in data-code.
            Assert.Contains("<a href=\"/thoi-su-chinh-tri\" data-code=\"thoi-su-chinh-tri\">Chính trị</a>", body);
            Assert.Contains("data-code=\"thoi-su-xa-hoi\"", body);
        }

        /// <summary>
        /// Defaults of 8 and 12 per page. 21 records give ceil(21/8) = 3 and ceil(21/12) = 2 pages,
        /// and with pageSize 5, ceil(21/5) = 5 pages. This is the same ceiling as (count + size -
        /// 1) / size in PortalData.Page. Page 2 of size five holds records 6 to 10, so it is full.
        /// </summary>
        [Theory]
        [InlineData("NewsCategoryProvincialNewsest", "", 8, 3)]
        [InlineData("NewsCategoryVideoRelative", "", 12, 2)]
        [InlineData("NewsCategoryVideoRelative", "&pageNumber=2&pageSize=5", 5, 5)]
        public async Task NewsestAndVideoRelativeArePagedWithTheButtonCarryingThePagination(string module, string paging, int pageSize, int totalPages)
        {
            (_host.Data.PortalSetting.ImgProxyHost, _host.Data.PortalSetting.ImgProxyKey, _host.Data.PortalSetting.ImgProxySalt) = ("anh.example", "khoa-ky-anh", "muoi-ky-anh");
            // The image proxy values assigned just above stay on the shared portal setting for any
            // later test in this class.
            var (_, body) = await _host.RenderAsync(News + "Category." + module, "categoryCode=thoi-su" + paging);
            Assert.Equal(pageSize, body.Split("<article ").Length - 1);
            Assert.Contains($"data-page-size=\"{pageSize}\"", body);
            Assert.Contains($"data-total-pages=\"{totalPages}\" data-total-records=\"21\"", body);
            // The button carries the category and its two subcategories as a JSON array,
            // HTML-escaped inside the attribute.
            Assert.Contains("data-category-codes=\"[&quot;thoi-su&quot;,&quot;thoi-su-chinh-tri&quot;,&quot;thoi-su-xa-hoi&quot;]\"", body);
            // Only the proxy host is written into the page; the key and salt set above must not
            // appear anywhere in it.
            Assert.Contains("&quot;ImgProxyHost&quot;:&quot;anh.example&quot;", body);
            Assert.DoesNotContain("khoa-ky-anh", body);
            Assert.DoesNotContain("muoi-ky-anh", body);
        }

        [Fact]
        public async Task NewsestListsTheCategoryAndItsSubCategoriesNewestFirst()
        {
            var (_, body) = await _host.RenderAsync(News + "Category.NewsCategoryProvincialNewsest", "categoryCode=dia-phuong");
            // The Huế article must come before the Hà Nội one, and the article from the grandchild
            // Ba Đình must also be listed.
            Assert.True(body.IndexOf("Huế tổ chức Festival") < body.IndexOf("Hà Nội mở rộng"));
            Assert.Contains("Ba Đình", body);
        }

        [Theory]
        [InlineData("NewsCategoryTitle")]
        [InlineData("NewsCategoryProvincialTitle")]
        [InlineData("NewsCategoryRegionBanner")]
        [InlineData("NewsCategoryRelative")]
        [InlineData("NewsCategoryHighLight")]
        [InlineData("NewsCategoryProvincialNewsest")]
        [InlineData("NewsCategoryVideoRelative")]
        public async Task CategoryModuleWithAnUnknownCodeRendersWithoutItsData(string module)
        {
            var (status, body) = await _host.RenderAsync(News + "Category." + module, "categoryCode=khong-co");
            Assert.Equal(HttpStatusCode.OK, status);
            // With an unknown code, neither article tags nor list items may appear, while the
            // status must still be 200.
            Assert.DoesNotContain("<article ", body);
            Assert.DoesNotContain("<li>", body);
        }
    }
}
