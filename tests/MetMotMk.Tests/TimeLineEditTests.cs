using System;
using System.Collections;
using Xunit;

namespace MetMotMk.Tests
{
	/// <summary>
	/// The timeline window's edits, run through Form1.Exec with the timeline window as their form,
	/// then undone and redone.
	/// </summary>
	public class TimeLineEditTests : IDisposable
	{
		readonly Form1 form = MidiDataTests.NewSong();
		readonly TimeLineForm timelineForm;
		readonly TimeLine timeline;
		readonly Model model;
		readonly Pattern pattern;

		public TimeLineEditTests()
		{
			model = PoseTests.PlacePattern(form, PoseTests.Vpd());
			timelineForm = App.Field<TimeLineForm>(form, "frmTimeLine");
			timeline = App.Field<TimeLine>(form, "timeline");
			pattern = (Pattern)model.Patterns[0];
		}

		public void Dispose()
		{
			App.Close(form);
		}

		void Round(Editor.Operation op, Action done, Action undone)
		{
			form.Exec(op);
			done();
			form.Undo();
			undone();
			form.Redo();
			done();
		}

		Editor.Operation Internal(string name, params object[] args)
		{
			return (Editor.Operation)Activator.CreateInstance(typeof(Edit.AddModel).Assembly.GetType("MetMotMk.Edit." + name), args);
		}

		SelectedPatterns Selection()
		{
			var selection = new SelectedPatterns();
			selection.AddPattern(pattern);
			return selection;
		}

		[Fact]
		public void ModelsAreAddedDeletedRenamedAndResized()
		{
			var added = new Model { Name = new MMD.String("新規2"), Height = 250 };
			Round(new Edit.AddModel(timelineForm, timeline, added), () => Assert.Same(added, timeline.Models[2]), () => Assert.Equal(2, timeline.Models.Count));
			Round(new Edit.ModelRename(timelineForm, timeline, model, "新規1", "ミク"), () => Assert.Equal("ミク", model.Name.ToString()), () => Assert.Equal("新規1", model.Name.ToString()));
			int top = added.Top;
			Round(new Edit.ModelResize(timelineForm, timeline, model, 250, 100), () => Assert.Equal(top - 150, added.Top), () => Assert.Equal(top, added.Top));
			Round(new Edit.DeleteModel(timelineForm, timeline, 1), () => Assert.False(timeline.Models.Contains(model)), () => Assert.Same(model, timeline.Models[1]));
		}

		[Fact]
		public void PatternsMoveAndResize()
		{
			int top = pattern.Top;
			Round(new Edit.PatternMove(timelineForm, timeline, 480, 10, Selection(), true),
				() => Assert.Equal(new[] { 2400, 2880, top + 10 }, new[] { pattern.Begin.GlobalTick, pattern.End.GlobalTick, pattern.Top }),
				() => Assert.Equal(new[] { 1920, 2400, top }, new[] { pattern.Begin.GlobalTick, pattern.End.GlobalTick, pattern.Top }));
			// Four bars wide, less a bar: three repeats.
			Round(new Edit.PatternResize(timelineForm, timeline, -192, pattern), () => Assert.Equal(3, pattern.Repeat), () => Assert.Equal(4, pattern.Repeat));
		}

		[Fact]
		public void PatternsAreCutPastedAndDeleted()
		{
			Round(new Edit.PatternCut(timelineForm, timeline, Selection()), () => Assert.Empty(model.Patterns), () => Assert.Single(model.Patterns));
			Pattern copy = pattern.Copy();
			Model other = (Model)timeline.Models[0];
			Round(new Edit.PatternPaste(timelineForm, timeline, other, new ArrayList { copy }, false),
				() => Assert.Same(other, copy.Model), () => Assert.Empty(other.Patterns));
			Round(new Edit.PatternDelete(timelineForm, timeline, Selection()), () => Assert.Empty(model.Patterns), () => Assert.Single(model.Patterns));
		}

		[Fact]
		public void PatternsAreEditedAndTheirPoseReplaced()
		{
			Pattern edited = pattern.Copy();
			edited.Repeat = 2;
			Round(new Edit.PatternEdit(timelineForm, timeline, model, 0, pattern, edited), () => Assert.Equal(2, pattern.Repeat), () => Assert.Equal(4, pattern.Repeat));

			var pose = new MMD.VPD.Item();
			pose.FileName = PoseTests.Vpd();
			pose.ModelName = new MMD.String("other.pmd");
			Round(Internal("ReplaceVPD", timelineForm, timeline, pattern, pattern.vpd, pose),
				() => Assert.Equal("other.pmd", pattern.vpd.ModelName.ToString()), () => Assert.Equal("miku.pmd", pattern.vpd.ModelName.ToString()));
		}

		[Fact]
		public void TheRightArrowPastTheEndLengthensTheSong()
		{
			var end = (SMF.Event)timeline.smf.Tracks[0].Events[2];
			App.Field<System.Windows.Forms.SplitContainer>(timelineForm, "splitTimeLine").Focus();
			App.Field<SMF.Position>(timelineForm, "position").GlobalTick = 15360;
			App.Call(timelineForm, "ProcessCmdKey", new System.Windows.Forms.Message(), System.Windows.Forms.Keys.Right);
			int length = timeline.smf.MaxTick;

			Assert.True(length > 15360);
			Assert.Equal(length, end.GlobalTick);
			form.Undo();
			Assert.Equal(new[] { 15360, 15360 }, new[] { timeline.smf.MaxTick, end.GlobalTick });
			form.Redo();
			Assert.Equal(new[] { length, length }, new[] { timeline.smf.MaxTick, end.GlobalTick });
		}
	}
}
