// Stand-in for GALREVAN.PortalMng and GALREVAN.PortalMVC (the maker's portal host, not served here):
// the portal setting, the page generator and the base controller of the portal's MVC handlers.
using System.Security.Claims;
using GALREVAN.Framework.MvcModules;
using GALREVAN.PortalMng.Business.Models;
using GALREVAN.Stubs;
using Microsoft.AspNetCore.Html;

namespace GALREVAN.PortalMng.Business.Models
{
    public interface IImgProxyPortalSetting
    {
        bool ImgProxyEnable { get; set; }
        string ImgProxyHost { get; set; }
        string ImgProxyKey { get; set; }
        string ImgProxySalt { get; set; }
    }

    public class ImgProxyPortalSetting : IImgProxyPortalSetting
    {
        public bool ImgProxyEnable { get; set; }
        public string ImgProxyHost { get; set; }
        public string ImgProxyKey { get; set; }
        public string ImgProxySalt { get; set; }
    }

    public class WebPortalSetting : ImgProxyPortalSetting
    {
        public string HomePageUrl { get; set; }
    }
}

namespace GALREVAN.PortalMng.Business
{
    public interface IPortalSettingService
    {
        Task<WebPortalSetting> GetPortalSetting(Guid applicationId);
    }

    public class PortalSettingService : IPortalSettingService
    {
        private readonly PortalData _data;
        public PortalSettingService(PortalData data) => _data = data;

        public Task<WebPortalSetting> GetPortalSetting(Guid applicationId) => Task.FromResult(_data.PortalSetting);
    }
}

namespace GALREVAN.PortalMVC.Business
{
    public interface IPageGeneratorService
    {
        Task<IHtmlContent> GenerateArticleContent(Guid applicationId, Guid articleId, bool purgeCache = false);
    }

    public class PageGeneratorService : IPageGeneratorService
    {
        private readonly PortalData _data;
        public PageGeneratorService(PortalData data) => _data = data;

        public Task<IHtmlContent> GenerateArticleContent(Guid applicationId, Guid articleId, bool purgeCache = false) =>
            Task.FromResult<IHtmlContent>(new HtmlString(_data.FindArticle(articleId)?.Content));
    }
}

namespace GALREVAN.PortalMVC.Controller
{
    public class BaseMvcController : Microsoft.AspNetCore.Mvc.Controller
    {
        protected readonly TenantSettings _tenantSettings;

        public BaseMvcController(TenantSettings tenantSettings)
        {
            _tenantSettings = tenantSettings;
        }

        protected Guid GetApplicationId() => _tenantSettings.ApplicationId;

        protected Guid? GetUserId() =>
            Guid.TryParse(User?.FindFirst(ClaimTypes.NameIdentifier)?.Value, out var userId) ? userId : null;
    }
}
