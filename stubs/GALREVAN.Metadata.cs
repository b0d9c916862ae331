// Stand-in for GALREVAN.Metadata.Models.Query (the maker's, not served here): the metadata filter of the query models.
namespace GALREVAN.Metadata.Models.Query
{
    public class MetadataFilterQuery
    {
        public string CombineOperators { get; set; }
        public string LinkCombineOperators { get; set; }
        public List<MetadataFilterObject> Filters { get; set; }
    }

    public class MetadataFilterObject
    {
        public string LinkCombineOperators { get; set; }
        public string FieldName { get; set; }
        public List<CompareModel> Compare { get; set; }
    }

    public class CompareModel
    {
        public string FieldValues { get; set; }
        public string FieldOperator { get; set; }
        public string DataType { get; set; }
    }
}
