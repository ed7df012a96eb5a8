/*
 * Collection helpers for the hierarchical combo box: an emptiness test that accepts null, and a
 * lazy breadth-first walk over a tree given a child selector.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace LorleVia.Controls
{
    public static class Extensions
    {
        /// <summary>
        /// Null counts as empty. Any stops at the first element, so at most one item is enumerated.
        /// </summary>
        public static bool HasItems(this IEnumerable enumerable)
        {
            if (enumerable == null)
            {
                return false;
            }

            return enumerable.Cast<object>().Any();
        }

        /// <summary>
        /// Walks breadth-first: for roots A and B, where A has child A1, it yields A, B, A1. Each
        /// item is yielded before its children are requested, null child sequences are skipped, and
        /// nothing runs until enumeration starts.
        /// </summary>
        public static IEnumerable<T> Flatten<T>(this IEnumerable<T> sequence, Func<T, IEnumerable<T>> childFetcher)
        {
            var itemsToYield = new Queue<T>(sequence);
            while (itemsToYield.Count > 0)
            {
                var item = itemsToYield.Dequeue();
                yield return item;

                var children = childFetcher(item);
                if (children != null)
                {
                    foreach (var child in children)
                    {
                        itemsToYield.Enqueue(child);
                    }
                }

            }
        }
    }
}
