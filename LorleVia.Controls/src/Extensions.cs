/*
 * Holds two sequence helpers: HasItems tests a non-generic sequence for having at least one
 * element, and Flatten lists every node of a tree breadth-first.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

#endregion

namespace LorleVia.Controls
{
    public static class Extensions
    {
        public static bool HasItems(this IEnumerable enumerable)
        {
            // A null sequence counts as empty, and Any stops after the first element.
            return enumerable != null && enumerable.Cast<object>().Any();
        }

        public static IEnumerable<T> Flatten<T>(this IEnumerable<T> sequence, Func<T, IEnumerable<T>> childFetcher)
        {
            // Nothing here runs until enumeration starts. For roots A and B, where A has child C,
            // the order is A, B, C, and a null child list ends that branch.
            var queue = new Queue<T>(sequence);
            while (queue.Count > 0)
            {
                var current = queue.Dequeue();
                yield return current;

                var childs = childFetcher(current);
                if(childs != null)
                    foreach (var child in childs)
                        queue.Enqueue(child);
            }
        }
    }
}
