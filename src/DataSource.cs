/*
 * Item source backed by a private list; its item count is the list's count, which starts at zero.
 */
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
internal sealed class DataSource : IDataSource
{
    #region private fields/properties/events

    private readonly List<object> items = new List<object>();

    #endregion

    #region public methods

    public int GetItemCount() =>
        items.Count;

    #endregion
}
