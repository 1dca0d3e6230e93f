/*
 * Copies the source into an array and sorts an array of positions, using the sort context as the
 * comparer. It then yields the elements in the order of the sorted positions.
 */
namespace UniLinq
{

    using System;
    using System.Collections;
    using System.Collections.Generic;

	internal class QuickSort <TElement> {
		TElement [] elements;
		int [] indexes;
		SortContext <TElement> context;

		QuickSort (IEnumerable <TElement> source, SortContext <TElement> context)
		{
			List <TElement> list = new List <TElement> ();
			foreach (var element in source)
				list.Add (element);
			this.elements = list.ToArray ();
			this.indexes = CreateIndexes (this.elements.Length);
			this.context = context;
		}

		static int [] CreateIndexes (int length)
		{
			int [] arr = new int [length];
			for (int i = 0; i < length; ++i)
				arr [i] = i;
			
			return arr;
		}

		void PerformSort ()
		{
			// With zero or one element the context is never initialized, so no key selector runs.
			if (elements.Length <= 1)
				return;
			
			context.Initialize (elements);
			// Sorting positions rather than elements lets the context read precomputed keys by
			// position and break ties by original position.
			Array.Sort <int> (indexes, context);
		}
		
		public static IEnumerable <TElement> Sort (IEnumerable <TElement> source, SortContext <TElement> context)
		{
			QuickSort <TElement> sorter = new QuickSort <TElement> (source, context);
			sorter.PerformSort ();

			// Sort is an iterator, so the copy and the sort run only when enumeration starts.
			for (int i = 0; i < sorter.elements.Length; ++i)
				yield return sorter.elements [sorter.indexes [i]];
		}
	}
}
