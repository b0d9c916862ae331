// Stand-in for the GALREVAN platform's Framework packages (GALREVAN.Framework.Common, .Entities, .MvcModules,
// .Business), which are the maker's and not served here: only the members that the modules call.
using Mapster;

namespace GALREVAN.Framework.Common
{
    public static class AutoMapperUtils
    {
        // Giao cho Mapster việc ánh xạ theo tên thuộc tính
        public static TDestination AutoMap<TSource, TDestination>(this TSource source) =>
            source == null ? default : source.Adapt<TSource, TDestination>();
    }

    public interface IPagination
    {
        int CurrentPage { get; set; }
        int TotalPages { get; set; }
        int PageSize { get; set; }
        int NumberOfRecords { get; set; }
        int TotalRecords { get; set; }
    }

    public class Pagination<T> : IPagination
    {
        public int CurrentPage { get; set; }
        public int TotalPages { get; set; }
        public int PageSize { get; set; }
        public int NumberOfRecords { get; set; }
        public int TotalRecords { get; set; }
        public IEnumerable<T> Content { get; set; }
    }
}

namespace GALREVAN.Framework.Common.Extensions
{
    public static class ObjectExtensions
    {
        public static T Clone<T>(this T source) => source.Adapt<T, T>();
    }
}

namespace GALREVAN.Framework.Entities.Metadata
{
    public class MetaField
    {
        public string FieldName { get; set; }
        public string FieldValues { get; set; }
        public List<MetaKeyValue> FieldSelectionValues { get; set; }
    }

    public class MetaKeyValue
    {
        public string Key { get; set; }
        public string Value { get; set; }
        public string Code { get; set; }
    }
}

namespace GALREVAN.Framework.Entities.Enums
{
    public enum StatusEnum
    {
        Active = 1,
        Published = 2
    }
}

namespace GALREVAN.Framework.MvcModules
{
    public class TenantSettings
    {
        public Guid ApplicationId { get; set; }
    }
}

namespace GALREVAN.Framework.Business
{
    public class RequestUser
    {
        public Guid ApplicationId { get; set; }
        public Guid UserId { get; set; }
        public string UserName { get; set; }
    }
}
