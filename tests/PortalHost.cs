using System.Net;
using Microsoft.AspNetCore.Mvc.Testing;

namespace GALREVAN.PortalModules.Tests
{
    /// <summary>The example host with the example's data, shared by the tests of one class</summary>
    public class PortalHost : WebApplicationFactory<Program>
    {
        public const string FirstArticle = "a0000000-0000-0000-0000-000000000001";
        public const string SecondArticle = "a0000000-0000-0000-0000-000000000014";

        /// <summary>GET /module/{name} with the module's JSON and the page's query; returns status and body</summary>
        public async Task<(HttpStatusCode Status, string Body)> RenderAsync(string name, string query = "", string moduleViewModel = "{\"Title\":\"Module\"}")
        {
            var url = $"/module/{name}?moduleViewModel={Uri.EscapeDataString(moduleViewModel)}" + (query == "" ? "" : "&" + query);
            var response = await CreateClient().GetAsync(url);
            return (response.StatusCode, await response.Content.ReadAsStringAsync());
        }
    }
}
