// Stand-in data store for the GALREVAN platform services: the portal's categories, articles, users and setting,
// read from the data file that the host hands in, with the queries that the platform's services answer.
using System.Text.Json;
using System.Text.Json.Serialization;
using GALREVAN.Framework.Common;
using GALREVAN.Framework.Entities.Metadata;
using GALREVAN.Identity.DB.Entities;
using GALREVAN.Metadata.Models.Query;
using GALREVAN.NewsMng.Business.Models;
using GALREVAN.PortalMng.Business.Models;
using GALREVAN.PortalNewsMng.Business.Models;

namespace GALREVAN.Stubs
{
    public class PortalData
    {
        public List<CategoryResponseModel> Categories { get; set; } = new();
        public List<PortalArticleModel> Articles { get; set; } = new();
        public List<IdmUser> Users { get; set; } = new();
        public WebPortalSetting PortalSetting { get; set; } = new();

        public static PortalData Load(string path)
        {
            var data = JsonSerializer.Deserialize<PortalData>(File.ReadAllText(path), new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = true,
                Converters = { new JsonStringEnumConverter() }
            });
            foreach (var article in data.Articles.Where(x => x.MainCategoryId.HasValue))
            {
                article.MainCategory = data.FindCategory(article.MainCategoryId.Value);
            }
            return data;
        }

        public PortalArticleModel FindArticle(Guid id) => Articles.FirstOrDefault(x => x.Id == id);

        public CategoryResponseModel FindCategory(Guid id) => Categories.FirstOrDefault(x => x.Id == id);

        public CategoryResponseModel FindCategory(string code) =>
            Categories.FirstOrDefault(x => string.Equals(x.Code, code, StringComparison.OrdinalIgnoreCase));

        public IEnumerable<PortalArticleModel> QueryArticles(PublishedArticleQueryModel query)
        {
            IEnumerable<PortalArticleModel> articles = Articles;
            if (query.CategoryCodes != null)
            {
                var ids = query.CategoryCodes.Select(FindCategory).Where(x => x != null).Select(x => x.Id).ToList();
                articles = articles.Where(x => x.CategoryIds.Any(ids.Contains));
            }
            if (query.MainCategoryId.HasValue)
                articles = articles.Where(x => (x.MainCategoryId ?? Guid.Empty) == query.MainCategoryId);
            if (!string.IsNullOrEmpty(query.Filter))
            {
                var filter = JsonSerializer.Deserialize<Dictionary<string, string>>(query.Filter);
                if (filter.TryGetValue("Title", out var title) && !string.IsNullOrEmpty(title))
                    articles = articles.Where(x => x.Title != null && x.Title.Contains(title, StringComparison.OrdinalIgnoreCase));
                if (filter.TryGetValue("ContentTypeObj", out var contentType) && !string.IsNullOrEmpty(contentType))
                    articles = articles.Where(x => x.ContentTypeObj == int.Parse(contentType));
            }
            if (query.Labels != null)
                articles = articles.Where(x => x.Labels.Intersect(query.Labels).Any());
            if (query.WorkflowStates != null)
                articles = articles.Where(x => query.WorkflowStates.Contains(x.WorkflowState));
            if (query.PublishDateFrom.HasValue)
                articles = articles.Where(x => x.PublishStartDate >= query.PublishDateFrom);
            if (query.PublishDateTo.HasValue)
                articles = articles.Where(x => x.PublishStartDate <= query.PublishDateTo);
            if (query.IsPublish == true)
                articles = articles.Where(x => x.PublishStartDate <= DateTime.Now);
            if (query.StatusObj.HasValue)
                articles = articles.Where(x => x.StatusObj == query.StatusObj);
            if (query.Types != null)
                articles = articles.Where(x => query.Types.Contains(x.Type));
            if (query.MetaDataQueries != null)
                articles = articles.Where(x => MatchesMetadata(x.MetaData, query.MetaDataQueries));
            return Sort(articles, query.Sort);
        }

        public IEnumerable<CategoryResponseModel> QueryCategories(CategoryQueryModel query)
        {
            IEnumerable<CategoryResponseModel> categories = Categories;
            if (query.CategoryCodes != null)
                categories = categories.Where(x => query.CategoryCodes.Contains(x.Code, StringComparer.OrdinalIgnoreCase));
            // ParentId = Guid.Empty là danh mục cấp 1
            if (query.ParentId.HasValue)
                categories = categories.Where(x => (x.ParentId ?? Guid.Empty) == query.ParentId);
            if (query.Types != null)
                categories = categories.Where(x => query.Types.Contains(x.Type));
            if (query.Status.HasValue)
                categories = categories.Where(x => x.Status == query.Status);
            if (query.IsPublish == true)
                categories = categories.Where(x => x.PublishStartDate == null || x.PublishStartDate <= DateTime.Now);
            if (query.MetaDataQueries != null)
                categories = categories.Where(x => MatchesMetadata(x.MetaData, query.MetaDataQueries));
            return Sort(categories, query.Sort);
        }

        /// <summary>Sắp xếp theo "Field" (tăng dần) hoặc "-Field" (giảm dần); mặc định giữ thứ tự dữ liệu</summary>
        public static IEnumerable<T> Sort<T>(IEnumerable<T> items, string sort)
        {
            if (string.IsNullOrEmpty(sort)) return items;
            var descending = sort.StartsWith('-');
            var property = typeof(T).GetProperty(sort.TrimStart('-', '+'))
                ?? throw new ArgumentException("Unknown sort field " + sort);
            return descending
                ? items.OrderByDescending(x => property.GetValue(x), Comparer<object>.Default)
                : items.OrderBy(x => property.GetValue(x), Comparer<object>.Default);
        }

        public static Pagination<T> Page<T>(IEnumerable<T> items, int pageSize, int currentPage)
        {
            var list = items.ToList();
            currentPage = Math.Max(currentPage, 1);
            var content = pageSize > 0 ? list.Skip((currentPage - 1) * pageSize).Take(pageSize).ToList() : list;
            return new Pagination<T>
            {
                Content = content,
                CurrentPage = currentPage,
                PageSize = pageSize,
                TotalRecords = list.Count,
                TotalPages = pageSize > 0 ? (list.Count + pageSize - 1) / pageSize : 1,
                NumberOfRecords = content.Count
            };
        }

        private static bool MatchesMetadata(List<MetaField> metaData, List<MetadataFilterQuery> queries) =>
            queries.All(query => query.Filters.All(filter => filter.Compare.All(compare =>
            {
                var value = metaData?.FirstOrDefault(x => x.FieldName == filter.FieldName)?.FieldValues;
                return compare.FieldOperator switch
                {
                    "EQ" => value == compare.FieldValues,
                    _ => throw new NotSupportedException("Operator " + compare.FieldOperator)
                };
            })));
    }
}
