// Example host: does the part of the GALREVAN portal that loads the modules (the portal itself is not rebuilt).
using System.Text.Encodings.Web;
using System.Text.Unicode;
using GALREVAN.FileManagementService.Business;
using GALREVAN.Framework.MvcModules;
using GALREVAN.Identity.Business;
using GALREVAN.NewsMng.Business;
using GALREVAN.PersonalizationService.Business.MyFavorite;
using GALREVAN.PortalModules.Base.Business;
using GALREVAN.PortalModules.Example;
using GALREVAN.PortalMng.Business;
using GALREVAN.PortalMVC.Business;
using GALREVAN.PortalNewsMng.Business;
using GALREVAN.RatingService.Business;
using GALREVAN.Stubs;
using Microsoft.Extensions.WebEncoders;
using Weikio.PluginFramework.Abstractions;

var builder = WebApplication.CreateBuilder(args);
var services = builder.Services;

// Các dịch vụ của nền tảng (bản thay thế trong stubs/) trên dữ liệu mẫu
services.AddSingleton(PortalData.Load(Path.Combine(builder.Environment.ContentRootPath, builder.Configuration["DataFile"])));
// A missing TenantSettings section makes Get return null, and AddSingleton rejects a null
// instance, so startup fails here rather than at the first request.
services.AddSingleton(builder.Configuration.GetSection("TenantSettings").Get<TenantSettings>());
services.AddSingleton<IPortalArticleService, PortalArticleService>();
services.AddSingleton<IPortalCategoryService, PortalCategoryService>();
services.AddSingleton<IArticleService, ArticleService>();
services.AddSingleton<IPortalSettingService, PortalSettingService>();
services.AddSingleton<IPageGeneratorService, PageGeneratorService>();
services.AddSingleton<IUserService, UserService>();
services.AddSingleton<IMyFavoriteService, MyFavoriteService>();
services.AddSingleton<IRatingService, RatingService>();
services.AddSingleton<IFileService, FileService>();

// Nạp thư viện module như một plug-in
var pluginCatalog = new AssemblyPluginCatalog(typeof(BaseModuleComponent).Assembly);
// GetPlugins below lists only what Initialize found, so this await has to finish before the loop.
await pluginCatalog.Initialize();
services.AddSingleton<IPluginCatalog>(pluginCatalog);
var mvc = services.AddControllersWithViews();
foreach (var plugin in pluginCatalog.GetPlugins())
{
    // Each plugin assembly becomes an MVC application part, so its controllers and view components
    // are found and routed.
    mvc.AddApplicationPart(plugin.Assembly);
}
// Allowing every Unicode range keeps non-Latin text in views as written instead of turning it into
// numeric HTML entities.
services.Configure<WebEncoderOptions>(x => x.TextEncoderSettings = new TextEncoderSettings(UnicodeRanges.All));

// Because this scheme is also the default, every request is authenticated by HeaderSignInHandler
// without naming a scheme.
services.AddAuthentication(HeaderSignInHandler.SchemeName)
    .AddScheme<Microsoft.AspNetCore.Authentication.AuthenticationSchemeOptions, HeaderSignInHandler>(HeaderSignInHandler.SchemeName, null);

var app = builder.Build();
// This must come before the endpoints run so that User is filled in for the controllers.
app.UseAuthentication();

// Bản thay thế reCAPTCHA: thành công khi có token
app.MapGet("/recaptcha/siteverify", (string response) =>
    Results.Json(new { success = !string.IsNullOrEmpty(response), score = string.IsNullOrEmpty(response) ? 0.0 : 0.9 }));
app.MapControllers();
// The pattern has no default values, so a path must name both the controller and the action.
app.MapControllerRoute("default", "{controller}/{action}");

app.Run();

public partial class Program
{
}
