// Stand-in for GALREVAN.PortalNewsMng.Business (the maker's portal news services, not served here):
// articles and categories answered from PortalData.
using GALREVAN.Framework.Common;
using GALREVAN.NewsMng.Business.Models;
using GALREVAN.PortalNewsMng.Business.Models;
using GALREVAN.Stubs;

namespace GALREVAN.PortalNewsMng.Business
{
    public interface IPortalArticleService
    {
        Task<PortalArticleModel> FindArticleAsync(Guid applicationId, Guid id, bool purgeCache = false);
        Task<PortalArticleModel> FindPortalArticleAsync(Guid applicationId, Guid id, bool getRelations, bool purgeCache = false);
        Task<IEnumerable<ArticleResponseModel>> GetArticlesByCategoryAsync(Guid applicationId, Guid categoryId, PublishedArticleQueryModel query);
        Task<IEnumerable<PortalArticleModel>> GetArticlesByCategoryAsync(Guid applicationId, string categoryCode, PublishedArticleQueryModel query);
        Task<IEnumerable<PortalArticleModel>> GetTopArticlesByCategoryAsync(Guid applicationId, string categoryCode, string sort);
        Task<Pagination<PortalArticleModel>> GetArticlesPaginationAsync(Guid applicationId, PublishedArticleQueryModel query);
    }

    public interface IPortalCategoryService
    {
        Task<CategoryResponseModel> FindCategoryAsync(Guid applicationId, Guid id);
        Task<CategoryResponseModel> FindCategoryByCodeAsync(Guid applicationId, string code);
        Task<IEnumerable<CategoryResponseModel>> GetSubCategoryAsync(Guid applicationId, Guid parentId);
        Task<Pagination<CategoryResponseModel>> GetPublishedCategoriesAsync(Guid applicationId, CategoryQueryModel query);
    }

    public class PortalArticleService : IPortalArticleService
    {
        private readonly PortalData _data;
        public PortalArticleService(PortalData data) => _data = data;

        public Task<PortalArticleModel> FindArticleAsync(Guid applicationId, Guid id, bool purgeCache = false) =>
            Task.FromResult(_data.FindArticle(id));

        public Task<PortalArticleModel> FindPortalArticleAsync(Guid applicationId, Guid id, bool getRelations, bool purgeCache = false) =>
            Task.FromResult(_data.FindArticle(id));

        public async Task<IEnumerable<ArticleResponseModel>> GetArticlesByCategoryAsync(Guid applicationId, Guid categoryId, PublishedArticleQueryModel query) =>
            await GetArticlesByCategoryAsync(applicationId, _data.FindCategory(categoryId)?.Code ?? "", query);

        public Task<IEnumerable<PortalArticleModel>> GetArticlesByCategoryAsync(Guid applicationId, string categoryCode, PublishedArticleQueryModel query)
        {
            query.CategoryCodes = new[] { categoryCode };
            return Task.FromResult(PortalData.Page(_data.QueryArticles(query), query.PageSize, query.CurrentPage).Content);
        }

        public Task<IEnumerable<PortalArticleModel>> GetTopArticlesByCategoryAsync(Guid applicationId, string categoryCode, string sort) =>
            Task.FromResult(_data.QueryArticles(new PublishedArticleQueryModel
            {
                CategoryCodes = new[] { categoryCode },
                IsPublish = true,
                Sort = string.IsNullOrEmpty(sort) ? "-PublishStartDate" : sort
            }));

        public Task<Pagination<PortalArticleModel>> GetArticlesPaginationAsync(Guid applicationId, PublishedArticleQueryModel query) =>
            Task.FromResult(PortalData.Page(_data.QueryArticles(query), query.PageSize, query.CurrentPage));
    }

    public class PortalCategoryService : IPortalCategoryService
    {
        private readonly PortalData _data;
        public PortalCategoryService(PortalData data) => _data = data;

        public Task<CategoryResponseModel> FindCategoryAsync(Guid applicationId, Guid id) => Task.FromResult(_data.FindCategory(id));

        public Task<CategoryResponseModel> FindCategoryByCodeAsync(Guid applicationId, string code) => Task.FromResult(_data.FindCategory(code));

        public Task<IEnumerable<CategoryResponseModel>> GetSubCategoryAsync(Guid applicationId, Guid parentId) =>
            Task.FromResult<IEnumerable<CategoryResponseModel>>(_data.Categories.Where(x => x.ParentId == parentId).ToList());

        public Task<Pagination<CategoryResponseModel>> GetPublishedCategoriesAsync(Guid applicationId, CategoryQueryModel query) =>
            Task.FromResult(PortalData.Page(_data.QueryCategories(query), query.PageSize, query.CurrentPage));
    }
}
