using System.Collections.Generic;
using System.Linq;
using GALREVAN.Framework.Entities.Metadata;

namespace GALREVAN.PortalModules.Base.Helper
{
    public static class PortalHelper
    {
        /// <summary>Giá trị của trường cấu hình có tên fieldName, không có thì trả về giá trị mặc định</summary>
        public static string GetMetaFieldValue(List<MetaField> config, string fieldName, string defaultValue = null)
        {
            return config?.FirstOrDefault(x => x.FieldName == fieldName)?.FieldValues ?? defaultValue;
        }
    }
}
