// Stand-in for the GallaTor.Domain framework: the base of every data model, and the factory that
// builds a model from a database record through its private (dynamic model) constructor.
using System.Collections;
using System.Reflection;

namespace GallaTor.Domain.DataModels;

public abstract class DataModel
{
    /// <summary>
    /// Builds a T from one record; a null record gives null.
    /// </summary>
    public static T BuildDataModel<T>(object record) where T : DataModel
    {
        if (record is null) return null;

        var constructor = typeof(T).GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, [typeof(object)])
            ?? throw new MissingMethodException(typeof(T).FullName, "(dynamic model)");
        return (T)constructor.Invoke(BindingFlags.DoNotWrapExceptions, null, new[] { record }, null);
    }

    /// <summary>
    /// Builds one T per record; null records give a null list.
    /// </summary>
    public static List<T> BuildDataModels<T>(IEnumerable records) where T : DataModel
        => records?.Cast<object>().Select(BuildDataModel<T>).ToList();
}

public abstract class DataModel<TKey, TSelf> : DataModel
    where TKey : IDataModelKey
    where TSelf : DataModel<TKey, TSelf>
{
    protected DataModel(TKey id) => Id = id;

    public TKey Id { get; private set; }

    /// <summary>
    /// Fills the model from the record and keeps the key that PopulateFromDb returns.
    /// </summary>
    protected void LoadFromDb(object record) => Id = PopulateFromDb(record, typeof(TSelf).Name);

    protected abstract TKey PopulateFromDb(dynamic poco, string typeName);
}
