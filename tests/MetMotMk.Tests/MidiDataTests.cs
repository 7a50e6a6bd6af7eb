/*
 * Drives the timeline's tempo and time-signature inserts through their dialogs on a new song. The
 * tests check the song's tables, the event stored in track 0, and undo and redo.
 */
using System.Windows.Forms;
using Xunit;

namespace MetMotMk.Tests
{
	public class MidiDataTests
	{
		// A new 4/4 project of 8 bars at 120, 480 ticks a quarter.
		internal static Form1 NewSong()
		{
			Form1 form = App.Start();
			NewProjectTests.NewProject(form, dialog => NewProjectTests.Measures(dialog, 4, 1, 120, "8"));
			return form;
		}

		/// <summary>
		/// On a new song, track 0 holds the time signature, the tempo and the end event, at indices
		/// 0 to 2.
		/// </summary>
		static SMF.Event Event(TimeLine timeline, int index)
		{
			return (SMF.Event)timeline.smf.Tracks[0].Events[index];
		}

		[Fact]
		public void TheTimelineInsertsATempoThatCanBeUndone()
		{
			Form1 form = NewSong();
			TimeLineForm timelineForm = App.Field<TimeLineForm>(form, "frmTimeLine");
			App.Answer(() => App.Call(timelineForm, "menuItemInsertTempo_Click", null, null), dialog =>
			{
				App.Field<NumericUpDown>(dialog, "updownTempo").Value = 90;
				App.Field<NumericUpDown>(dialog, "updownMeasure").Value = 3;
				App.Field<NumericUpDown>(dialog, "updownBeat").Value = 1;
				App.Field<NumericUpDown>(dialog, "updownTick").Value = 0;
				App.Click(dialog, "btnOk");
			});
			TimeLine timeline = App.Field<TimeLine>(form, "timeline");

			// Bar 3 beat 1 comes after two 4/4 bars of 1920 ticks, at 3840; 15360 is the end of 8
			// bars.
			Assert.Equal(new[] { 0, 3840, 15360 }, SmfTests.Ticks(timeline.smf.TempoChanges));
			// 90 a minute is 666667 microseconds a quarter, 0x0A2C2B, and it is inserted before
			// the end event.
			Assert.Equal(new byte[] { 0x0A, 0x2C, 0x2B }, Event(timeline, 2).Data);
			Assert.Equal(3840, Event(timeline, 2).GlobalTick);
			// 2 bars at 120 (120 frames), then 6 bars at 90 (480 frames).
			Assert.Equal(600.0, ((SMF.TempoChange)timeline.smf.TempoChanges[2]).Frame, 2);

			form.Undo();
			Assert.Equal(new[] { 0, 15360 }, SmfTests.Ticks(timeline.smf.TempoChanges));
			// Undo takes the event out, so index 2 is the end event again.
			Assert.Equal(0x2F, Event(timeline, 2).status);
			Assert.Equal("やり直し(テンポ挿入)", App.Field<ToolStripMenuItem>(form, "menuItemEditRedo").Text);
			form.Redo();
			Assert.Equal(0x51, Event(timeline, 2).status);
			App.Close(form);
		}

		[Fact]
		public void TheTimelineInsertsABeatThatCanBeUndone()
		{
			Form1 form = NewSong();
			TimeLineForm timelineForm = App.Field<TimeLineForm>(form, "frmTimeLine");
			App.Answer(() => App.Call(timelineForm, "menuItemInsertBeat_Click", null, null), dialog =>
			{
				App.Field<NumericUpDown>(dialog, "updownBeatNN").Value = 3;
				App.Field<ComboBox>(dialog, "cmbBeatDD").Text = "4";
				App.Field<NumericUpDown>(dialog, "updownMeasure").Value = 2;
				App.Click(dialog, "btnOk");
			});
			TimeLine timeline = App.Field<TimeLine>(form, "timeline");

			var beat = (SMF.BeatChange)timeline.smf.BeatChanges[1];
			// Bar 2 starts after one 4/4 bar, at tick 1920.
			Assert.Equal(new[] { 1920, 2, 3 }, new[] { beat.Tick, beat.Measure, beat.BeatInfo.nn });
			// Holds numerator 3 and a denominator of 2^2 = 4.
			Assert.Equal(new byte[] { 3, 2, 24, 8 }, Event(timeline, 2).Data);
			Assert.Equal(1920, Event(timeline, 2).GlobalTick);
			var pos = new SMF.Position(timeline.smf);
			// A 3/4 bar is 1440 ticks, so one bar after the change is bar 3 beat 1.
			pos.GlobalTick = 1920 + 1440;
			Assert.Equal("3:1:000", pos.ToString());
			Assert.Equal("元に戻す(拍子挿入)", App.Field<ToolStripMenuItem>(form, "menuItemEditUndo").Text);

			form.Undo();
			// Only the starting 4/4 is left.
			Assert.Single(timeline.smf.BeatChanges);
			Assert.Equal(0x2F, Event(timeline, 2).status);
			form.Redo();
			Assert.Equal(0x58, Event(timeline, 2).status);
			App.Close(form);
		}
	}
}
