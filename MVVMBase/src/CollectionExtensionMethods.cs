using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace MVVMBase
{
    /// <summary>
    /// Miscellaneous extensions
    /// </summary>
    public static class CollectionExtensionMethods
    {
        /// <summary>
        /// Convert an IEnumerable to an ObservableCollection
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <returns></returns>
        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> source)
        {
            // Null in gives null out, not an empty collection.
            if (source == null) 
            { 
                return null; 
            }
            // The collection copies the items; later changes to source are not reflected.
            return new ObservableCollection<T>(source);
        }

        /// <summary>
        /// Fill a list of a specified capacity with a value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <param name="value"></param>
        public static void SetAll<T>(this IList<T> source, T value)
        {
            // Overwrites existing slots only; Count never changes, so an empty list stays empty.
            if (source == null)
            {
                return;
            }
            for(int i=0;i<source.Count;++i)
            {
                source[i] = value;
            }
        }

        /// <summary>
        /// Fill a specified capacity with a fixed value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <param name="capacity"></param>
        /// <param name="value"></param>
        public static void SetAll<T>(this IList<T> source, int capacity, T value)
        {
            // When source is null the new list is local only and the caller never sees it.
            source = source ?? new List<T>();
            for (int i = 0; i < source.Count; ++i)
            {
                source[i] = value;
            }
            // Grows to capacity but never shrinks: a list of 5 with capacity 3 keeps all 5
            // overwritten; a list of 2 with capacity 4 ends with 4 copies.
            var sizeLeft = capacity - source.Count;
            for (int i = 0; i < sizeLeft; ++i)
            {
                source.Add(value);
            }
        }

        /// <summary>
        /// Set the first count items to a value; with resize the list ends with exactly count items,
        /// all set to the value, otherwise its size is kept.
        /// </summary>
        public static void SetAll<T>(this IList<T> source, int count, T value, bool resize)
        {
            if (source == null)
            {
                return;
            }
            if (resize)
            {
                while (source.Count > count) source.RemoveAt(source.Count - 1);
                source.SetAll(count, value);
                return;
            }
            for (int i = 0; i < count && i < source.Count; ++i)
            {
                source[i] = value;
            }
        }



        
    }
}
