// Stand-in for GALREVAN.Identity (the maker's user service, not served here): users from PortalData.
using GALREVAN.Framework.Business;
using GALREVAN.Identity.DB.Entities;
using GALREVAN.Stubs;

namespace GALREVAN.Identity.DB.Entities
{
    public class IdmUser
    {
        public Guid UserId { get; set; }
        public string UserName { get; set; }
    }
}

namespace GALREVAN.Identity.Business
{
    public interface IUserService
    {
        Task<IdmUser> FindAsync(Guid applicationId, Guid userId);
    }

    public class UserService : IUserService
    {
        private readonly PortalData _data;
        public UserService(PortalData data) => _data = data;

        public Task<IdmUser> FindAsync(Guid applicationId, Guid userId) =>
            Task.FromResult(_data.Users.FirstOrDefault(x => x.UserId == userId));
    }
}

namespace GALREVAN.Identity.Common
{
    public static class RequestUserUtils
    {
        public static RequestUser CreateRequestUser(Guid applicationId, Guid userId, string userName) =>
            new RequestUser { ApplicationId = applicationId, UserId = userId, UserName = userName };
    }
}
