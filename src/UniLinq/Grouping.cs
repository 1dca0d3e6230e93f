/*
 * Pairs a key with the sequence of its elements. Both enumerators pass straight through to that
 * sequence, so it is read again on every enumeration rather than copied.
 */
namespace UniLinq
{
    using System.Collections;
    using System.Collections.Generic;

	internal class Grouping <K,T>: IEnumerable, IGrouping <K,T> {
		
		K key;
		IEnumerable <T> group;

		public Grouping (K key, IEnumerable <T> group)
		{
			this.group = group;
			this.key = key;
		}

		IEnumerator IEnumerable.GetEnumerator ()
		{
			return group.GetEnumerator();
		}

		public K Key {
			get { return key; }
			set { key = value; }
		}
		
		public IEnumerator <T> GetEnumerator ()
		{
			return group.GetEnumerator();
		}
	}
}
