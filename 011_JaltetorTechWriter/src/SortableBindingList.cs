/*
 * Adds sorting to BindingList by overriding its sort hooks. ApplySortCore orders the items by the
 * chosen property, refills the list and raises a Reset so a bound grid redraws. The sort state
 * lives only in three fields. RemoveSortCore clears the flag but leaves the items in sorted order.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Jaltetor.TechWriter
{
    /// <summary>
    /// A binding list a DataGridView can sort by clicking a column header.
    /// </summary>
    public class SortableBindingList<T> : BindingList<T>
    {
        private bool mSorted;
        private ListSortDirection mDirection;
        private PropertyDescriptor mProperty;

        protected override bool SupportsSortingCore { get { return true; } }
        protected override bool IsSortedCore { get { return mSorted; } }
        protected override ListSortDirection SortDirectionCore { get { return mDirection; } }
        protected override PropertyDescriptor SortPropertyCore { get { return mProperty; } }

        protected override void ApplySortCore(PropertyDescriptor property, ListSortDirection direction)
        {
            // Keys come from the property descriptor and are compared with the default comparer.
            // OrderBy is stable, so items with equal keys keep their current order.
            IEnumerable<T> items = direction == ListSortDirection.Ascending
                ? Items.OrderBy(i => property.GetValue(i)) : Items.OrderByDescending(i => property.GetValue(i));
            List<T> sorted = items.ToList();
            // Refilled through Items, the inner list, so no per-item change events fire; the
            // single Reset afterwards reports the whole change.
            Items.Clear();
            foreach (T item in sorted) Items.Add(item);
            mSorted = true;
            mDirection = direction;
            mProperty = property;
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        protected override void RemoveSortCore()
        {
            mSorted = false;
        }
    }
}
