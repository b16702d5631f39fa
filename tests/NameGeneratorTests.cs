using System.Collections;
using Xunit;

namespace C1.Data.Design.Tests
{
	public class NameGeneratorTests
	{
		[Fact]
		public void MakesValidNames()
		{
			Assert.Equal("_a_b", new NameGenerator().MakeUniqueName("1a b", true, null, null));
		}
	}
}
