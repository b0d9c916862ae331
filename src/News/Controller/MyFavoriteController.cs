/*
 * Records and queries a signed-in user's favorite links and viewing history through one favorite
 * service. Entries are matched by owner and LinkUrl, and the IsFavorite flag separates favorites
 * from history. The owner used in saves and queries comes from the current user id, not from the
 * body. IsCheckFavorite logs the visit through SaveUserHistory and then reports whether the link
 * is a favorite; the other actions save, delete or page through entries.
 */
using Microsoft.AspNetCore.Mvc;
using GALREVAN.Framework.Common;
using GALREVAN.Identity.Business;
using GALREVAN.PersonalizationService.Business.MyFavorite;
using GALREVAN.PersonalizationService.Entities;
using GALREVAN.PersonalizationService.Models.MyFavorite;
using GALREVAN.PortalModules.News.Models;
using GALREVAN.PortalMVC.Controller;
using Microsoft.AspNetCore.Http.Extensions;
using Microsoft.Extensions.Primitives;
using System;
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Http;
using GALREVAN.Framework.MvcModules;

namespace GALREVAN.PortalModules.News.Controller;

public class MyFavoriteController : BaseMvcController
{
    public readonly IMyFavoriteService _myFavoriteService;
    public readonly IUserService _userService;

    public MyFavoriteController(
        TenantSettings tenantSetting
        , IMyFavoriteService myFavoriteService
        , IUserService userService
    ) : base(tenantSetting)
    {
        _myFavoriteService = myFavoriteService;
        _userService = userService;
    }

    [HttpPost]
    public async Task SaveMyFavorite([FromBody] MyFavoriteEntity myFavoriteEntity)
    {
        var applicationId = GetApplicationId();
        var userId = GetUserId();
        // Anonymous callers, with no id or an empty GUID, get an empty response and nothing is
        // saved.
        if (!userId.HasValue || userId == Guid.Empty)
        {
            return;
        }
        myFavoriteEntity.OwnerId = userId.Value;

        await _myFavoriteService.SaveAsync(applicationId, myFavoriteEntity, userId.Value);
    }
    
    [HttpPost]
    public async Task<IActionResult> IsCheckFavorite([FromBody] MyFavoriteEntity myFavoriteEntity)
    {
        var applicationId = GetApplicationId();
        var userId = GetUserId();
        if (!userId.HasValue || userId == Guid.Empty)
        {
            return Json(new { IsLogin = false, IsFavorite = false });
        }
        myFavoriteEntity.OwnerId = userId.Value;
        // The visit is logged before the favorite lookup, so every check by a signed-in user also
        // updates history.
        await SaveUserHistory(applicationId,myFavoriteEntity, userId.Value);
        var res = await _myFavoriteService.GetAllAsync(GetApplicationId(), new MyFavoriteQueryModel
        {
           OwnerId = userId.ToString(),
           IsFavorite = true,
           LinkUrl = myFavoriteEntity.LinkUrl,
           Sort = "-CreatedOnDate"
        }
        );
        // Any favorite entry for this owner and LinkUrl counts; the sort only orders the matches.
        if (res != null && res.Content != null && res.Content.Any())
        {
            return Json(new { IsLogin = true, IsFavorite = true });
        }
        return Json(new { IsLogin = true, IsFavorite = false });
    }
    
    [HttpPost]
    public async Task<IActionResult> DeleteMyFavorite([FromBody] MyFavoriteEntity myFavoriteEntity)
    {
        var applicationId = GetApplicationId();
        var userId = GetUserId();
        var res = await _myFavoriteService.GetAllAsync(GetApplicationId(), new MyFavoriteQueryModel
            {
                OwnerId = userId.ToString(),
                IsFavorite = true,
                LinkUrl = myFavoriteEntity.LinkUrl
            }
        );

        // Only the first matching favorite is deleted, and the response reports IsFavorite false
        // whether or not one existed.
        var favorite = res?.Content?.FirstOrDefault();
        if (favorite != null)
        {
            await _myFavoriteService.DeleteAsync(applicationId, favorite.Id);
        }
        return Json(new { IsFavorite = false });
    }
    
    /// <summary>
    /// Keeps one history entry per link. The first non-favorite entry with an exactly equal LinkUrl
    /// has its created and modified dates and users reset to now and the caller, so ordering by
    /// date treats it as a fresh visit. With no match, the incoming entity is saved as a new entry.
    /// </summary>
    private async Task SaveUserHistory(Guid applicationId,MyFavoriteEntity myHistoryEntity, Guid userId)
    {
        var result = await _myFavoriteService.GetAllAsync(applicationId, new MyFavoriteQueryModel
            {
                OwnerId = userId.ToString(),
                IsFavorite = false,
                LinkUrl = myHistoryEntity.LinkUrl
            }
        );
        var history =  result.Content?.FirstOrDefault(history => history.LinkUrl == myHistoryEntity.LinkUrl && !history.IsFavorite);
        if (history != null)
        {
            history.CreatedOnDate = DateTime.Now;
            history.LastModifiedOnDate = DateTime.Now;
            history.CreatedByUserId = userId;
            history.LastModifiedByUserId = userId;
            await _myFavoriteService.SaveAsync(applicationId, history,userId);
            return;
        }
        
        await _myFavoriteService.SaveAsync(applicationId,myHistoryEntity, userId);
    }
    [HttpPost]
    public async Task<IActionResult> LoadMoreMyFavorite([FromBody] MyFavoriteQueryModel model)
    {
        var applicationId = GetApplicationId();
        var userId = GetUserId();
        // Only paging and IsFavorite are taken from the body, and the owner is forced to the
        // caller. userId.Value throws InvalidOperationException when no user id is present.
        var result = await _myFavoriteService.GetAllAsync(applicationId, new MyFavoriteQueryModel
        {
            CurrentPage = model.CurrentPage,
            PageSize = model.PageSize,
            OwnerId = userId.Value.ToString(),
            IsFavorite = model.IsFavorite,
        }
        
        );
        return PartialView("/Views/PortalModules/MyFavoriteShared/MyFavoriteArticleItem.cshtml", result.Content.ToList());
    }

    /// <summary>
    /// Subclass that redeclares RelatedObjsJson as a plain auto-property over the base class's
    /// overridable member.
    /// </summary>
    public class Entity : MyFavoriteEntity
    {
        public override string RelatedObjsJson { get; set; }
    }
}
