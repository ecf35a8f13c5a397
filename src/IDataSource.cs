// ReSharper disable once CheckNamespace
internal interface IDataSource
{
    /// <summary>
    ///     The number of items the source holds
    /// </summary>
    int GetItemCount();
}
