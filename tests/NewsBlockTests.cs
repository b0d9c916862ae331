/*
 * Renders the news block module through the shared host with different module configs and page
 * queries. Each test checks which articles land in the featured and article sections, and what the
 * heading shows. Each test builds the ModuleConfig JSON from name/value pairs and renders the
 * block. RenderAsync then cuts the HTML at the featured and articles divs, so each assertion sees
 * only one section. Articles are counted by their "<article " openings, so a test pins both which
 * titles appear and how many.
 */
namespace GALREVAN.PortalModules.Tests
{
    /// <summary>The branches that BaseNewsBlockViewComponent takes, through the News block module</summary>
    public class NewsBlockTests : IClassFixture<PortalHost>
    {
        /// <summary>
        /// IClassFixture gives one host per test class, so every test here shares its services and
        /// data.
        /// </summary>
        private readonly PortalHost _host;
        public NewsBlockTests(PortalHost host) => _host = host;

        /// <summary>
        /// The featured part is the text after the featured div up to the articles div, the
        /// articles part is everything after the articles div, and the head is what precedes the
        /// featured div. The body must hold both markers in that order, or the indexing throws.
        /// </summary>
        private async Task<(string Featured, string Articles, string Head)> RenderAsync(string query, params (string, string)[] config)
        {
            var (_, body) = await _host.RenderAsync("News.Components.Block.NewsBlock", query, PortalHost.Config(config));
            // Each section starts right after its marker, so it begins with the rest of the class
            // attribute. The StartsWith checks in ArticleSettingsOverrideTheStylesDefaults rely on
            // this.
            var parts = body.Split("<div class=\"articles");
            var head = parts[0].Split("<div class=\"featured");
            return (head[1], parts[1], head[0]);
        }

        /// <summary>
        /// Split yields one more piece than there are matches: "&lt;article x&gt;&lt;article y&gt;"
        /// splits into three pieces, so the count is two.
        /// </summary>
        private static int Count(string html) => html.Split("<article ").Length - 1;

        [Theory]
        [InlineData("ShowFeaturedType", "newest")]
        [InlineData("CategoryFeaturedCode", "thoi-su")]
        public async Task FeaturedFromTheSameCategorySplitsOneList(string field, string value)
        {
            // AutoFill is off, so only the block's own category supplies articles. Whether
            // featured is picked by newest or by naming the same category, one article goes to
            // featured and the next two fill the list.
            var (featured, articles, _) = await RenderAsync("", ("CategoryCode", "thoi-su"), (field, value), ("NumberOfArticles", "2"), ("AutoFillArticleByTitleCategoryCode", "false"));
            Assert.Contains("Sự kiện nổi bật trong tuần", featured);
            Assert.Equal(1, Count(featured));
            Assert.Contains("Hội nghị chính trị số 11", articles);
            Assert.Contains("Hội nghị chính trị số 12", articles);
            Assert.Equal(2, Count(articles));
        }

        [Fact]
        public async Task FeaturedFromASeparateCategory()
        {
            // With featured taken from another category, the article that the same category would
            // have featured goes back into the article list.
            var (featured, articles, _) = await RenderAsync("", ("CategoryCode", "thoi-su"), ("CategoryFeaturedCode", "kinh-te"), ("NumberOfArticles", "2"));
            Assert.Contains("Doanh nghiệp khởi nghiệp số 3", featured);
            Assert.Equal(1, Count(featured));
            Assert.Contains("Sự kiện nổi bật trong tuần", articles);
            Assert.Equal(2, Count(articles));
        }

        [Fact]
        public async Task FeaturedOffShowsNoFeaturedArticle()
        {
            // The featured section is still in the markup but holds no article. With
            // NumberOfArticles unset, five articles are expected.
            var (featured, articles, _) = await RenderAsync("", ("CategoryCode", "kinh-te"), ("ShowFeatured", "false"), ("TitleCategoryCode", "thoi-su"));
            Assert.Equal(0, Count(featured));
            Assert.Equal(5, Count(articles));
        }

        [Fact]
        public async Task MissingArticlesAreFilledFromTheTitleCategorySkippingRecords()
        {
            // The own category is expected to give the festival article exactly once and the title
            // category the other two, so skipping and filling must not repeat an article.
            var (_, articles, _) = await RenderAsync("", ("CategoryCode", "dia-phuong-hue"), ("TitleCategoryCode", "dia-phuong"),
                ("ShowFeatured", "false"), ("NumberOfArticles", "3"), ("SkipRecordNumber", "1"));
            Assert.Equal(3, Count(articles));
            Assert.Equal(1, articles.Split("Huế tổ chức Festival").Length - 1);
            Assert.Contains("Hà Nội mở rộng đường vành đai", articles);
            Assert.Contains("Ba Đình đón khách du lịch", articles);
        }

        [Fact]
        public async Task CategoryLinkAndItsSubCategories()
        {
            // Without ShowSubCategoryLink, the heading links only the category, by "/" plus its
            // code, and lists no sub-categories.
            var (_, _, head) = await RenderAsync("", ("CategoryCode", "kinh-te"), ("TitleCategoryCode", "kinh-te"), ("ShowCategoryLink", "true"));
            Assert.Contains("<a class=\"category-link\" href=\"/kinh-te\">Kinh tế</a>", head);
            Assert.DoesNotContain("<li>", head);
            (_, _, head) = await RenderAsync("", ("CategoryCode", "kinh-te"), ("TitleCategoryCode", "kinh-te"), ("ShowCategoryLink", "true"), ("ShowSubCategoryLink", "true"));
            // Each sub-category link carries its code path and its category id, in the host's
            // format, as data-code.
            Assert.Contains("<a href=\"/kinh-te-doanh-nghiep\" data-code=\"" + PortalHost.Category(7) + "\">Doanh nghiệp</a>", head);
            Assert.Contains("<a href=\"/kinh-te-tai-chinh\"", head);
        }

        [Theory]
        [InlineData("NewsProvincial")]
        [InlineData("NewsTitleCategoryTag")]
        public async Task PerSubCategoryStylesShowTheNewestArticleOfEachSubCategory(string style)
        {
            // Both styles take the newest article of each sub-category of dia-phuong, so two
            // articles are expected, and the heading links each sub-category.
            var (_, articles, head) = await RenderAsync("", ("Style", style), ("CategoryCode", "dia-phuong"), ("TitleCategoryCode", "dia-phuong"), ("ShowCategoryLink", "true"));
            Assert.Equal(2, Count(articles));
            Assert.Contains("Hà Nội mở rộng đường vành đai", articles);
            Assert.Contains("Huế tổ chức Festival", articles);
            Assert.Contains("<a href=\"/dia-phuong-hue\"", head);
        }

        [Fact]
        public async Task PageCategoryCodeWithTheDefaultSuffix()
        {
            // With no CategoryCode in the config, the code comes from the page query plus a
            // default suffix. The list is therefore drawn from a category other than thoi-su
            // itself, while the heading link still points to thoi-su.
            var (featured, articles, head) = await RenderAsync("categoryCode=thoi-su", ("ShowCategoryLink", "true"), ("NumberOfArticles", "3"));
            Assert.Equal(3, Count(articles));
            Assert.DoesNotContain("Hội nghị", articles);
            Assert.Contains("Tin cuối trang thời sự số 4", articles);
            Assert.Contains("Sự kiện nổi bật trong tuần", featured);
            Assert.Contains("<a class=\"category-link\" href=\"/thoi-su\">Thời sự</a>", head);
        }

        [Fact]
        public async Task PageCategoryCodeWithTheSuffixOfTheConfig()
        {
            // A configured SuffixCode replaces the default suffix and selects a category with a
            // single article. With featured and auto-fill off, that article is all the list shows.
            var (_, articles, _) = await RenderAsync("categoryCode=thoi-su", ("SuffixCode", "-highlight"), ("ShowFeatured", "false"), ("AutoFillArticleByTitleCategoryCode", "false"));
            Assert.Equal(1, Count(articles));
            Assert.Contains("Sự kiện nổi bật trong tuần", articles);
        }

        [Fact]
        public async Task ArticleSettingsOverrideTheStylesDefaults()
        {
            // Only the named fields override the style: under NewsFeatured, the list keeps that
            // style's html profile while the featured item takes the configured portrait profile.
            var (featured, articles, _) = await RenderAsync("", ("Style", "NewsFeatured"), ("ArticleConfig.ArticleStyle", "ArticleItemImageTop"), ("FeaturedArticleConfig.ImageProfile", "portrait"));
            Assert.StartsWith(" ArticleItemImageTop\" data-image-profile=\"html\"", articles);
            Assert.StartsWith(" ArticleItemImageTop\" data-image-profile=\"portrait\"", featured);
            (featured, articles, _) = await RenderAsync("", ("ArticleConfig.ArticleStyle", "ArticleItemTitleNumber"));
            Assert.StartsWith(" ArticleItemTitleNumber\" data-image-profile=\"featured_articles\"", articles);
            Assert.StartsWith(" ArticleItemImageLeft\"", featured);
        }

        [Fact]
        public async Task ViewOfTheConfigChoosesAnotherViewOfTheFolder()
        {
            // The host is called directly because this view has no featured or articles divs,
            // which the local RenderAsync needs to split on.
            var (_, body) = await _host.RenderAsync("News.Components.Block.NewsBlock", moduleViewModel: PortalHost.Config(("View", "NewsBlockDefault.cshtml")));
            Assert.Contains("<section class=\"module\">", body);
            Assert.DoesNotContain("news-block", body);
        }
    }
}
