/*
 * Read-only lookup from keys to element groups, built from a dictionary of lists plus an optional
 * group for the null key. That null group is kept apart because a Dictionary cannot hold a null
 * key. Count, the indexer, Contains and enumeration all treat it as one more group, placed first.
 */
namespace UniLinq
{

    using System;
    using System.Collections;
    using System.Collections.Generic;

	public class Lookup <TKey,TElement>: IEnumerable, ILookup <TKey,TElement> {

		IGrouping <TKey,TElement> nullGrouping;
		Dictionary <TKey,IGrouping <TKey,TElement>> groups;

		internal Lookup (Dictionary <TKey,List <TElement>> lookup, IEnumerable <TElement> nullKeyElements)
		{
			// Reuses the source dictionary's comparer, so key equality matches how the lists were
			// grouped.
			groups = new Dictionary <TKey,IGrouping <TKey,TElement>> (lookup.Comparer);
			foreach (var group in lookup)
				groups.Add (group.Key, new Grouping <TKey,TElement> (group.Key, group.Value));
			if (nullKeyElements != null)
				nullGrouping = new Grouping <TKey,TElement> (default (TKey), nullKeyElements);
		}

		IEnumerator IEnumerable.GetEnumerator ()
		{
			return GetEnumerator ();
		}

		public int Count {
			get { return nullGrouping != null ? groups.Count + 1 : groups.Count; }
		}
		
		public IEnumerable <TElement> this [TKey key] {
			get {
				if (key == null && nullGrouping != null)
					return nullGrouping;
				IGrouping <TKey,TElement> group;
				if (key != null && groups.TryGetValue (key, out group))
					return group;
				// A missing key yields an empty array instead of null or an exception.
				return new TElement [0];
			}
		}

		/// <summary>
		/// Yields one result per group: the null-key group first, then the rest in dictionary
		/// order.
		/// </summary>
		public IEnumerable <TResult> ApplyResultSelector <TResult> (Func <TKey,IEnumerable <TElement>,TResult> resultSelector)
		{
			if (nullGrouping != null)
				yield return resultSelector (nullGrouping.Key, nullGrouping);

			foreach (var group in groups.Values)
				yield return resultSelector (group.Key, group);
		}

		public bool Contains (TKey key)
		{
			return key == null ? nullGrouping != null : groups.ContainsKey (key);
		}
		
		public IEnumerator <IGrouping <TKey,TElement>> GetEnumerator ()
		{
			if (nullGrouping != null)
				yield return nullGrouping;
			
			foreach (var g in groups.Values)
				yield return g;
		}
	}
}
