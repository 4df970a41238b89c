using System.Collections.Generic;
using System.Windows;

namespace Summary2AddIn
{
    /// <summary>
    /// Keeps the expanded state of the list's groups, keyed by group name, on the list itself.
    /// </summary>
    public static class PersistGroupExpandedStateBehavior
    {
        public static readonly DependencyProperty ExpandedStateStoreProperty =
            DependencyProperty.RegisterAttached("ExpandedStateStore", typeof(IDictionary<object, bool>),
                typeof(PersistGroupExpandedStateBehavior), new PropertyMetadata(null));
    }
}
