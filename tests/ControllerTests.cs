/*
 * Drives the portal's controller endpoints over HTTP through PortalHost and checks their JSON or
 * HTML answers. RateTests does the same for likes, on a host that listens on a real loopback
 * socket. The load-more tests first render a module, read the filter its load-more button carries,
 * post it back with the page advanced, and expect the same article ids as rendering the next page
 * directly. Favourite and rating tests pass PortalHost.UserId to act as a signed-in user and leave
 * it out to act anonymously. Each test keeps to its own link or article, because a class fixture
 * shares one host, and so its stored state, across the class's tests.
 */
using System.Net;
using System.Text.Json;
using System.Text.RegularExpressions;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace GALREVAN.PortalModules.Tests
{
    /// <summary>The portal pages' handlers in src/News/Controller</summary>
    public class ControllerTests : IClassFixture<PortalHost>
    {
        private readonly PortalHost _host;
        public ControllerTests(PortalHost host) => _host = host;

        /// <summary>
        /// Collects the data-id values of each article tag in document order, so comparing two
        /// lists checks both which articles appear and their order.
        /// </summary>
        private static List<string> ArticleIds(string html) => Regex.Matches(html, "<article data-id=\"([^\"]+)\"").Select(x => x.Groups[1].Value).ToList();

        /// <summary>The load-more button's data- attributes as LoadMoreController.FilterModel's JSON, for the next page</summary>
        private static string NextPageOf(string html)
        {
            // Takes the opening tag of the first load-more button. If there is none, no fields are
            // found and the PageSize lookup below throws.
            var button = Regex.Match(html, "<button class=\"load-more[^>]*>").Value;
            // Turns each data- attribute into a PascalCase key by upper-casing the first letter of
            // each hyphen-separated word, so data-total-records becomes TotalRecords. It
            // HTML-decodes each value, so an &quot;-escaped list comes back as plain JSON text.
            var fields = Regex.Matches(button, "data-([a-z-]+)=\"([^\"]*)\"").ToDictionary(
                x => string.Concat(x.Groups[1].Value.Split('-').Select(w => char.ToUpper(w[0]) + w[1..])),
                x => (object)WebUtility.HtmlDecode(x.Groups[2].Value));
            // Every value starts as a string. Only PageSize and CurrentPage become numbers, and
            // CurrentPage goes up by one, so a button showing page 1 asks for page 2.
            fields["PageSize"] = int.Parse((string)fields["PageSize"]);
            fields["CurrentPage"] = int.Parse((string)fields["CurrentPage"]) + 1;
            return JsonSerializer.Serialize(fields);
        }

        [Theory]
        [InlineData("News.Components.Category.NewsCategoryProvincialNewsest", "categoryCode=thoi-su&pageSize=3")]
        [InlineData("News.Components.Category.NewsCategoryVideoRelative", "categoryCode=video&pageSize=2")]
        [InlineData("News.Components.Search.NewsSearchContent", "keyword=hội&type=1&category=c0000000-0000-0000-0000-000000000002&pageSize=4")]
        public async Task LoadMoreContinuesTheListOfTheButton(string module, string query)
        {
            var (_, firstPage) = await _host.RenderAsync(module, query);
            // Rendering with pageNumber=2 gives the reference list that the posted load-more
            // result must equal.
            var (_, secondPage) = await _host.RenderAsync(module, query + "&pageNumber=2");
            var (status, more) = await _host.PostAsync("/LoadMore/GetArticle", NextPageOf(firstPage));
            Assert.Equal(HttpStatusCode.OK, status);
            // Checking for a non-empty result first stops two empty lists from passing the
            // equality below.
            Assert.NotEmpty(ArticleIds(more));
            Assert.Equal(ArticleIds(secondPage), ArticleIds(more));
        }

        [Theory]
        [InlineData("../ImageTop")]
        [InlineData("..\\\\ImageTop")]
        [InlineData("ImageTop\\u0000")]
        public async Task LoadMoreRefusesAStyleThatLeavesItsFolder(string style)
        {
            // ArticleConfig and ImgProxyPortalSetting are sent as strings holding an empty JSON
            // object, so ArticleStyle is the only thing the cases vary.
            var (status, _) = await _host.PostAsync("/LoadMore/GetArticle", $"{{\"ArticleConfig\":\"{{}}\",\"ImgProxyPortalSetting\":\"{{}}\",\"ArticleStyle\":\"{style}\"}}");
            Assert.Equal(HttpStatusCode.BadRequest, status);
        }

        [Theory]
        [InlineData("3", new[] { "Báo ngày số 2", "Báo ngày số 1" })]
        [InlineData("7", new[] { "Báo tuần số 1" })]
        public async Task NewspaperLoadMoreListsTheTopLevelNewspapersOfTheType(string type, string[] newspapers)
        {
            var (_, body) = await _host.PostAsync("/NewspaperLoadMore/GetPublishedCategories",
                $"{{\"PageSize\":10,\"CurrentPage\":1,\"NewspaperType\":\"{type}\",\"Config\":\"{{}}\",\"PortalSetting\":\"{{}}\"}}");
            // Assert.Equal compares sequences element by element, so both the titles and their
            // order must match. Each title is the text right after a tag with class="newspaper".
            Assert.Equal(newspapers, Regex.Matches(body, "class=\"newspaper\"[^>]*>([^<]+)<").Select(x => x.Groups[1].Value));
        }

        [Fact]
        public async Task MyFavoriteSavesChecksListsAndDeletesTheUsersFavorite()
        {
            const string link = "{\"LinkUrl\":\"/bai-viet-3\",\"Title\":\"Hội nghị chính trị số 3\"}";
            // The user has not saved this link yet, so the check must report signed in but not a
            // favourite.
            Assert.Equal("{\"isLogin\":true,\"isFavorite\":false}", (await _host.PostAsync("/MyFavorite/IsCheckFavorite", link, PortalHost.UserId)).Body);
            // Saves under a different Title than the one checked. The next check still expects a
            // favourite, so the match must not depend on the title.
            await _host.PostAsync("/MyFavorite/SaveMyFavorite", "{\"LinkUrl\":\"/bai-viet-3\",\"Title\":\"Bài yêu thích\",\"IsFavorite\":true}", PortalHost.UserId);
            Assert.Equal("{\"isLogin\":true,\"isFavorite\":true}", (await _host.PostAsync("/MyFavorite/IsCheckFavorite", link, PortalHost.UserId)).Body);

            var favorites = (await _host.PostAsync("/MyFavorite/LoadMoreMyFavorite", "{\"IsFavorite\":true,\"PageSize\":10}", PortalHost.UserId)).Body;
            Assert.Contains(">Bài yêu thích</a>", favorites);
            // With IsFavorite false the same endpoint returns the other list. Assert.Single
            // requires exactly one link to /bai-viet-3 in it.
            var history = (await _host.PostAsync("/MyFavorite/LoadMoreMyFavorite", "{\"IsFavorite\":false,\"PageSize\":10}", PortalHost.UserId)).Body;
            Assert.Single(Regex.Matches(history, "href=\"/bai-viet-3\""));

            // Deletes by the same link body used for checking, after which the favourite flag must
            // be false again.
            await _host.PostAsync("/MyFavorite/DeleteMyFavorite", link, PortalHost.UserId);
            Assert.Equal("{\"isLogin\":true,\"isFavorite\":false}", (await _host.PostAsync("/MyFavorite/IsCheckFavorite", link, PortalHost.UserId)).Body);
        }

        [Fact]
        public async Task MyFavoriteWithoutSignInStoresNothing()
        {
            const string link = "{\"LinkUrl\":\"/bai-viet-4\"}";
            // No user id is passed, so an OwnerId in the body must not be enough to save for that
            // user. The signed-in check below shows nothing was stored.
            await _host.PostAsync("/MyFavorite/SaveMyFavorite", $"{{\"LinkUrl\":\"/bai-viet-4\",\"IsFavorite\":true,\"OwnerId\":\"{PortalHost.UserId}\"}}");
            Assert.Equal("{\"isLogin\":false,\"isFavorite\":false}", (await _host.PostAsync("/MyFavorite/IsCheckFavorite", link)).Body);
            Assert.Equal("{\"isLogin\":true,\"isFavorite\":false}", (await _host.PostAsync("/MyFavorite/IsCheckFavorite", link, PortalHost.UserId)).Body);
        }

        [Theory]
        [InlineData("vi", "\"LoadMore\": \"Xem thêm\"")]
        [InlineData("en", "\"LoadMore\": \"Load more\"")]
        public async Task LanguageGivesTheI18nFile(string lang, string expected)
        {
            var response = await _host.CreateClient().GetAsync("/Language/GetLanguage?lang=" + lang);
            // The answer must be served as application/json, not only contain the expected key.
            Assert.Equal("application/json", response.Content.Headers.ContentType.MediaType);
            Assert.Contains(expected, await response.Content.ReadAsStringAsync());
        }

        [Fact]
        public async Task LanguageReadsOnlyFromI18n()
        {
            // A lang value that climbs out of the language folder must not return the app
            // settings, which are recognised here by their ReCaptchaConfiguration section.
            var response = await _host.CreateClient().GetAsync("/Language/GetLanguage?lang=../appsettings");
            Assert.DoesNotContain("ReCaptchaConfiguration", await response.Content.ReadAsStringAsync());
        }
    }

    /// <summary>The example host on Kestrel at 127.0.0.1, so that RateController reaches the example's reCAPTCHA stand-in</summary>
    public class ListeningPortalHost : PortalHost
    {
        public ListeningPortalHost()
        {
            // Port 0 lets the operating system pick a free port on the loopback address.
            UseKestrel(x => x.Listen(IPAddress.Loopback, 0));
            // The real address is known only once the server is up. So it is read back from a
            // client, and the verify URL is pointed afterwards at this same host's
            // /recaptcha/siteverify.
            var address = CreateClient().BaseAddress;
            Services.GetRequiredService<IConfiguration>()["ReCaptchaConfiguration:VerifyUrl"] = new Uri(address, "/recaptcha/siteverify").ToString();
        }
    }

    public class RateTests : IClassFixture<ListeningPortalHost>
    {
        private readonly ListeningPortalHost _host;
        public RateTests(ListeningPortalHost host) => _host = host;

        /// <summary>
        /// Builds a like request for one article. The token defaults to a non-empty value, so only
        /// EmptyTokenFailsTheCheck sends an empty one.
        /// </summary>
        private static string Like(int article, string token = "token") =>
            $"{{\"ObjectId\":\"{PortalHost.Article(article)}\",\"ObjectType\":\"Article\",\"RecaptchaToken\":\"{token}\"}}";

        /// <summary>
        /// Reads the message property of the JSON answer. The response must be a JSON object that
        /// carries it, or GetProperty throws.
        /// </summary>
        private async Task<string> MessageAsync(string body, string userId = null) =>
            JsonDocument.Parse((await _host.PostAsync("/Rate/AddRateArticle", body, userId)).Body).RootElement.GetProperty("message").GetString();

        /// <summary>
        /// The article id is posted as a quoted JSON string, and the raw body is the like count,
        /// such as "1".
        /// </summary>
        private async Task<string> LikesAsync(int article) =>
            (await _host.PostAsync("/Rate/GetRateArticle", $"\"{PortalHost.Article(article)}\"")).Body;

        [Fact]
        public async Task SignedInUserLikesAnArticleOnce()
        {
            Assert.Equal("Thích thành công.", await MessageAsync(Like(5), PortalHost.UserId));
            // A second like by the same signed-in user is refused, so the count stays at 1.
            Assert.Equal("Bạn đã thích bài viết này.", await MessageAsync(Like(5), PortalHost.UserId));
            Assert.Equal("1", await LikesAsync(5));
        }

        [Fact]
        public async Task AnonymousLikeIsAlwaysSaved()
        {
            // A first anonymous like is sent and its answer ignored. The second one's success
            // message and the count of 2 show that anonymous likes are not deduplicated.
            await _host.PostAsync("/Rate/AddRateArticle", Like(6));
            Assert.Equal("Thích thành công.", await MessageAsync(Like(6)));
            Assert.Equal("2", await LikesAsync(6));
        }

        [Fact]
        public async Task EmptyTokenFailsTheCheck()
        {
            // An empty token must fail verification and save nothing, so the count stays at 0.
            Assert.Equal("Xác thực thất bại hoặc có thể là bot.", await MessageAsync(Like(7, "")));
            Assert.Equal("0", await LikesAsync(7));
        }
    }
}
