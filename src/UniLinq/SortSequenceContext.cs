/*
 * One link of the sort chain: it caches every element's key once in Initialize, then compares
 * positions using those cached keys.
 */
namespace UniLinq
{

    using System;
    using System.Collections.Generic;

	internal class SortSequenceContext <TElement, TKey> : SortContext <TElement> {
		Func <TElement, TKey> selector;
		IComparer <TKey> comparer;
		TKey [] keys;
		
		public SortSequenceContext (Func <TElement, TKey> selector, IComparer <TKey> comparer, SortDirection direction,
					    SortContext <TElement> child_context) : base (direction, child_context)
		{
			this.selector = selector;
			this.comparer = comparer;
		}
		
		public override void Initialize (TElement [] elements)
		{
			// Children are initialized first, so every key in the chain exists before Array.Sort
			// calls Compare.
			if (child_context != null)
				child_context.Initialize (elements);
			keys = new TKey [elements.Length];
			for (int i = 0; i < keys.Length; ++i)
				keys [i] = selector (elements [i]);
		}
		
		public override int Compare (int first_index, int second_index)
		{
			var result = comparer.Compare (keys [first_index], keys [second_index]);
			if (result == 0) {
				if (child_context != null)
					return child_context.Compare (first_index, second_index);
				// With no child left, ties fall back to original position, which keeps the sort
				// stable. Ascending example: equal keys at positions 2 and 5 give 2 - 5 = -3, so
				// position 2 stays first. Descending gives 5 - 2 = 3, which the negation below
				// turns back into -3.
				result = direction != SortDirection.Descending ? first_index - second_index : second_index - first_index;
			}
			
			// Descending negates this level's result; a child's result returned above already
			// carries the child's own direction.
			return direction != SortDirection.Descending ? result : -result;
		}
	}
}
