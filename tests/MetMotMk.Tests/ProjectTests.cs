using System.IO;
using System.Windows.Forms;
using Xunit;

namespace MetMotMk.Tests
{
	public class ProjectTests
	{
		static string Save(Form1 form)
		{
			string file = Path.GetTempFileName();
			App.SetField(form, "ProjectFileName", file);
			App.Call(form, "DoSaveProject");
			return File.ReadAllText(file, System.Text.Encoding.GetEncoding("Shift_JIS"));
		}

		[Fact]
		public void ASavedProjectOpensAsItWasSaved()
		{
			Form1 form = MidiDataTests.NewSong();
			Model model = PoseTests.PlacePattern(form, PoseTests.Vpd());
			string vmd = Path.GetTempFileName();
			model.SaveVMD(vmd);
			string saved = Save(form);
			string file = App.Field<string>(form, "ProjectFileName");

			Assert.Empty(App.Answer(() => App.Call(form, "Open_Project", file)));
			TimeLine timeline = App.Field<TimeLine>(form, "timeline");
			Assert.Same(timeline, App.Field<TimeLine>(App.Field<TimeLineForm>(form, "frmTimeLine"), "timeline"));
			Assert.Equal(2, timeline.Models.Count);
			var pattern = (Pattern)((Model)timeline.Models[1]).Patterns[0];
			Assert.Equal(new[] { 4, 1920, 2400 }, new[] { pattern.Repeat, pattern.Begin.GlobalTick, pattern.End.GlobalTick });
			Assert.Equal(15360, timeline.smf.MaxTick);
			Assert.Equal(saved, Save(form));
			string again = Path.GetTempFileName();
			((Model)timeline.Models[1]).SaveVMD(again);
			Assert.Equal(File.ReadAllBytes(vmd), File.ReadAllBytes(again));
			App.Close(form);
		}

		[Fact]
		public void AFileThatIsNotAProjectGivesTheMessageAndKeepsTheSong()
		{
			Form1 form = MidiDataTests.NewSong();
			TimeLine before = App.Field<TimeLine>(form, "timeline");
			string text = Path.GetTempFileName();
			File.WriteAllText(text, "<Format Name=\"Metronome Motion Maker Project\" Version=\"1.2\"/>\n<TimeLine Scale=\"1\">\n  <SMF Name=\"\">\n    <Header Format=\"1\"/>\n");

			var captions = App.Answer(() => App.Call(form, "Open_Project", text));

			Assert.Equal(new[] { "プロジェクトの読込" }, captions);
			Assert.Same(before, App.Field<TimeLine>(form, "timeline"));
			Assert.True(App.Field<ToolStripMenuItem>(form, "menuItemSaveProject").Enabled);

			string plain = Path.GetTempFileName();
			File.WriteAllText(plain, "not a project\n");
			string message = null;
			// Mono's message box keeps its text in msgbox_text.
			App.Answer(() => App.Call(form, "Open_Project", plain), box => { message = App.Field<string>(box, "msgbox_text"); box.Close(); });
			Assert.StartsWith(plain + "\n1行目: ", message);
			Assert.Null(App.Field<string>(form, "ProjectFileName"));
			Assert.Equal("Metronome Motion Maker - 新規プロジェクト", form.Text);
			App.Close(form);
		}
	}
}
