/*
 * Exposes two POST endpoints for article ratings backed by the rating service. AddRateArticle
 * first checks the request's reCAPTCHA token against the verify endpoint and saves a rating only
 * when that check passes. A signed-in user is looked up and may rate an object once. An anonymous
 * caller is saved under an internal request user with a new id on each call. GetRateArticle
 * returns the stored rating count for an article, or 0 when no record exists.
 */
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using GALREVAN.Framework.Business;
using GALREVAN.Framework.MvcModules;
using GALREVAN.Identity.Business;
using GALREVAN.Identity.DB.Entities;
using GALREVAN.PortalMVC.Controller;
using GALREVAN.RatingService.Business;
using GALREVAN.RatingService.Entities;
using GALREVAN.RatingService.Models;
using System;
using System.Net;
using Microsoft.Extensions.Configuration;

using System.Text.Json;
using System.Threading.Tasks;
using GALREVAN.Framework.Common;
using GALREVAN.Identity.Common;
using Microsoft.Extensions.Primitives;

namespace GALREVAN.PortalModules.News.Controller
{
    public class RateController : BaseMvcController
    {
        private readonly IRatingService _ratingService;
        private readonly IUserService _userService;
        private readonly IConfiguration _configuration;

        public RateController(TenantSettings tenantSetting, IUserService userService, IRatingService ratingService, IConfiguration configuration) : base(tenantSetting)
        {
            _userService = userService;
            _ratingService = ratingService;
            _configuration = configuration;
        }

        [HttpPost]
        public async Task<IActionResult> AddRateArticle([FromBody] RateModel model)
        {
            // Kiểm tra reCAPTCHA
            var recaptchaResult = ValidateRecaptcha(model.RecaptchaToken);
            // A failed check or a score under 0.5 ends the request with status 0; a score of 0.3
            // is rejected and 0.7 passes.
            if (!recaptchaResult.Success || recaptchaResult.Score < 0.5) // Tùy chỉnh ngưỡng Score
            {
                // Xác thực reCAPTCHA thất bại hoặc có thể là bot
                return Json(new { success = false, message = "Xác thực thất bại hoặc có thể là bot.", status = 0 });
            }

            bool isRate = false;

            var applicationId = GetApplicationId();

            var requestUser = new RequestUser();
            var myUser = new IdmUser();
            var loginUser = GetUserId();
            // Guid.Empty is treated the same as having no user id, that is, as not signed in.
            if (loginUser.HasValue && loginUser != Guid.Empty)
            {
                myUser = await _userService.FindAsync(applicationId, loginUser.Value);
                // The mapped RequestUser supplies the UserId used for the duplicate lookup and as
                // the rating's author.
                requestUser = myUser.AutoMap<IdmUser, RequestUser>();
                isRate = true;
            }
            else
            {
                // get internal system account
                requestUser = RequestUserUtils.CreateRequestUser(applicationId, Guid.NewGuid(), "InternalSystem");
                // A new Guid is generated for each anonymous request, and isRate false routes to
                // the branch that saves without looking for an earlier rating.
                isRate = false;
            }

            // Only the rating fields are forwarded; the reCAPTCHA token stays in the controller.
            var saveRateModel = new RateDetailRequestModel()
            {
                ObjectId = model.ObjectId,
                ObjectType = model.ObjectType,
                RatePoint = model.RatePoint,
                RateContent = model.RateContent
            };

            if (isRate)
            {
                // Looks for an existing rating by this user on this object; null means the user
                // has not rated it yet.
                var checkRate = await _ratingService.FindAsync(applicationId, model.ObjectId, requestUser.UserId);
                if (checkRate == null)
                {
                    await _ratingService.SaveAsync(applicationId, saveRateModel, requestUser);
                }
                // The reply reflects the lookup made before saving. A new rating gives success
                // true and status 1. An existing one gives success false and status 0, with
                // nothing saved.
                return Json(new
                {
                    success = checkRate == null,
                    message = (checkRate != null ? "Bạn đã thích bài viết này." : "Thích thành công."),
                    status = (checkRate == null ? 1 : 0)
                });
            }
            else
            {
                await _ratingService.SaveAsync(applicationId, saveRateModel, requestUser);
                return Json(new
                {
                    success = true,
                    message = "Thích thành công.",
                    status = 1
                });
            }
        }

        [HttpPost]
        public async Task<int> GetRateArticle([FromBody] string articleId)
        {
            // The body must be a JSON string holding a Guid, and a malformed value makes
            // Guid.Parse throw. An article with no rating record returns 0.
            var rateNumber = await _ratingService.FindAsync(GetApplicationId(), Guid.Parse(articleId));
            if (rateNumber is null)
            {
                return 0;
            }
            return rateNumber.NumberOfRate;
        }

        private RecaptchaResult ValidateRecaptcha(string recaptchaResponse)
        {
            string secretKey = _configuration["ReCaptchaConfiguration:SecretKey"];
            var client = new WebClient();

            // The verify address comes from configuration and falls back to the default endpoint
            // when the key is absent.
            var verifyUrl = _configuration["ReCaptchaConfiguration:VerifyUrl"] ?? "https://www.google.com/recaptcha/api/siteverify";
            // Secret and token are URL-escaped, with null replaced by an empty string. The call
            // blocks until the verifier answers.
            var result = client.DownloadString($"{verifyUrl}?secret={Uri.EscapeDataString(secretKey ?? string.Empty)}&response={Uri.EscapeDataString(recaptchaResponse ?? string.Empty)}");
            // Binds the verifier's JSON reply through the JsonProperty names declared on
            // RecaptchaResult.
            return JsonConvert.DeserializeObject<RecaptchaResult>(result);
        }

        public class RateModel
        {
            public Guid ObjectId { get; set; }
            public string ObjectType { get; set; }
            /// <summary>
            /// A client that omits RatePoint gets 5; as a byte it ranges from 0 to 255.
            /// </summary>
            public byte RatePoint { get; set; } = 5;
            public string RateContent { get; set; } = string.Empty;
            public string RecaptchaToken { get; set; } = string.Empty;
        }

        /// <summary>
        /// Mirrors the verifier's reply fields; for example, challenge_ts binds to ChallengeTime.
        /// </summary>
        public class RecaptchaResult
        {
            [JsonProperty("success")]
            public bool Success { get; set; }

            [JsonProperty("score")]
            public float Score { get; set; }

            [JsonProperty("action")]
            public string Action { get; set; }

            [JsonProperty("challenge_ts")]
            public DateTime ChallengeTime { get; set; }

            [JsonProperty("hostname")]
            public string Hostname { get; set; }
        }
    }
}
