/*
 * Deferred support for OrderBy and ThenBy. Each OrderedSequence stores one key selector and a link
 * to the sequence it was derived from. Sorting happens only on enumeration: the last sequence
 * builds a chain of sort contexts by walking up through its parents, then hands that chain to
 * QuickSort. The original source is thus sorted once by all keys together.
 */
namespace UniLinq
{

    using System;
    using System.Collections;
    using System.Collections.Generic;

	internal abstract class OrderedEnumerable <TElement>: IEnumerable, IEnumerable <TElement>, IOrderedEnumerable <TElement> {
		IEnumerable <TElement> source;

		public abstract SortContext <TElement> CreateContext (SortContext <TElement> current);
		protected abstract IEnumerable <TElement> Sort (IEnumerable <TElement> source);

		protected OrderedEnumerable (IEnumerable <TElement> source)
		{
			this.source = source;
		}

		IEnumerator IEnumerable.GetEnumerator ()
		{
			return GetEnumerator ();
		}

		public virtual IEnumerator <TElement> GetEnumerator ()
		{
			return Sort (source).GetEnumerator ();
		}

		public IOrderedEnumerable <TElement> CreateOrderedEnumerable <TKey> (Func <TElement,TKey> selector, IComparer <TKey> comparer, bool descending)
		{
			// The new sequence keeps this one as its parent but sorts this.source, the unsorted
			// input, rather than this sequence's output.
			return new OrderedSequence <TElement,TKey> (this, this.source, selector, comparer, descending ? SortDirection.Descending : SortDirection.Ascending);
		}
	}

	internal class OrderedSequence <TElement,TKey>: OrderedEnumerable <TElement> {
		OrderedEnumerable <TElement> parent;
		Func <TElement,TKey> selector;
		IComparer <TKey> comparer;
		SortDirection direction;

		internal OrderedSequence (IEnumerable <TElement> source, Func <TElement,TKey> key_selector, IComparer <TKey> comparer, SortDirection direction) : base (source)
		{
			this.selector = key_selector;
			// A null comparer falls back to the default comparer for TKey.
			this.comparer = comparer ?? Comparer <TKey>.Default;
			this.direction = direction;
		}

		internal OrderedSequence (OrderedEnumerable <TElement> parent, IEnumerable <TElement> source,
			                  Func <TElement, TKey> keySelector, IComparer <TKey> comparer,
			                  SortDirection direction) : this (source, keySelector, comparer, direction)
		{
			this.parent = parent;
		}

		public override IEnumerator <TElement> GetEnumerator ()
		{
			return base.GetEnumerator ();
		}
		
		/// <summary>
		/// Example for OrderBy(a).ThenBy(b): the ThenBy sequence makes a context for b, and its
		/// parent wraps it in a context for a. The result compares a first, and b only breaks ties.
		/// </summary>
		public override SortContext <TElement> CreateContext (SortContext <TElement> current)
		{
			SortContext <TElement> newContext = new SortSequenceContext <TElement,TKey> (selector, comparer, direction, current);
			if (parent != null)
				return parent.CreateContext (newContext);
			
			return newContext;
		}

		/// <summary>
		/// The source here is the original input passed down from the first sequence, and the
		/// context chain is rebuilt on every enumeration.
		/// </summary>
		protected override IEnumerable <TElement> Sort (IEnumerable <TElement> source)
		{
			return QuickSort <TElement>.Sort (source, CreateContext (null));
		}
	}
}
