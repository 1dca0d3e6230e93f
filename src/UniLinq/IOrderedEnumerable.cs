/*
 * A sorted sequence that CreateOrderedEnumerable extends with a further key, comparer and
 * direction for ties.
 */
namespace UniLinq
{
    using System;
    using System.Collections.Generic;

	public interface IOrderedEnumerable <TElement> : IEnumerable <TElement> {
		IOrderedEnumerable <TElement> CreateOrderedEnumerable <TKey> (Func <TElement,TKey> keySelector, IComparer <TKey> comparer, bool descending);
	}
}
