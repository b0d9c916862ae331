// Stand-in for GALREVAN.PersonalizationService (the maker's favorites service, not served here):
// a user's favorites and reading history kept in memory.
using GALREVAN.Framework.Common;
using GALREVAN.PersonalizationService.Entities;
using GALREVAN.PersonalizationService.Models.MyFavorite;
using GALREVAN.Stubs;

namespace GALREVAN.PersonalizationService.Entities
{
    public class MyFavoriteEntity
    {
        public Guid Id { get; set; }
        public Guid OwnerId { get; set; }
        public string Title { get; set; }
        public string LinkUrl { get; set; }
        public bool IsFavorite { get; set; }
        public DateTime CreatedOnDate { get; set; }
        public DateTime LastModifiedOnDate { get; set; }
        public Guid? CreatedByUserId { get; set; }
        public Guid? LastModifiedByUserId { get; set; }
        public virtual string RelatedObjsJson { get; set; }
    }
}

namespace GALREVAN.PersonalizationService.Models.MyFavorite
{
    public class MyFavoriteQueryModel
    {
        public string OwnerId { get; set; }
        public bool? IsFavorite { get; set; }
        public string LinkUrl { get; set; }
        public string Sort { get; set; }
        public int PageSize { get; set; }
        public int CurrentPage { get; set; } = 1;
    }
}

namespace GALREVAN.PersonalizationService.Business.MyFavorite
{
    public interface IMyFavoriteService
    {
        Task SaveAsync(Guid applicationId, MyFavoriteEntity entity, Guid userId);
        Task<Pagination<MyFavoriteEntity>> GetAllAsync(Guid applicationId, MyFavoriteQueryModel query);
        Task DeleteAsync(Guid applicationId, Guid id);
    }

    public class MyFavoriteService : IMyFavoriteService
    {
        private readonly List<MyFavoriteEntity> _items = new();

        // Thêm mới khi chưa có Id, cập nhật khi đã có
        public Task SaveAsync(Guid applicationId, MyFavoriteEntity entity, Guid userId)
        {
            lock (_items)
            {
                if (entity.Id == Guid.Empty)
                {
                    entity.Id = Guid.NewGuid();
                    entity.CreatedOnDate = DateTime.Now;
                    entity.CreatedByUserId = userId;
                }
                entity.LastModifiedOnDate = DateTime.Now;
                entity.LastModifiedByUserId = userId;
                _items.RemoveAll(x => x.Id == entity.Id);
                _items.Add(entity);
            }
            return Task.CompletedTask;
        }

        public Task<Pagination<MyFavoriteEntity>> GetAllAsync(Guid applicationId, MyFavoriteQueryModel query)
        {
            lock (_items)
            {
                var items = _items.Where(x =>
                    (query.OwnerId == null || x.OwnerId.ToString() == query.OwnerId)
                    && (query.IsFavorite == null || x.IsFavorite == query.IsFavorite)
                    && (query.LinkUrl == null || x.LinkUrl == query.LinkUrl));
                return Task.FromResult(PortalData.Page(PortalData.Sort(items, query.Sort), query.PageSize, query.CurrentPage));
            }
        }

        public Task DeleteAsync(Guid applicationId, Guid id)
        {
            lock (_items)
                _items.RemoveAll(x => x.Id == id);
            return Task.CompletedTask;
        }
    }
}
