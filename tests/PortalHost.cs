using System.Net;
using System.Text;
using GALREVAN.Stubs;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;

namespace GALREVAN.PortalModules.Tests
{
    /// <summary>The example host with the example's data, shared by the tests of one class</summary>
    public class PortalHost : WebApplicationFactory<Program>
    {
        public const string UserId = "b0000000-0000-0000-0000-000000000001";

        /// <summary>
        /// D12 pads n to the last GUID group, so Article(1) gives
        /// a0000000-0000-0000-0000-000000000001.
        /// </summary>
        public static string Article(int n) => $"a0000000-0000-0000-0000-{n:D12}";
        public static string Category(int n) => $"c0000000-0000-0000-0000-{n:D12}";

        /// <summary>
        /// This is the host's own data object, so changes made by a test are seen by later requests
        /// of the same class.
        /// </summary>
        public PortalData Data => Services.GetRequiredService<PortalData>();

        /// <summary>GET /module/{name} with the module's JSON and the page's query</summary>
        public async Task<(HttpStatusCode Status, string Body)> RenderAsync(string name, string query = "", string moduleViewModel = "{\"Title\":\"Tiêu đề module\",\"Description\":\"Mô tả module\"}")
        {
            // The module JSON is escaped because it goes inside the URL. The page query is
            // appended as given.
            var url = $"/module/GALREVAN.PortalModules.{name}?moduleViewModel={Uri.EscapeDataString(moduleViewModel)}" + (query == "" ? "" : "&" + query);
            var response = await CreateClient().GetAsync(url);
            return (response.StatusCode, await response.Content.ReadAsStringAsync());
        }

        /// <summary>Module JSON whose ModuleConfig holds the given fields</summary>
        public static string Config(params (string Name, string Value)[] fields) =>
            System.Text.Json.JsonSerializer.Serialize(new
            {
                Title = "Khối tin",
                ModuleConfig = fields.Select(x => new { FieldName = x.Name, FieldValues = x.Value })
            });

        /// <summary>POST a JSON body as the portal's scripts do, signed in as userId when given</summary>
        public async Task<(HttpStatusCode Status, string Body)> PostAsync(string url, string json, string userId = null)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, url) { Content = new StringContent(json, Encoding.UTF8, "application/json") };
            // Without a user id the request goes out with no X-User-Id header.
            if (userId != null)
            {
                request.Headers.Add("X-User-Id", userId);
            }
            var response = await CreateClient().SendAsync(request);
            return (response.StatusCode, await response.Content.ReadAsStringAsync());
        }
    }
}
