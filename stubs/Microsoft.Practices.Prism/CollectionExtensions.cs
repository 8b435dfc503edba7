// Stands in for Prism 4's Microsoft.Practices.Prism.CollectionExtensions: adding a sequence to a collection.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.Prism
{
    public static class CollectionExtensions
    {
        public static ICollection<T> AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            if (collection == null) throw new ArgumentNullException("collection");
            if (items == null) throw new ArgumentNullException("items");
            foreach (T item in items)
            {
                collection.Add(item);
            }
            return collection;
        }
    }
}
