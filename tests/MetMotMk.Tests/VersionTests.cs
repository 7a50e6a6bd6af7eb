using Xunit;

namespace MetMotMk.Tests
{
	public class VersionTests
	{
		[Fact]
		public void SerialsGoBothWays()
		{
			var version = new Version();
			Assert.Equal("1.2", version.ToString());
			Assert.Equal(1208000000, version.Serial);

			version.Serial = 1218000000;
			Assert.Equal("1.21", version.ToString());
			Assert.Equal(1218000000, version.Serial);
		}

		[Fact]
		public void ABetaVersionCarriesItsNumber()
		{
			var version = new Version();
			version.Serial = 1301034000;
			Assert.Equal("1.3β3.4", version.ToString());
			Assert.Equal(1301034000, version.Serial);
			Assert.True(version.Serial < new Version { Serial = 1308000000 }.Serial);
		}
	}
}
