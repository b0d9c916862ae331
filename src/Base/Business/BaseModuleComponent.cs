/*
 * Base for view components that take a module's settings as a JSON string. Process turns that
 * string into a ModuleViewModel, and the helpers read named MetaField entries to build typed
 * settings and to pick the view path. GetViewData caches computed values in ViewData under a key,
 * so later calls with that key on this component reuse them. GetPortalSetting and GetApplicationId
 * both depend on the TenantSettings held from construction.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using GALREVAN.Framework.Entities.Metadata;
using GALREVAN.Framework.MvcModules;
using GALREVAN.PortalMng.Business.Models;
using GALREVAN.PortalModules.Base.Helper;
using Weikio.PluginFramework.Abstractions;

namespace GALREVAN.PortalModules.Base.Business
{
    /// <summary>
    /// Lớp cơ sở của mọi module: đọc dữ liệu module do portal truyền vào, cấu hình và đường dẫn view
    /// </summary>
    public abstract class BaseModuleComponent : ViewComponent
    {
        protected readonly IServiceProvider _serviceProvider;
        protected readonly IPluginCatalog _pluginCatalog;
        protected readonly IPortalSettingService _portalSettingService;
        protected readonly TenantSettings _tenantSettings;

        /// <summary>
        /// Resolves TenantSettings from the service provider and throws if it is not registered.
        /// </summary>
        protected BaseModuleComponent(IServiceProvider serviceProvider, IPluginCatalog pluginCatalog,
            IPortalSettingService portalSettingService)
            : this(serviceProvider, pluginCatalog, portalSettingService, serviceProvider.GetRequiredService<TenantSettings>())
        {
        }

        protected BaseModuleComponent(IServiceProvider serviceProvider, IPluginCatalog pluginCatalog,
            IPortalSettingService portalSettingService, TenantSettings tenantSettings)
        {
            _serviceProvider = serviceProvider;
            _pluginCatalog = pluginCatalog;
            _portalSettingService = portalSettingService;
            _tenantSettings = tenantSettings;
        }

        /// <summary>
        /// The argument is the module JSON that Process parses.
        /// </summary>
        public abstract Task<IViewComponentResult> InvokeAsync(string moduleViewModel);

        /// <summary>Chuyển dữ liệu module (JSON) từ portal thành ModuleViewModel</summary>
        protected Task<ModuleViewModel> Process(string moduleViewModel)
        {
            // Null or empty input skips parsing, and the JSON text "null" also deserializes to
            // null. Both fall back to an empty model, so callers never get null. Malformed JSON
            // throws.
            var model = string.IsNullOrEmpty(moduleViewModel)
                ? null
                : JsonConvert.DeserializeObject<ModuleViewModel>(moduleViewModel);
            return Task.FromResult(model ?? new ModuleViewModel());
        }

        protected Guid GetApplicationId()
        {
            return _tenantSettings.ApplicationId;
        }

        protected string GetMetaFieldValue(List<MetaField> config, string fieldName, string defaultValue = null)
        {
            return PortalHelper.GetMetaFieldValue(config, fieldName, defaultValue);
        }

        /// <summary>
        /// Lấy cấu hình: giá trị mặc định, ghi đè từng thuộc tính bằng trường cấu hình cùng tên ("prefix.Tên" khi có prefix)
        /// </summary>
        protected T GetModuleSetting<T>(List<MetaField> config, T defaultValue, string prefix = "") where T : new()
        {
            // A null default is replaced by a new T; otherwise the given instance itself is
            // changed and returned.
            var setting = defaultValue ?? new T();
            foreach (var property in typeof(T).GetProperties().Where(x => x.CanWrite))
            {
                // Example: prefix "Block" and property ClassName look up "Block.ClassName".
                var fieldName = string.IsNullOrEmpty(prefix) ? property.Name : prefix + "." + property.Name;
                var value = GetMetaFieldValue(config, fieldName);
                if (string.IsNullOrEmpty(value))
                {
                    continue;
                }
                // Nullable properties are converted to their underlying type, so an int? property
                // gets 12 from "12".
                var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                if (type.IsEnum)
                {
                    // Names match case-insensitively; an unknown name throws.
                    property.SetValue(setting, Enum.Parse(type, value, true));
                }
                else if (typeof(IConvertible).IsAssignableFrom(type))
                {
                    // Invariant culture reads "1.5" as 1.5 on any server. Text that does not fit
                    // the type throws. Properties that are neither enum nor IConvertible keep
                    // their default.
                    property.SetValue(setting, Convert.ChangeType(value, type, CultureInfo.InvariantCulture));
                }
            }
            return setting;
        }

        protected async Task<T> GetViewData<T>(Func<Task<T>> func, string key)
        {
            // A stored null counts as absent, so a func that returns null runs again on each call.
            if (ViewData[key] != null)
            {
                return (T)ViewData[key];
            }

            var result = await func();
            //add data to view on first time called
            ViewData[key] = result;
            return result;
        }

        protected Task<WebPortalSetting> GetPortalSetting()
        {
            return _portalSettingService.GetPortalSetting(GetApplicationId());
        }

        /// <summary>Đường dẫn view của module: trường cấu hình "View" chọn view khác trong cùng thư mục</summary>
        protected string GetViewPath<T>(T model, string folder, string defaultView) where T : IModuleViewModel
        {
            var view = GetMetaFieldValue(model.ModuleConfig, "View");
            // Example: folder "News", no "View" field and defaultView "Default" give
            // "/Views/PortalModules/News/Default", while a View value of "Compact" replaces only
            // the last segment.
            return $"/Views/PortalModules/{folder}/{(string.IsNullOrEmpty(view) ? defaultView : view)}";
        }
    }
}
