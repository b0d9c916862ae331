/*
 * Renders the Article and NewsArticle portal modules through a PortalHost and checks the HTML each
 * one produces from the host's seeded articles and categories. Each test calls RenderAsync with a
 * module name and, optionally, a query string or a module view model, then looks for fragments of
 * the returned body. Because of xUnit's IClassFixture, all tests in the class share one PortalHost
 * instance. The cases cover article-page modules keyed by articleId, the paged Category list,
 * modules that show their config's title and description, and inputs that must give a 200 with an
 * empty body.
 */
using System.Net;

namespace GALREVAN.PortalModules.Tests
{
    /// <summary>The modules of src/Article and src/NewsArticle</summary>
    public class ArticleModuleTests : IClassFixture<PortalHost>
    {
        private readonly PortalHost _host;
        public ArticleModuleTests(PortalHost host) => _host = host;

        [Theory]
        [InlineData("ArticleTitle", 25, "<h1 class=\"article-title\">Thị trường tài chính số 1</h1>")]
        [InlineData("ArticleHeader", 25, "<p class=\"lead\">Tóm tắt: Thị trường tài chính số 1</p>")]
        [InlineData("ArticleHeader", 1, "<time>03/01/2026 08:00</time>")]
        [InlineData("ArticleFooter", 25, "<p class=\"author\">Trần Thị Bình</p>")]
        [InlineData("ArticleAuthor", 1, "<p class=\"article-author\">Trần Thị Bình</p>")]
        [InlineData("ArticleAuthor", 2, "<p class=\"article-author\">Lê Hoàng Cường</p>")]
        [InlineData("ArticleBreadcrumb", 25, "<a href=\"/kinh-te-tai-chinh\">Tài chính</a>")]
        [InlineData("ArticleBreadcrumb", 27, "<a href=\"/dia-phuong-ha-noi-ba-dinh\">Ba Đình</a>")]
        [InlineData("ArticleKeyword", 25, "<a href=\"/tim-kiem?keyword=tin-25\">tin-25</a>")]
        [InlineData("ArticleReference", 25, "Nguồn: Báo GALREVAN")]
        [InlineData("ArticleRelative", 1, "?articleId=a0000000-0000-0000-0000-000000000002")]
        [InlineData("ArticleSocial", 25, "sharer.php?u=http%3A%2F%2Flocalhost%2Fbai-viet-25")]
        [InlineData("ArticleComment", 25, "name=\"ArticleId\" value=\"a0000000-0000-0000-0000-000000000025\"")]
        [InlineData("ArticleFeedback", 27, "name=\"ArticleId\" value=\"a0000000-0000-0000-0000-000000000027\"")]
        [InlineData("ArticleCategory", 25, "Thị trường tài chính số 2</a>")]
        [InlineData("ArticleContent", 25, "<div class=\"article-content\"><p>Nội dung bài viết Thị trường tài chính số 1.</p></div>")]
        public async Task ArticlePageModuleShowsItsDataOfTheArticle(string module, int article, string expected)
        {
            // Every module name is prefixed with Article.Components., and the expected fragment
            // only has to appear somewhere in the body, so extra markup around it does not fail a
            // case.
            var (_, body) = await _host.RenderAsync("Article.Components." + module, "articleId=" + PortalHost.Article(article));
            Assert.Contains(expected, body);
        }

        [Fact]
        public async Task ArticleCategoryListsOnlyTheMainCategorysArticles()
        {
            // The Ba Đình article must be listed, while any text mentioning Huế must not, so
            // articles outside the article's main category are expected to be left out.
            var (_, body) = await _host.RenderAsync("Article.Components.ArticleCategory", "articleId=" + PortalHost.Article(27));
            Assert.Contains("Ba Đình đón khách du lịch", body);
            Assert.DoesNotContain("Huế", body);
        }

        /// <summary>
        /// The trailing &lt; pins the title "số 1" exactly, because "số 1" is also a prefix of "số
        /// 10" to "số 19". So page 2 must hold số 11 but not số 1, and the first page the reverse.
        /// </summary>
        [Theory]
        [InlineData("pageNumber=2&", 10, "Hội nghị chính trị số 11", "Hội nghị chính trị số 1<")]
        [InlineData("", 10, "Hội nghị chính trị số 1<", "Hội nghị chính trị số 11")]
        public async Task CategoryGivesTheRequestedPageOfTen(string page, int count, string shown, string notShown)
        {
            // A non-empty page string ends in &, giving "pageNumber=2&categoryId=…". The empty
            // string leaves only categoryId, which is the first page.
            var (_, body) = await _host.RenderAsync("Article.Components.Category", page + "categoryId=" + PortalHost.Category(1));
            // Splitting on "<article " gives one more piece than there are tags, so ten tags give
            // eleven pieces, and the count is ten.
            Assert.Equal(count, body.Split("<article ").Length - 1);
            Assert.Contains(shown, body);
            Assert.DoesNotContain(notShown, body);
        }

        [Fact]
        public async Task CategoryOfAnotherCategoryListsItsArticles()
        {
            var (_, body) = await _host.RenderAsync("Article.Components.Category", "categoryId=" + PortalHost.Category(6));
            // This category is expected to give five articles, fewer than a full page of ten.
            Assert.Equal(5, body.Split("<article ").Length - 1);
        }

        [Theory]
        [InlineData("Article.Components.Article")]
        [InlineData("Article.Components.NewsBlock")]
        [InlineData("Article.NewsBlock.NewsBlock")]
        [InlineData("NewsArticle.NewsBlock.NewsBlock")]
        [InlineData("NewsArticle.Components.NewsCategory")]
        public async Task ModuleShowsItsTitleAndDescription(string module)
        {
            // Called with only the module name. All five modules must show the same heading and
            // description text.
            var (_, body) = await _host.RenderAsync(module);
            Assert.Contains("<h2>Tiêu đề module</h2>", body);
            Assert.Contains("<p>Mô tả module</p>", body);
        }

        [Theory]
        [InlineData("Article.Components.NewsArticle")]
        [InlineData("NewsArticle.Components.NewsArticle")]
        public async Task NewsArticleLooksUpTheArticleOfItsConfig(string module)
        {
            // The view model carries an Id entry. With article 3's id the module must render the
            // "Khối tin" heading.
            var (status, body) = await _host.RenderAsync(module, moduleViewModel: PortalHost.Config(("Id", PortalHost.Article(3))));
            Assert.Equal(HttpStatusCode.OK, status);
            Assert.Contains("<h2>Khối tin</h2>", body);
            (status, body) = await _host.RenderAsync(module, moduleViewModel: PortalHost.Config(("Id", "không-phải-id")));
            Assert.Equal(HttpStatusCode.OK, status);
            Assert.Equal("", body);
        }

        /// <summary>
        /// Covers a missing articleId, one that is not a Guid, a page number without any
        /// categoryId, and a well-formed id ending in 999 that is expected to match no article.
        /// </summary>
        [Theory]
        [InlineData("Article.Components.ArticleTitle", "")]
        [InlineData("Article.Components.ArticleTitle", "articleId=abc")]
        [InlineData("Article.Components.ArticleAuthor", "")]
        [InlineData("Article.Components.ArticleAuthor", "articleId=abc")]
        [InlineData("Article.Components.Category", "pageNumber=2")]
        [InlineData("Article.Components.ArticleReference", "articleId=abc")]
        [InlineData("Article.Components.ArticleRelative", "")]
        [InlineData("Article.Components.ArticleSocial", "articleId=abc")]
        [InlineData("Article.Components.ArticleCategory", "articleId=a0000000-0000-0000-0000-000000000999")]
        public async Task MissingOrMalformedIdGivesAnEmptySlot(string module, string query)
        {
            var (status, body) = await _host.RenderAsync(module, query);
            Assert.Equal(HttpStatusCode.OK, status);
            // An empty string, not just the absence of some fragment, so the module must write
            // nothing at all.
            Assert.Equal("", body);
        }
    }
}
