/*
 * Extension methods that start a sorted sequence, add tie-breaking keys to it, and group elements
 * by key into a lookup.
 */
namespace UniLinq
{
    using System;
    using System.Collections.Generic;

	/// <summary>
	/// Only the entry points that start the sort chain and the lookup.
	/// </summary>
	public static class Enumerable {

		public static IOrderedEnumerable <TSource> OrderBy <TSource,TKey> (this IEnumerable <TSource> source, Func <TSource,TKey> keySelector)
		{
			return new OrderedSequence <TSource,TKey> (source, keySelector, null, SortDirection.Ascending);
		}

		public static IOrderedEnumerable <TSource> OrderByDescending <TSource,TKey> (this IEnumerable <TSource> source, Func <TSource,TKey> keySelector)
		{
			return new OrderedSequence <TSource,TKey> (source, keySelector, null, SortDirection.Descending);
		}

		public static IOrderedEnumerable <TSource> ThenBy <TSource,TKey> (this IOrderedEnumerable <TSource> source, Func <TSource,TKey> keySelector)
		{
			// The source sequence itself extends its chain, so the new key orders only elements
			// the earlier keys tie on.
			return source.CreateOrderedEnumerable (keySelector, null, false);
		}

		public static IOrderedEnumerable <TSource> ThenByDescending <TSource,TKey> (this IOrderedEnumerable <TSource> source, Func <TSource,TKey> keySelector)
		{
			return source.CreateOrderedEnumerable (keySelector, null, true);
		}

		/// <summary>
		/// Elements whose key is null are gathered apart, since the dictionary cannot hold a null key.
		/// </summary>
		public static ILookup <TKey,TSource> ToLookup <TSource,TKey> (this IEnumerable <TSource> source, Func <TSource,TKey> keySelector)
		{
			var dictionary = new Dictionary <TKey,List <TSource>> ();
			List <TSource> nullKeyElements = null;
			foreach (var element in source) {
				// The selector runs once per element, in source order, so each list keeps its
				// elements' order: "ant", "bee", "axe" gives a: ant, axe and b: bee.
				var key = keySelector (element);
				List <TSource> list;
				// For a value-type TKey this is never true, so the null list stays unused.
				if (key == null)
					list = nullKeyElements ??= new List <TSource> ();
				else if (!dictionary.TryGetValue (key, out list))
					dictionary.Add (key, list = new List <TSource> ());
				list.Add (element);
			}
			// nullKeyElements stays null when no key was null.
			return new Lookup <TKey,TSource> (dictionary, nullKeyElements);
		}
	}
}
