/*
 * A set of groups read by key, with Count and Contains.
 */
namespace UniLinq
{
    using System.Collections.Generic;

	public interface ILookup <TKey,TElement> : IEnumerable <IGrouping <TKey,TElement>> {
		int Count { get; }
		IEnumerable <TElement> this [TKey key] { get; }
		bool Contains (TKey key);
	}
}
