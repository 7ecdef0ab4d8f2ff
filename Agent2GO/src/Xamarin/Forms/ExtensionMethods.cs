/*
 * Adds a Remove overload to ObservableCollection that removes every item matching a predicate and
 * returns how many were removed.
 */
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace Xamarin.Forms
{
    public static class ExtensionMethods
    {
        /// <summary>
        /// Remove the specified coll and condition.
        /// </summary>
        /// <returns>The remove.</returns>
        /// <param name="coll">Coll.</param>
        /// <param name="condition">Condition.</param>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        public static int Remove<T>(this System.Collections.ObjectModel.ObservableCollection<T> coll, System.Func<T, bool> condition)
        {
            // Matches are copied to a list first, because removing items while the Where query
            // still enumerates the collection would throw; each removal then raises its own change
            // notification.
            var itemsToRemove = coll.Where(condition).ToList();

            foreach (var itemToRemove in itemsToRemove)
            {
                coll.Remove(itemToRemove);
            }

            return itemsToRemove.Count;
        }
    }
}
