/*
 * Check that the sorts keep equal elements in their input order and that a lookup groups null
 * keys, counts them as a group and returns empty for absent keys.
 */
using System.Collections.Generic;
using UniLinq;
using Xunit;

// The engine stand-in is one static world.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class UniLinqTests {

	[Fact]
	public void OrderByThenByDescendingKeepsTiesInOriginalOrder () {
		var items = new[] { "b1", "a1", "b2", "a2", "a1", "b1" };
		var byLetterThenDigitDown = new List<string> ();
		foreach (var s in items.OrderBy (s => s[0]).ThenByDescending (s => s[1]))
			byLetterThenDigitDown.Add (s);
		// Within "a", digit 2 precedes 1; equal strings keep input order.
		Assert.Equal (new[] { "a2", "a1", "a1", "b2", "b1", "b1" }, byLetterThenDigitDown);

		var pairs = new[] { (1, "x"), (2, "y"), (1, "z"), (2, "w") };
		Assert.Equal (new[] { (2, "y"), (2, "w"), (1, "x"), (1, "z") }, pairs.OrderByDescending (p => p.Item1));
		// A constant key adds no order, so each key-1 and key-2 group keeps x before z and y
		// before w.
		Assert.Equal (new[] { (1, "x"), (1, "z"), (2, "y"), (2, "w") }, pairs.OrderBy (p => p.Item1).ThenBy (p => 0));
	}

	[Fact]
	public void LookupKeepsTheNullKeyGroupFirst () {
		var lookup = new[] { "ant", null, "bee", "axe", null }.ToLookup (s => s == null ? null : s.Substring (0, 1));
		Assert.Equal (3, lookup.Count);
		Assert.True (lookup.Contains (null));
		Assert.Equal (new string[] { null, null }, lookup[null]);
		Assert.Equal (new[] { "ant", "axe" }, lookup["a"]);
		Assert.Empty (lookup["z"]);
		Assert.False (lookup.Contains ("z"));

		var sizes = new List<string> ();
		// The cast reaches ApplyResultSelector, which ILookup does not declare.
		foreach (var s in ((Lookup<string, string>)lookup).ApplyResultSelector ((key, group) => key + ":" + new List<string> (group).Count))
			sizes.Add (s);
		Assert.Equal (new[] { ":2", "a:2", "b:1" }, sizes);
	}
}
