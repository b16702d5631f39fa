/*
 * Tests NameGenerator.MakeUniqueName: characters outside an identifier become underscores, a
 * leading digit gets one too, empty input gives Unnamed, and an already valid name comes back as
 * the same string instance. It appends numbers to the cleaned base name, and it asks NameConflict
 * listeners, which can rename or retry.
 */
using System.Collections;
using System.Collections.Generic;
using Xunit;

namespace C1.Data.Design.Tests
{
	public class NameGeneratorTests
	{
		[Fact]
		public void MakesValidNames()
		{
			NameGenerator g = new NameGenerator();
			Assert.Equal("_a_b", g.MakeUniqueName("1a b", true, null, null));
			Assert.Equal("a1_", g.MakeUniqueName("a1-", true, null, null));
			Assert.Equal("Unnamed", g.MakeUniqueName("", true, null, null));
			string valid = "order_2";
			Assert.Same(valid, g.MakeUniqueName(valid, true, null, null));
		}

		[Fact]
		public void NumbersFromTheBaseName()
		{
			// order and ORDER1 count as taken regardless of case, so numbering reaches 2.
			Assert.Equal("Order2", new NameGenerator().MakeUniqueName("Order", true, new ArrayList { "order", "ORDER1" }, null));
			Assert.Equal("x_y1", new NameGenerator().MakeUniqueName("x y", true, new ArrayList { "X_Y" }, null));
		}

		[Fact]
		public void ReadsArgumentListToTheLastBracket()
		{
			int pos = 1;
			// pos starts at the opening bracket at index 1; the text returned stops before the
			// final bracket, which sits at index 8, where pos is left.
			Assert.Equal("(a, (b)", NameGenerator.ReadArgumentList("f(a, (b))", ref pos));
			Assert.Equal(8, pos);
		}

		[Fact]
		public void ListenersRejectAndRename()
		{
			NameGenerator g = new NameGenerator();
			List<string> asked = new List<string>();
			g.NameConflict += (s, e) =>
			{
				// Each entry records the name offered, with ! on a first attempt and the user data
				// appended.
				asked.Add(e.Name + (e.FirstAttempt ? "!" : "") + e.UserData);
				e.Retry = e.Name == "a2" || e.Name == "b";
				if (e.Name == "a" || e.Name == "a1")
					e.Name = e.FirstAttempt ? "b" : "c";
			};
			Assert.Equal("b", g.MakeUniqueName("a", true, null, "u"));
			Assert.Equal(new[] { "a!u", "b!u" }, asked);
			asked.Clear();
			Assert.Equal("a2", g.MakeUniqueName("a", true, new ArrayList { "b" }, "u"));
			// With b already taken, the rename to b is not accepted, and numbering falls back to
			// a1 and then a2.
			Assert.Equal(new[] { "a!u", "a1u", "a2u" }, asked);
		}
	}
}
