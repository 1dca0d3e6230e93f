/*
 * Base for the comparer chain used by QuickSort: it compares two positions in the element array.
 * child_context, when set, decides ties, and Initialize must run before Compare.
 */
namespace UniLinq
{

    using System.Collections.Generic;

	internal abstract class SortContext <TElement> : IComparer <int> {
		protected SortDirection direction;
		protected SortContext <TElement> child_context;

		public abstract void Initialize (TElement [] elements);
		public abstract int Compare (int first_index, int second_index);
		
		protected SortContext (SortDirection direction, SortContext <TElement> child_context)
		{
			this.direction = direction;
			this.child_context = child_context;
		}
	}
}
