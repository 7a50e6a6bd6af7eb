using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace MetMotMk.Tests
{
	public class StartTests
	{
		[Fact]
		public void TheMainWindowComesUpWithItsMenusAndNothingToUndo()
		{
			Form1 form = App.Start();
			Assert.True(form.Visible);
			Assert.Same(form, Application.OpenForms["Form1"]);
			var menus = App.Field<MenuStrip>(form, "menuStripMain").Items.Cast<ToolStripItem>().Select(item => item.Text);
			Assert.Equal(new[] { "ファイル(&F)", "編集(&E)", "表示(&V)", "ウィンドウ(&W)", "ツール(&T)", "ヘルプ(&H)" }, menus);
			Assert.False(App.Field<ToolStripButton>(form, "toolBtnUndo").Enabled);
			Assert.Equal("やり直し", App.Field<ToolStripMenuItem>(form, "menuItemEditRedo").Text);
			App.Close(form);
		}
	}
}
