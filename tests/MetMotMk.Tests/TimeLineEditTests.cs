using System;
using System.Collections;
using System.Windows.Forms;
using Xunit;

namespace MetMotMk.Tests
{
	/// <summary>
	/// The timeline window's edits, run through Form1.Exec with the timeline window as their form,
	/// then undone and redone, and the window's handlers that lead to them.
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

		// A left click on the timeline picture.
		internal static void Click(TimeLineForm timelineForm, int x, int y)
		{
			var e = new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
			App.Call(timelineForm, "picTimeLine_MouseDown", null, e);
			App.Call(timelineForm, "picTimeLine_MouseUp", null, e);
		}

		void Key(Keys keys)
		{
			App.Field<SplitContainer>(timelineForm, "splitTimeLine").Focus();
			App.Call(timelineForm, "ProcessCmdKey", new Message(), keys);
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
			App.Field<SMF.Position>(timelineForm, "position").GlobalTick = 15360;
			Key(Keys.Right);
			int length = timeline.smf.MaxTick;

			Assert.True(length > 15360);
			Assert.Equal(length, end.GlobalTick);
			form.Undo();
			Assert.Equal(new[] { 15360, 15360 }, new[] { timeline.smf.MaxTick, end.GlobalTick });
			form.Redo();
			Assert.Equal(new[] { length, length }, new[] { timeline.smf.MaxTick, end.GlobalTick });
		}
	
		[Fact]
		public void WithTheGridOnRightGoesToTheNextGridLine()
		{
			App.Field<ToolStripComboBox>(timelineForm, "toolCmdGrid").SelectedIndex = 2;
			App.Field<ToolStripButton>(timelineForm, "toolBtnGrid").CheckState = CheckState.Checked;
			var position = App.Field<SMF.Position>(timelineForm, "position");
			position.GlobalTick = 119;
			Key(Keys.Right);
			Assert.Equal(120, position.GlobalTick);
			Key(Keys.Right);
			Assert.Equal(240, position.GlobalTick);
		}

		[Fact]
		public void ZoomedInSelectionsFollowThePatternsAsDrawn()
		{
			App.Call(timelineForm, "ZoomTimeLine", 2.0);
			Key(Keys.Right | Keys.Shift | Keys.Control);
			Key(Keys.Right | Keys.Shift | Keys.Control);
			Key(Keys.Right | Keys.Shift | Keys.Control);
			Key(Keys.Right | Keys.Shift | Keys.Control);
			Assert.True(pattern.Selected);

			// A rubber band on empty space right of the pattern.
			App.Call(timelineForm, "picTimeLine_MouseDown", null, new MouseEventArgs(MouseButtons.Left, 1, pattern.Right + 200, pattern.Top + 5, 0));
			App.Call(timelineForm, "picTimeLine_MouseMove", null, new MouseEventArgs(MouseButtons.Left, 0, pattern.Right + 220, pattern.Top + 10, 0));
			Assert.False(pattern.Selected);
			App.Call(timelineForm, "picTimeLine_MouseUp", null, new MouseEventArgs(MouseButtons.Left, 1, pattern.Right + 220, pattern.Top + 10, 0));
		}

		[Fact]
		public void ACutPatternIsNotMovedBackAndDeleteDeletes()
		{
			pattern.Repeat = 1;
			pattern.UpdateRectangle();
			Pattern second = pattern.Copy(), third = pattern.Copy();
			second.Begin.GlobalTick += 1920;
			second.End.GlobalTick += 1920;
			third.Begin.GlobalTick += 3840;
			third.End.GlobalTick += 3840;
			model.AddPattern(second);
			model.AddPattern(third);
			timeline.UpdatePatternRectangles();

			Click(timelineForm, second.Left + 2, second.Top + 5);
			App.Call(timelineForm, "menuItemCutPattern_Click", null, EventArgs.Empty);
			App.Call(timelineForm, "menuItemViewMoveToBottom_Click", null, EventArgs.Empty);
			Assert.Equal(new object[] { pattern, third }, model.Patterns.ToArray());

			Click(timelineForm, pattern.Left + 2, pattern.Top + 5);
			Assert.Empty(App.Answer(() => App.Call(timelineForm, "menuItemEditDeletePattern_Click", null, EventArgs.Empty)));
			Assert.Equal(new object[] { third }, model.Patterns.ToArray());
		}

		[Fact]
		public void MoveToTopAfterUpMovesThePatternInItsOwnLane()
		{
			Pattern second = pattern.Copy();
			second.Begin.GlobalTick += 7680;
			second.End.GlobalTick += 7680;
			model.AddPattern(second);
			Click(timelineForm, pattern.Left + 2, pattern.Top + 5);
			Key(Keys.Up);
			App.Call(timelineForm, "menuItemViewMoveToTop_Click", null, EventArgs.Empty);

			Assert.Equal(new object[] { second, pattern }, model.Patterns.ToArray());
			Assert.Empty(((Model)timeline.Models[0]).Patterns);
		}

		[Fact]
		public void TheSelectionBoxSpansItsPatternsAsTheyComeAndGo()
		{
			Pattern second = pattern.Copy();
			second.Begin.GlobalTick = 0;
			second.End.GlobalTick = 480;
			second.Top = pattern.Top - 5;
			second.UpdateRectangle();
			var selection = Selection();
			selection.AddPattern(second);
			Assert.Equal(new[] { second.Left, second.Top, pattern.Right, pattern.Bottom }, new[] { selection.Left, selection.Top, selection.Right, selection.Bottom });

			selection.RemovePattern(second);
			Assert.Equal(new[] { pattern.Left, pattern.Top, pattern.Right, pattern.Bottom }, new[] { selection.Left, selection.Top, selection.Right, selection.Bottom });
			selection.RemovePattern(pattern);
			Assert.Equal(new[] { -1, -1, -1, -1 }, new[] { selection.Left, selection.Top, selection.Right, selection.Bottom });
		}
	}

	public class NoLaneChosenTests
	{
		[Fact]
		public void TheEditMenuCtrlAAndAClickOnTheTopRowsWorkBeforeALaneIsChosen()
		{
			Form1 form = MidiDataTests.NewSong();
			TimeLineForm timelineForm = App.Field<TimeLineForm>(form, "frmTimeLine");
			Assert.Null(App.Field<Model>(timelineForm, "selectedModel"));

			App.Call(form, "menuItemEdit_MouseDown", null, null);
			App.Call(timelineForm, "TimeLineForm_KeyDown", timelineForm, new KeyEventArgs(Keys.Control | Keys.A));
			TimeLineEditTests.Click(timelineForm, 100, 0);
			Assert.Null(App.Field<Model>(timelineForm, "selectedModel"));
			App.Close(form);
		}
	}
}
