/*
 * Creates the IDataSource the first time it is asked for and hands back that same object later. A
 * new DataSource is probed with GetItemCount before it is kept; if creating or probing it throws,
 * the error is logged, the field is reset and null is returned, so the next call tries again.
 */
using System;
using System.Windows.Forms;

// ReSharper disable once CheckNamespace
internal static class InstanceProvider
{
    #region private fields/properties/events

    private static IDataSource instance;

    #endregion

    #region public methods

    /// <summary>
    /// Callers must handle a null result.
    /// </summary>
    public static IDataSource GetInstance()
    {
        try
        {
            if (instance == null)
            {
                instance = new DataSource();
                // The result is ignored; the call only makes a broken source fail here rather than
                // later.
                instance.GetItemCount();
            }
            return instance;
        }
        catch (Exception ex)
        {
            Logger.Error(ResourceStrings.GetString(400533192) + ex.Message);
            instance = null;
        }
        return null;
    }

    #endregion
}
