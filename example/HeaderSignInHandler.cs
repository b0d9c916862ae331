// Example host: stand-in for the portal's sign-in, which is not rebuilt. The header X-User-Id names
// a user of the example's data, who is then signed in for that request.
using System.Security.Claims;
using System.Text.Encodings.Web;
using GALREVAN.Framework.MvcModules;
using GALREVAN.Identity.Business;
using Microsoft.AspNetCore.Authentication;
using Microsoft.Extensions.Options;

namespace GALREVAN.PortalModules.Example
{
    /// <summary>
    /// Signs a request in when X-User-Id parses as a Guid naming a user known to the tenant's
    /// application. Otherwise it returns no result, so the request stays unauthenticated by this
    /// scheme.
    /// </summary>
    public class HeaderSignInHandler : AuthenticationHandler<AuthenticationSchemeOptions>
    {
        /// <summary>
        /// Used as both the identity's authentication type and the ticket's scheme.
        /// </summary>
        public const string SchemeName = "Header";
        private readonly IUserService _userService;
        private readonly TenantSettings _tenantSettings;

        public HeaderSignInHandler(IOptionsMonitor<AuthenticationSchemeOptions> options, ILoggerFactory logger, UrlEncoder encoder,
            IUserService userService, TenantSettings tenantSettings) : base(options, logger, encoder)
        {
            _userService = userService;
            _tenantSettings = tenantSettings;
        }

        protected override async Task<AuthenticateResult> HandleAuthenticateAsync()
        {
            // A missing or malformed header fails TryParse and short-circuits, so FindAsync only
            // sees well-formed ids.
            if (!Guid.TryParse(Request.Headers["X-User-Id"], out var userId)
                || await _userService.FindAsync(_tenantSettings.ApplicationId, userId) == null)
            {
                return AuthenticateResult.NoResult();
            }
            // The principal carries one claim: the user id as NameIdentifier.
            var identity = new ClaimsIdentity(new[] { new Claim(ClaimTypes.NameIdentifier, userId.ToString()) }, SchemeName);
            return AuthenticateResult.Success(new AuthenticationTicket(new ClaimsPrincipal(identity), SchemeName));
        }
    }
}
