// Stand-in for GALREVAN.FileManagementService and GALREVAN.Dictionary (the maker's, not served here):
// the modules only take the file service in their constructors, and name the file and parameter entities.
namespace GALREVAN.FileManagementService.Business
{
    public interface IFileService
    {
    }

    public class FileService : IFileService
    {
    }
}

namespace GALREVAN.FileManagementService.Entities
{
    public class FileEntity
    {
    }
}

namespace GALREVAN.Dictionary.Entities
{
    public class SysParam
    {
    }
}
