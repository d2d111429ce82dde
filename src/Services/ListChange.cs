using System.Collections.Generic;

namespace Zalvidor.Services
{
    /// <summary>
    /// How one item of a list changed: inserted at toIndex, removed from fromIndex, moved from
    /// fromIndex to toIndex, or updated in place at toIndex (fromIndex equal). An unused index is -1.
    /// </summary>
    public enum ListChange
    {
        Insert,
        Remove,
        Move,
        Update
    }

    /// <summary>
    /// Raised after the list has changed.
    /// </summary>
    public delegate void ListChangeDelegate<T>(IList<T> list, ListChange change, int fromIndex, int toIndex);
}
