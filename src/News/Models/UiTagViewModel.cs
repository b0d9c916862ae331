/*
 * Module view model for a tag block that holds event and label category settings, display options,
 * the portal setting and the category and label lists.
 */
using Newtonsoft.Json.Linq;
using GALREVAN.Framework.Common;
using GALREVAN.Framework.MvcModules;
using GALREVAN.NewsMng.Business.Models;
using GALREVAN.PortalMng.Business.Models;
using GALREVAN.Dictionary.Entities;

namespace GALREVAN.PortalModules.News.Models;
public class UiTagViewModel : ModuleViewModel
{
    public NewsBlockConfigModel? Config { get; set; }
    public string TypeOfEventCategory { get; set; }
    public string EventCategoryCodes { get; set; }
    public string LabelCategoryKey { get; set; }
    public string LabelCategoryCodes { get; set; }
    public string PrefixLabelCategoryContent { get; set; }
    public string FontWeight { get; set; }
    public bool IsBorder { get; set; }
    /// <summary>
    /// Both lists start empty, so views can enumerate them without null checks unless a caller sets
    /// them to null.
    /// </summary>
    public List<CategoryResponseModel>? ListCategory { get; set; } = new List<CategoryResponseModel>();
    public List<GALREVAN.Dictionary.Entities.SysParam>? ListLabelCategory { get; set; } = new List<GALREVAN.Dictionary.Entities.SysParam>();
    public WebPortalSetting PortalSetting { get; set; }
}
