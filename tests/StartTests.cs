/*
 * Checks that the host resolves a module by its full name and renders the article named in the
 * query.
 */
using System.Net;

namespace GALREVAN.PortalModules.Tests
{
    public class StartTests : IClassFixture<PortalHost>
    {
        private readonly PortalHost _host;
        public StartTests(PortalHost host) => _host = host;

        [Fact]
        public async Task ModuleByFullNameRendersTheArticleOfTheQuery()
        {
            // PortalHost.RenderAsync adds the common namespace prefix to this name.
            var (status, body) = await _host.RenderAsync("Article.Components.ArticleTitle", "articleId=" + PortalHost.Article(1));
            Assert.Equal(HttpStatusCode.OK, status);
            Assert.Contains("Hội nghị chính trị số 1</h1>", body);
        }
    }
}
