// Stand-in for GALREVAN.RatingService (the maker's rating service, not served here): ratings kept in memory.
using GALREVAN.Framework.Business;
using GALREVAN.RatingService.Entities;
using GALREVAN.RatingService.Models;

namespace GALREVAN.RatingService.Models
{
    public class RateDetailRequestModel
    {
        public Guid ObjectId { get; set; }
        public string ObjectType { get; set; }
        public byte RatePoint { get; set; }
        public string RateContent { get; set; }
    }
}

namespace GALREVAN.RatingService.Entities
{
    public class RateDetailEntity : RateDetailRequestModel
    {
        public Guid Id { get; set; }
        public Guid UserId { get; set; }
        public DateTime CreatedOnDate { get; set; }
    }

    public class RateEntity
    {
        public Guid ObjectId { get; set; }
        public int NumberOfRate { get; set; }
    }
}

namespace GALREVAN.RatingService.Business
{
    public interface IRatingService
    {
        Task SaveAsync(Guid applicationId, RateDetailRequestModel model, RequestUser requestUser);
        Task<RateDetailEntity> FindAsync(Guid applicationId, Guid objectId, Guid userId);
        Task<RateEntity> FindAsync(Guid applicationId, Guid objectId);
    }

    public class RatingService : IRatingService
    {
        private readonly List<RateDetailEntity> _rates = new();

        public Task SaveAsync(Guid applicationId, RateDetailRequestModel model, RequestUser requestUser)
        {
            lock (_rates)
            {
                _rates.Add(new RateDetailEntity
                {
                    Id = Guid.NewGuid(),
                    ObjectId = model.ObjectId,
                    ObjectType = model.ObjectType,
                    RatePoint = model.RatePoint,
                    RateContent = model.RateContent,
                    UserId = requestUser.UserId,
                    CreatedOnDate = DateTime.Now
                });
            }
            return Task.CompletedTask;
        }

        public Task<RateDetailEntity> FindAsync(Guid applicationId, Guid objectId, Guid userId)
        {
            lock (_rates)
                return Task.FromResult(_rates.FirstOrDefault(x => x.ObjectId == objectId && x.UserId == userId));
        }

        public Task<RateEntity> FindAsync(Guid applicationId, Guid objectId)
        {
            lock (_rates)
                return Task.FromResult(new RateEntity { ObjectId = objectId, NumberOfRate = _rates.Count(x => x.ObjectId == objectId) });
        }
    }
}
