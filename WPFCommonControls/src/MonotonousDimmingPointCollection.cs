/*
 * Observable list of dimming points kept in ascending X order, each linked to its neighbours
 * through Pre and Next. AddPoint inserts at the sorted position and relinks both sides; with
 * MonotonousUpDimmingPoint, those links clamp coordinates so the points stay strictly increasing.
 * RemovePoint unlinks and removes a point but refuses the first and last linked points. Sort
 * reorders by X without touching the links.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace WPFCommonControls
{
    public class MonotonousDimmingPointCollection : ObservableCollection<IDimmingPoint>, IDimmingPointColl
    {
        /// <summary>
        /// Shares the same point objects with the source and leaves their links unchanged.
        /// </summary>
        public MonotonousDimmingPointCollection(MonotonousDimmingPointCollection mdpc)
        {
            Clear();
            foreach (var dpc in mdpc)
            {
                Add(dpc);
            }
        }

        public MonotonousDimmingPointCollection() {}

        public void AddPoint(IDimmingPoint value)
        {
            if (value == null)
                return;
            // Inserts before the first point whose X is equal or larger, so an equal X goes first.
            // Example: X 0, 100, 255 with a new X 50 gives index 1.
            int i = 0;
            for (; i < Count; i++)
            {
                if (this[i].CompareTo(value) >= 0)
                    break;
            }
            Insert(i, value);
            if (i == 0) //起始点
                value.Pre = null;
            else
            {
                value.Pre = this[i - 1];
                this[i - 1].Next = value;
            }
            // Count already includes the new point here, so i == Count - 1 means it was appended
            // last.
            if (i == Count - 1)
                value.Next = null;
            else
            {
                value.Next = this[i + 1];
                this[i + 1].Pre = value;
            }
        }

        public void RemovePoint(IDimmingPoint value)
        {
            //排除(0 , 0) ,与(255,.255)
            if (value.Next == null && value.Pre != null)
                return;
            if (value.Next != null && value.Pre == null)
                return;

            if (value.Pre != null)
                value.Pre.Next = value.Next;
            if (value.Next != null)
                value.Next.Pre = value.Pre;
            Remove(value);
        }

        public void Sort()
        {
            // Array indexed by X; the Count == 0 case avoids Max on an empty sequence, which
            // throws. Points sharing an X overwrite one another, so only the last of them survives
            // the rebuild.
            var array = new IDimmingPoint[Count == 0 ? 1 : Math.Max(Count, this.Max(dp => dp.X)) + 1];
            foreach (var dpc in this) //sorting ,so remove may cause problems
            {
                array[dpc.X] = dpc;
            }
            Clear();
            foreach (
                var dpc in
                    array.Where((dp => !(dp == null)))) //use linq instead of the enumerator.current() while removing
            {
                Add(dpc);
            }
        }
    }
}
