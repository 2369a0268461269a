/*
 * Sorts the list in place when a bound view asks for a sort on a property, while the comparison
 * itself comes from handlers of the ObjectsComparing event. ApplySortCore records the property and
 * direction, sorts the backing list through Compare and then raises a Reset so bound controls
 * redraw. Compare invokes the handler directly, so one must be subscribed before a sort is
 * applied. RemoveSortCore only clears the sort state and leaves the items in their sorted order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;

namespace GalleVan.ChemDraw.ChemDrawDotNET.CDDocumentProperties
{
    // Provide sorting on a column basis

    internal class SortableBindingList<T> : BindingList<T> where T : class
    {
        internal delegate int CompareEventHandler(T first, T second, string propertyName);
        private CompareEventHandler objectsComparing;
        public event CompareEventHandler ObjectsComparing
        {
            add
            {
                CompareEventHandler previous;
                CompareEventHandler current = objectsComparing;
                // Lock-free subscribe: retries until no other thread swapped the delegate between
                // the read and the exchange.
                do
                {
                    previous = current;
                    CompareEventHandler combined = (CompareEventHandler)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref objectsComparing, combined, previous);
                } while ((object)current != (object)previous);
            }
            remove
            {
                CompareEventHandler previous;
                CompareEventHandler current = objectsComparing;
                // Same retry loop as add, removing the handler instead.
                do
                {
                    previous = current;
                    CompareEventHandler combined = (CompareEventHandler)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref objectsComparing, combined, previous);
                } while ((object)current != (object)previous);
            }
        }

        public SortableBindingList()
        {
        }

        public SortableBindingList(IList<T> list) : base(list)
        {
        }

        private bool isSorted;
        private ListSortDirection sortDirection;
        private PropertyDescriptor sortProperty;
        protected override bool SupportsSortingCore => true;

        protected override bool IsSortedCore => isSorted;

        protected override ListSortDirection SortDirectionCore => sortDirection;

        protected override PropertyDescriptor SortPropertyCore => sortProperty;



        protected override void RemoveSortCore()
        {
            sortDirection = ListSortDirection.Ascending;
            sortProperty = null;
            isSorted = false;
        }

        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            sortProperty = prop;
            sortDirection = direction;

            List<T> cur = Items as List<T>;
            // When the wrapped list is not a List<T>, such as an array given to the constructor,
            // nothing is sorted and isSorted stays false.
            if (cur == null) return;
            cur.Sort(Compare);
            isSorted = true;
            // A Reset with index -1 tells bound controls that the whole list changed.
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        private int Compare(T first, T second)
        {
            // With several handlers subscribed, only the last handler's return value is used.
            int ret = objectsComparing(first, second, sortProperty.Name);
            // Example: a handler result of 3 becomes -3, so first is placed after second.
            if (sortDirection == ListSortDirection.Descending)
                ret = -ret;
            return ret;
        }
    }

}
