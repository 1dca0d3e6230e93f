/*
 * Which way OrderedSequence sorts: ascending or descending by key.
 */
namespace UniLinq
{
	internal enum SortDirection {
		Ascending,
		Descending
	}
}
