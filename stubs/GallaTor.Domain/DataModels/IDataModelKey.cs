// Stand-in for the GallaTor.Domain framework: the interface that every data model key implements.
namespace GallaTor.Domain.DataModels;

public interface IDataModelKey
{
}
