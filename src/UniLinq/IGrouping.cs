/*
 * A sequence of elements sharing one key, which Key returns.
 */
namespace UniLinq
{
    using System.Collections.Generic;

	public interface IGrouping <TKey,TElement> : IEnumerable <TElement> {
		TKey Key { get; }
	}
}
