using System.Windows.Forms;
using Xunit;

namespace MetMotMk.Tests
{
	public class StartTests
	{
		[Fact]
		public void MainWindowComesUp()
		{
			Form1 form = App.Start();
			Assert.True(form.Visible);
			Assert.Equal("Form1", form.Name);
			App.Close(form);
		}
	}
}
