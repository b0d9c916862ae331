// Stand-in for GALREVAN.NewsMng and GALREVAN.PortalNewsMng (the maker's news platform, not served here):
// the article and category models, their query models and the article service, over PortalData.
using GALREVAN.Framework.Entities.Enums;
using GALREVAN.Framework.Entities.Metadata;
using GALREVAN.Metadata.Models.Query;
using GALREVAN.NewsMng.Business.Models;

namespace GALREVAN.NewsMng.Business.Models
{
    public class ArticleResponseModel
    {
        public Guid Id { get; set; }
        public string Title { get; set; }
        public string Lead { get; set; }
        public string Content { get; set; }
        public string Author { get; set; }
        public string Source { get; set; }
        public string SeoUri { get; set; }
        public List<string> Keywords { get; set; } = new();
        public Guid? MainCategoryId { get; set; }
        public CategoryResponseModel MainCategory { get; set; }
        public List<Guid> CategoryIds { get; set; } = new();
        public List<Guid> RelatedArticleIds { get; set; } = new();
        public DateTime? PublishStartDate { get; set; }
        public DateTime CreatedOnDate { get; set; }
        public string WorkflowState { get; set; }
        public int? ContentTypeObj { get; set; }
        public List<string> Labels { get; set; } = new();
        public string Type { get; set; }
        public StatusEnum StatusObj { get; set; }
        public List<MetaField> MetaData { get; set; } = new();
    }

    public class CategoryResponseModel
    {
        public Guid Id { get; set; }
        public Guid? ParentId { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string SeoUri { get; set; }
        public string CompleteCode { get; set; }
        public string CompletePath { get; set; }
        public string CompleteName { get; set; }
        public string Type { get; set; }
        public StatusEnum Status { get; set; }
        public DateTime? PublishStartDate { get; set; }
        public List<MetaField> MetaData { get; set; } = new();
    }

    public class PublishedArticleQueryModel
    {
        public int PageSize { get; set; }
        public int CurrentPage { get; set; } = 1;
        public string Sort { get; set; }
        public bool? IsPublish { get; set; }
        public IEnumerable<string> CategoryCodes { get; set; }
        public Guid? MainCategoryId { get; set; }
        public Guid? ParentId { get; set; }
        /// <summary>JSON của các điều kiện: Title (chứa), ContentTypeObj (bằng)</summary>
        public string Filter { get; set; }
        public List<string> Labels { get; set; }
        public IEnumerable<string> WorkflowStates { get; set; }
        public DateTime? PublishDateFrom { get; set; }
        public DateTime? PublishDateTo { get; set; }
        public StatusEnum? StatusObj { get; set; }
        public string Type { get; set; }
        public List<string> Types { get; set; }
        public List<MetadataFilterQuery> MetaDataQueries { get; set; }
    }

    public class CategoryQueryModel
    {
        public int PageSize { get; set; }
        public int CurrentPage { get; set; } = 1;
        public string Sort { get; set; }
        public bool? IsPublish { get; set; }
        public IEnumerable<string> CategoryCodes { get; set; }
        public Guid? ParentId { get; set; }
        public List<string> Types { get; set; }
        public StatusEnum? Status { get; set; }
        public List<MetadataFilterQuery> MetaDataQueries { get; set; }
    }
}

namespace GALREVAN.NewsMng.Business
{
    public interface IArticleService
    {
        Task<ArticleResponseModel> FindAsync(Guid applicationId, Guid id);
    }

    public class ArticleService : IArticleService
    {
        private readonly GALREVAN.Stubs.PortalData _data;
        public ArticleService(GALREVAN.Stubs.PortalData data) => _data = data;

        public Task<ArticleResponseModel> FindAsync(Guid applicationId, Guid id) =>
            Task.FromResult<ArticleResponseModel>(_data.FindArticle(id));
    }
}

namespace GALREVAN.PortalNewsMng.Business.Models
{
    public class PortalArticleModel : ArticleResponseModel
    {
    }
}
