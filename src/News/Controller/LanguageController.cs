/*
 * Serves a translation dictionary by reading wwwroot/i18n/<lang>.json under the process working
 * directory and returning its text unchanged as JSON. When no lang is given it uses "vi".
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json.Linq;
using GALREVAN.Framework.Common;
using GALREVAN.Framework.MvcModules;
using GALREVAN.PersonalizationService.Business.MyFavorite;
using GALREVAN.PersonalizationService.Entities;
using GALREVAN.PersonalizationService.Models.MyFavorite;
using GALREVAN.PortalModules.News.Models;
using GALREVAN.PortalMVC.Controller;
using Controller = Microsoft.AspNetCore.Mvc.Controller;

namespace GALREVAN.PortalModules.News.Controller;

public class LanguageController : BaseMvcController
{
    public LanguageController(
        TenantSettings tenantSetting
        ) : base(tenantSetting)
    {
    }
    public IActionResult GetLanguage(string lang = "vi")
    {
        // GetFileName keeps only the last path segment, so "../x" becomes "x" and only a file
        // directly under i18n is read. A missing file makes ReadAllText throw
        // FileNotFoundException.
        lang = System.IO.Path.GetFileName(lang);
        var content = System.IO.File.ReadAllText(System.IO.Path.Combine(System.IO.Directory.GetCurrentDirectory(),"wwwroot","i18n",lang+".json"));
        return Content(content, "application/json");
    }
}
