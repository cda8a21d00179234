// Stand-in for the GallaTor.Domain framework: the base of the keys that hold one int.
using GallaTor.Domain.DataModels;

namespace GallaTor.Domain.StrongIds;

public abstract class Int32Key<TSelf> : IDataModelKey where TSelf : Int32Key<TSelf>
{
    protected Int32Key()
    {
    }

    protected Int32Key(int value) => Value = value;

    public int Value { get; }
}
