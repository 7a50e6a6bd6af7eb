/*
 * Tests creating a project through the new project dialog. They check the first track's events,
 * the end position, the new model and the saved metronome motion, and what an empty length does.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace MetMotMk.Tests
{
	public class NewProjectTests
	{
		// 新規 > プロジェクト with the dialog filled in by fill, then OK.
		internal static System.Collections.Generic.List<string> NewProject(Form1 form, Action<NewProjectDialog> fill)
		{
			// Fills and confirms the first window, closes a second and cancels a third; these are
			// the three windows that an empty length brings up.
			return App.Answer(() => App.Call(form, "menuItemNewProject_Click", form, EventArgs.Empty),
				dialog =>
				{
					fill((NewProjectDialog)dialog);
					App.Click(dialog, "btnOk");
				},
				dialog => dialog.Close(),
				dialog => App.Click(dialog, "btnCancel"));
		}

		internal static void Measures(NewProjectDialog dialog, int nn, int ddIndex, int tempo, string measures)
		{
			App.Field<NumericUpDown>(dialog, "updownBeatNN").Value = nn;
			// Index 1 of the denominator list is a quarter, as the 4/4 songs of the other tests
			// show.
			App.Field<ComboBox>(dialog, "cmbBeatDD").SelectedIndex = ddIndex;
			App.Field<NumericUpDown>(dialog, "updownTempo").Value = tempo;
			App.Field<TextBox>(dialog, "txtDeltaTime").Text = "480";
			App.Field<RadioButton>(dialog, "radioLengthMeasures").Checked = true;
			App.Field<TextBox>(dialog, "txtMeasures").Text = measures;
		}

		[Fact]
		public void MakesTheSongTheTimelineAndTheMotion()
		{
			Form1 form = App.Start();
			NewProject(form, dialog => Measures(dialog, 3, 1, 120, "16"));

			TimeLine timeline = App.Field<TimeLine>(form, "timeline");
			var events = timeline.smf.Tracks[0].Events;
			Assert.Equal(new[] { 0x58, 0x51, 0x2F }, new[] { ((SMF.Event)events[0]).status, ((SMF.Event)events[1]).status, ((SMF.Event)events[2]).status });
			var end = new SMF.Position(timeline.smf);
			end.GlobalTick = ((SMF.Event)events[2]).GlobalTick;
			// 16 bars of 3/4 end at the start of bar 17.
			Assert.Equal("17:1:000", end.ToString());
			Assert.Equal("新規1", ((Model)timeline.Models[1]).Name.ToString());

			string vmd = Path.GetTempFileName();
			form.SaveMetronomeMotion(vmd);
			byte[] bytes = File.ReadAllBytes(vmd);
			// 16 bars of 3 clicks and four more after the end: 52 pendulum keys, one each 15 frames.
			Assert.Equal(53, BitConverter.ToInt32(bytes, 50));
			Assert.Equal(15u, BitConverter.ToUInt32(bytes, 54 + 111 + 15));
			App.Close(form);
		}

		[Fact]
		public void AnEmptyLengthGivesTheMessageAndNoProject()
		{
			Form1 form = App.Start();
			var captions = NewProject(form, dialog => Measures(dialog, 4, 1, 120, ""));

			Assert.Equal(new[] { "新規プロジェクト", "新規プロジェクト", "新規プロジェクト" }, captions);
			// No song was built, so the timeline's SMF still has no tracks.
			Assert.Null(App.Field<TimeLine>(form, "timeline").smf.Tracks);
			App.Close(form);
		}
	}
}
