/*
 * Shows a song's models as stacked horizontal lanes on a MIDI tick timeline, with a beat ruler
 * (picGauge) above and a lane-name column (picModelName) to the left, and lets the user place,
 * move, resize, select, cut, copy, paste and delete pose patterns on it. Mouse and drag-drop
 * handlers set state flags (model height drag, pattern move, pattern resize, rubber-band select,
 * middle-button pan, file drop), and timerTimeLineDrag scrolls the view while one of them is
 * active. Paint handlers read the same flags to draw previews. Tick-to-pixel conversion uses
 * GlobalTick × PixelsPerTick × tickScale, or the equal proportion GlobalTick × picTimeLine.Width /
 * MaxTick. Undoable edits are built as Edit operations and passed through Exec to the open Form1.
 * SetTimeLine must run before any paint or input handler, since nearly all of them dereference
 * timeline.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Diagnostics;
using MetMotMk.Option;
using SMF;

namespace MetMotMk
{
	public class TimeLineForm : System.Windows.Forms.Form
	{
		#region コンポーネント生成コード
		private System.Windows.Forms.ToolStrip toolTimeLine;
		private System.Windows.Forms.ToolStripButton toolBtnZoomOut;
		private System.Windows.Forms.ToolStripButton toolBtnZoomIn;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator18;
		private System.Windows.Forms.ToolStripButton toolBtnGrid;
		private System.Windows.Forms.ToolStripComboBox toolCmdGrid;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator19;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator20;
		#endregion
		/// <summary>
		/// Public and assigned from outside; grid, model height, drag-drop scroll delay and save
		/// paths are all read from it. TimeLineForm_Shown reads config.Edit, so it must be set
		/// before the form is first shown.
		/// </summary>
		public Option.Config config;
		/// <summary>
		/// Small marker window placed on screen around the middle-click point while panning. It is
		/// created once in the constructor and afterwards only moved, shown and hidden.
		/// </summary>
		private PanCenter panCenter;
		/// <summary>
		/// Pan mode in which the middle button is held and the pointer has moved away from the
		/// press point. It ends on button release.
		/// </summary>
		private bool panScrollDrag;
		/// <summary>
		/// Pan mode entered when the middle button is released without moving. It stays on until
		/// PanScrollStop or another middle click.
		/// </summary>
		private bool panScrollFree;
		/// <summary>
		/// Set by a middle press. The next move turns it into panScrollDrag, and a release at the
		/// same point turns it into panScrollFree.
		/// </summary>
		private bool panScrollReady;
		/// <summary>
		/// Middle-click point in screen coordinates. Pan speed is measured from it, so the form's
		/// Move and Resize handlers stop panning because the point would no longer match the
		/// picture.
		/// </summary>
		private System.Drawing.Point panScrollCenterPoint;
		/// <summary>
		/// Last picture box passed to ModelResize. Free panning in the timer runs only while this
		/// is picTimeLine, that is, while the pointer last moved over the timeline.
		/// </summary>
		private System.Windows.Forms.PictureBox ScrollPic;


		/// <summary>
		/// Copied from timeline.PixelsPerTick() in SetPicTimeLineWidth. Zoom is applied separately
		/// through timeline.tickScale, so pixel positions are GlobalTick × PixelsPerTick ×
		/// tickScale.
		/// </summary>
		public double PixelsPerTick;

		private TimeLine timeline;
		public SelectedPatterns selectedPatterns;
		/// <summary>
		/// The pattern last clicked. Pattern edit, resize and move to top or bottom act on it.
		/// selectedPatternIndex must stay its index in selectedPattern.Model.Patterns, because the
		/// reorder handlers remove by that index.
		/// </summary>
		private Pattern selectedPattern;
		private int selectedPatternIndex;
		/// <summary>
		/// Lane chosen by ModelSelect. Index 0 is a special lane: pattern loops skip it, its name
		/// is drawn grey, it cannot be height-dragged, and saving it goes to SaveMetronomeMotion.
		/// </summary>
		public Model selectedModel;
		public int selectedModelIndex;
		/// <summary>
		/// Press position. mouseDY and mouseDX hold the offset from the press point to the
		/// selection's top-left corner, so move previews keep the grab point under the pointer.
		/// </summary>
		private int mouseDownY;
		private int mouseDY;
		private int mouseMoveY;
		private int mouseDownX;
		private int mouseDX;
		private int mouseMoveX;
		/// <summary>
		/// Set only while a lane's height is being dragged by its bottom edge, not for every mouse
		/// press.
		/// </summary>
		private bool mouseDown;
		private bool patternMoving;
		private bool beginMoving;
		private bool selecting;
		private bool dding;
		/// <summary>
		/// Pointer position and tick under it, recorded by DragOver and used by the paint preview
		/// of a file drop.
		/// </summary>
		private System.Drawing.Point ddPoint;
		private SMF.Position ddPos;
		/// <summary>
		/// Edit cursor, drawn as a blue line. It is the paste target, the default load position for
		/// a pose, and the point moved by the arrow keys.
		/// </summary>
		private SMF.Position position;
		/// <summary>
		/// Anchor for Shift-key keyboard selection. Null means no keyboard range is active.
		/// </summary>
		private SMF.Position selStartPosition;
		/// <summary>
		/// Set by timeline clicks, drops and lane changes. lastTimeLineMouseDownY is used as the
		/// Top of newly loaded and pasted patterns.
		/// </summary>
		private int lastTimeLineMouseDownX;
		private int lastTimeLineMouseDownY;
		/// <summary>
		/// Picture box where a lane height drag began, so ModelResizeEnd can reset the cursor on
		/// the right control.
		/// </summary>
		private System.Windows.Forms.PictureBox picResize;
		/// <summary>
		/// Clipboard for patterns. Cut stores the selected objects themselves; copy stores copies.
		/// </summary>
		private PatternBuffer copyBuffer;
		/// <summary>
		/// Paths from the current file drag. Set in DragEnter and cleared on leave or drop.
		/// </summary>
		private string[] ddfiles;
		/// <summary>
		/// Countdown of timer ticks before drop autoscroll starts near an edge. It is reset from
		/// config.Edit.DnDScrollCount when the pointer leaves the edge zone.
		/// </summary>
		private int ddScrollCount;
		private bool patternResizing;

		private System.Windows.Forms.PictureBox picTimeLine;
		private System.Windows.Forms.PictureBox picModelName;
		private System.Windows.Forms.PictureBox picGauge;
		private System.Windows.Forms.SplitContainer splitParent;
		private System.Windows.Forms.SplitContainer splitModelName;
		private System.Windows.Forms.SplitContainer splitTimeLine;
		private System.Windows.Forms.Button btnZoomMinus;
		private System.Windows.Forms.Button btnZoomPlus;
		private System.Windows.Forms.ContextMenuStrip menuModel;
		private System.Windows.Forms.ToolStripMenuItem menuItemAddModel;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem menuItemModelNameChange;
		private System.Windows.Forms.ToolStripMenuItem menuItemDeleteModel;
		private System.Windows.Forms.TextBox txtInputName;
		private System.Windows.Forms.TextBox txtPosition;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem menuItemSaveModelVMD;
		private System.Windows.Forms.ContextMenuStrip menuPattern;
		private System.Windows.Forms.ToolStripMenuItem menuItemOpenVPD;
		private System.Windows.Forms.ToolStripMenuItem menuItemOpenVMD;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripMenuItem menuItemCutPattern;
		private System.Windows.Forms.ToolStripMenuItem menuItemCopyPattern;
		private System.Windows.Forms.ToolStripMenuItem menuItemPastePattern;
		private System.Windows.Forms.ToolStripMenuItem menuItemDeletePattern;
		private System.Windows.Forms.ToolStripMenuItem menuItemOpenPattern;
		private System.Windows.Forms.Label lblDeltaTime;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripMenuItem menuItemInsertBeat;
		private System.Windows.Forms.ToolStripMenuItem menuItemInsertTempo;
		private System.Windows.Forms.MenuStrip menuTimeLine;
		private System.Windows.Forms.ToolStripMenuItem menuItemFile;
		private System.Windows.Forms.ToolStripMenuItem menuItemEdit;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
		private System.Windows.Forms.ToolStripMenuItem menuItemFileOpenVPD;
		private System.Windows.Forms.ToolStripMenuItem menuItemFileOpenVMD;
		private System.Windows.Forms.ToolStripMenuItem menuItemFileOpenPattern;
		private System.Windows.Forms.ToolStripMenuItem menuItemEditAddModel;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
		private System.Windows.Forms.ToolStripMenuItem menuItemEditDeleteModel;
		private System.Windows.Forms.ToolStripMenuItem menuItemEditModelNameChange;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
		private System.Windows.Forms.ToolStripMenuItem menuItemEditInsertBeat;
		private System.Windows.Forms.ToolStripMenuItem menuItemEditInsertTempo;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
		private System.Windows.Forms.ToolStripMenuItem menuItemEditCutPattern;
		private System.Windows.Forms.ToolStripMenuItem menuItemEditCopyPattern;
		private System.Windows.Forms.ToolStripMenuItem menuItemEditPastePattern;
		private System.Windows.Forms.ToolStripMenuItem menuItemEditDeletePattern;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
		private System.Windows.Forms.ToolStripMenuItem menuItemMoveToTop;
		private System.Windows.Forms.ToolStripMenuItem menuItemView;
		private System.Windows.Forms.ToolStripMenuItem menuItemViewMoveToTop;
		private System.Windows.Forms.ToolStripMenuItem menuItemViewMoveToBottom;
		private System.Windows.Forms.ToolStripMenuItem menuItemMoveToBottom;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
		private System.Windows.Forms.ToolStripMenuItem menuItemFileSaveModelVMD;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.ToolStripMenuItem menuItemEditPattern;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
		private System.Windows.Forms.ToolStripMenuItem menuItemEditEditPattern;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
		private System.Windows.Forms.Timer timerTimeLineDrag;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator14;
		private System.Windows.Forms.ToolStripMenuItem menuItemSelectPattern;
		private System.Windows.Forms.ToolStripMenuItem menuItemSelectAllPattern;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator15;
		private System.Windows.Forms.ToolStripMenuItem menuItemSelectPosePattern;
		private System.Windows.Forms.ToolStripMenuItem menuItemSelectMotionPattern;
		private System.Windows.Forms.ToolStripMenuItem menuItemSelectPatternContainer;
		private System.Windows.Forms.ToolStripMenuItem menuItemSelectLipPattern;
		private System.Windows.Forms.ToolStripMenuItem menuItemSelectMIDIPattern;
		private System.Windows.Forms.ToolStripMenuItem menuItemSelectShortcutPattern;
		private System.Windows.Forms.ToolStripMenuItem menuItemSelectCommentPattern;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator16;
		private System.Windows.Forms.ToolStripMenuItem menuItemEditSelectPattern;
		private System.Windows.Forms.ToolStripMenuItem menuItemEditSelectAllPattern;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator17;
		private System.Windows.Forms.ToolStripMenuItem menuItemEditSelectPosePattern;
		private System.Windows.Forms.ToolStripMenuItem menuItemEditSelectMotionPattern;
		private System.Windows.Forms.ToolStripMenuItem menuItemEditSelectPatternContainer;
		private System.Windows.Forms.ToolStripMenuItem menuItemEditSelectLipPattern;
		private System.Windows.Forms.ToolStripMenuItem menuItemEditSelectMIDIPattern;
		private System.Windows.Forms.ToolStripMenuItem menuItemEditSelectShortcutPattern;
		private System.Windows.Forms.ToolStripMenuItem menuItemEditSelectCommentPattern;
		/// <summary>
		/// 必要なデザイナ変数。
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Builds helper objects and sets the initial menu state. Most pattern and model commands
		/// start disabled and are enabled later by ModelSelect, MouseDown and the selection
		/// helpers.
		/// </summary>
		public TimeLineForm()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			// The cursor has no song yet; SetTimeLine assigns position.smf before it is used.
			position = new Position();
			selStartPosition = null;

			selectedPatterns = new SelectedPatterns();
			copyBuffer = new PatternBuffer();

			// The wheel handler is attached here, not in InitializeComponent, and it scrolls the
			// timeline panel vertically.
			this.MouseWheel += new MouseEventHandler(TimeLineForm_MouseWheel);

			menuItemDeleteModel.Enabled = false;
			menuItemModelNameChange.Enabled = false;
			menuItemEditDeleteModel.Enabled = false;
			menuItemEditModelNameChange.Enabled = false;
			menuItemOpenVPD.Enabled = true;
			menuItemFileOpenVPD.Enabled = false;

			menuItemMoveToTop.Enabled = false;
			menuItemMoveToBottom.Enabled = false;
			menuItemViewMoveToTop.Enabled = false;
			menuItemViewMoveToBottom.Enabled = false;

			menuItemDeletePattern.Enabled = false;
			menuItemEditDeletePattern.Enabled = false;

			menuItemSaveModelVMD.Enabled = false;
			menuItemFileSaveModelVMD.Enabled = false;

			menuItemEditPattern.Enabled = false;
			menuItemEditEditPattern.Enabled = false;

			menuItemCutPattern.Enabled = false;
			menuItemCopyPattern.Enabled = false;
			menuItemEditCutPattern.Enabled = false;
			menuItemEditCopyPattern.Enabled = false;

			menuItemPastePattern.Enabled = false;
			menuItemEditPastePattern.Enabled = false;

			// Lets pose files be dropped on the timeline; see the Drag handlers.
			picTimeLine.AllowDrop = true;

			menuItemSelectPattern.Enabled = false;
			menuItemEditSelectPattern.Enabled = false;
			menuItemSelectAllPattern.Enabled = false;
			menuItemEditSelectAllPattern.Enabled = false;
			menuItemSelectPosePattern.Enabled = false;
			menuItemEditSelectPosePattern.Enabled = false;

			// The marker window is parked far off screen at −10000 so it exists and is shown
			// without being visible.
			panCenter = new PanCenter();
			panCenter.Width = 24;
			panCenter.Height = 24;
			panCenter.Left = -10000;
			panCenter.Top = -10000;
			panCenter.Show();

			menuItemFileOpenPattern.Enabled = false;
			menuItemFileOpenVMD.Enabled = false;
			menuItemOpenPattern.Enabled = false;
			menuItemOpenVMD.Enabled = false;
			menuItemSelectMotionPattern.Enabled = false;
			menuItemSelectPatternContainer.Enabled = false;
			menuItemSelectLipPattern.Enabled = false;
			menuItemSelectMIDIPattern.Enabled = false;
			menuItemSelectShortcutPattern.Enabled = false;
			menuItemSelectCommentPattern.Enabled = false;
			menuItemEditSelectMotionPattern.Enabled = false;
			menuItemEditSelectPatternContainer.Enabled = false;
			menuItemEditSelectLipPattern.Enabled = false;
			menuItemEditSelectMIDIPattern.Enabled = false;
			menuItemEditSelectShortcutPattern.Enabled = false;
			menuItemEditSelectCommentPattern.Enabled = false;
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only designer components are disposed here; panCenter is not added to components.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}



        /// <summary>
        /// Exposes the tool strip so it can be merged into the main window on activation.
        /// </summary>
        public ToolStrip toolbar {
            get {
                return this.toolTimeLine;
            }
        }

		/// <summary>
		/// Each relay below looks up the main form by the name "Form1" in Application.OpenForms on
		/// every call. If no such form is open, the indexer returns null and the call throws
		/// NullReferenceException.
		/// </summary>
		private void UpdateMIDIData()
		{
			MetMotMk.Form1 form1 = null;
			form1 = (MetMotMk.Form1)System.Windows.Forms.Application.OpenForms["Form1"];
			form1.UpdateMIDIData();
		}

		public void UpdateSongLength()
		{
			MetMotMk.Form1 form1 = null;
			form1 = (MetMotMk.Form1)System.Windows.Forms.Application.OpenForms["Form1"];
			form1.UpdateSongLength();
		}

		private void SaveMetronomeMotion(System.String filename)
		{
			MetMotMk.Form1 form1 = null;
			form1 = (MetMotMk.Form1)System.Windows.Forms.Application.OpenForms["Form1"];
			form1.SaveMetronomeMotion(filename);
		}

		private void SetStatusMessage(System.String str)
		{
			MetMotMk.Form1 form1 = null;
			form1 = (MetMotMk.Form1)System.Windows.Forms.Application.OpenForms["Form1"];
			form1.SetStatusMessage(str);
		}

		private void SetStatusProgressBarMax(System.Int32 max)
		{
			MetMotMk.Form1 form1 = null;
			form1 = (MetMotMk.Form1)System.Windows.Forms.Application.OpenForms["Form1"];
			form1.SetStatusProgressBarMax(max);
		}

		private void SetStatusProgressBar(System.Int32 value)
		{
			MetMotMk.Form1 form1 = null;
			form1 = (MetMotMk.Form1)System.Windows.Forms.Application.OpenForms["Form1"];
			form1.SetStatusProgressBar(value);
		}

		private void SetStatusPosition(System.String str)
		{
			MetMotMk.Form1 form1 = null;
			form1 = (MetMotMk.Form1)System.Windows.Forms.Application.OpenForms["Form1"];
			form1.SetStatusPosition(str);
		}

		private void MergeToolbar()
		{
			MetMotMk.Form1 form1 = null;
			form1 = (MetMotMk.Form1)System.Windows.Forms.Application.OpenForms["Form1"];
			form1.MergeToolbar(this.toolTimeLine);
		}

		private void RevertMergeToolbar()
		{
			MetMotMk.Form1 form1 = null;
			form1 = (MetMotMk.Form1)System.Windows.Forms.Application.OpenForms["Form1"];
			form1.RevertMergeToolbar(this.toolTimeLine);
		}

		/// <summary>
		/// Hands an undoable operation to the main form. Every Edit.* object built in this class
		/// goes through here.
		/// </summary>
		private void Exec(Editor.Operation op)
		{
			MetMotMk.Form1 form1 = null;
			form1 = (MetMotMk.Form1)System.Windows.Forms.Application.OpenForms["Form1"];
			form1.Exec(op);
		}
		
		private void Undo()
		{
			MetMotMk.Form1 form1 = null;
			form1 = (MetMotMk.Form1)System.Windows.Forms.Application.OpenForms["Form1"];
			form1.Undo();
		}

		private void Redo()
		{
			MetMotMk.Form1 form1 = null;
			form1 = (MetMotMk.Form1)System.Windows.Forms.Application.OpenForms["Form1"];
			form1.Redo();
		}

		private void ShowMe()
		{
			MetMotMk.Form1 form1 = null;
			form1 = (MetMotMk.Form1)System.Windows.Forms.Application.OpenForms["Form1"];
			form1.ShowMe();
		}

		private void InsertTempo(System.Int32 insertTrack, System.Int32 index, SMF.TempoChange tempo)
		{
			MetMotMk.Form1 form1 = null;
			form1 = (MetMotMk.Form1)System.Windows.Forms.Application.OpenForms["Form1"];
			form1.InsertTempo(insertTrack, index, tempo);
		}

		private void ReplaceTempo(System.Int32 insertTrack, System.Int32 index, SMF.TempoChange tempo)
		{
			MetMotMk.Form1 form1 = null;
			form1 = (MetMotMk.Form1)System.Windows.Forms.Application.OpenForms["Form1"];
			form1.ReplaceTempo(insertTrack, index, tempo);
		}


		private void InsertBeat(System.Int32 insertTrack, System.Int32 index, SMF.BeatChange beat)
		{
			MetMotMk.Form1 form1 = null;
			form1 = (MetMotMk.Form1)System.Windows.Forms.Application.OpenForms["Form1"];
			form1.InsertBeat(insertTrack, index, beat);
		}

		private void AddBeat(System.Int32 insertTrack, SMF.BeatChange beat)
		{
			MetMotMk.Form1 form1 = null;
			form1 = (MetMotMk.Form1)System.Windows.Forms.Application.OpenForms["Form1"];
			form1.AddBeat(insertTrack, beat);
		}


		private void ReplaceBeat(System.Int32 insertTrack, System.Int32 index, SMF.BeatChange beat)
		{
			MetMotMk.Form1 form1 = null;
			form1 = (MetMotMk.Form1)System.Windows.Forms.Application.OpenForms["Form1"];
			form1.ReplaceBeat(insertTrack, index, beat);
		}




		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TimeLineForm));
			this.picModelName = new System.Windows.Forms.PictureBox();
			this.menuModel = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.menuItemAddModel = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItemDeleteModel = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemModelNameChange = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItemSaveModelVMD = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItemSelectPattern = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemSelectAllPattern = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItemSelectPosePattern = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemSelectMotionPattern = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemSelectPatternContainer = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemSelectLipPattern = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemSelectMIDIPattern = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemSelectShortcutPattern = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemSelectCommentPattern = new System.Windows.Forms.ToolStripMenuItem();
			this.picTimeLine = new System.Windows.Forms.PictureBox();
			this.menuPattern = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.menuItemEditPattern = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItemOpenVPD = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemOpenVMD = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemOpenPattern = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItemMoveToTop = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemMoveToBottom = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItemInsertBeat = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemInsertTempo = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItemCutPattern = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemCopyPattern = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemPastePattern = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemDeletePattern = new System.Windows.Forms.ToolStripMenuItem();
			this.picGauge = new System.Windows.Forms.PictureBox();
			this.splitParent = new System.Windows.Forms.SplitContainer();
			this.splitModelName = new System.Windows.Forms.SplitContainer();
			this.lblDeltaTime = new System.Windows.Forms.Label();
			this.txtPosition = new System.Windows.Forms.TextBox();
			this.btnZoomMinus = new System.Windows.Forms.Button();
			this.btnZoomPlus = new System.Windows.Forms.Button();
			this.txtInputName = new System.Windows.Forms.TextBox();
			this.splitTimeLine = new System.Windows.Forms.SplitContainer();
			this.menuTimeLine = new System.Windows.Forms.MenuStrip();
			this.menuItemFile = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItemFileOpenVPD = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemFileOpenVMD = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemFileOpenPattern = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItemFileSaveModelVMD = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemEdit = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator20 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItemEditEditPattern = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItemEditAddModel = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItemEditDeleteModel = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemEditModelNameChange = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItemEditInsertBeat = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemEditInsertTempo = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItemEditCutPattern = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemEditCopyPattern = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemEditPastePattern = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemEditDeletePattern = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItemEditSelectPattern = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemEditSelectAllPattern = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator17 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItemEditSelectPosePattern = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemEditSelectMotionPattern = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemEditSelectPatternContainer = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemEditSelectLipPattern = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemEditSelectMIDIPattern = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemEditSelectShortcutPattern = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemEditSelectCommentPattern = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemView = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItemViewMoveToTop = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemViewMoveToBottom = new System.Windows.Forms.ToolStripMenuItem();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.timerTimeLineDrag = new System.Windows.Forms.Timer(this.components);
			this.toolTimeLine = new System.Windows.Forms.ToolStrip();
			this.toolStripSeparator19 = new System.Windows.Forms.ToolStripSeparator();
			this.toolBtnZoomOut = new System.Windows.Forms.ToolStripButton();
			this.toolBtnZoomIn = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator18 = new System.Windows.Forms.ToolStripSeparator();
			this.toolBtnGrid = new System.Windows.Forms.ToolStripButton();
			this.toolCmdGrid = new System.Windows.Forms.ToolStripComboBox();
			((System.ComponentModel.ISupportInitialize)(this.picModelName)).BeginInit();
			this.menuModel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picTimeLine)).BeginInit();
			this.menuPattern.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picGauge)).BeginInit();
			this.splitParent.Panel1.SuspendLayout();
			this.splitParent.Panel2.SuspendLayout();
			this.splitParent.SuspendLayout();
			this.splitModelName.Panel1.SuspendLayout();
			this.splitModelName.Panel2.SuspendLayout();
			this.splitModelName.SuspendLayout();
			this.splitTimeLine.Panel1.SuspendLayout();
			this.splitTimeLine.Panel2.SuspendLayout();
			this.splitTimeLine.SuspendLayout();
			this.menuTimeLine.SuspendLayout();
			this.toolTimeLine.SuspendLayout();
			this.SuspendLayout();
			// 
			// picModelName
			// 
			this.picModelName.BackColor = System.Drawing.SystemColors.Window;
			this.picModelName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.picModelName.ContextMenuStrip = this.menuModel;
			this.picModelName.Location = new System.Drawing.Point(0, 0);
			this.picModelName.Name = "picModelName";
			this.picModelName.Size = new System.Drawing.Size(165, 165);
			this.picModelName.TabIndex = 0;
			this.picModelName.TabStop = false;
			this.picModelName.MouseMove += new System.Windows.Forms.MouseEventHandler(this.picModelName_MouseMove);
			this.picModelName.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picModelName_MouseDown);
			this.picModelName.Paint += new System.Windows.Forms.PaintEventHandler(this.picModelName_Paint);
			this.picModelName.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picModelName_MouseUp);
			// 
			// menuModel
			// 
			this.menuModel.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemAddModel,
            this.toolStripSeparator1,
            this.menuItemDeleteModel,
            this.menuItemModelNameChange,
            this.toolStripSeparator2,
            this.menuItemSaveModelVMD,
            this.toolStripSeparator14,
            this.menuItemSelectPattern});
			this.menuModel.Name = "menuModel";
			this.menuModel.Size = new System.Drawing.Size(281, 132);
			this.menuModel.Opened += new System.EventHandler(this.menuModel_Opened);
			// 
			// menuItemAddModel
			// 
			this.menuItemAddModel.Name = "menuItemAddModel";
			this.menuItemAddModel.ShortcutKeyDisplayString = "Ctrl+M";
			this.menuItemAddModel.Size = new System.Drawing.Size(280, 22);
			this.menuItemAddModel.Text = "モデル追加";
			this.menuItemAddModel.Click += new System.EventHandler(this.menuItemAddModel_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(277, 6);
			// 
			// menuItemDeleteModel
			// 
			this.menuItemDeleteModel.Name = "menuItemDeleteModel";
			this.menuItemDeleteModel.Size = new System.Drawing.Size(280, 22);
			this.menuItemDeleteModel.Text = "モデル削除";
			this.menuItemDeleteModel.Click += new System.EventHandler(this.menuItemDeleteModel_Click);
			// 
			// menuItemModelNameChange
			// 
			this.menuItemModelNameChange.Name = "menuItemModelNameChange";
			this.menuItemModelNameChange.Size = new System.Drawing.Size(280, 22);
			this.menuItemModelNameChange.Text = "モデル名変更";
			this.menuItemModelNameChange.Click += new System.EventHandler(this.menuItemModelNameChange_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(277, 6);
			// 
			// menuItemSaveModelVMD
			// 
			this.menuItemSaveModelVMD.Name = "menuItemSaveModelVMD";
			this.menuItemSaveModelVMD.Size = new System.Drawing.Size(280, 22);
			this.menuItemSaveModelVMD.Text = "このモデルのモーションデータ保存...";
			this.menuItemSaveModelVMD.Click += new System.EventHandler(this.menuItemSaveModelVMD_Click);
			// 
			// toolStripSeparator14
			// 
			this.toolStripSeparator14.Name = "toolStripSeparator14";
			this.toolStripSeparator14.Size = new System.Drawing.Size(277, 6);
			// 
			// menuItemSelectPattern
			// 
			this.menuItemSelectPattern.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemSelectAllPattern,
            this.toolStripSeparator15,
            this.menuItemSelectPosePattern,
            this.menuItemSelectMotionPattern,
            this.menuItemSelectPatternContainer,
            this.menuItemSelectLipPattern,
            this.menuItemSelectMIDIPattern,
            this.menuItemSelectShortcutPattern,
            this.menuItemSelectCommentPattern});
			this.menuItemSelectPattern.Name = "menuItemSelectPattern";
			this.menuItemSelectPattern.Size = new System.Drawing.Size(280, 22);
			this.menuItemSelectPattern.Text = "このモデルのパターンをすべて選択";
			// 
			// menuItemSelectAllPattern
			// 
			this.menuItemSelectAllPattern.Name = "menuItemSelectAllPattern";
			this.menuItemSelectAllPattern.ShortcutKeyDisplayString = "Ctrl+A";
			this.menuItemSelectAllPattern.Size = new System.Drawing.Size(219, 22);
			this.menuItemSelectAllPattern.Text = "すべてのパターン";
			this.menuItemSelectAllPattern.Click += new System.EventHandler(this.menuItemSelectAllPattern_Click);
			// 
			// toolStripSeparator15
			// 
			this.toolStripSeparator15.Name = "toolStripSeparator15";
			this.toolStripSeparator15.Size = new System.Drawing.Size(216, 6);
			// 
			// menuItemSelectPosePattern
			// 
			this.menuItemSelectPosePattern.Name = "menuItemSelectPosePattern";
			this.menuItemSelectPosePattern.Size = new System.Drawing.Size(219, 22);
			this.menuItemSelectPosePattern.Text = "ポーズパターン";
			this.menuItemSelectPosePattern.Click += new System.EventHandler(this.menuItemSelectPosePattern_Click);
			// 
			// menuItemSelectMotionPattern
			// 
			this.menuItemSelectMotionPattern.Name = "menuItemSelectMotionPattern";
			this.menuItemSelectMotionPattern.Size = new System.Drawing.Size(219, 22);
			this.menuItemSelectMotionPattern.Text = "モーションパターン";
			this.menuItemSelectMotionPattern.Click += new System.EventHandler(this.menuItemSelectMotionPattern_Click);
			// 
			// menuItemSelectPatternContainer
			// 
			this.menuItemSelectPatternContainer.Name = "menuItemSelectPatternContainer";
			this.menuItemSelectPatternContainer.Size = new System.Drawing.Size(219, 22);
			this.menuItemSelectPatternContainer.Text = "複合パターン";
			this.menuItemSelectPatternContainer.Click += new System.EventHandler(this.menuItemSelectPatternContainer_Click);
			// 
			// menuItemSelectLipPattern
			// 
			this.menuItemSelectLipPattern.Name = "menuItemSelectLipPattern";
			this.menuItemSelectLipPattern.Size = new System.Drawing.Size(219, 22);
			this.menuItemSelectLipPattern.Text = "リップパターン";
			this.menuItemSelectLipPattern.Click += new System.EventHandler(this.menuItemSelectLipPattern_Click);
			// 
			// menuItemSelectMIDIPattern
			// 
			this.menuItemSelectMIDIPattern.Name = "menuItemSelectMIDIPattern";
			this.menuItemSelectMIDIPattern.Size = new System.Drawing.Size(219, 22);
			this.menuItemSelectMIDIPattern.Text = "演奏パターン";
			this.menuItemSelectMIDIPattern.Click += new System.EventHandler(this.menuItemSelectMIDIPattern_Click);
			// 
			// menuItemSelectShortcutPattern
			// 
			this.menuItemSelectShortcutPattern.Name = "menuItemSelectShortcutPattern";
			this.menuItemSelectShortcutPattern.Size = new System.Drawing.Size(219, 22);
			this.menuItemSelectShortcutPattern.Text = "ショートカット";
			this.menuItemSelectShortcutPattern.Click += new System.EventHandler(this.menuItemSelectShortcutPattern_Click);
			// 
			// menuItemSelectCommentPattern
			// 
			this.menuItemSelectCommentPattern.Name = "menuItemSelectCommentPattern";
			this.menuItemSelectCommentPattern.Size = new System.Drawing.Size(219, 22);
			this.menuItemSelectCommentPattern.Text = "コメント";
			this.menuItemSelectCommentPattern.Click += new System.EventHandler(this.menuItemSelectCommentPattern_Click);
			// 
			// picTimeLine
			// 
			this.picTimeLine.BackColor = System.Drawing.SystemColors.Window;
			this.picTimeLine.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.picTimeLine.ContextMenuStrip = this.menuPattern;
			this.picTimeLine.Location = new System.Drawing.Point(0, 0);
			this.picTimeLine.Name = "picTimeLine";
			this.picTimeLine.Size = new System.Drawing.Size(478, 168);
			this.picTimeLine.TabIndex = 1;
			this.picTimeLine.TabStop = false;
			this.picTimeLine.DragOver += new System.Windows.Forms.DragEventHandler(this.picTimeLine_DragOver);
			this.picTimeLine.MouseMove += new System.Windows.Forms.MouseEventHandler(this.picTimeLine_MouseMove);
			this.picTimeLine.DragDrop += new System.Windows.Forms.DragEventHandler(this.picTimeLine_DragDrop);
			this.picTimeLine.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picTimeLine_MouseDown);
			this.picTimeLine.Paint += new System.Windows.Forms.PaintEventHandler(this.picTimeLine_Paint);
			this.picTimeLine.DragLeave += new System.EventHandler(this.picTimeLine_DragLeave);
			this.picTimeLine.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picTimeLine_MouseUp);
			this.picTimeLine.DragEnter += new System.Windows.Forms.DragEventHandler(this.picTimeLine_DragEnter);
			// 
			// menuPattern
			// 
			this.menuPattern.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemEditPattern,
            this.toolStripSeparator12,
            this.menuItemOpenVPD,
            this.menuItemOpenVMD,
            this.menuItemOpenPattern,
            this.toolStripSeparator6,
            this.menuItemMoveToTop,
            this.menuItemMoveToBottom,
            this.toolStripSeparator4,
            this.menuItemInsertBeat,
            this.menuItemInsertTempo,
            this.toolStripSeparator3,
            this.menuItemCutPattern,
            this.menuItemCopyPattern,
            this.menuItemPastePattern,
            this.menuItemDeletePattern});
			this.menuPattern.Name = "menuPattern";
			this.menuPattern.Size = new System.Drawing.Size(209, 292);
			// 
			// menuItemEditPattern
			// 
			this.menuItemEditPattern.Name = "menuItemEditPattern";
			this.menuItemEditPattern.Size = new System.Drawing.Size(208, 22);
			this.menuItemEditPattern.Text = "パターン編集(&E)";
			this.menuItemEditPattern.Click += new System.EventHandler(this.menuItemEditPattern_Click);
			// 
			// toolStripSeparator12
			// 
			this.toolStripSeparator12.Name = "toolStripSeparator12";
			this.toolStripSeparator12.Size = new System.Drawing.Size(205, 6);
			// 
			// menuItemOpenVPD
			// 
			this.menuItemOpenVPD.Name = "menuItemOpenVPD";
			this.menuItemOpenVPD.Size = new System.Drawing.Size(208, 22);
			this.menuItemOpenVPD.Text = "ポーズデータ読込...";
			this.menuItemOpenVPD.Click += new System.EventHandler(this.menuItemOpenVPD_Click);
			// 
			// menuItemOpenVMD
			// 
			this.menuItemOpenVMD.Name = "menuItemOpenVMD";
			this.menuItemOpenVMD.Size = new System.Drawing.Size(208, 22);
			this.menuItemOpenVMD.Text = "モーションデータ読込...";
			// 
			// menuItemOpenPattern
			// 
			this.menuItemOpenPattern.Name = "menuItemOpenPattern";
			this.menuItemOpenPattern.Size = new System.Drawing.Size(208, 22);
			this.menuItemOpenPattern.Text = "パターンデータ読込...";
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.toolStripSeparator6.Size = new System.Drawing.Size(205, 6);
			// 
			// menuItemMoveToTop
			// 
			this.menuItemMoveToTop.Name = "menuItemMoveToTop";
			this.menuItemMoveToTop.Size = new System.Drawing.Size(208, 22);
			this.menuItemMoveToTop.Text = "最前面へ移動(&B)";
			this.menuItemMoveToTop.Click += new System.EventHandler(this.menuItemMoveToTop_Click);
			// 
			// menuItemMoveToBottom
			// 
			this.menuItemMoveToBottom.Name = "menuItemMoveToBottom";
			this.menuItemMoveToBottom.Size = new System.Drawing.Size(208, 22);
			this.menuItemMoveToBottom.Text = "最背面へ移動(&S)";
			this.menuItemMoveToBottom.Click += new System.EventHandler(this.menuItemMoveToBottom_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(205, 6);
			// 
			// menuItemInsertBeat
			// 
			this.menuItemInsertBeat.Name = "menuItemInsertBeat";
			this.menuItemInsertBeat.Size = new System.Drawing.Size(208, 22);
			this.menuItemInsertBeat.Text = "拍子の挿入(&B)...";
			this.menuItemInsertBeat.Click += new System.EventHandler(this.menuItemInsertBeat_Click);
			// 
			// menuItemInsertTempo
			// 
			this.menuItemInsertTempo.Name = "menuItemInsertTempo";
			this.menuItemInsertTempo.Size = new System.Drawing.Size(208, 22);
			this.menuItemInsertTempo.Text = "テンポの挿入(&M)...";
			this.menuItemInsertTempo.Click += new System.EventHandler(this.menuItemInsertTempo_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(205, 6);
			// 
			// menuItemCutPattern
			// 
			this.menuItemCutPattern.Name = "menuItemCutPattern";
			this.menuItemCutPattern.ShortcutKeyDisplayString = "Ctrl+X";
			this.menuItemCutPattern.Size = new System.Drawing.Size(208, 22);
			this.menuItemCutPattern.Text = "カット(&T)";
			this.menuItemCutPattern.Click += new System.EventHandler(this.menuItemCutPattern_Click);
			// 
			// menuItemCopyPattern
			// 
			this.menuItemCopyPattern.Name = "menuItemCopyPattern";
			this.menuItemCopyPattern.ShortcutKeyDisplayString = "Ctrl+C";
			this.menuItemCopyPattern.Size = new System.Drawing.Size(208, 22);
			this.menuItemCopyPattern.Text = "コピー(&C)";
			this.menuItemCopyPattern.Click += new System.EventHandler(this.menuItemCopyPattern_Click);
			// 
			// menuItemPastePattern
			// 
			this.menuItemPastePattern.Name = "menuItemPastePattern";
			this.menuItemPastePattern.ShortcutKeyDisplayString = "Ctrl+V";
			this.menuItemPastePattern.Size = new System.Drawing.Size(208, 22);
			this.menuItemPastePattern.Text = "ペースト(&P)";
			this.menuItemPastePattern.Click += new System.EventHandler(this.menuItemPastePattern_Click);
			// 
			// menuItemDeletePattern
			// 
			this.menuItemDeletePattern.Name = "menuItemDeletePattern";
			this.menuItemDeletePattern.ShortcutKeyDisplayString = "Del";
			this.menuItemDeletePattern.Size = new System.Drawing.Size(208, 22);
			this.menuItemDeletePattern.Text = "削除(&D)";
			this.menuItemDeletePattern.Click += new System.EventHandler(this.menuItemDeletePattern_Click);
			// 
			// picGauge
			// 
			this.picGauge.BackColor = System.Drawing.SystemColors.Window;
			this.picGauge.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.picGauge.Location = new System.Drawing.Point(-2, 1);
			this.picGauge.Name = "picGauge";
			this.picGauge.Size = new System.Drawing.Size(480, 23);
			this.picGauge.TabIndex = 0;
			this.picGauge.TabStop = false;
			this.picGauge.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picGauge_MouseDown);
			this.picGauge.Paint += new System.Windows.Forms.PaintEventHandler(this.picGauge_Paint);
			// 
			// splitParent
			// 
			this.splitParent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.splitParent.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.splitParent.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.splitParent.IsSplitterFixed = true;
			this.splitParent.Location = new System.Drawing.Point(0, 0);
			this.splitParent.Name = "splitParent";
			// 
			// splitParent.Panel1
			// 
			this.splitParent.Panel1.Controls.Add(this.splitModelName);
			// 
			// splitParent.Panel2
			// 
			this.splitParent.Panel2.Controls.Add(this.splitTimeLine);
			this.splitParent.Size = new System.Drawing.Size(736, 290);
			this.splitParent.SplitterDistance = 171;
			this.splitParent.TabIndex = 1;
			this.splitParent.MouseDown += new System.Windows.Forms.MouseEventHandler(this.splitParent_MouseDown);
			// 
			// splitModelName
			// 
			this.splitModelName.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.splitModelName.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitModelName.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.splitModelName.IsSplitterFixed = true;
			this.splitModelName.Location = new System.Drawing.Point(0, 0);
			this.splitModelName.Margin = new System.Windows.Forms.Padding(0);
			this.splitModelName.Name = "splitModelName";
			this.splitModelName.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitModelName.Panel1
			// 
			this.splitModelName.Panel1.Controls.Add(this.lblDeltaTime);
			this.splitModelName.Panel1.Controls.Add(this.txtPosition);
			this.splitModelName.Panel1.Controls.Add(this.btnZoomMinus);
			this.splitModelName.Panel1.Controls.Add(this.btnZoomPlus);
			this.splitModelName.Panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.splitModelName_Panel1_MouseDown);
			// 
			// splitModelName.Panel2
			// 
			this.splitModelName.Panel2.ContextMenuStrip = this.menuModel;
			this.splitModelName.Panel2.Controls.Add(this.txtInputName);
			this.splitModelName.Panel2.Controls.Add(this.picModelName);
			this.splitModelName.Panel2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.splitModelName_Panel2_MouseDown);
			this.splitModelName.Size = new System.Drawing.Size(171, 290);
			this.splitModelName.SplitterDistance = 25;
			this.splitModelName.TabIndex = 2;
			this.splitModelName.MouseDown += new System.Windows.Forms.MouseEventHandler(this.splitModelName_MouseDown);
			// 
			// lblDeltaTime
			// 
			this.lblDeltaTime.AutoSize = true;
			this.lblDeltaTime.Location = new System.Drawing.Point(80, 5);
			this.lblDeltaTime.Name = "lblDeltaTime";
			this.lblDeltaTime.Size = new System.Drawing.Size(29, 12);
			this.lblDeltaTime.TabIndex = 3;
			this.lblDeltaTime.Text = "/240";
			this.lblDeltaTime.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblDeltaTime_MouseDown);
			// 
			// txtPosition
			// 
			this.txtPosition.Location = new System.Drawing.Point(0, 1);
			this.txtPosition.MaxLength = 10;
			this.txtPosition.Name = "txtPosition";
			this.txtPosition.Size = new System.Drawing.Size(78, 19);
			this.txtPosition.TabIndex = 3;
			this.txtPosition.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtPosition.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPosition_KeyDown);
			this.txtPosition.MouseDown += new System.Windows.Forms.MouseEventHandler(this.txtPosition_MouseDown);
			this.txtPosition.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPosition_KeyPress);
			this.txtPosition.Enter += new System.EventHandler(this.txtPosition_Enter);
			// 
			// btnZoomMinus
			// 
			this.btnZoomMinus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.btnZoomMinus.Location = new System.Drawing.Point(122, -2);
			this.btnZoomMinus.Name = "btnZoomMinus";
			this.btnZoomMinus.Size = new System.Drawing.Size(25, 24);
			this.btnZoomMinus.TabIndex = 4;
			this.btnZoomMinus.Text = "-";
			this.btnZoomMinus.UseVisualStyleBackColor = true;
			this.btnZoomMinus.Visible = false;
			this.btnZoomMinus.Click += new System.EventHandler(this.btnZoomMinus_Click);
			// 
			// btnZoomPlus
			// 
			this.btnZoomPlus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.btnZoomPlus.Location = new System.Drawing.Point(144, -2);
			this.btnZoomPlus.Name = "btnZoomPlus";
			this.btnZoomPlus.Size = new System.Drawing.Size(25, 24);
			this.btnZoomPlus.TabIndex = 5;
			this.btnZoomPlus.Text = "+";
			this.btnZoomPlus.UseVisualStyleBackColor = true;
			this.btnZoomPlus.Visible = false;
			this.btnZoomPlus.Click += new System.EventHandler(this.btnZoomPlus_Click);
			// 
			// txtInputName
			// 
			this.txtInputName.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.txtInputName.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtInputName.Enabled = false;
			this.txtInputName.Location = new System.Drawing.Point(10, 184);
			this.txtInputName.MaxLength = 20;
			this.txtInputName.Name = "txtInputName";
			this.txtInputName.Size = new System.Drawing.Size(137, 12);
			this.txtInputName.TabIndex = 6;
			this.txtInputName.Visible = false;
			this.txtInputName.WordWrap = false;
			this.txtInputName.Leave += new System.EventHandler(this.txtInputName_Leave);
			this.txtInputName.MouseDown += new System.Windows.Forms.MouseEventHandler(this.txtInputName_MouseDown);
			this.txtInputName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtInputName_KeyPress);
			// 
			// splitTimeLine
			// 
			this.splitTimeLine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.splitTimeLine.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitTimeLine.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.splitTimeLine.IsSplitterFixed = true;
			this.splitTimeLine.Location = new System.Drawing.Point(0, 0);
			this.splitTimeLine.Margin = new System.Windows.Forms.Padding(0);
			this.splitTimeLine.Name = "splitTimeLine";
			this.splitTimeLine.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitTimeLine.Panel1
			// 
			this.splitTimeLine.Panel1.Controls.Add(this.picGauge);
			this.splitTimeLine.Panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.splitTimeLine_Panel1_MouseDown);
			// 
			// splitTimeLine.Panel2
			// 
			this.splitTimeLine.Panel2.AutoScroll = true;
			this.splitTimeLine.Panel2.BackColor = System.Drawing.Color.Transparent;
			this.splitTimeLine.Panel2.Controls.Add(this.picTimeLine);
			this.splitTimeLine.Panel2.Scroll += new System.Windows.Forms.ScrollEventHandler(this.splitTimeLine_Panel2_Scroll);
			this.splitTimeLine.Panel2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.splitTimeLine_Panel2_MouseDown);
			this.splitTimeLine.Size = new System.Drawing.Size(561, 290);
			this.splitTimeLine.SplitterDistance = 25;
			this.splitTimeLine.TabIndex = 0;
			this.splitTimeLine.MouseDown += new System.Windows.Forms.MouseEventHandler(this.splitTimeLine_MouseDown);
			// 
			// menuTimeLine
			// 
			this.menuTimeLine.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemFile,
            this.menuItemEdit,
            this.menuItemView});
			this.menuTimeLine.Location = new System.Drawing.Point(0, 0);
			this.menuTimeLine.Name = "menuTimeLine";
			this.menuTimeLine.Size = new System.Drawing.Size(736, 26);
			this.menuTimeLine.TabIndex = 5;
			this.menuTimeLine.Text = "menuStrip1";
			this.menuTimeLine.Visible = false;
			this.menuTimeLine.MouseDown += new System.Windows.Forms.MouseEventHandler(this.menuTimeLine_MouseDown);
			// 
			// menuItemFile
			// 
			this.menuItemFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator5,
            this.menuItemFileOpenVPD,
            this.menuItemFileOpenVMD,
            this.menuItemFileOpenPattern,
            this.toolStripSeparator11,
            this.menuItemFileSaveModelVMD});
			this.menuItemFile.MergeAction = System.Windows.Forms.MergeAction.MatchOnly;
			this.menuItemFile.MergeIndex = 0;
			this.menuItemFile.Name = "menuItemFile";
			this.menuItemFile.Size = new System.Drawing.Size(85, 22);
			this.menuItemFile.Text = "ファイル(&F)";
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(289, 6);
			// 
			// menuItemFileOpenVPD
			// 
			this.menuItemFileOpenVPD.Name = "menuItemFileOpenVPD";
			this.menuItemFileOpenVPD.Size = new System.Drawing.Size(292, 22);
			this.menuItemFileOpenVPD.Text = "ポーズデータ読込...";
			this.menuItemFileOpenVPD.Click += new System.EventHandler(this.menuItemFileOpenVPD_Click);
			// 
			// menuItemFileOpenVMD
			// 
			this.menuItemFileOpenVMD.Name = "menuItemFileOpenVMD";
			this.menuItemFileOpenVMD.Size = new System.Drawing.Size(292, 22);
			this.menuItemFileOpenVMD.Text = "モーションデータ読込...";
			// 
			// menuItemFileOpenPattern
			// 
			this.menuItemFileOpenPattern.Name = "menuItemFileOpenPattern";
			this.menuItemFileOpenPattern.Size = new System.Drawing.Size(292, 22);
			this.menuItemFileOpenPattern.Text = "パターンデータ読込...";
			// 
			// toolStripSeparator11
			// 
			this.toolStripSeparator11.Name = "toolStripSeparator11";
			this.toolStripSeparator11.Size = new System.Drawing.Size(289, 6);
			// 
			// menuItemFileSaveModelVMD
			// 
			this.menuItemFileSaveModelVMD.Name = "menuItemFileSaveModelVMD";
			this.menuItemFileSaveModelVMD.Size = new System.Drawing.Size(292, 22);
			this.menuItemFileSaveModelVMD.Text = "選択モデルのモーションデータを保存...";
			this.menuItemFileSaveModelVMD.Click += new System.EventHandler(this.menuItemFileSaveModelVMD_Click);
			// 
			// menuItemEdit
			// 
			this.menuItemEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator20,
            this.menuItemEditEditPattern,
            this.toolStripSeparator13,
            this.menuItemEditAddModel,
            this.toolStripSeparator8,
            this.menuItemEditDeleteModel,
            this.menuItemEditModelNameChange,
            this.toolStripSeparator9,
            this.menuItemEditInsertBeat,
            this.menuItemEditInsertTempo,
            this.toolStripSeparator10,
            this.menuItemEditCutPattern,
            this.menuItemEditCopyPattern,
            this.menuItemEditPastePattern,
            this.menuItemEditDeletePattern,
            this.toolStripSeparator16,
            this.menuItemEditSelectPattern});
			this.menuItemEdit.MergeAction = System.Windows.Forms.MergeAction.MatchOnly;
			this.menuItemEdit.MergeIndex = 1;
			this.menuItemEdit.Name = "menuItemEdit";
			this.menuItemEdit.Size = new System.Drawing.Size(61, 22);
			this.menuItemEdit.Text = "編集(&E)";
			// 
			// toolStripSeparator20
			// 
			this.toolStripSeparator20.Name = "toolStripSeparator20";
			this.toolStripSeparator20.Size = new System.Drawing.Size(265, 6);
			// 
			// menuItemEditEditPattern
			// 
			this.menuItemEditEditPattern.Name = "menuItemEditEditPattern";
			this.menuItemEditEditPattern.Size = new System.Drawing.Size(268, 22);
			this.menuItemEditEditPattern.Text = "パターン編集(&E)";
			this.menuItemEditEditPattern.Click += new System.EventHandler(this.menuItemEditEditPattern_Click);
			// 
			// toolStripSeparator13
			// 
			this.toolStripSeparator13.Name = "toolStripSeparator13";
			this.toolStripSeparator13.Size = new System.Drawing.Size(265, 6);
			// 
			// menuItemEditAddModel
			// 
			this.menuItemEditAddModel.Name = "menuItemEditAddModel";
			this.menuItemEditAddModel.ShortcutKeyDisplayString = "Ctrl+M";
			this.menuItemEditAddModel.Size = new System.Drawing.Size(268, 22);
			this.menuItemEditAddModel.Text = "モデル追加";
			this.menuItemEditAddModel.Click += new System.EventHandler(this.menuItemEditAddModel_Click);
			// 
			// toolStripSeparator8
			// 
			this.toolStripSeparator8.Name = "toolStripSeparator8";
			this.toolStripSeparator8.Size = new System.Drawing.Size(265, 6);
			// 
			// menuItemEditDeleteModel
			// 
			this.menuItemEditDeleteModel.Name = "menuItemEditDeleteModel";
			this.menuItemEditDeleteModel.Size = new System.Drawing.Size(268, 22);
			this.menuItemEditDeleteModel.Text = "モデル削除";
			this.menuItemEditDeleteModel.Click += new System.EventHandler(this.menuItemEditDeleteModel_Click);
			// 
			// menuItemEditModelNameChange
			// 
			this.menuItemEditModelNameChange.Name = "menuItemEditModelNameChange";
			this.menuItemEditModelNameChange.Size = new System.Drawing.Size(268, 22);
			this.menuItemEditModelNameChange.Text = "モデル名変更";
			this.menuItemEditModelNameChange.Click += new System.EventHandler(this.menuItemEditModelNameChange_Click);
			// 
			// toolStripSeparator9
			// 
			this.toolStripSeparator9.Name = "toolStripSeparator9";
			this.toolStripSeparator9.Size = new System.Drawing.Size(265, 6);
			// 
			// menuItemEditInsertBeat
			// 
			this.menuItemEditInsertBeat.Name = "menuItemEditInsertBeat";
			this.menuItemEditInsertBeat.Size = new System.Drawing.Size(268, 22);
			this.menuItemEditInsertBeat.Text = "拍子挿入...";
			this.menuItemEditInsertBeat.Click += new System.EventHandler(this.menuItemEditInsertBeat_Click);
			// 
			// menuItemEditInsertTempo
			// 
			this.menuItemEditInsertTempo.Name = "menuItemEditInsertTempo";
			this.menuItemEditInsertTempo.Size = new System.Drawing.Size(268, 22);
			this.menuItemEditInsertTempo.Text = "テンポ挿入...";
			this.menuItemEditInsertTempo.Click += new System.EventHandler(this.menuItemEditInsertTempo_Click);
			// 
			// toolStripSeparator10
			// 
			this.toolStripSeparator10.Name = "toolStripSeparator10";
			this.toolStripSeparator10.Size = new System.Drawing.Size(265, 6);
			// 
			// menuItemEditCutPattern
			// 
			this.menuItemEditCutPattern.Name = "menuItemEditCutPattern";
			this.menuItemEditCutPattern.ShortcutKeyDisplayString = "Ctrl+X";
			this.menuItemEditCutPattern.Size = new System.Drawing.Size(268, 22);
			this.menuItemEditCutPattern.Text = "カット(&T)";
			this.menuItemEditCutPattern.Click += new System.EventHandler(this.menuItemEditCutPattern_Click);
			// 
			// menuItemEditCopyPattern
			// 
			this.menuItemEditCopyPattern.Name = "menuItemEditCopyPattern";
			this.menuItemEditCopyPattern.ShortcutKeyDisplayString = "Ctrl+C";
			this.menuItemEditCopyPattern.Size = new System.Drawing.Size(268, 22);
			this.menuItemEditCopyPattern.Text = "コピー(&C)";
			this.menuItemEditCopyPattern.Click += new System.EventHandler(this.menuItemEditCopyPattern_Click);
			// 
			// menuItemEditPastePattern
			// 
			this.menuItemEditPastePattern.Name = "menuItemEditPastePattern";
			this.menuItemEditPastePattern.ShortcutKeyDisplayString = "Ctrl+V";
			this.menuItemEditPastePattern.Size = new System.Drawing.Size(268, 22);
			this.menuItemEditPastePattern.Text = "ペースト(&P)";
			this.menuItemEditPastePattern.Click += new System.EventHandler(this.menuItemEditPastePattern_Click);
			// 
			// menuItemEditDeletePattern
			// 
			this.menuItemEditDeletePattern.Name = "menuItemEditDeletePattern";
			this.menuItemEditDeletePattern.ShortcutKeyDisplayString = "Del";
			this.menuItemEditDeletePattern.Size = new System.Drawing.Size(268, 22);
			this.menuItemEditDeletePattern.Text = "削除(&D)";
			this.menuItemEditDeletePattern.Click += new System.EventHandler(this.menuItemEditDeletePattern_Click);
			// 
			// toolStripSeparator16
			// 
			this.toolStripSeparator16.Name = "toolStripSeparator16";
			this.toolStripSeparator16.Size = new System.Drawing.Size(265, 6);
			// 
			// menuItemEditSelectPattern
			// 
			this.menuItemEditSelectPattern.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemEditSelectAllPattern,
            this.toolStripSeparator17,
            this.menuItemEditSelectPosePattern,
            this.menuItemEditSelectMotionPattern,
            this.menuItemEditSelectPatternContainer,
            this.menuItemEditSelectLipPattern,
            this.menuItemEditSelectMIDIPattern,
            this.menuItemEditSelectShortcutPattern,
            this.menuItemEditSelectCommentPattern});
			this.menuItemEditSelectPattern.Name = "menuItemEditSelectPattern";
			this.menuItemEditSelectPattern.Size = new System.Drawing.Size(268, 22);
			this.menuItemEditSelectPattern.Text = "選択モデルのパターンをすべて選択";
			// 
			// menuItemEditSelectAllPattern
			// 
			this.menuItemEditSelectAllPattern.Name = "menuItemEditSelectAllPattern";
			this.menuItemEditSelectAllPattern.ShortcutKeyDisplayString = "Ctrl+A";
			this.menuItemEditSelectAllPattern.Size = new System.Drawing.Size(219, 22);
			this.menuItemEditSelectAllPattern.Text = "すべてのパターン";
			this.menuItemEditSelectAllPattern.Click += new System.EventHandler(this.menuItemEditSelectAllPattern_Click);
			// 
			// toolStripSeparator17
			// 
			this.toolStripSeparator17.Name = "toolStripSeparator17";
			this.toolStripSeparator17.Size = new System.Drawing.Size(216, 6);
			// 
			// menuItemEditSelectPosePattern
			// 
			this.menuItemEditSelectPosePattern.Name = "menuItemEditSelectPosePattern";
			this.menuItemEditSelectPosePattern.Size = new System.Drawing.Size(219, 22);
			this.menuItemEditSelectPosePattern.Text = "ポーズパターン";
			this.menuItemEditSelectPosePattern.Click += new System.EventHandler(this.menuItemEditSelectPosePattern_Click);
			// 
			// menuItemEditSelectMotionPattern
			// 
			this.menuItemEditSelectMotionPattern.Name = "menuItemEditSelectMotionPattern";
			this.menuItemEditSelectMotionPattern.Size = new System.Drawing.Size(219, 22);
			this.menuItemEditSelectMotionPattern.Text = "モーションパターン";
			this.menuItemEditSelectMotionPattern.Click += new System.EventHandler(this.menuItemEditSelectMotionPattern_Click);
			// 
			// menuItemEditSelectPatternContainer
			// 
			this.menuItemEditSelectPatternContainer.Name = "menuItemEditSelectPatternContainer";
			this.menuItemEditSelectPatternContainer.Size = new System.Drawing.Size(219, 22);
			this.menuItemEditSelectPatternContainer.Text = "複合パターン";
			this.menuItemEditSelectPatternContainer.Click += new System.EventHandler(this.menuItemEditSelectPatternContainer_Click);
			// 
			// menuItemEditSelectLipPattern
			// 
			this.menuItemEditSelectLipPattern.Name = "menuItemEditSelectLipPattern";
			this.menuItemEditSelectLipPattern.Size = new System.Drawing.Size(219, 22);
			this.menuItemEditSelectLipPattern.Text = "リップパターン";
			this.menuItemEditSelectLipPattern.Click += new System.EventHandler(this.menuItemEditSelectLipPattern_Click);
			// 
			// menuItemEditSelectMIDIPattern
			// 
			this.menuItemEditSelectMIDIPattern.Name = "menuItemEditSelectMIDIPattern";
			this.menuItemEditSelectMIDIPattern.Size = new System.Drawing.Size(219, 22);
			this.menuItemEditSelectMIDIPattern.Text = "演奏パターン";
			this.menuItemEditSelectMIDIPattern.Click += new System.EventHandler(this.menuItemEditSelectMIDIPattern_Click);
			// 
			// menuItemEditSelectShortcutPattern
			// 
			this.menuItemEditSelectShortcutPattern.Name = "menuItemEditSelectShortcutPattern";
			this.menuItemEditSelectShortcutPattern.Size = new System.Drawing.Size(219, 22);
			this.menuItemEditSelectShortcutPattern.Text = "ショートカット";
			this.menuItemEditSelectShortcutPattern.Click += new System.EventHandler(this.menuItemEditSelectShortcutPattern_Click);
			// 
			// menuItemEditSelectCommentPattern
			// 
			this.menuItemEditSelectCommentPattern.Name = "menuItemEditSelectCommentPattern";
			this.menuItemEditSelectCommentPattern.Size = new System.Drawing.Size(219, 22);
			this.menuItemEditSelectCommentPattern.Text = "コメント";
			this.menuItemEditSelectCommentPattern.Click += new System.EventHandler(this.menuItemEditSelectCommentPattern_Click);
			// 
			// menuItemView
			// 
			this.menuItemView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator7,
            this.menuItemViewMoveToTop,
            this.menuItemViewMoveToBottom});
			this.menuItemView.MergeAction = System.Windows.Forms.MergeAction.MatchOnly;
			this.menuItemView.MergeIndex = 2;
			this.menuItemView.Name = "menuItemView";
			this.menuItemView.Size = new System.Drawing.Size(62, 22);
			this.menuItemView.Text = "表示(&V)";
			// 
			// toolStripSeparator7
			// 
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			this.toolStripSeparator7.Size = new System.Drawing.Size(163, 6);
			// 
			// menuItemViewMoveToTop
			// 
			this.menuItemViewMoveToTop.Name = "menuItemViewMoveToTop";
			this.menuItemViewMoveToTop.Size = new System.Drawing.Size(166, 22);
			this.menuItemViewMoveToTop.Text = "最前面へ移動(&B)";
			this.menuItemViewMoveToTop.Click += new System.EventHandler(this.menuItemViewMoveToTop_Click);
			// 
			// menuItemViewMoveToBottom
			// 
			this.menuItemViewMoveToBottom.Name = "menuItemViewMoveToBottom";
			this.menuItemViewMoveToBottom.Size = new System.Drawing.Size(166, 22);
			this.menuItemViewMoveToBottom.Text = "最背面へ移動(&S)";
			this.menuItemViewMoveToBottom.Click += new System.EventHandler(this.menuItemViewMoveToBottom_Click);
			// 
			// timerTimeLineDrag
			// 
			this.timerTimeLineDrag.Tick += new System.EventHandler(this.timerTimeLineDrag_Tick);
			// 
			// toolTimeLine
			// 
			this.toolTimeLine.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator19,
            this.toolBtnZoomOut,
            this.toolBtnZoomIn,
            this.toolStripSeparator18,
            this.toolBtnGrid,
            this.toolCmdGrid});
			this.toolTimeLine.Location = new System.Drawing.Point(0, 0);
			this.toolTimeLine.Name = "toolTimeLine";
			this.toolTimeLine.Size = new System.Drawing.Size(736, 26);
			this.toolTimeLine.TabIndex = 6;
			this.toolTimeLine.Text = "toolTimeLine";
			this.toolTimeLine.Visible = false;
			this.toolTimeLine.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolTimeLine_MouseDown);
			// 
			// toolStripSeparator19
			// 
			this.toolStripSeparator19.Name = "toolStripSeparator19";
			this.toolStripSeparator19.Size = new System.Drawing.Size(6, 26);
			// 
			// toolBtnZoomOut
			// 
			this.toolBtnZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolBtnZoomOut.Image = ((System.Drawing.Image)(resources.GetObject("toolBtnZoomOut.Image")));
			this.toolBtnZoomOut.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolBtnZoomOut.MergeIndex = 0;
			this.toolBtnZoomOut.Name = "toolBtnZoomOut";
			this.toolBtnZoomOut.Size = new System.Drawing.Size(23, 23);
			this.toolBtnZoomOut.Text = "タイムライン縮小";
			this.toolBtnZoomOut.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolBtnZoomOut_MouseDown);
			this.toolBtnZoomOut.Click += new System.EventHandler(this.toolBtnZoomOut_Click);
			// 
			// toolBtnZoomIn
			// 
			this.toolBtnZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolBtnZoomIn.Image = ((System.Drawing.Image)(resources.GetObject("toolBtnZoomIn.Image")));
			this.toolBtnZoomIn.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolBtnZoomIn.MergeIndex = 1;
			this.toolBtnZoomIn.Name = "toolBtnZoomIn";
			this.toolBtnZoomIn.Size = new System.Drawing.Size(23, 23);
			this.toolBtnZoomIn.Text = "タイムライン拡大";
			this.toolBtnZoomIn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolBtnZoomIn_MouseDown);
			this.toolBtnZoomIn.Click += new System.EventHandler(this.toolBtnZoomIn_Click);
			// 
			// toolStripSeparator18
			// 
			this.toolStripSeparator18.MergeIndex = 2;
			this.toolStripSeparator18.Name = "toolStripSeparator18";
			this.toolStripSeparator18.Size = new System.Drawing.Size(6, 26);
			// 
			// toolBtnGrid
			// 
			this.toolBtnGrid.CheckOnClick = true;
			this.toolBtnGrid.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolBtnGrid.Image = ((System.Drawing.Image)(resources.GetObject("toolBtnGrid.Image")));
			this.toolBtnGrid.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolBtnGrid.MergeIndex = 3;
			this.toolBtnGrid.Name = "toolBtnGrid";
			this.toolBtnGrid.Size = new System.Drawing.Size(23, 23);
			this.toolBtnGrid.Text = "グリッドに合わせる";
			this.toolBtnGrid.CheckStateChanged += new System.EventHandler(this.toolBtnGrid_CheckStateChanged);
			this.toolBtnGrid.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolBtnGrid_MouseDown);
			// 
			// toolCmdGrid
			// 
			this.toolCmdGrid.AutoSize = false;
			this.toolCmdGrid.Items.AddRange(new object[] {
            "4分音符",
            "8分音符",
            "16分音符",
            "32分音符",
            "64分音符"});
			this.toolCmdGrid.Name = "toolCmdGrid";
			this.toolCmdGrid.Size = new System.Drawing.Size(80, 26);
			this.toolCmdGrid.TextChanged += new System.EventHandler(this.toolCmdGrid_TextChanged);
			this.toolCmdGrid.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolCmdGrid_MouseDown);
			// 
			// TimeLineForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(736, 290);
			this.Controls.Add(this.toolTimeLine);
			this.Controls.Add(this.menuTimeLine);
			this.Controls.Add(this.splitParent);
			this.KeyPreview = true;
			this.Name = "TimeLineForm";
			this.Text = "タイムライン";
			this.Deactivate += new System.EventHandler(this.TimeLineForm_Deactivate);
			this.Shown += new System.EventHandler(this.TimeLineForm_Shown);
			this.Activated += new System.EventHandler(this.TimeLineForm_Activated);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TimeLineForm_MouseDown);
			this.Move += new System.EventHandler(this.TimeLineForm_Move);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TimeLineForm_FormClosing);
			this.Resize += new System.EventHandler(this.TimeLineForm_Resize);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TimeLineForm_KeyDown);
			((System.ComponentModel.ISupportInitialize)(this.picModelName)).EndInit();
			this.menuModel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.picTimeLine)).EndInit();
			this.menuPattern.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.picGauge)).EndInit();
			this.splitParent.Panel1.ResumeLayout(false);
			this.splitParent.Panel2.ResumeLayout(false);
			this.splitParent.ResumeLayout(false);
			this.splitModelName.Panel1.ResumeLayout(false);
			this.splitModelName.Panel1.PerformLayout();
			this.splitModelName.Panel2.ResumeLayout(false);
			this.splitModelName.Panel2.PerformLayout();
			this.splitModelName.ResumeLayout(false);
			this.splitTimeLine.Panel1.ResumeLayout(false);
			this.splitTimeLine.Panel2.ResumeLayout(false);
			this.splitTimeLine.ResumeLayout(false);
			this.menuTimeLine.ResumeLayout(false);
			this.menuTimeLine.PerformLayout();
			this.toolTimeLine.ResumeLayout(false);
			this.toolTimeLine.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Binds the form to a timeline and resets the cursor to tick 0. Beat and tempo insertion
		/// are offered only when the song has no file name, so they are disabled for a song that
		/// has one.
		/// </summary>
		public void SetTimeLine(TimeLine timeline)
		{
			this.timeline = timeline;

			if (timeline.smf.Filename != null && timeline.smf.Filename != "")
			{
				this.menuItemInsertBeat.Enabled = false;
				this.menuItemInsertTempo.Enabled = false;

				this.menuItemEditInsertBeat.Enabled = false;
				this.menuItemEditInsertTempo.Enabled = false;
			}
			else
			{
				this.menuItemInsertBeat.Enabled = true;
				this.menuItemInsertTempo.Enabled = true;

				this.menuItemEditInsertBeat.Enabled = true;
				this.menuItemEditInsertTempo.Enabled = true;
			}

			// The cursor must share the song's SMF object, because its measure, beat and tick
			// split depends on that song's beat changes.
			position.smf = timeline.smf;
			position.GlobalTick = 0;
			txtPosition.Text = position.ToString();
			// Shows ticks per quarter note; MouseDown later replaces this with ticks per beat.
			lblDeltaTime.Text = string.Format("/{0:D}", timeline.smf.Header.DeltaTime);

			// Lays out the lanes and sizes the pictures before the first paint.
			ModelLayout();
		}

		/// <summary>
		/// Stacks the lanes top to bottom in list order, each starting where the previous ends.
		/// With heights 50 and 80, Tops become 0 and 50 and both pictures become 130 high. It must
		/// be rerun after any height change or lane insertion.
		/// </summary>
		public void ModelLayout()
		{
			int top;
			Model model;

			top = 0;

			for ( int i = 0 ; i < timeline.Models.Count ; i++ )
			{
				model = (Model)timeline.Models[i];
				model.Top = top;
				top += model.Height;
			}

			SetPicTimeLineWidth();

			this.picTimeLine.Height = top;
			this.picModelName.Height = top;
		}
		
		/// <summary>
		/// Sets the timeline width from the song length. With MaxTick 7680, PixelsPerTick 0.1 and
		/// tickScale 1.5 the width is 1152 px. The gauge gets the same width so beats line up with
		/// the ruler.
		/// </summary>
		public void SetPicTimeLineWidth()
		{
			PixelsPerTick = timeline.PixelsPerTick();
			// Every width-to-tick proportion elsewhere (width / MaxTick) depends on this formula
			// matching GlobalTick × PixelsPerTick × tickScale.
			this.picTimeLine.Width = (int)Math.Round( timeline.smf.MaxTick * PixelsPerTick * timeline.tickScale );
			this.picGauge.Width = this.picTimeLine.Width;
		}

		/// <summary>
		/// Paints in layers, bottom first: rubber band, keyboard range, beat and grid lines,
		/// cursor, lane separators, patterns, then move, resize and drop previews. Most work is
		/// limited to e.ClipRectangle.
		/// </summary>
		private void picTimeLine_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Pattern pattern;
			Graphics g = null;
			Pattern pPattern;

			int tick;
			int left;
			SMF.Position pos;
			SMF.BeatChange bc = null;
			int i;
			int j;
			int k;
			int tickDistance;
			int nextTick;
			int rightPixel;
			int x;
			Model model;
			double grid;
			int minG;
			double minS;
			int measure;
			int beat;
			int pattern_Duration;
			int repeatLeft;
			int repeatPixel;
			MetMotMk.Option.PatternColor patternColor;
			Pen pen;
			int pattern_Left;
			int pattern_Top;
			int pattern_Right;
			int pattern_Bottom;
			int gaugePosition;
			int selectedPosition;
			int diffGlobalTick;
			string str;
			string sPos;
			SizeF size;
			SMF.Position interval;
			SMF.Position padPos;
			SMF.BeatChange nextBeatChange = null;
			System.Windows.Forms.Keys keys = System.Windows.Forms.Control.ModifierKeys;

			g = e.Graphics;

			i = 0;
			// BeatChanges[0] is read unconditionally, so the song must hold at least one beat
			// change.
			bc = (SMF.BeatChange)timeline.smf.BeatChanges[i];
			// Ticks between beat lines. cc counts MIDI clocks at 24 per quarter note, so with
			// DeltaTime 480 and cc 24 a line falls every 480 ticks, and with cc 12 every 240.
			tickDistance = (int)timeline.smf.Header.DeltaTime * bc.BeatInfo.cc / 24;

			// The rubber band is normalised so dragging up or left still gives a positive width
			// and height.
			if ( selecting )
			{
				pattern_Left = mouseDownX;
				pattern_Right = mouseMoveX;
				if ( pattern_Left > pattern_Right )
				{
					int tmp = pattern_Left;
					pattern_Left = pattern_Right;
					pattern_Right = tmp;
				}
				pattern_Top = mouseDownY;
				pattern_Bottom = mouseMoveY;
				if ( pattern_Top > pattern_Bottom )
				{
					int tmp = pattern_Top;
					pattern_Top = pattern_Bottom;
					pattern_Bottom = tmp;
				}
				g.FillRectangle( Brushes.LightCyan, pattern_Left, pattern_Top, pattern_Right - pattern_Left, pattern_Bottom - pattern_Top );
			}

			// The Shift-arrow range is shown as a full-height band between the anchor and the
			// cursor.
			if ( selStartPosition != null )
			{
				pattern_Left = (int)Math.Round( selStartPosition.GlobalTick * timeline.PixelsPerTick() * timeline.tickScale );
				pattern_Right = (int)Math.Round( position.GlobalTick * timeline.PixelsPerTick() * timeline.tickScale );
				if ( pattern_Left > pattern_Right )
				{
					int tmp = pattern_Left;
					pattern_Left = pattern_Right;
					pattern_Right = tmp;
				}
				g.FillRectangle( Brushes.LightCyan, pattern_Left, 0, pattern_Right - pattern_Left, picTimeLine.Height );
			}

			// Tick where the next beat change starts, or the song end when this is the last one.
			if ( i < timeline.smf.BeatChanges.Count - 1 )
			{
				nextBeatChange = (SMF.BeatChange)timeline.smf.BeatChanges[i+1];
				nextTick = nextBeatChange.Tick;
			}
			else
			{
				nextTick = this.timeline.smf.MaxTick;
			}

			measure = 1;
			beat = 1;
			// The loop walks beat by beat and switches beat change when a tick lands exactly on
			// nextTick.
			for ( tick = 0 ; tick < this.timeline.smf.MaxTick ; tick += tickDistance )
			{
				// A beat is a measure start when its distance from the beat change is a multiple
				// of nn beats. With nn 4 and tickDistance 480, red lines fall every 1920 ticks
				// after the change.
				if ( (tick - bc.Tick) % (bc.BeatInfo.nn * tickDistance) == 0 )
				{
					pen = Pens.Red;
					measure++;
					beat = 1;
				}
				else
					pen = Pens.Black;

				rightPixel = (int)Math.Round(tick * PixelsPerTick * timeline.tickScale);
				// Lines are drawn left to right, so the loop can stop at the first one past the
				// clip rectangle.
				if ( rightPixel > e.ClipRectangle.Right )
					break;

				if ( rightPixel >= e.ClipRectangle.Left )
					g.DrawLine( pen, rightPixel, 0, rightPixel, this.picTimeLine.Height );

				// Grid lines split each DeltaTime span into 1 << SelectedIndex parts, so index 0
				// to 4 gives 1, 2, 4, 8 or 16 parts. minG − 1 grey lines are drawn after each beat
				// line at minS-pixel steps. The spacing uses DeltaTime, not tickDistance.
				if (toolBtnGrid.CheckState == System.Windows.Forms.CheckState.Checked)
				{
					grid = (4 << toolCmdGrid.SelectedIndex) / 4.0;
					minG = (int)Math.Round(grid);
					minS = timeline.smf.Header.DeltaTime * PixelsPerTick * timeline.tickScale / grid;
					for ( k = 1 ; k < minG ; k++)
					{
						x = rightPixel + (int)Math.Round(minS*k);
						g.DrawLine( Pens.Gainsboro, x, 0, x, this.picTimeLine.Height );
					}
				}

				// The change is taken only when the stepped tick equals nextTick exactly, so a
				// beat change must fall on a beat of the previous one to be picked up.
				if ( tick == nextTick )
				{
					i++;
					bc = (SMF.BeatChange)timeline.smf.BeatChanges[i];

					if ( i < timeline.smf.BeatChanges.Count - 1 )
					{
						nextBeatChange = (SMF.BeatChange)timeline.smf.BeatChanges[i+1];
						nextTick = nextBeatChange.Tick;
					}
					else
					{
						nextTick = timeline.smf.MaxTick;
					}

					tickDistance = (int)timeline.smf.Header.DeltaTime * bc.BeatInfo.cc / 24;

				}

				beat++;
			}

			// Cursor pixel by proportion. It matches picTimeLine because both pictures always get
			// the same width.
			gaugePosition = (int)Math.Round((double)position.GlobalTick * (double)picGauge.Width / timeline.smf.MaxTick);
			g.DrawLine( Pens.Blue, gaugePosition, 0, gaugePosition, picTimeLine.Height );

			if ( selStartPosition != null )
			{
				selectedPosition = (int)Math.Round((double)selStartPosition.GlobalTick * (double)picGauge.Width / timeline.smf.MaxTick);
				g.DrawLine( Pens.Blue, selectedPosition, 0, selectedPosition, picTimeLine.Height );
			}

			// Separators are drawn under each lane except the last.
			for ( i = 0 ; i < timeline.Models.Count - 1; i++ )
			{
				model = (Model)timeline.Models[i];
				g.DrawLine( Pens.Gray, 0, model.Bottom, picTimeLine.Width, model.Bottom );
			}

			
			// Lane 0 carries no drawn patterns, and of the other lanes only VPD patterns are
			// painted by this loop.
			for ( i = 1 ; i < timeline.Models.Count; i++ )
			{
				model = (Model)timeline.Models[i];
				for ( j = 0 ; j < model.Patterns.Count ; j++ )
				{
					pattern = (Pattern)model.Patterns[j];

					if ( pattern.Left <= e.ClipRectangle.Right && pattern.Right >= e.ClipRectangle.Left
						&& pattern.Top <= e.ClipRectangle.Bottom && pattern.Bottom >= e.ClipRectangle.Top )
					{

						if ( pattern.Type == Patterns.Type.VPD )
						{
							patternColor = config.Color.GetPatternColor(pattern.Type);
							// Clipping keeps names and repeat blocks inside the pattern box. When
							// the pattern reaches past its lane, the clip is cut at the lane
							// bottom.
							g.SetClip(new System.Drawing.Rectangle(pattern.Left, pattern.Top, pattern.Width+1, pattern.Bottom>model.Bottom?model.Bottom-pattern.Top:pattern.Height+1));
							g.FillRectangle( patternColor.BackBrush, pattern.Left, pattern.Top, pattern.Width, pattern.Height );
							pos = new SMF.Position(timeline.smf);
							pos.GlobalTick = pattern.Begin.GlobalTick;
							pattern_Duration = pattern.End.GlobalTick - pattern.Begin.GlobalTick;

							// A pattern with no length gets 4 px markers. Otherwise each repeat is
							// as wide as Begin to End scaled to the picture.
							if ( pattern.NoLength )
							{
								repeatPixel = 4;
							}
							else
								repeatPixel = (int)Math.Round((double)(pattern_Duration * picTimeLine.Width) / (double)timeline.smf.MaxTick);

							// Each repeat starts Step later than the previous. With Begin 0, Step
							// one measure and Repeat 4, blocks fall on the first four measures,
							// and drawing stops at the first block past the clip.
							for ( k = 0 ; k < pattern.Repeat ; k++ )
							{
								repeatLeft = (int)Math.Round((double)(pos.GlobalTick * picTimeLine.Width) / (double)timeline.smf.MaxTick);
								if ( repeatLeft > e.ClipRectangle.Right )
									break;
								if ( repeatLeft + repeatPixel >= e.ClipRectangle.Left )
									g.FillRectangle( patternColor.ForeBrush, repeatLeft, pattern.Top, repeatPixel, pattern.Height );
								pos.Add(pattern.Step);
							}
							g.DrawString(pattern.vpd.file.Name, picTimeLine.Font, patternColor.FontBrush, (float)pattern.Left + 3, (float)pattern.Top + 3);
							sPos = pattern.Begin.ToString();
							size = g.MeasureString(sPos, picTimeLine.Font);
							// The begin position is right-aligned inside a 64 px box at the
							// pattern's bottom left.
							g.DrawString(sPos, picTimeLine.Font, Brushes.Black, pattern.Left + 64 - size.Width, pattern.Bottom - size.Height);
							if ( pattern.Selected )
								g.DrawRectangle( Pens.Yellow, pattern.Left, pattern.Top, pattern.Width, pattern.Height );
							else
								g.DrawRectangle( Pens.Black, pattern.Left, pattern.Top, pattern.Width, pattern.Height );
							// Resets the clip so the next pattern and the overlays below are not
							// cut to this pattern's box.
							g.ResetClip();
						}
					}
				}
			}


		

			if ( mouseDown )
			{
				// Height-drag guide: a green bar where the lane bottom will land, keeping the grab
				// offset mouseDY.
				g.FillRectangle( Brushes.LightGreen, 0, mouseMoveY+mouseDY-3, picTimeLine.Width, 3 );
			}
			else if ( patternMoving )
			{
				// Previews appear only once the pointer has left the press point (see
				// ModelResize), so a plain click draws no ghost.
				if ( beginMoving )
				{
					interval = new SMF.Position(timeline.smf);
					// Finds the leftmost Begin tick of the selection. The conversion of the
					// selection's right edge is only an upper bound for the minimum search.
					pattern_Left = (int)Math.Round((double)(selectedPatterns.Right * timeline.smf.MaxTick) / (double)picTimeLine.Width);
					for ( i = 0 ; i < selectedPatterns.Count ; i++ )
					{
						pPattern = selectedPatterns.GetPatternAt(i);
						if ( pattern_Left > pPattern.Begin.GlobalTick )
							pattern_Left = pPattern.Begin.GlobalTick;
					}
					interval.GlobalTick = pattern_Left;
					// New left edge is pointer plus grab offset, clamped at 0, converted back to
					// ticks and snapped the same way MouseUp snaps, so the preview matches the
					// result.
					pattern_Left = mouseMoveX + mouseDX;
					if ( pattern_Left < 0 )
						pattern_Left = 0;
					padPos = new SMF.Position(timeline.smf);
					padPos.GlobalTick = (int)Math.Round(pattern_Left*timeline.smf.MaxTick/(double)picTimeLine.Width);
					// Ctrl zeroes the position's Tick field. With the grid on, GridClickOnLine
					// rounds to the nearest grid line and otherwise truncates: with gridWidth 120,
					// Tick 190 becomes 240 or 120.
					if ( (keys & System.Windows.Forms.Keys.Control) == System.Windows.Forms.Keys.Control )
					{
						padPos.Tick = 0;
					}
					else if (toolBtnGrid.CheckState == System.Windows.Forms.CheckState.Checked)
					{
						int divGrid = 1 << toolCmdGrid.SelectedIndex;
						double gridWidth = timeline.smf.Header.DeltaTime / (double)divGrid;
						if ( config.Edit.GridClickOnLine )
							padPos.Tick = (int)Math.Round((int)Math.Round(padPos.Tick / gridWidth) * gridWidth);
						else
							padPos.Tick = (int)Math.Round((int)(padPos.Tick / gridWidth) * gridWidth);
					}

					diffGlobalTick = padPos.GlobalTick - interval.GlobalTick;

					// When MultiModel() is true, each preview stays on its own Top and only moves
					// sideways. Otherwise all previews follow the pointer vertically.
					bool isPatternOnly = selectedPatterns.MultiModel();

					// Outlines are drawn in a first pass and position labels in a second, so no
					// outline is drawn over another pattern's label.
					for ( i = 0 ; i < selectedPatterns.Count ; i++ )
					{
						pPattern = selectedPatterns.GetPatternAt(i);
						pattern_Left = (int)Math.Round((pPattern.Begin.GlobalTick + diffGlobalTick)*timeline.PixelsPerTick() * timeline.tickScale );
						if ( isPatternOnly )
						{
							pattern_Top = pPattern.Top;
						}
						else
							pattern_Top = mouseMoveY + mouseDY + pPattern.Top - selectedPatterns.Top;
					
						if ( pattern_Left <= e.ClipRectangle.Right && pattern_Left + pPattern.Width >= e.ClipRectangle.Left
							&& pattern_Top <= e.ClipRectangle.Bottom && pattern_Top + pPattern.Height >= e.ClipRectangle.Top )
						{
							g.DrawRectangle(System.Drawing.Pens.LightGreen, pattern_Left, pattern_Top, pPattern.Width, pPattern.Height);
						}
					}
					for ( i = 0 ; i < selectedPatterns.Count ; i++ )
					{
						pPattern = selectedPatterns.GetPatternAt(i);
						pattern_Left = (int)Math.Round((pPattern.Begin.GlobalTick + diffGlobalTick)*timeline.PixelsPerTick() * timeline.tickScale );
						if ( isPatternOnly )
						{
							pattern_Top = pPattern.Top;
						}
						else
							pattern_Top = mouseMoveY + mouseDY + pPattern.Top - selectedPatterns.Top;
					
						if ( pattern_Left <= e.ClipRectangle.Right && pattern_Left + pPattern.Width >= e.ClipRectangle.Left
							&& pattern_Top <= e.ClipRectangle.Bottom && pattern_Top + pPattern.Height >= e.ClipRectangle.Top )
						{
							g.FillRectangle(Brushes.LightGreen, pattern_Left, pattern_Top + pPattern.Height - 15, 64, 15);
							// The label shows each pattern's own begin shifted by the common tick
							// difference.
							padPos = pPattern.Begin.Copy();
							padPos.GlobalTick += diffGlobalTick;
							str = padPos.ToString();
							size = g.MeasureString( str, picTimeLine.Font );
							g.DrawString(str, picTimeLine.Font, Brushes.Green, pattern_Left + 64 - size.Width, pattern_Top + pPattern.Height - size.Height );
						}
					}
				}
			}
			else if ( patternResizing )
			{
				if ( beginMoving )
				{
					// Resize preview widens or narrows the box by the horizontal pointer travel.
					g.DrawRectangle(Pens.LightGreen, selectedPattern.Left, selectedPattern.Top, selectedPattern.Width+mouseMoveX-mouseDownX, selectedPattern.Height );
				}
			}

			if ( dding )
			{
				// No ghost is drawn when a single pose file is over an existing pose pattern,
				// because that drop replaces the pattern's file instead of adding one.
				if ( !( ddfiles.Length == 1 && ddfiles[0].ToUpper().EndsWith(".VPD") && PatternOver(MetMotMk.Patterns.Type.VPD, mouseMoveX, mouseMoveY) != null ) )
				{
					padPos = ddPos.Copy();
					if ( (keys & System.Windows.Forms.Keys.Control) == System.Windows.Forms.Keys.Control )
					{
						padPos.Tick = 0;
					}
					else if (toolBtnGrid.CheckState == System.Windows.Forms.CheckState.Checked)
					{
						int divGrid = 1 << toolCmdGrid.SelectedIndex;
						double gridWidth = timeline.smf.Header.DeltaTime / (double)divGrid;
						if ( config.Edit.GridClickOnLine )
							padPos.Tick = (int)Math.Round((int)Math.Round(padPos.Tick / gridWidth) * gridWidth);
						else
							padPos.Tick = (int)Math.Round((int)(padPos.Tick / gridWidth) * gridWidth);
					}
					// Drop ghost: snapped the same way DragDrop snaps, drawn as a 72 × 30 box at
					// the pointer's Y.
					left = (int)Math.Round(padPos.GlobalTick * timeline.PixelsPerTick() * timeline.tickScale);

					g.FillRectangle(Brushes.LightGreen, left + 8, ddPoint.Y + 30 - 15, 56, 15);
					g.DrawRectangle(Pens.LightGreen, left, ddPoint.Y, 60+12, 30);

					str = padPos.ToString();
					size = g.MeasureString( str, picTimeLine.Font );
					g.DrawString(str, picTimeLine.Font, Brushes.Green, left + 64 - size.Width, ddPoint.Y + 30 - size.Height );
				}
			}

			// Keeps the ruler and the name column aligned with the scrolled timeline.
			this.picGauge.Left = this.picTimeLine.Left;
			this.picModelName.Top = this.picTimeLine.Top;
		}

		/// <summary>
		/// Draws lane names and separators. The selected lane is highlighted except while renaming
		/// or height-dragging, and lane 0's name is drawn grey.
		/// </summary>
		private void picModelName_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Model model;
			Graphics g = null;
			Brush brush = null;

			g = e.Graphics;
			for ( int i = 0 ; i < timeline.Models.Count ; i++ )
			{
				model = (Model)timeline.Models[i];
				if ( model.Selected && !txtInputName.Visible && !mouseDown )
				{
					g.FillRectangle( SystemBrushes.Highlight, 0, model.Top+1, this.picModelName.Width, model.Height );
					brush = SystemBrushes.HighlightText;
				}else if (i == 0) {
					brush = Brushes.LightGray;
				}else
					brush = SystemBrushes.WindowText;

				if ( i < timeline.Models.Count - 1 )
				{
					g.DrawLine( Pens.Gray, 0, model.Bottom, this.picModelName.Width, model.Bottom );
				}
				g.DrawString( model.Name.ToString(), this.picModelName.Font, brush, 10, model.Top + 10 );
				// The height-drag guide is drawn here too, at the same Y as on the timeline.
				if ( mouseDown )
				{
					g.FillRectangle( Brushes.LightGreen, 0, mouseMoveY+mouseDY-3, this.picModelName.Width, 3 );
				}
			}
		}

		

		/// <summary>
		/// Writes "measure:beat" centred on each beat. The first label is at tickDistance with beat
		/// 2 because tick 0 is not labelled. With nn 4 and tickDistance 480, ticks 480, 960, 1440
		/// read 1:2, 1:3, 1:4 and tick 1920 reads 2:1 in red.
		/// </summary>
		private void picGauge_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			int i;
			int tickDistance;
			SMF.BeatChange bc = null;
			int tick;
			double left;
			int nextTick;
			int measure;
			int beat;
			Graphics g = null;
			Brush brush = null;
			string str;
			SMF.BeatChange nextBeatChange = null;

			g = e.Graphics;

			i = 0;
			bc = (SMF.BeatChange)timeline.smf.BeatChanges[i];
			tickDistance = (int)timeline.smf.Header.DeltaTime * bc.BeatInfo.cc / 24;
			if ( i < timeline.smf.BeatChanges.Count - 1 )
			{
				nextBeatChange = (SMF.BeatChange)timeline.smf.BeatChanges[i+1];
				nextTick = nextBeatChange.Tick;
			}
			else
			{
				nextTick = this.timeline.smf.MaxTick;
			}

			measure = 1;
			beat = 2;
			for ( tick = tickDistance ; tick < this.timeline.smf.MaxTick ; tick += tickDistance )
			{
				if ( (tick - bc.Tick) % (bc.BeatInfo.nn * tickDistance) == 0 )
				{
					brush = Brushes.Red;
					measure++;
					beat = 1;
				}else
					brush = Brushes.Black;

				str = string.Format("{0:D}:{1:D}", measure, beat);
				System.Drawing.SizeF strSize = g.MeasureString(str, picTimeLine.Font);
				left = (double)tick * PixelsPerTick * timeline.tickScale;
				// Stops once a label would start past the clip; labels partly inside it are still
				// drawn.
				if ( left - 0.5 * strSize.Width > e.ClipRectangle.Right )
					break;
				if ( left + 0.5 * strSize.Width >= e.ClipRectangle.Left )
					g.DrawString( str, this.picTimeLine.Font, brush, (float)(left - 0.5 * strSize.Width), 8 );

				// Beat change switching follows the same exact-match rule as the timeline paint.
				if ( tick == nextTick )
				{
					i++;
					bc = (SMF.BeatChange)timeline.smf.BeatChanges[i];

					if ( i < timeline.smf.BeatChanges.Count - 1 )
					{
						nextBeatChange = (SMF.BeatChange)timeline.smf.BeatChanges[i+1];
						nextTick = nextBeatChange.Tick;
					}
					else
					{
						nextTick = this.timeline.smf.MaxTick;
					}

					tickDistance = (int)timeline.smf.Header.DeltaTime * bc.BeatInfo.cc / 24;
				}
				beat++;
			}
		}

		/// <summary>
		/// Any scrollbar move ends panning and resyncs the ruler and name column with the timeline.
		/// </summary>
		private void splitTimeLine_Panel2_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			PanScrollStop();

			picGauge.Left = picTimeLine.Left;
			picModelName.Top = picTimeLine.Top;

			picGauge.Refresh();
			picModelName.Refresh();
			picTimeLine.Refresh();
		}

		/// <summary>
		/// Close is cancelled for every reason, so the form is never disposed here. A user close
		/// also clears the selection and hides the form, which keeps the instance for reuse.
		/// </summary>
		private void TimeLineForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			e.Cancel = true;
			if ( e.CloseReason == System.Windows.Forms.CloseReason.UserClosing ) 
			{
				selectedPatterns.Clear();
				this.Hide();
			}
		}

		private void toolBtnZoomOut_Click(object sender, System.EventArgs e)
		{
			ZoomTimeLine(1.0/1.1);
		}

		private void toolBtnZoomIn_Click(object sender, System.EventArgs e)
		{
			ZoomTimeLine(1.1);
		}

		private void btnZoomPlus_Click(object sender, System.EventArgs e)
		{
			ZoomTimeLine(1.1);
		}

		private void btnZoomMinus_Click(object sender, System.EventArgs e)
		{
			ZoomTimeLine(1.0/1.1);
		}

        /// <summary>
        /// Multiplies the zoom factor and keeps the left scroll edge at the same tick.
        /// AutoScrollPosition reads back negative and is set with positive values, hence the sign
        /// flips. With zoom 1.1 and scroll X 500, the view moves to 550.
        /// </summary>
        private void ZoomTimeLine(double zoom)
		{
			this.timeline.tickScale *= zoom;
			this.picTimeLine.Width = (int)Math.Round(this.timeline.smf.MaxTick * PixelsPerTick * this.timeline.tickScale);
			System.Drawing.Point scrollTo = this.splitTimeLine.Panel2.AutoScrollPosition;
			scrollTo = this.splitTimeLine.Panel2.AutoScrollPosition;
			scrollTo = new System.Drawing.Point((int)Math.Round(-scrollTo.X * zoom), -scrollTo.Y);
			this.splitTimeLine.Panel2.AutoScrollPosition = scrollTo;
			this.picGauge.Left = this.picTimeLine.Left;
			this.picModelName.Top = this.picTimeLine.Top;
			picGauge.Width = (int)Math.Round(this.timeline.smf.MaxTick * PixelsPerTick * this.timeline.tickScale);
			// Pattern rectangles are pixel copies of tick positions, so both buffers must be
			// recomputed after any zoom.
			selectedPatterns.UpdateRectangle();
			copyBuffer.UpdateRectangle();
			this.picTimeLine.Refresh();
			this.picGauge.Refresh();

		}

		/// <summary>
		/// Scrolls vertically by the wheel delta in pixels, so a 120-unit notch moves the view 120
		/// px. Horizontal scroll is kept.
		/// </summary>
		private void TimeLineForm_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			System.Drawing.Point scrollTo;
			System.Drawing.Point origin;

			origin = this.splitTimeLine.Panel2.AutoScrollPosition;
			scrollTo = new System.Drawing.Point(-origin.X, - origin.Y - e.Delta );
			this.splitTimeLine.Panel2.AutoScrollPosition = scrollTo;
			this.picGauge.Left = this.picTimeLine.Left;
			this.picModelName.Top = this.picTimeLine.Top;
			picGauge.Width = (int)Math.Round(this.timeline.smf.MaxTick * PixelsPerTick * this.timeline.tickScale);
			picGauge.Refresh();
		}

		/// <summary>
		/// Names the new lane with the "新規" prefix and the next free number. Existing names 新規1 and
		/// 新規3 give 新規4. Names with a non-numeric suffix are ignored, and lane 0 is not scanned.
		/// </summary>
		private void menuItemAddModel_Click(object sender, System.EventArgs e)
		{
			Model model = null;
			int i, maxNum;
			string str = null;

			maxNum = 0;
			for ( i = 1 ; i < timeline.Models.Count ; i++)
			{
				model = (Model)timeline.Models[i];
				str = model.Name.ToString();
				if ( str.Length >= 2 && str.Substring(0, 2) == "新規" )
				{
					int num;
					if ( int.TryParse(str.Substring(2), out num) && num > maxNum )
						maxNum = num;
				}
			}
			
			model = new Model();
			model.Name = new MMD.String(string.Format("新規{0:D}", maxNum+1));
			model.Height = config.Edit.DefaultModelHeight;
			
			// Adding goes through Exec so it can be undone; layout and repaint are left to that
			// operation.
			Exec( new Edit.AddModel(this, timeline, model) );
		}

		private void picModelName_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			PanScrollStop();
			// mouseClick true skips auto-scroll, and modelClick true moves the paste and open
			// target into the clicked lane.
			ModelSelect(e.Y, true, true);

			splitTimeLine.Focus();
		}

		/// <summary>
		/// When the menu opens from the panel around the picture rather than the picture itself,
		/// rename and delete are disabled because no lane was hit.
		/// </summary>
		private void menuModel_Opened(object sender, System.EventArgs e)
		{
			if ( menuModel.SourceControl != picModelName )
			{
				menuItemModelNameChange.Enabled = false;
				menuItemDeleteModel.Enabled = false;
			}
		}

		public void SetModelMenuEnabled(System.Boolean enabled)
		{
			menuItemDeleteModel.Enabled = enabled;
			menuItemModelNameChange.Enabled = enabled;
			menuItemEditDeleteModel.Enabled = enabled;
			menuItemEditModelNameChange.Enabled = enabled;
		}

		/// <summary>
		/// Deletes by index, so selectedModelIndex must still match the list when the command runs.
		/// </summary>
		private void menuItemDeleteModel_Click(object sender, System.EventArgs e)
		{
			Exec( new Edit.DeleteModel(this, timeline, selectedModelIndex) );
		}

		/// <summary>
		/// Starts inline rename. Context menus are detached and model commands disabled until
		/// LeaveInputName restores them, and the text box is laid over the lane's name.
		/// </summary>
		private void menuItemModelNameChange_Click(object sender, System.EventArgs e)
		{
			picModelName.ContextMenuStrip = null;
			splitModelName.Panel2.ContextMenuStrip = null;

			menuItemDeleteModel.Enabled = false;
			menuItemModelNameChange.Enabled = false;
			menuItemEditDeleteModel.Enabled = false;
			menuItemEditModelNameChange.Enabled = false;

			txtInputName.Enabled = true;
			txtInputName.Visible = true;
			txtInputName.Left = 10;
			txtInputName.Top = selectedModel.Top + 10;
			txtInputName.Text = selectedModel.Name.ToString();
			txtInputName.SelectAll();
			txtInputName.Focus();
			picModelName.Refresh();
		}

		/// <summary>
		/// Enter commits only when the text changed, so unchanged names add no undo step. Escape,
		/// char 27, leaves without changes.
		/// </summary>
		private void txtInputName_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			System.String name = null;

			if ( e.KeyChar == '\r' )
			{
				name = txtInputName.Text;
				if ( name != selectedModel.Name.ToString() )
				{
					Exec( new Edit.ModelRename(this, timeline, selectedModel, selectedModel.Name.ToString(), name) );
				}
				LeaveInputName();
			}
			else if ( e.KeyChar == (char)27 )
			{
				LeaveInputName();
			}
		}

		/// <summary>
		/// After Enter, focus loss can call LeaveInputName again; it only assigns fixed values, so
		/// a second run gives the same state.
		/// </summary>
		private void txtInputName_Leave(object sender, System.EventArgs e)
		{
			LeaveInputName();
		}

		private void LeaveInputName()
		{
			menuItemDeleteModel.Enabled = true;
			menuItemModelNameChange.Enabled = true;
			menuItemEditDeleteModel.Enabled = true;
			menuItemEditModelNameChange.Enabled = true;
			txtInputName.Enabled = false;
			txtInputName.Visible = false;
			picModelName.ContextMenuStrip = menuModel;
			splitModelName.Panel2.ContextMenuStrip = menuModel;
			picModelName.Refresh();
		}

		private void picModelName_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			ModelResize(picModelName, e.X, e.Y);
		}

		/// <summary>
		/// Besides cursor handling, shows the tick under the pointer in the status bar.
		/// </summary>
		private void picTimeLine_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			SMF.Position status = null;

			ModelResize(picTimeLine, e.X, e.Y);

			status = new SMF.Position(timeline.smf);
			status.GlobalTick = (int)Math.Round(timeline.smf.MaxTick * (e.X/(double)picGauge.Width));
			SetStatusPosition(status.ToString());
		}

		/// <summary>
		/// Mouse-move handler for both pictures. The first matching branch wins: height drag, then
		/// pan start, then pan tracking, then move, resize or select, and otherwise hover cursor
		/// feedback. Nothing happens while the rename box is visible.
		/// </summary>
		private void ModelResize(System.Windows.Forms.PictureBox pic, int mouseX, int mouseY)
		{
			Model model;
			Pattern pattern;
			int i, j, mouseBottom, mouseLeft, mouseRight, mouseTop, tmp;
			bool bModelResize;
			bool bPatternResize;
			bool onPattern;
			System.Windows.Forms.Keys keys;

			ScrollPic = pic;

			model = null;
			pattern = null;
			if ( !txtInputName.Visible )
			{
				if ( mouseDown )
				{
					pic.Cursor = Cursors.HSplit;
					mouseMoveY = mouseY;
					picModelName.Refresh();
					picTimeLine.Refresh();
				}
				else if ( panScrollReady && pic == picTimeLine )
				{
					// Any pointer movement after a middle press switches to drag panning and
					// starts the timer.
					if ( mouseDownX != mouseX || mouseDownY != mouseY )
					{
						mouseMoveX = mouseX;
						mouseMoveY = mouseY;
						panScrollReady = false;
						panScrollDrag = true;
						picTimeLine.Cursor = Cursors.NoMove2D;
						timerTimeLineDrag.Enabled = true;
					}
				}
				else if ( ( panScrollDrag || panScrollFree ) && pic == picTimeLine )
				{
					// Pan tracking only records the pointer; timerTimeLineDrag does the scrolling.
					mouseMoveX = mouseX;
					mouseMoveY = mouseY;
				}
				else if ( patternMoving || patternResizing || selecting )
				{
					if ( mouseDownX != mouseX || mouseDownY != mouseY )
					{
						beginMoving = true;
					}
					if ( patternResizing )
						pic.Cursor = Cursors.SizeWE;
					else
						pic.Cursor = Cursors.SizeAll;
					mouseMoveX = mouseX;
					mouseMoveY = mouseY;
					if ( selecting )
					{
						mouseLeft = mouseDownX;
						mouseRight = mouseMoveX;
						if ( mouseLeft > mouseRight )
						{
							tmp = mouseLeft;
							mouseLeft = mouseRight;
							mouseRight = tmp;
						}
						mouseTop = mouseDownY;
						mouseBottom = mouseMoveY;
						if ( mouseTop > mouseBottom )
						{
							tmp = mouseTop;
							mouseTop = mouseBottom;
							mouseBottom = tmp;
						}
						// The rubber band rebuilds the selection on every move from all patterns
						// in lanes 1 and up that touch the rectangle, so shrinking the band
						// deselects again.
						selectedPatterns.Clear();
						
						for ( i = 1 ; i < timeline.Models.Count ; i++ )
						{
							model = (Model)timeline.Models[i];
							for ( j = 0 ; j < model.Patterns.Count ; j++ )
							{
								pattern = (Pattern)model.Patterns[j];
								if ( pattern.Left <= mouseRight && pattern.Right >= mouseLeft && pattern.Top <= mouseBottom && pattern.Bottom >= mouseTop )
								{
									selectedPatterns.AddPattern(pattern);
								}
							}
						}
						if ( selectedPatterns.Count > 0 )
						{
							menuItemDeletePattern.Enabled = true;
							menuItemEditDeletePattern.Enabled = true;
							menuItemCutPattern.Enabled = true;
							menuItemCopyPattern.Enabled = true;
							menuItemEditCutPattern.Enabled = true;
							menuItemEditCopyPattern.Enabled = true;
						}
						else
						{
							menuItemDeletePattern.Enabled = false;
							menuItemEditDeletePattern.Enabled = false;
							menuItemCutPattern.Enabled = false;
							menuItemCopyPattern.Enabled = false;
							menuItemEditCutPattern.Enabled = false;
							menuItemEditCopyPattern.Enabled = false;
						}
					}
					picModelName.Refresh();
					picTimeLine.Refresh();
				}
				else
				{
					keys = System.Windows.Forms.Control.ModifierKeys;
					bModelResize = false;
					bPatternResize = false;
					onPattern = false;
					// Hover test: a band from 5 px above to 1 px below a lane bottom means height
					// resize. Otherwise, on the timeline, the last pattern in list order under the
					// pointer wins, and its right 4 px mean resize unless Ctrl or Shift is held.
					for ( i = 1; i < timeline.Models.Count ; i++ )
					{
						model = (Model)timeline.Models[i];
						if ( model.Bottom - 5 <= mouseY && mouseY <= model.Bottom+1 )
						{
							bModelResize = true;
							picResize = pic;
						}
						else
						{
							if ( pic == picTimeLine )
							{
								for ( j = model.Patterns.Count - 1 ; j >= 0 ; j-- )
								{
									pattern = (Pattern)model.Patterns[j];
									if ( mouseX >= pattern.Left && mouseX <= pattern.Right && mouseY >= pattern.Top && mouseY <= pattern.Bottom
										&& model.Top+1 < mouseY && mouseY < model.Bottom - 5 )
									{
										if ( mouseX >= pattern.Right - 4  && (keys & System.Windows.Forms.Keys.Control) != System.Windows.Forms.Keys.Control 
											&& (keys & System.Windows.Forms.Keys.Shift) != System.Windows.Forms.Keys.Shift )
											bPatternResize = true;
										else
											onPattern = true;
										break;
									}
								}
							}
						}
					}
					// Move and height cursors are checked before the resize cursor, so they take
					// precedence when several flags are set across lanes.
					if ( bModelResize )
						pic.Cursor = Cursors.HSplit;
					else if ( onPattern )
						pic.Cursor = Cursors.SizeAll;
					else if ( bPatternResize )
						pic.Cursor = Cursors.SizeWE;
					else
						pic.Cursor = Cursors.Default;
				}
			}
		}

		/// <summary>
		/// Returns a pattern of the given type under (x, y), or null. Within a lane the last
		/// pattern in list order is taken; the break leaves only the inner loop, so a hit in a
		/// later lane replaces an earlier one.
		/// </summary>
		private MetMotMk.Pattern PatternOver(MetMotMk.Patterns.Type type, int x, int y)
		{
			Pattern padPattern;
			Model padModel;
			int i, j;
			Pattern hitPattern = null;

			padModel = null;
			padPattern = null;
			hitPattern = null;
			for ( i = 1 ; i < timeline.Models.Count ; i++ )
			{
				padModel = (Model)timeline.Models[i];
				for ( j = padModel.Patterns.Count - 1 ; j >= 0 ; j-- )
				{
					padPattern = (Pattern)padModel.Patterns[j];
					if ( x >= padPattern.Left && x <= padPattern.Right && y >= padPattern.Top && y <= padPattern.Bottom
						&& padModel.Top < y && y < padModel.Bottom && padPattern.Type == type )
					{
						hitPattern = padPattern;
						break;
					}
				}
			}
			return hitPattern;
		}

		/// <summary>
		/// Commits a lane height drag as an undoable resize with a 30 px floor. Height 80 pressed
		/// at 200 and released at 260 gives 140, and released at 100 gives −20, raised to 30. A
		/// release at the press row changes nothing.
		/// </summary>
		private void ModelResizeEnd(int mouseY)
		{
			int h1, h2;
			mouseDown = false;
			picResize.Cursor = Cursors.Default;
			if ( mouseDownY != mouseY )
			{
				h1 = selectedModel.Height;
				h2 = selectedModel.Height - (mouseDownY - mouseY);
				if ( h2 < 30 )
					h2 = 30;
				Exec(new Edit.ModelResize(this, timeline, selectedModel, h1, h2) );
			}
		}

		private void picModelName_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if ( mouseDown )
			{
				ModelResizeEnd(e.Y);
			}
		}

		/// <summary>
		/// Finishes whatever the press started. The timer always stops, a height drag ends first,
		/// then exactly one of move, resize, select or pan is completed.
		/// </summary>
		private void picTimeLine_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Pattern pattern;
			int i;
			SMF.Position newPos, padPos;
			int oldTop;
			int movTop;
			bool isPatternOnly;
			int div;
			int diffTick;
			int diffTop;
			bool useGridAttr;
			double gridWidth;
			int stepTicks;
			System.Windows.Forms.Keys keys = System.Windows.Forms.Control.ModifierKeys;
			
			pattern = null;

			timerTimeLineDrag.Enabled = false;
			if ( mouseDown )
			{
				ModelResizeEnd(e.Y);
			}
			if ( patternMoving )
			{
				patternMoving = false;
				beginMoving = false;
				picTimeLine.Cursor = Cursors.Default;
				// A release at the press point is a plain click, so no edit is recorded.
				if ( e.X != mouseDownX || e.Y != mouseDownY )
				{
					timeline.Changed = true;
					oldTop = selectedPatterns.Top;
					// newPos ends as the leftmost Begin tick of the selection; movTop is the
					// highest lane Top among them, used as a ceiling for vertical moves.
					newPos = new Position(timeline.smf);
					newPos.GlobalTick = (int)Math.Round(selectedPatterns.Right * timeline.smf.MaxTick/(double)picTimeLine.Width);
					movTop = selectedPatterns.Top;
					for ( i = 0 ; i < selectedPatterns.Count ; i++ )
					{
						pattern = selectedPatterns.GetPatternAt(i);
						if ( pattern.Model.Top < movTop )
							movTop = pattern.Model.Top;
						if ( newPos.GlobalTick > pattern.Begin.GlobalTick )
							newPos.GlobalTick = pattern.Begin.GlobalTick;
					}

					isPatternOnly = selectedPatterns.MultiModel();

					// The selection box is moved by the pixel delta and clamped to 0 and width −
					// 10, matching the preview's left clamp.
					selectedPatterns.Left = selectedPatterns.Left + (e.X - mouseDownX);
					if ( !isPatternOnly )
					{
						selectedPatterns.Top = selectedPatterns.Top + (e.Y - mouseDownY);
						if ( selectedPatterns.Top < movTop )
							selectedPatterns.Top = movTop;
					}

					if ( selectedPatterns.Left < 0 )
						selectedPatterns.Left = 0;
					if ( selectedPatterns.Left > picTimeLine.Width - 10 )
						selectedPatterns.Left = picTimeLine.Width - 10;

					diffTop = 0;
					if ( !isPatternOnly )
					{
						diffTop = selectedPatterns.Top - oldTop;
					}

					padPos = new SMF.Position(timeline.smf);
					// Same conversion and snapping as the paint preview, so the committed position
					// is the one the ghost showed.
					padPos.GlobalTick = (int)Math.Round(selectedPatterns.Left*timeline.smf.MaxTick/(double)picTimeLine.Width);
					if ( (keys & System.Windows.Forms.Keys.Control) == System.Windows.Forms.Keys.Control )
					{
						padPos.Tick = 0;
					}
					else if (toolBtnGrid.CheckState == System.Windows.Forms.CheckState.Checked)
					{
						div = 1 << toolCmdGrid.SelectedIndex;
						gridWidth = timeline.smf.Header.DeltaTime / (double)div;
						if ( config.Edit.GridClickOnLine )
							stepTicks = (int)Math.Round((int)Math.Round(padPos.Tick / gridWidth) * gridWidth);
						else
							stepTicks = (int)Math.Round((int)(padPos.Tick / gridWidth) * gridWidth);
						Debug.WriteLine(string.Format("MouseUp; tick = {0}", stepTicks));
						padPos.Tick = stepTicks;
					}
					diffTick = padPos.GlobalTick - newPos.GlobalTick;

					useGridAttr = false;
					// Ctrl or the grid marks the move as snapped for the PatternMove operation.
					if ( (keys & System.Windows.Forms.Keys.Control) == System.Windows.Forms.Keys.Control ||  toolBtnGrid.CheckState == System.Windows.Forms.CheckState.Checked)
						useGridAttr = true;
			
					Exec(new Edit.PatternMove(this, timeline, diffTick, diffTop, selectedPatterns, useGridAttr) );
				}
				picModelName.Refresh();
				picTimeLine.Refresh();
			}
			else if ( patternResizing )
			{
				patternResizing = false;
				beginMoving = false;
				picTimeLine.Cursor = Cursors.Default;
				if ( e.X != mouseDownX || e.Y != mouseDownY )
				{
					timeline.Changed = true;
					// Resize passes the raw pixel delta; the operation converts it.
					Exec(new Edit.PatternResize(this, timeline, e.X - mouseDownX, selectedPattern) );
				}
				picModelName.Refresh();
				picTimeLine.Refresh();
			}
			else if ( selecting )
			{
				selecting = false;
				picModelName.Refresh();
				picTimeLine.Refresh();
			}
			else if ( panScrollDrag )
			{
				panScrollDrag = false;
				panCenter.Hide();
				timerTimeLineDrag.Enabled = false;
				picTimeLine.Cursor = Cursors.Default;
			}
			else if ( panScrollReady )
			{
				// A middle release at the press point switches to free panning, which follows the
				// pointer until another click or PanScrollStop.
				if ( e.X == mouseDownX && e.Y == mouseDownY )
				{
					panScrollReady = false;
					panScrollFree = true;
					timerTimeLineDrag.Enabled = true;
					picTimeLine.Cursor = Cursors.NoMove2D;
				}
			}
		}

		/// <summary>
		/// Ends drag or free panning and hides the marker. It does nothing when neither is active
		/// and leaves panScrollReady as it is.
		/// </summary>
		public  void PanScrollStop()
		{
			if ( panScrollFree || panScrollDrag )
			{
				panScrollFree = false;
				panScrollDrag = false;
				panCenter.Hide();
				timerTimeLineDrag.Enabled = false;
				picTimeLine.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Enables the select-by-type entries for each pattern type the lane holds; it never
		/// disables them, so callers first reset them as ModelSelect does. Each type has one bit,
		/// and the scan stops once all seven bits (0x7f) are set.
		/// </summary>
		private void SelectPatternMenuUpdate(MetMotMk.Model model)
		{
			int enableFlag;
			int i;
			Pattern pattern = null;

			if ( model.Patterns.Count > 0 )
			{
				menuItemSelectPattern.Enabled = true;
				menuItemEditSelectPattern.Enabled = true;
				menuItemSelectAllPattern.Enabled = true;
				menuItemEditSelectAllPattern.Enabled = true;
				enableFlag = 0;
				for ( i = 0 ; i < model.Patterns.Count ; i++ )
				{
					pattern = (Pattern)model.Patterns[i];
					switch ( pattern.Type )
					{
						case Patterns.Type.VPD:
							if ( (enableFlag & 0x01) == 0 )
							{
								menuItemSelectPosePattern.Enabled = true;
								menuItemEditSelectPosePattern.Enabled = true;
								enableFlag |= 0x01;
							}
							break;
						case Patterns.Type.VMD:
							if ( (enableFlag & 0x02) == 0 )
							{
								menuItemSelectMotionPattern.Enabled = true;
								menuItemEditSelectMotionPattern.Enabled = true;
								enableFlag |= 0x02;
							}
							break;
						case Patterns.Type.Container:
							if ( (enableFlag & 0x04) == 0 )
							{
								menuItemSelectPatternContainer.Enabled = true;
								menuItemEditSelectPatternContainer.Enabled = true;
								enableFlag |= 0x04;
							}
							break;
						case Patterns.Type.MIDI:
							if ( (enableFlag & 0x10) == 0 )
							{
								menuItemSelectMIDIPattern.Enabled = true;
								menuItemEditSelectMIDIPattern.Enabled = true;
								enableFlag |= 0x10;
							}
							break;
						case Patterns.Type.Shortcut:
							if ( (enableFlag & 0x20) == 0 )
							{
								menuItemSelectShortcutPattern.Enabled = true;
								menuItemEditSelectShortcutPattern.Enabled = true;
								enableFlag |= 0x20;
							}
							break;
						case Patterns.Type.Lip:
							if ( (enableFlag & 0x08) == 0 )
							{
								menuItemSelectLipPattern.Enabled = true;
								menuItemEditSelectLipPattern.Enabled = true;
								enableFlag |= 0x08;
							}
							break;
						case Patterns.Type.Comment:
							if ( (enableFlag & 0x40) == 0 )
							{
								menuItemSelectCommentPattern.Enabled = true;
								menuItemEditSelectCommentPattern.Enabled = true;
								enableFlag |= 0x40;
							}
							break;
					}
					if ( (enableFlag & 0x7f) == 0x7f )
						break;
				}
			}
		}

		/// <summary>
		/// Selects the lane under mouseY and rebuilds the model menus from scratch. A hit inside a
		/// lane (Top + 1 to Bottom − 5) selects it; a hit in the bottom band also selects it and,
		/// for lanes after 0, starts a height drag. isEqual is true when the selected lane changed.
		/// </summary>
		public void ModelSelect(System.Int32 mouseY, System.Boolean mouseClick, System.Boolean modelClick)
		{
			Model model = null;

			if ( !txtInputName.Visible )
			{
				menuItemDeleteModel.Enabled = false;
				menuItemModelNameChange.Enabled = false;
				menuItemEditDeleteModel.Enabled = false;
				menuItemEditModelNameChange.Enabled = false;
				menuItemFileOpenVPD.Enabled = false;
				menuItemOpenVPD.Enabled = false;
				menuItemSaveModelVMD.Enabled = false;
				menuItemFileSaveModelVMD.Enabled = false;

				menuItemSelectPattern.Enabled = false;
				menuItemEditSelectPattern.Enabled = false;
				menuItemSelectAllPattern.Enabled = false;
				menuItemEditSelectAllPattern.Enabled = false;
				menuItemSelectPosePattern.Enabled = false;
				menuItemEditSelectPosePattern.Enabled = false;
				menuItemSelectMotionPattern.Enabled = false;
				menuItemEditSelectMotionPattern.Enabled = false;
				menuItemSelectPatternContainer.Enabled = false;
				menuItemEditSelectPatternContainer.Enabled = false;
				menuItemSelectLipPattern.Enabled = false;
				menuItemEditSelectLipPattern.Enabled = false;
				menuItemSelectMIDIPattern.Enabled = false;
				menuItemEditSelectMIDIPattern.Enabled = false;
				menuItemSelectShortcutPattern.Enabled = false;
				menuItemEditSelectShortcutPattern.Enabled = false;
				menuItemSelectCommentPattern.Enabled = false;
				menuItemEditSelectCommentPattern.Enabled = false;

				int i;
				bool isEqual = false;
				for ( i = 0 ; i < timeline.Models.Count ; i++ )
				{
					model = (Model)timeline.Models[i];
					if ( model.Top + 1 < mouseY && mouseY < model.Bottom - 5 )
					{
						model.Selected = true;
						if ( selectedModel != model )
							isEqual = true;
						selectedModel = model;
						selectedModelIndex = i;
						menuItemDeleteModel.Enabled = true;
						menuItemModelNameChange.Enabled = true;
						menuItemEditDeleteModel.Enabled = true;
						menuItemEditModelNameChange.Enabled = true;
						// Loading, and select-by-type, are not offered on lane 0.
						if ( i > 0 )
						{
							menuItemFileOpenVPD.Enabled = true;
							menuItemOpenVPD.Enabled = true;
							SelectPatternMenuUpdate(model);
						}
						menuItemSaveModelVMD.Enabled = true;
						menuItemFileSaveModelVMD.Enabled = true;
					}
					else
						model.Selected = false;

					if ( model.Bottom - 5 <= mouseY && mouseY <= model.Bottom+1 )
					{
						model.Selected = true;
						if ( selectedModel != model )
							isEqual = true;
						selectedModel = model;
						selectedModelIndex = i;
						if ( i > 0 )
						{
							mouseDownY = mouseY;
							mouseMoveY = mouseY;
							mouseDY = model.Bottom - mouseDownY;
							mouseDown = true;
							picModelName.Cursor = Cursors.HSplit;
						}
						else
						{
							picModelName.Cursor = Cursors.Default;
						}
					}
					else
						picModelName.Cursor = Cursors.Default;

				}

				// Only a name-column click into a different lane moves the paste and open target,
				// to 10 px below that lane's top.
				if ( modelClick && isEqual )
				{
					lastTimeLineMouseDownY = selectedModel.Top + 10;
				}

				if ( selectedModel != null )
				{
					// Keyboard selection scrolls the lane into view. If its top is below the
					// view's bottom − 30, its bottom is placed 20 px above the view bottom; if it
					// is above the view, its top is placed at the view top.
					if ( !mouseClick )
					{
						int goTop;

						goTop = -splitTimeLine.Panel2.AutoScrollPosition.Y;
						if ( selectedModel.Top > goTop + splitTimeLine.Panel2.Height - 30 )
						{
							goTop = selectedModel.Bottom - splitTimeLine.Panel2.Height + 20;
						}
						else if ( selectedModel.Bottom < goTop + 30 || selectedModel.Top < goTop )
						{
							goTop = selectedModel.Top;
						}
						System.Drawing.Point scrollTo = this.splitTimeLine.Panel2.AutoScrollPosition;
						scrollTo = new System.Drawing.Point(-scrollTo.X, goTop);
						this.splitTimeLine.Panel2.AutoScrollPosition = scrollTo;
						picModelName.Top = picTimeLine.Top;
						picTimeLine.Refresh();
					}
				}
				picModelName.Refresh();
			}
		}

		/// <summary>
		/// Overload for timeline clicks and drops: no auto-scroll and no change of the paste
		/// target.
		/// </summary>
		public void ModelSelect(System.Int32 mouseY )
		{
			ModelSelect(mouseY, true, false);
		}

		/// <summary>
		/// Press on the timeline. It clears the keyboard range, selects the lane, disables pattern
		/// commands until a hit re-enables them, then handles middle panning or pattern picking and
		/// cursor placement.
		/// </summary>
		private void picTimeLine_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Pattern pattern = null;
			Pattern rangePattern = null;
			Pattern anchor = null;
			int i, k, m;
			int left, top, right, bottom, tmp;
			bool bFind;
			System.Windows.Forms.Keys keys = System.Windows.Forms.Control.ModifierKeys;
			Model tmpModel = null;

			selStartPosition = null;

			splitTimeLine.Focus();

			lastTimeLineMouseDownX = e.X;
			lastTimeLineMouseDownY = e.Y;

			ModelSelect(e.Y);

			menuItemMoveToTop.Enabled = false;
			menuItemMoveToBottom.Enabled = false;
			menuItemViewMoveToTop.Enabled = false;
			menuItemViewMoveToBottom.Enabled = false;

			menuItemDeletePattern.Enabled = false;
			menuItemEditDeletePattern.Enabled = false;
			menuItemSaveModelVMD.Enabled = false;
			menuItemFileSaveModelVMD.Enabled = false;
			
			menuItemEditPattern.Enabled = false;
			menuItemEditEditPattern.Enabled = false;

			menuItemCutPattern.Enabled = false;
			menuItemCopyPattern.Enabled = false;
			menuItemEditCutPattern.Enabled = false;
			menuItemEditCopyPattern.Enabled = false;

			mouseDownY = e.Y;
			mouseMoveY = e.Y;
			mouseDownX = e.X;
			mouseMoveX = e.X;

			if ( e.Button == System.Windows.Forms.MouseButtons.Middle )
			{
				// A middle press toggles: it ends any active pan, or arms a new one with the
				// marker centred on the point (24 px box, offset 12).
				if ( panScrollFree || panScrollDrag )
				{
					panCenter.Hide();
					picTimeLine.Cursor = Cursors.Default;
					panScrollDrag = false;
					panScrollFree = false;
				}
				else
				{
					System.Drawing.Point panScrollPoint = new System.Drawing.Point(e.X, e.Y);
					panScrollCenterPoint = picTimeLine.PointToScreen(panScrollPoint);

					System.Drawing.Point screenCenter = new System.Drawing.Point(e.X-12, e.Y-12);
					System.Drawing.Point screenLeftTop = picTimeLine.PointToScreen(screenCenter);
					panCenter.Width = 24;
					panCenter.Height = 24;
					panCenter.Left = screenLeftTop.X;
					panCenter.Top = screenLeftTop.Y;
					panCenter.Show();
					ShowMe();
					picTimeLine.Cursor = Cursors.NoMove2D;
					panScrollReady = true;
				}
			}
			else
			{
				PanScrollStop();
				bFind = false;
				patternResizing = false;
				// Only the selected lane's patterns are hit-tested, last to first so the pattern
				// drawn on top is found first. The lane's bottom band is excluded because it
				// belongs to height resizing.
				for ( i = selectedModel == null ? -1 : selectedModel.Patterns.Count - 1 ; i >= 0 ; i-- )
				{
					pattern = (Pattern)selectedModel.Patterns[i];
					if ( e.X >= pattern.Left && e.X <= pattern.Right && e.Y >= pattern.Top && e.Y <= pattern.Bottom
						&& selectedModel.Top + 1 < e.Y && e.Y < selectedModel.Bottom - 5 )
					{
						bFind = true;
						bool isUnselect = false;
						if ( e.Button == System.Windows.Forms.MouseButtons.Right )
						{
							// Right-click keeps an existing multi-selection when the clicked
							// pattern is already in it, so the context menu acts on the whole
							// group.
							if ( pattern.Selected )
							{
							}
							else
							{
								selectedPatterns.Clear();
								selectedPatterns.AddPattern(pattern);
							}
							selectedPattern = pattern;
							selectedPatternIndex = i;
						}
						else if ( e.Button == System.Windows.Forms.MouseButtons.Left )
						{
							// Ctrl toggles one pattern. Removing it sets isUnselect so no move
							// starts from this press.
							if ( (keys & System.Windows.Forms.Keys.Control) == System.Windows.Forms.Keys.Control )
							{
								if ( pattern.Selected )
								{
									selectedPatterns.RemovePattern( pattern );
									isUnselect = true;
								}
								else
								{
									selectedPatterns.AddPattern(pattern);
									selectedPattern = pattern;
									selectedPatternIndex = i;
								}
							}
							else if ( (keys & System.Windows.Forms.Keys.Shift) == System.Windows.Forms.Keys.Shift )
							{
								// Shift selects a range from the anchor (last clicked pattern, or
								// this one) to the clicked pattern. Patterns whose Left and lane
								// Top both lie between the two are selected, across lanes from 1
								// up.
								selectedPatterns.Clear();
								anchor = selectedPattern != null ? selectedPattern : pattern;
								left = anchor.Left;
								right	 = pattern.Left;
								if ( left > right )
								{
									tmp = left;
									left = right;
									right = tmp;
								}
								top = anchor.Model.Top;
								bottom = pattern.Model.Top;
								if ( top > bottom )
								{
									tmp = top;
									top = bottom;
									bottom = tmp;
								}
							
								for ( m = 1 ; m < timeline.Models.Count ; m++ )
								{
									tmpModel = (Model)timeline.Models[m];
									for ( k = 0 ; k < tmpModel.Patterns.Count ; k++ )
									{
										rangePattern = (Pattern)tmpModel.Patterns[k];
										if ( rangePattern.Left >= left && rangePattern.Left <= right && rangePattern.Model.Top >= top && rangePattern.Model.Top <= bottom )
										{
											selectedPatterns.AddPattern(rangePattern);
										}
									}
								}
							}
							else
							{
								// A plain click on a selected pattern keeps the group, so the
								// whole selection can be dragged. A press in the right 4 px starts
								// a resize instead of a move.
								if ( pattern.Selected )
								{
								}
								else
								{
									selectedPatterns.Clear();
									selectedPatterns.AddPattern(pattern);
								}
								selectedPattern = pattern;
								selectedPatternIndex = i;
								if ( e.X >= pattern.Right - 4 )
								{
									patternResizing = true;
								}
							}
						}
						// The grab offset lets the preview keep the selection's corner where it
						// was relative to the pointer.
						mouseDY = selectedPatterns.Top - mouseDownY;
						mouseDX = selectedPatterns.Left - mouseDownX;
						if ( isUnselect )
							patternMoving = false;
						else
						{
							if ( patternResizing )
							{
								patternMoving = false;
								beginMoving = false;
								picModelName.Cursor = Cursors.SizeWE;
							}
							else
							{
								patternMoving = true;
								beginMoving = false;
								picModelName.Cursor = Cursors.SizeAll;
							}
							timerTimeLineDrag.Enabled = true;
							menuItemMoveToTop.Enabled = true;
							menuItemMoveToBottom.Enabled = true;
							menuItemViewMoveToTop.Enabled = true;
							menuItemViewMoveToBottom.Enabled = true;
							
							menuItemDeletePattern.Enabled = true;
							menuItemEditDeletePattern.Enabled = true;
							
							menuItemEditPattern.Enabled = true;
							menuItemEditEditPattern.Enabled = true;

							menuItemCutPattern.Enabled = true;
							menuItemCopyPattern.Enabled = true;
							menuItemEditCutPattern.Enabled = true;
							menuItemEditCopyPattern.Enabled = true;
						}
						menuItemSaveModelVMD.Enabled = true;
						menuItemFileSaveModelVMD.Enabled = true;

						break;
					}
				}
			

				// The cursor always jumps to the click, snapped by Ctrl or grid like other
				// placements.
				position.GlobalTick = (int)Math.Round(timeline.smf.MaxTick * (e.X/(double)picGauge.Width));
				if ( (keys & System.Windows.Forms.Keys.Control) == System.Windows.Forms.Keys.Control )
				{
					position.Tick = 0;
				}
				else if (toolBtnGrid.CheckState == System.Windows.Forms.CheckState.Checked)
				{
					int divGrid = 1 << toolCmdGrid.SelectedIndex;
					double gridWidth = timeline.smf.Header.DeltaTime / (double)divGrid;
					if ( config.Edit.GridClickOnLine )
						position.Tick = (int)Math.Round((int)Math.Round(position.Tick / gridWidth) * gridWidth);
					else
						position.Tick = (int)Math.Round((int)(position.Tick / gridWidth) * gridWidth);
				}
				// On empty space the rubber band starts from the snapped cursor pixel rather than
				// the raw click.
				if ( !bFind )
				{
					lastTimeLineMouseDownX = (int)Math.Round(position.GlobalTick * timeline.PixelsPerTick() * timeline.tickScale);
					mouseDownX = lastTimeLineMouseDownX;
				}

				txtPosition.Text = position.ToString();
				// Ticks per beat of the current signature: DeltaTime 480 with denominator 8 gives
				// /240.
				lblDeltaTime.Text = string.Format("/{0:D}", timeline.smf.Header.DeltaTime*4/position.BeatInfo.dd);

				// An empty click clears the selection and starts a rubber band.
				if ( !bFind )
				{
					selectedPatterns.Clear();
					selecting = true;
					timerTimeLineDrag.Enabled = true;
				}

			}
			picTimeLine.Refresh();
		}

		/// <summary>
		/// Inserts a time signature at beat 1, tick 0 of the chosen measure. insertTrack only sets
		/// the dialog's minimum; the change itself goes to track 0.
		/// </summary>
		private void menuItemInsertBeat_Click(object sender, System.EventArgs e)
		{
            System.Int32 insertTrack = 1;
			SMF.BeatChange newBeat = null;
			SetBeatDialog setBeatDialog = null;
			SMF.Position maxPos = null;
			int i;
			object[] objs;
			SMF.BeatChange tempBc;
			SMF.Beat beat = null;

			tempBc = null;
			maxPos = new SMF.Position(timeline.smf);
			maxPos.GlobalTick = timeline.smf.MaxTick - 1;

			setBeatDialog = new SetBeatDialog();

			setBeatDialog.updownMeasureControl.Minimum = insertTrack;
			setBeatDialog.updownMeasureControl.Maximum = maxPos.Measure;
			setBeatDialog.updownMeasureControl.Value = position.Measure;
			System.Windows.Forms.DialogResult dr = setBeatDialog.ShowDialog();
			if ( dr == System.Windows.Forms.DialogResult.OK )
			{ 
				SMF.Position beatPos;
                beatPos = new Position(timeline.smf);
				beatPos.Measure = setBeatDialog.Measure;
				beatPos.Beat = 1;
				beatPos.Tick = 0;
				beat = new SMF.Beat();
                // cc is 96 / denominator, so 24 clocks for a quarter-note beat and 12 for an
                // eighth; bb is 8.
                beat.SetBeat(setBeatDialog.BeatNN, setBeatDialog.BeatDD, (96 / setBeatDialog.BeatDD), 8);
				newBeat = new SMF.BeatChange(beat, 0);
				newBeat.Measure = beatPos.Measure;
				newBeat.Tick = beatPos.GlobalTick;

				// Keeps BeatChanges in tick order: same tick asks to replace, the first later
				// change gets the new one inserted before it, and a declined replace still stops
				// the loop.
				for ( i = 0 ; i < timeline.smf.BeatChanges.Count ; i++ )
				{
					tempBc = (SMF.BeatChange)timeline.smf.BeatChanges[i];
					if ( tempBc.Tick == newBeat.Tick )
					{
						objs = new object[5] {beatPos.Measure, tempBc.BeatInfo.nn, tempBc.BeatInfo.dd, newBeat.BeatInfo.nn, newBeat.BeatInfo.dd};
                        if (System.Windows.Forms.MessageBox.Show(
                                    System.String.Format("{0:D}小節目に既に{1:D}/{2:D}拍子が設定されています。\n"
                                                        + "これを{3:D}/{4:D}拍子に変更しますか？", objs) , "拍子変更の上書き確認", System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
						{
                            ReplaceBeat(0, i, newBeat);
						}
						break;
					}
					else if ( tempBc.Tick > newBeat.Tick )
					{
						InsertBeat(0, i, newBeat);
						break;
					}
				}
				// Only a loop that ran to the end without a break appends at the end.
				if ( i == timeline.smf.BeatChanges.Count )
				{
					AddBeat(0, newBeat);
				}
			}
			ShowMe();
		}

		/// <summary>
		/// Inserts a tempo at the chosen measure, beat and tick, keeping TempoChanges ordered and
		/// asking before replacing one at the same tick. There is no append branch; the Assert
		/// states that the loop is expected to end by break.
		/// </summary>
		private void menuItemInsertTempo_Click(object sender, System.EventArgs e)
		{
			SetTempoDialog setTempoDialog = null;
			TempoChange newTempo;
			SMF.Position maxPos = null;
			int i;
			SMF.TempoChange tempTempo = null;

			maxPos = new SMF.Position(timeline.smf);
			maxPos.GlobalTick = timeline.smf.MaxTick - 1;

			setTempoDialog = new SetTempoDialog();
			setTempoDialog.smf = timeline.smf;
			// Dialog limits come from the cursor's signature: beat up to the denominator, tick up
			// to ticks per beat.
			setTempoDialog.updownBeatControl.Maximum = position.BeatInfo.dd;
			setTempoDialog.updownBeatControl.Value = position.Beat;
			setTempoDialog.updownTickControl.Maximum = (timeline.smf.Header.DeltaTime*4/position.BeatInfo.dd);
			setTempoDialog.updownTickControl.Value = position.Tick;
			setTempoDialog.lblTickControl.Text = "/" + setTempoDialog.updownTickControl.Maximum;
			setTempoDialog.updownMeasureControl.Maximum = maxPos.Measure;
			setTempoDialog.updownMeasureControl.Value = position.Measure;
			if ( setTempoDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK )
			{ 
				maxPos.Measure = setTempoDialog.Measure;
				maxPos.Beat = setTempoDialog.Beat;
				maxPos.Tick = setTempoDialog.Tick;
				newTempo = new TempoChange();
				newTempo.Tick = maxPos.GlobalTick;
				newTempo.Track = 0;
				newTempo.Tempo = setTempoDialog.Tempo;
				for ( i = 0 ; i < timeline.smf.TempoChanges.Count ; i++ )
				{
					tempTempo = (TempoChange)timeline.smf.TempoChanges[i];
					if ( tempTempo.Tick == newTempo.Tick )
					{
						if ( System.Windows.Forms.MessageBox.Show(
							System.String.Format("位置{0}に既にテンポ={1:F}が設定されています。\n"
							+ "これをテンポ={2:F}に変更しますか？", maxPos.ToString(), tempTempo.Tempo, newTempo.Tempo) , "テンポの上書き確認", System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
						{
							ReplaceTempo( 0, i, newTempo );
						}
						break;
					}
					else if ( tempTempo.Tick > newTempo.Tick )
					{
						InsertTempo( 0, i, newTempo );
						break;
					}
				}
				Debug.Assert( i < timeline.smf.TempoChanges.Count, "想定外の結果(ループは必ず break; で抜けるはず。)" );
			}
			ShowMe();
		}

		/// <summary>
		/// Focuses the timeline so arrow keys reach it, and merges this form's tool strip into the
		/// main window while active.
		/// </summary>
		private void TimeLineForm_Activated(object sender, System.EventArgs e)
		{
			splitTimeLine.Focus();
			MergeToolbar();
		}

		private void TimeLineForm_Deactivate(object sender, System.EventArgs e)
		{
			PanScrollStop();
			RevertMergeToolbar();
		}

		/// <summary>
		/// Public repaint of all three pictures after outside changes.
		/// </summary>
		public void UpdateTimeLine()
		{
			this.picTimeLine.Refresh();
			this.picGauge.Refresh();
			this.picModelName.Refresh();
		}

		private void menuItemEditAddModel_Click(object sender, System.EventArgs e)
		{
			menuItemAddModel_Click(sender, e);
		}

		private void menuItemEditDeleteModel_Click(object sender, System.EventArgs e)
		{
			menuItemDeleteModel_Click(sender, e);
		}

		private void menuItemEditModelNameChange_Click(object sender, System.EventArgs e)
		{
			menuItemModelNameChange_Click(sender, e);
		}

		private void menuItemEditInsertBeat_Click(object sender, System.EventArgs e)
		{
			menuItemInsertBeat_Click(sender, e);
		}

		private void menuItemEditInsertTempo_Click(object sender, System.EventArgs e)
		{
			menuItemInsertTempo_Click(sender, e);
		}
		
		private void menuItemOpenVPD_Click(object sender, System.EventArgs e)
		{
			OpenVPD(sender, e, this.position);
		}

		private void menuItemFileOpenVPD_Click(object sender, System.EventArgs e)
		{
			OpenVPD(sender, e, this.position);
		}

		/// <summary>
		/// Opens the pose dialog with begin at loadPos and end one beat later (DeltaTime × 4 /
		/// denominator; 480 × 4 / 4 adds 480). A given file name is preloaded. selectedModel must
		/// be set, since the accepted pattern is added to it.
		/// </summary>
		private void OpenVPD(object sender, System.EventArgs e, SMF.Position loadPos, System.String filename)
		{
			PoseDataDialog pDlg;
			Pattern pattern;
			SMF.Position repeatPos, maxPos;

			maxPos = null;
			repeatPos = null;
			pDlg = null;
			pattern = null;

			maxPos = new SMF.Position(timeline.smf);
			maxPos.GlobalTick = timeline.smf.MaxTick-1;

			repeatPos = new SMF.Position(timeline.smf);
			repeatPos.GlobalTick = loadPos.GlobalTick+this.timeline.smf.Header.DeltaTime*4/loadPos.BeatInfo.dd;

			pDlg = new PoseDataDialog();
			pDlg.timeline = this.timeline;
			pDlg.config = this.config;
			if ( filename != null )
			{
				pDlg.OpenVPD(filename);
			}

			pDlg.updownBeginBeatControl.Maximum = loadPos.BeatInfo.dd;
			pDlg.updownBeginBeatControl.Value = loadPos.Beat;
			pDlg.updownBeginTickControl.Maximum = (int)(timeline.smf.Header.DeltaTime*4/loadPos.BeatInfo.dd);
			pDlg.updownBeginTickControl.Value = loadPos.Tick;
			pDlg.lblBeginTickControl.Text = "/" + pDlg.updownBeginTickControl.Maximum;

			pDlg.lblRepeatTickControl.Text = "/" + pDlg.updownBeginTickControl.Maximum;

			pDlg.updownBeginMeasureControl.Maximum = maxPos.Measure;
			pDlg.updownBeginMeasureControl.Value = loadPos.Measure;

			pDlg.updownEndBeatControl.Maximum = repeatPos.BeatInfo.dd;
			pDlg.updownEndBeatControl.Value = repeatPos.Beat;
			pDlg.updownEndTickControl.Maximum = (int)(timeline.smf.Header.DeltaTime*4/repeatPos.BeatInfo.dd);
			pDlg.updownEndTickControl.Value = repeatPos.Tick;
			pDlg.lblEndTickControl.Text = "/" + pDlg.updownEndTickControl.Maximum;
			pDlg.updownEndMeasureControl.Maximum = maxPos.Measure;
			pDlg.updownEndMeasureControl.Value = repeatPos.Measure;

			if ( pDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK )
			{
				pattern = pDlg.pattern;
				pattern.ModelName = selectedModel.Name.Copy();
				pattern.timeline = timeline;
				// Patterns from the context menu or a drop start at the clicked Y; the File menu
				// places them 10 px into the lane.
				if ( sender == menuItemOpenVPD || sender == picTimeLine )
					pattern.Top = lastTimeLineMouseDownY;
				else
					pattern.Top = selectedModel.Top+10;
				pattern.Height = 30;
				Exec( new Edit.OpenVPD( this, timeline, selectedModel, pattern) );
			}
		}
		private void OpenVPD(object sender, System.EventArgs e, SMF.Position loadPos)
		{
			OpenVPD(sender, e, loadPos, null);
		}

		private void menuItemMoveToTop_Click(object sender, System.EventArgs e)
		{
			// Pattern order is drawing order: the last entry is drawn on top and hit first. Both
			// moves change the list of the pattern's own model directly, not through Exec; the
			// selected lane may be another one by now.
			if ( selectedPattern != null )
			{
				selectedPattern.Model.Patterns.RemoveAt(selectedPatternIndex);
				selectedPattern.Model.AddPattern(selectedPattern);
				// Keeps the index on the moved entry so a later reorder removes the right element.
				selectedPatternIndex = selectedPattern.Model.Patterns.Count - 1;
				timeline.Changed = true;
				picTimeLine.Refresh();
			}
		}

		private void menuItemMoveToBottom_Click(object sender, System.EventArgs e)
		{
			if ( selectedPattern != null )
			{
				selectedPattern.Model.Patterns.RemoveAt(selectedPatternIndex);
				selectedPattern.Model.Patterns.Insert(0, selectedPattern);
				selectedPatternIndex = 0;
				timeline.Changed = true;
				picTimeLine.Refresh();
			}
		}

		private void menuItemViewMoveToTop_Click(object sender, System.EventArgs e)
		{
			menuItemMoveToTop_Click(sender, e);
		}

		private void menuItemViewMoveToBottom_Click(object sender, System.EventArgs e)
		{
			menuItemMoveToBottom_Click(sender, e);
		}

		/// <summary>
		/// Deletion is undoable; afterwards the single-pattern selection is cleared and the
		/// commands need a new selection.
		/// </summary>
		private void menuItemDeletePattern_Click(object sender, System.EventArgs e)
		{
			if ( selectedPatterns.Count > 0 )
			{
				Exec( new Edit.PatternDelete(this, timeline, selectedPatterns) );
				menuItemDeletePattern.Enabled = false;
				menuItemEditDeletePattern.Enabled = false;
				menuItemCutPattern.Enabled = false;
				menuItemCopyPattern.Enabled = false;
				menuItemEditCutPattern.Enabled = false;
				menuItemEditCopyPattern.Enabled = false;
				selectedPattern = null;
				selectedPatternIndex = 0;
				timeline.Changed = true;
				picTimeLine.Refresh();
			}
		}

		private void menuItemEditDeletePattern_Click(object sender, System.EventArgs e)
		{
			menuItemDeletePattern_Click(sender, e);
		}

		private void menuItemSaveModelVMD_Click(object sender, System.EventArgs e)
		{
			saveFileDialog1.InitialDirectory = config.Path.MMD_Motion;
			saveFileDialog1.Filter = "Vocaloid Pattern Data files|*.vmd|すべてのファイル|*.*";
			saveFileDialog1.Title = "モーションデータ保存";
			saveFileDialog1.FileName = "";

			if ( saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK )
			{
				// Lane 0 is saved by the main form's metronome export; other lanes save their own
				// motion.
				if ( selectedModelIndex == 0 )
				{
					SaveMetronomeMotion(saveFileDialog1.FileName);
				}
				else
				{
					selectedModel.SaveVMD(saveFileDialog1.FileName);
				}
			}
		}

		private void menuItemFileSaveModelVMD_Click(object sender, System.EventArgs e)
		{
			menuItemSaveModelVMD_Click(sender, e);
		}

		/// <summary>
		/// Fills the pose dialog from selectedPattern's begin, end and repeat step. Tick fields
		/// allow at most one less than ticks per beat. It relies on selectedPattern being set,
		/// which the MouseDown pattern hit guarantees before enabling this command.
		/// </summary>
		private void menuItemEditPattern_Click(object sender, System.EventArgs e)
		{
			PoseDataDialog pDlg;
			int interval;
			SMF.Position maxPos;
			Pattern oldPattern;
			Pattern newPattern;

			pDlg = null;
			newPattern = null;
			maxPos = new SMF.Position(timeline.smf);
			maxPos.GlobalTick = timeline.smf.MaxTick-1;

			// The dialog edits a copy, so キャンセル leaves selectedPattern as it was. The old and
			// new versions are both passed to the undoable edit.
			oldPattern = selectedPattern.Copy();

			pDlg = new PoseDataDialog();
			pDlg.timeline = this.timeline;
			pDlg.config = this.config;
			pDlg.pattern = selectedPattern.Copy();
			
			pDlg.txtVPDFileControl.Text = selectedPattern.vpd.FileName;

			pDlg.updownBeginBeatControl.Maximum = selectedPattern.Begin.BeatInfo.dd;
			pDlg.updownBeginBeatControl.Value = selectedPattern.Begin.Beat;
			interval = timeline.smf.Header.DeltaTime * 4 / selectedPattern.Begin.BeatInfo.dd;
			pDlg.updownBeginTickControl.Maximum = interval - 1;
			pDlg.updownBeginTickControl.Value = selectedPattern.Begin.Tick;
			pDlg.lblBeginTickControl.Text = "/" + interval;
			pDlg.updownBeginMeasureControl.Maximum = maxPos.Measure;
			pDlg.updownBeginMeasureControl.Value = selectedPattern.Begin.Measure;
			pDlg.txtBeginShiftTickControl.Text = selectedPattern.Begin.ShiftTick.ToString();
			pDlg.txtBeginShiftFrameControl.Text = selectedPattern.Begin.ShiftFrame.ToString();
		
			pDlg.checkNoLengthControl.Checked = selectedPattern.NoLength;

			pDlg.updownEndBeatControl.Maximum = selectedPattern.End.BeatInfo.dd;
			pDlg.updownEndBeatControl.Value = selectedPattern.End.Beat;
			interval = timeline.smf.Header.DeltaTime * 4 / selectedPattern.End.BeatInfo.dd;
			pDlg.updownEndTickControl.Maximum = interval - 1;
			pDlg.updownEndTickControl.Value = selectedPattern.End.Tick;
			pDlg.lblEndTickControl.Text = "/" + interval;
			pDlg.updownEndMeasureControl.Maximum = maxPos.Measure;
			pDlg.updownEndMeasureControl.Value = selectedPattern.End.Measure;
			pDlg.txtEndShiftTickControl.Text = selectedPattern.End.ShiftTick.ToString();
			pDlg.txtEndShiftFrameControl.Text = selectedPattern.End.ShiftFrame.ToString();

			pDlg.updownRepeatBeatControl.Maximum = selectedPattern.Begin.BeatInfo.dd;
			pDlg.updownRepeatBeatControl.Value = selectedPattern.Step.Beat;
			interval = timeline.smf.Header.DeltaTime * 4 / selectedPattern.Begin.BeatInfo.dd;
			pDlg.updownRepeatTickControl.Maximum = interval - 1;
			pDlg.updownRepeatTickControl.Value = selectedPattern.Step.Tick;
			pDlg.lblRepeatTickControl.Text = "/" + interval;
			pDlg.updownRepeatMeasureControl.Maximum = maxPos.Measure;
			pDlg.updownRepeatMeasureControl.Value = selectedPattern.Step.Measure;
			pDlg.txtRepeatControl.Text = selectedPattern.Repeat.ToString();

			if ( pDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK )
			{
				// The accepted pattern gets the standard 30 px height, and its pixel rectangle is
				// rebuilt before it replaces the old one at selectedPatternIndex.
				newPattern = pDlg.pattern;
				newPattern.Height = 30;
				newPattern.UpdateRectangle();
				Exec(new Edit.PatternEdit(this, timeline, selectedModel, selectedPatternIndex, oldPattern, newPattern));
			}
		}
		private void menuItemEditEditPattern_Click(object sender, System.EventArgs e)
		{
			menuItemEditPattern_Click(sender, e);
		}

		private void menuItemCutPattern_Click(object sender, System.EventArgs e)
		{
			int i;
			Pattern pattern = null;

			// Cut puts the live pattern objects in the buffer, while copy stores copies; paste
			// copies again, so the buffer is never placed on the timeline itself.
			copyBuffer.Clear();
			for ( i = 0 ; i < selectedPatterns.Count ; i++ )
			{
				pattern = selectedPatterns.GetPatternAt(i);
				copyBuffer.AddPattern( pattern );
			}
			menuItemPastePattern.Enabled = true;
			menuItemEditPastePattern.Enabled = true;
			Exec( new Edit.PatternCut(this, timeline, selectedPatterns) );
			selectedPattern = null;
			selectedPatternIndex = 0;
			
			menuItemDeletePattern.Enabled = false;
			menuItemEditDeletePattern.Enabled = false;

			menuItemCutPattern.Enabled = false;
			menuItemCopyPattern.Enabled = false;
			menuItemEditCutPattern.Enabled = false;
			menuItemEditCopyPattern.Enabled = false;

			timeline.Changed = true;
			picTimeLine.Refresh();
		}

		private void menuItemCopyPattern_Click(object sender, System.EventArgs e)
		{
			int i;
			Pattern pattern = null;

			copyBuffer.Clear();
			for ( i = 0 ; i < selectedPatterns.Count ; i++ )
			{
				pattern = selectedPatterns.GetPatternAt(i).Copy();
				copyBuffer.AddPattern( pattern );
			}
			menuItemPastePattern.Enabled = true;
			menuItemEditPastePattern.Enabled = true;
		}

		/// <summary>
		/// Shifts the clipboard so its leftmost begin lands on the cursor. Cursor 1920 with
		/// leftmost 480 gives +1440, so patterns at 480 and 960 go to 1920 and 2400.
		/// </summary>
		private void menuItemPastePattern_Click(object sender, System.EventArgs e)
		{
			Pattern pattern;
			int i, minLeft, diff;
			System.Collections.ArrayList pasteList;
			Pattern tmpPattern;
			SMF.Position padPos;
			bool isPatternOnly;

			tmpPattern = null;
			pasteList = null;
			pattern = null;

			padPos = new SMF.Position(timeline.smf);
			minLeft = (int)Math.Round(copyBuffer.Right * timeline.smf.MaxTick/(double)picTimeLine.Width);
			for ( i = 0 ; i < copyBuffer.Count ; i++ )
			{
				tmpPattern = copyBuffer.GetPatternAt(i);
				if (minLeft > tmpPattern.Begin.GlobalTick)
					minLeft = tmpPattern.Begin.GlobalTick;
			}
			padPos.GlobalTick = minLeft;

			diff = position.GlobalTick - padPos.GlobalTick;

			// A buffer from one lane, pasted with a lane selected, is placed vertically at the
			// last click, keeping relative offsets. Otherwise each copy keeps its own Top.
			if ( !copyBuffer.MultiModel() && selectedModel != null )
				isPatternOnly = false;
			else
				isPatternOnly = true;

			pasteList = new System.Collections.ArrayList();
			for ( i = 0 ; i < copyBuffer.Count ; i++ )
			{
				pattern = copyBuffer.GetPatternAt(i).Copy();
				if ( !isPatternOnly )
					pattern.Top = lastTimeLineMouseDownY + (pattern.Top - this.copyBuffer.Top);
				pattern.Begin.GlobalTick = pattern.Begin.GlobalTick + diff;
				pattern.End.GlobalTick = pattern.End.GlobalTick + diff;
				pasteList.Add(pattern);
			}

			if ( selectedModel != null )
				SelectPatternMenuUpdate(selectedModel);
			Exec( new Edit.PatternPaste(this, timeline, selectedModel, pasteList, isPatternOnly) );
		}

		private void menuItemEditCutPattern_Click(object sender, System.EventArgs e)
		{
			menuItemCutPattern_Click(sender, e);
		}

		private void menuItemEditCopyPattern_Click(object sender, System.EventArgs e)
		{
			menuItemCopyPattern_Click(sender, e);
		}

		private void menuItemEditPastePattern_Click(object sender, System.EventArgs e)
		{
			menuItemPastePattern_Click(sender, e);
		}

		// Under Mono a focused SplitContainer takes the arrow keys to move the focus, so they
		// never reach TimeLineForm_KeyDown; they are handed to it here.
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			Keys key = keyData & Keys.KeyCode;

			if ( splitTimeLine.Focused && ( key == Keys.Left || key == Keys.Right || key == Keys.Up || key == Keys.Down ) )
			{
				// Returning true stops default processing, so the key is not used again to move
				// focus.
				TimeLineForm_KeyDown(this, new KeyEventArgs(keyData));
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>
		/// Keyboard commands, ignored while renaming or typing a position. Edit shortcuts apply
		/// only when their menu entries are enabled.
		/// </summary>
		private void TimeLineForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			double gridWidth, nextTick, odd;

			if ( !txtInputName.Visible && !txtPosition.Focused )
			{
				if ( menuItemCutPattern.Enabled && e.Control && e.KeyCode == System.Windows.Forms.Keys.X )
					this.menuItemCutPattern_Click(sender, e);
				else if ( menuItemCopyPattern.Enabled && e.Control && e.KeyCode == System.Windows.Forms.Keys.C )
					this.menuItemCopyPattern_Click(sender, e);
				else if ( menuItemPastePattern.Enabled && e.Control && e.KeyCode == System.Windows.Forms.Keys.V )
					this.menuItemPastePattern_Click(sender, e);
				else if ( menuItemDeletePattern.Enabled && e.KeyCode == System.Windows.Forms.Keys.Delete )
					this.menuItemDeletePattern_Click(sender, e);
				else if ( e.Control && e.KeyCode == System.Windows.Forms.Keys.M )
					this.menuItemAddModel_Click(sender, e);
				else if ( e.KeyCode == System.Windows.Forms.Keys.Right )
				{
					// Shift anchors a range at the cursor once, on the first shifted press; an
					// unshifted press drops the range.
					if ( e.Shift )
					{
						if ( selStartPosition == null)
						{
							selStartPosition = this.position.Copy();
						}
					}
					else
					{
						selStartPosition = null;
					}
					if ( e.Control )
					{
						// Ctrl+Right clears Tick, then adds position.DeltaTime to the global tick.
						if ( position.Tick > 0 )
							position.Tick = 0;

						position.GlobalTick = position.GlobalTick + position.DeltaTime;
					}
					else
					{
						if (toolBtnGrid.CheckState == System.Windows.Forms.CheckState.Checked)
						{
							int divGrid = 1 << toolCmdGrid.SelectedIndex;
							gridWidth = timeline.smf.Header.DeltaTime / (double)divGrid;
							// Grid step goes to the next grid line strictly after the cursor. With
							// gridWidth 120, GlobalTick 240 gives (240 + 120) / 120 = 3, so 360, and
							// 239 gives 359 / 120, truncated to 2, so 240.
							position.GlobalTick = (int)Math.Round((int)((position.GlobalTick + gridWidth) / gridWidth) * gridWidth);
						}
						else
						{
							position.GlobalTick = position.GlobalTick + 1;
						}
					}
					// Stepping past the song end lengthens the song through an undoable edit.
					if ( position.GlobalTick > ( timeline.smf.MaxTick ) )
					{
						Exec(new Edit.SetSongLength(this, timeline, this.position.GlobalTick));
					}
					SetPosition(position);
					txtPosition.Text = position.ToString();
					SelectPatternsByCursor();
		
					picTimeLine.Refresh();
				}
				else if ( e.KeyCode == System.Windows.Forms.Keys.Left )
				{
					if ( e.Shift )
					{
						if ( selStartPosition == null )
						{
							selStartPosition = this.position.Copy();
						}
					}
					else
					{
						selStartPosition = null;
					}
					if ( e.Control )
					{
						if ( position.GlobalTick > 0 )
						{
							// Ctrl+Left at Tick 0 first steps back one tick into the previous
							// unit, so repeated presses keep walking back; it stops at 0.
							if ( position.Tick == 0 )
								position.GlobalTick = position.GlobalTick - 1;
							position.Tick = 0;
						}
					}
					else if (toolBtnGrid.CheckState == System.Windows.Forms.CheckState.Checked)
					{
						int divGrid = 1 << toolCmdGrid.SelectedIndex;
						gridWidth = timeline.smf.Header.DeltaTime / (double)divGrid;
						// odd is the distance past the last grid line. With gridWidth 120, Tick
						// 250 gives odd 10 and becomes 240; Tick 240 gives odd 0, so it first
						// moves back one grid step.
						nextTick = position.Tick / gridWidth;
						odd = (nextTick - (int)nextTick) * gridWidth;
						if ( (int)odd == 0 )
							position.GlobalTick = (int)Math.Round(position.GlobalTick - gridWidth);
						position.Tick = (int)Math.Round(position.Tick - odd );
					}
					else
					{
						if ( position.GlobalTick > 0 )
							position.GlobalTick = position.GlobalTick - 1;
					}

					SetPosition(position);
					txtPosition.Text = position.ToString();
					SelectPatternsByCursor();
					picTimeLine.Refresh();
				}
				else if ( e.KeyCode == System.Windows.Forms.Keys.Home )
				{
					if ( e.Shift )
					{
						if ( selStartPosition == null )
						{
							selStartPosition = this.position.Copy();
						}
					}
					else
					{
						selStartPosition = null;
					}
					position.GlobalTick = 0;
					SetPosition(position);
					txtPosition.Text = position.ToString();
					SelectPatternsByCursor();
					picTimeLine.Refresh();
				}
				else if ( e.KeyCode == System.Windows.Forms.Keys.End )
				{
					if ( e.Shift )
					{
						if ( selStartPosition == null )
						{
							selStartPosition = this.position.Copy();
						}
					}
					else
					{
						selStartPosition = null;
					}
					position.GlobalTick = timeline.smf.MaxTick;
					SetPosition(position);
					txtPosition.Text = position.ToString();
					SelectPatternsByCursor();
					picTimeLine.Refresh();
				}
				else if ( e.KeyCode == System.Windows.Forms.Keys.Up )
				{
					if ( selectedModel == null )
						selectedModelIndex = 0;

					// Up moves to the previous lane. Ctrl+Up instead shrinks the current lane by
					// 50 px while it is over 60. Heights changed here bypass Exec and are not
					// undoable.
					if ( !e.Control )
					{
						if ( selectedModelIndex > 0 )
							selectedModelIndex--;
					}
					selectedModel = (Model)timeline.Models[selectedModelIndex];
					lastTimeLineMouseDownY = selectedModel.Top + 10;
					if ( e.Control )
					{
						if ( selectedModel.Height > 60 )
						{
							selectedModel.Height = selectedModel.Height - 50;
							ModelLayout();
							picTimeLine.Refresh();
						}
					}
					// mouseClick false makes ModelSelect scroll the chosen lane into view.
					ModelSelect(lastTimeLineMouseDownY, false, false);
				}
				else if ( e.KeyCode == System.Windows.Forms.Keys.Down )
				{
					if ( selectedModel == null )
						selectedModelIndex = 0;
					// Down moves to the next lane. Ctrl+Down grows lanes after 0 by 50 px.
					if ( !e.Control )
					{
						if ( selectedModelIndex < timeline.Models.Count - 1 )
							selectedModelIndex++;
					}
					selectedModel = (Model)timeline.Models[selectedModelIndex];
					lastTimeLineMouseDownY = selectedModel.Top + 10;
					if ( e.Control )
					{
						if ( selectedModelIndex > 0 )
						{
							selectedModel.Height = selectedModel.Height + 50;
							ModelLayout();
							picTimeLine.Refresh();
						}
					}
					ModelSelect(lastTimeLineMouseDownY, false, false);
				}
				else if ( e.Control && e.KeyCode == System.Windows.Forms.Keys.A )
				{
					if ( selectedModel != null && selectedModel.Patterns.Count > 0 )
					{
						// Type −1 stands for every pattern type in SelectAllPatterns.
						SelectAllPatterns(selectedModel, (Patterns.Type)(-1));
					}
				}
			}
		}

		/// <summary>
		/// Rebuilds the selection from the keyboard range: every pattern in every lane whose left
		/// edge lies between the anchor and cursor pixels. Equal anchor and cursor leave the
		/// selection empty.
		/// </summary>
		private void SelectPatternsByCursor()
		{
			int right, left;
			int i, j;
			Model model = null;
			Pattern pattern = null;

			if ( selStartPosition != null )
			{
				selectedPatterns.Clear();
				if ( selStartPosition.GlobalTick != position.GlobalTick )
				{
					for ( i = 0 ; i < timeline.Models.Count ; i++ )
					{
						model = (Model)timeline.Models[i];
						for ( j = 0 ; j < model.Patterns.Count ; j++ )
						{
							pattern = (Pattern)model.Patterns[j];
							left = (int)Math.Round(selStartPosition.GlobalTick * timeline.PixelsPerTick() * timeline.tickScale);
							right = (int)Math.Round(position.GlobalTick * timeline.PixelsPerTick() * timeline.tickScale);
							if ( left > right )
							{
								int tmp = left;
								left = right;
								right = tmp;
							}
							if ( pattern.Left >= left && pattern.Left <= right )
							{
								selectedPatterns.AddPattern(pattern);
							}
						}
					}
				}
				if ( selectedPatterns.Count > 0 )
				{
					menuItemDeletePattern.Enabled = true;
					menuItemEditDeletePattern.Enabled = true;
					menuItemCutPattern.Enabled = true;
					menuItemCopyPattern.Enabled = true;
					menuItemEditCutPattern.Enabled = true;
					menuItemEditCopyPattern.Enabled = true;
				}
				else
				{
					menuItemDeletePattern.Enabled = false;
					menuItemEditDeletePattern.Enabled = false;
					menuItemCutPattern.Enabled = false;
					menuItemCopyPattern.Enabled = false;
					menuItemEditCutPattern.Enabled = false;
					menuItemEditCopyPattern.Enabled = false;
				}
			}
		}

		private void txtPosition_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			SMF.Position newPos = null;
			string[] posText = null;

			if ( e.KeyCode == System.Windows.Forms.Keys.Return )
			{
				newPos = new SMF.Position(this.position.smf);
				// Input is "measure:beat:tick". Missing or empty fields keep the default of a new
				// Position. Out-of-range values, and numbers too large to read, are rejected with
				// a message and the box is reset to the current position.
				posText = txtPosition.Text.Split(':');
				bool isNumber = true;
				try
				{
					if ( posText[0].Length > 0 )
						newPos.Measure = int.Parse(posText[0]);
					if ( posText.Length >= 2 && posText[1].Length > 0 )
						newPos.Beat = int.Parse(posText[1]);
					if ( posText.Length >= 3 && posText[2].Length > 0 )
						newPos.Tick = int.Parse(posText[2]);
				}
				catch ( OverflowException )
				{
					isNumber = false;
				}
				if ( isNumber && newPos.Beat >= 1 && newPos.Beat <= newPos.MaxBeat && newPos.Tick >= 0 && newPos.Tick <= newPos.MaxTick && newPos.GlobalTick <= newPos.smf.MaxTick )
				{
					// A valid entry moves the cursor; Handled stops the key from reaching the text
					// box.
					SetPosition(newPos);
					e.Handled = true;
				}
				else
				{
					System.Windows.Forms.MessageBox.Show(String.Format("時間位置入力が間違っています。{0}", newPos.ToString() ), "入力エラー",  System.Windows.Forms.MessageBoxButtons.OK);
				}
				// The box is reset to the current cursor either way and focus returns to the
				// timeline.
				txtPosition.Text = position.ToString();
				splitTimeLine.Focus();
			}
			else if ( e.Control && e.KeyCode == System.Windows.Forms.Keys.A )
			{
				txtPosition.SelectAll();
				e.Handled = true;
			}
		}

		/// <summary>
		/// Moves the cursor and, when its pixel is outside the visible panel, scrolls so it is
		/// centred. Cursor at 1500 px with a 400 px panel scrolls to 1300.
		/// </summary>
		private void SetPosition(SMF.Position pos)
		{
			position = pos;
			int left = (int)Math.Round((picTimeLine.Width * position.GlobalTick) / (double)timeline.smf.MaxTick);
			if ( picTimeLine.Left + left < 0 || picTimeLine.Left + left > ( splitTimeLine.Panel2.ClientRectangle.Width) )
			{
				System.Drawing.Point scrollTo = new System.Drawing.Point(left-this.splitTimeLine.Panel2.Width/2, -this.splitTimeLine.Panel2.AutoScrollPosition.Y);
				this.splitTimeLine.Panel2.AutoScrollPosition = scrollTo;

				picGauge.Left = picTimeLine.Left;
				picGauge.Refresh();
			}

			picTimeLine.Refresh();
		}

		private void txtPosition_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Only digits, ':' and Backspace can be typed; any other key press is replaced by
			// (char)0.
			if ( e.KeyChar != ':' && e.KeyChar != '\b' )
				if ( e.KeyChar < '0' || e.KeyChar > '9' )
					e.KeyChar = (char)0;
		}

		private void txtPosition_Enter(object sender, System.EventArgs e)
		{
			txtPosition.SelectAll();
		}

		/// <summary>
		/// While moving, resizing, selecting or dropping near an edge, scrolls by how far the
		/// pointer is past the visible edge. Drops use 30 px margins at left and top and 50 px at
		/// right and bottom, and step 1/10 of the panel once ddScrollCount has counted down to 0,
		/// then every tick. Otherwise it drives panning.
		/// </summary>
		private void timerTimeLineDrag_Tick(object sender, System.EventArgs e)
		{
			int goX, goY;
			bool hit;
			int mouseW, mouseH, dragW, dragH;

			if ( patternMoving || selecting || dding || patternResizing )
			{
				hit = false;
				dragW = 0;
				dragH = 0;
				mouseW = 0;
				mouseH = 0;
				if ( dding )
				{
					mouseW = 30;
					mouseH = mouseW;
					dragW = 50;
					dragH = dragW;
				}
				goX = 0;
				goY = 0;
				if ( mouseMoveX < -this.splitTimeLine.Panel2.AutoScrollPosition.X + mouseW )
				{
					if ( dding )
					{
						if ( ddScrollCount > 0 )
							ddScrollCount--;
						if ( ddScrollCount == 0 )
							goX = -(int)(splitTimeLine.Panel2.Width/10);
					}
					else
							goX = mouseMoveX - -this.splitTimeLine.Panel2.AutoScrollPosition.X;
					hit = true;
				}
				else if ( mouseMoveX > -this.splitTimeLine.Panel2.AutoScrollPosition.X + splitTimeLine.Panel2.Width - dragW )
				{
					if ( dding )
					{
						if ( ddScrollCount > 0 )
							ddScrollCount--;
						if ( ddScrollCount == 0 )
							goX = (int)(splitTimeLine.Panel2.Width/10);
					}
					else
							goX = mouseMoveX - (-this.splitTimeLine.Panel2.AutoScrollPosition.X + splitTimeLine.Panel2.Width);
					hit = true;
				}
				if ( mouseMoveY < -this.splitTimeLine.Panel2.AutoScrollPosition.Y + mouseH )
				{
					if ( dding )
					{
						if ( ddScrollCount > 0 )
							ddScrollCount--;
						if ( ddScrollCount == 0 )
							goY = -(int)(splitTimeLine.Panel2.Height/10);
					}
					else
						goY = mouseMoveY - -this.splitTimeLine.Panel2.AutoScrollPosition.Y;
					hit = true;
				}
				else if ( mouseMoveY > -this.splitTimeLine.Panel2.AutoScrollPosition.Y + splitTimeLine.Panel2.Height - dragH )
				{
					if ( dding )
					{
						if ( ddScrollCount > 0 )
							ddScrollCount--;
						if ( ddScrollCount == 0 )
							goY = (int)(splitTimeLine.Panel2.Height/10);
					}
					else
						goY = mouseMoveY - (-this.splitTimeLine.Panel2.AutoScrollPosition.Y + splitTimeLine.Panel2.Height);
					hit = true;
				}
				if ( hit )
				{
					System.Drawing.Point scrollTo = new System.Drawing.Point(-this.splitTimeLine.Panel2.AutoScrollPosition.X + goX, -this.splitTimeLine.Panel2.AutoScrollPosition.Y + goY);
					this.splitTimeLine.Panel2.AutoScrollPosition = scrollTo;
					picGauge.Left = picTimeLine.Left;
					picModelName.Top = picTimeLine.Top;
					picGauge.Refresh();
					picModelName.Refresh();
					picTimeLine.Refresh();
				}else if ( dding )
				{
					// Leaving the edge zone during a drop restarts the scroll delay.
					ddScrollCount = config.Edit.DnDScrollCount;
				}
			}else if ( panScrollDrag || ( panScrollFree && ScrollPic == picTimeLine ) )
			{
				// Panning has a 12 px dead zone around the centre; beyond it the scroll step per
				// tick is the distance past that zone, and the cursor shows the direction.
				goX = 0;
				goY = 0;
				System.Drawing.Point nowPoint = new System.Drawing.Point(mouseMoveX, mouseMoveY);
				System.Drawing.Point screenNowPoint = picTimeLine.PointToScreen(nowPoint);
				if ( screenNowPoint.X - (panScrollCenterPoint.X + 12) > 0 )
				{
					goX = screenNowPoint.X - (panScrollCenterPoint.X + 12);
				}else if ( screenNowPoint.X - (panScrollCenterPoint.X - 12) < 0 )
				{
					goX = screenNowPoint.X - (panScrollCenterPoint.X - 12);
				}
				if ( screenNowPoint.Y - (panScrollCenterPoint.Y + 12) > 0 )
				{
					goY = screenNowPoint.Y - (panScrollCenterPoint.Y + 12);
				}else if ( screenNowPoint.Y - (panScrollCenterPoint.Y - 12) < 0 )
				{
					goY = screenNowPoint.Y - (panScrollCenterPoint.Y - 12);
				}
				if ( goY > 0 )
				{
					if ( goX > 0 )
						picTimeLine.Cursor = Cursors.PanSE;
					else if ( goX < 0 )
						picTimeLine.Cursor = Cursors.PanSW;
					else
						picTimeLine.Cursor = Cursors.PanSouth;
				}else if ( goY < 0 )
				{
					if ( goX > 0 )
					{
						picTimeLine.Cursor = Cursors.PanNE;
					}
					else if ( goX < 0 )
						picTimeLine.Cursor = Cursors.PanNW;
					else
						picTimeLine.Cursor = Cursors.PanNorth;
				}else
				{
					if ( goX > 0 )
					{
						picTimeLine.Cursor = Cursors.PanEast;
					}else if ( goX < 0 )
						picTimeLine.Cursor = Cursors.PanWest;
					else
						picTimeLine.Cursor = Cursors.NoMove2D;
				}
				if ( goX != 0 || goY != 0 )
				{
					System.Drawing.Point scrollTo = new System.Drawing.Point(-this.splitTimeLine.Panel2.AutoScrollPosition.X + goX, -this.splitTimeLine.Panel2.AutoScrollPosition.Y + goY);
					this.splitTimeLine.Panel2.AutoScrollPosition = scrollTo;
					picGauge.Left = picTimeLine.Left;
					picModelName.Top = picTimeLine.Top;
					picGauge.Refresh();
					picModelName.Refresh();
					picTimeLine.Refresh();
				}
			}
		}

		/// <summary>
		/// Accepts a file drag when any file name ends in .VPD, compared in upper case, and starts
		/// the drop state and autoscroll timer.
		/// </summary>
		private void picTimeLine_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			int i;
			bool isSuccess = false;

			if ( e.Data.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop) )
			{
				ddfiles = (string[])e.Data.GetData(System.Windows.Forms.DataFormats.FileDrop, false);
				for ( i = 0 ; i < ddfiles.Length ; i++ )
				{
					if ( ddfiles[i].ToUpper().EndsWith(".VPD") )
					{
						isSuccess = true;
						break;
					}
				}
			}

			if ( isSuccess )
			{
				e.Effect = System.Windows.Forms.DragDropEffects.Move;
				dding = true;
				timerTimeLineDrag.Enabled = true;
				ddScrollCount = config.Edit.DnDScrollCount;
			}
			else
			{
				e.Effect = System.Windows.Forms.DragDropEffects.None;
			}
		}

		/// <summary>
		/// Ends the drop state and removes the ghost.
		/// </summary>
		private void picTimeLine_DragLeave(object sender, System.EventArgs e)
		{
			dding = false;
			ddfiles = null;
			timerTimeLineDrag.Enabled = false;
			picTimeLine.Refresh();
		}

		/// <summary>
		/// Drops at the snapped tick under the pointer. A single pose file over an existing pose
		/// pattern swaps that pattern's file through an undoable ReplaceVPD, keeping the old data.
		/// Otherwise a pose dialog opens for each .VPD file, and other files are ignored.
		/// </summary>
		private void picTimeLine_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			int i;
			Pattern targetPattern;
			SMF.Position padPos = null;
			System.Windows.Forms.Keys keys = System.Windows.Forms.Control.ModifierKeys;
			targetPattern = null;
			int div;
			double ticks;
			MMD.VPD.Item bkHead = null;

			if ( e.Data.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop) )
			{
				dding = false;
				timerTimeLineDrag.Enabled = false;
				System.Drawing.Point dropPoint = new System.Drawing.Point(e.X, e.Y);
				System.Drawing.Point dataPoint = picTimeLine.PointToClient(dropPoint);
				// The point is converted from screen to picture coordinates and clamped at the
				// left edge.
				if ( dataPoint.X < 0 )
					dataPoint.X = 0;
				padPos = new SMF.Position(timeline.smf);
				padPos.GlobalTick = (int)Math.Round((double)timeline.smf.MaxTick * ((double)dataPoint.X/this.picGauge.Width));
				if ( ( keys & System.Windows.Forms.Keys.Control ) == System.Windows.Forms.Keys.Control )
				{
					padPos.Tick = 0;
				}
				else if (toolBtnGrid.CheckState == System.Windows.Forms.CheckState.Checked)
				{
					div = 1 << toolCmdGrid.SelectedIndex;
					ticks = timeline.smf.Header.DeltaTime / (double)div;
					if ( config.Edit.GridClickOnLine )
						padPos.Tick = (int)Math.Round((int)Math.Round(padPos.Tick / ticks) * ticks);
					else
						padPos.Tick = (int)Math.Round((int)(padPos.Tick / ticks) * ticks);
				}
				lastTimeLineMouseDownX = dataPoint.X;
				lastTimeLineMouseDownY = dataPoint.Y;
				// Selecting the drop lane sets selectedModel, which OpenVPD adds the pattern to.
				ModelSelect(dataPoint.Y);

				if ( ddfiles.Length == 1 && ddfiles[0].ToUpper().EndsWith(".VPD") )
				{
					// The hit test uses the point stored by the last DragOver, the same one the
					// preview used.
					targetPattern = PatternOver(MetMotMk.Patterns.Type.VPD, mouseMoveX, mouseMoveY);
					if ( targetPattern != null )
					{
						bkHead = targetPattern.vpd.Copy();
						targetPattern.vpd.FileName = ddfiles[0];
						targetPattern.vpd.Open();
						Exec( new Edit.ReplaceVPD(this, timeline, targetPattern, bkHead, targetPattern.vpd ) );
					}
					else
					{
						for ( i = 0 ; i < ddfiles.Length ; i++ )
						{
							if ( ddfiles[i].ToUpper().EndsWith(".VPD") )
							{
								OpenVPD( sender, (System.EventArgs)e, padPos, ddfiles[i]);
							}
						}
					}
				}
				else
				{
					for ( i = 0 ; i < ddfiles.Length ; i++ )
					{
						if ( ddfiles[i].ToUpper().EndsWith(".VPD") )
						{
							OpenVPD( sender, (System.EventArgs)e, padPos, ddfiles[i]);
						}
					}
				}

				ddfiles = null;

				picTimeLine.Refresh();
			}
		}

		/// <summary>
		/// Tracks the drag point and sets the effect shown: none over lane 0, Copy when a single
		/// pose file would replace an existing pattern, Move when new patterns would be added.
		/// </summary>
		private void picTimeLine_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{
			System.Drawing.Point dropPoint = new System.Drawing.Point(e.X, e.Y);
			ddPoint = this.picTimeLine.PointToClient(dropPoint);
			mouseMoveX = ddPoint.X;
			mouseMoveY = ddPoint.Y;
			ddPos = new SMF.Position(timeline.smf);
			ddPos.GlobalTick = (int)Math.Round((double)timeline.smf.MaxTick * (ddPoint.X/(double)this.picGauge.Width));
			SetStatusPosition(ddPos.ToString());
			if ( dding )
			{
				if ( ddPoint.Y <= ((Model)timeline.Models[0]).Bottom )
					e.Effect = System.Windows.Forms.DragDropEffects.None;
				else if ( ddfiles.Length == 1 && ddfiles[0].ToUpper().EndsWith(".VPD") && PatternOver(MetMotMk.Patterns.Type.VPD, mouseMoveX, mouseMoveY) != null )
					e.Effect = System.Windows.Forms.DragDropEffects.Copy;
				else
					e.Effect = System.Windows.Forms.DragDropEffects.Move;
			}
			picTimeLine.Refresh();
		}

		/// <summary>
		/// Selects the lane's patterns of one type, or all with type −1, replacing the previous
		/// selection, and syncs cut, copy and delete.
		/// </summary>
		private void SelectAllPatterns(MetMotMk.Model model, MetMotMk.Patterns.Type type)
		{
			int i;
			Pattern pattern = null;

			selectedPatterns.Clear();
			for ( i = 0 ; i < model.Patterns.Count; i++ )
			{
				pattern = (Pattern)model.Patterns[i];
				if ( ( type == (Patterns.Type)(-1) ) || ( type == pattern.Type ) )
					selectedPatterns.AddPattern(pattern);
			}
			if ( selectedPatterns.Count > 0 )
			{
				menuItemDeletePattern.Enabled = true;
				menuItemEditDeletePattern.Enabled = true;
				menuItemCutPattern.Enabled = true;
				menuItemCopyPattern.Enabled = true;
				menuItemEditCutPattern.Enabled = true;
				menuItemEditCopyPattern.Enabled = true;
			}
			else
			{
				menuItemDeletePattern.Enabled = false;
				menuItemEditDeletePattern.Enabled = false;
				menuItemCutPattern.Enabled = false;
				menuItemCopyPattern.Enabled = false;
				menuItemEditCutPattern.Enabled = false;
				menuItemEditCopyPattern.Enabled = false;
			}
			picTimeLine.Refresh();
		}

		private void menuItemSelectAllPattern_Click(object sender, System.EventArgs e)
		{
			SelectAllPatterns(selectedModel, (Patterns.Type)(-1));
		}

		private void menuItemSelectPosePattern_Click(object sender, System.EventArgs e)
		{
			SelectAllPatterns(selectedModel, Patterns.Type.VPD);
		}

		private void menuItemSelectMotionPattern_Click(object sender, System.EventArgs e)
		{
			SelectAllPatterns(selectedModel, Patterns.Type.VMD);
		}

		private void menuItemSelectPatternContainer_Click(object sender, System.EventArgs e)
		{
			SelectAllPatterns(selectedModel, Patterns.Type.Container);
		}

		private void menuItemSelectLipPattern_Click(object sender, System.EventArgs e)
		{
			SelectAllPatterns(selectedModel, Patterns.Type.Lip);
		}

		private void menuItemSelectMIDIPattern_Click(object sender, System.EventArgs e)
		{
			SelectAllPatterns(selectedModel, Patterns.Type.MIDI);
		}

		private void menuItemSelectShortcutPattern_Click(object sender, System.EventArgs e)
		{
			SelectAllPatterns(selectedModel, Patterns.Type.Shortcut);
		}

		private void menuItemSelectCommentPattern_Click(object sender, System.EventArgs e)
		{
			SelectAllPatterns(selectedModel, Patterns.Type.Comment);
		}

		private void menuItemEditSelectAllPattern_Click(object sender, System.EventArgs e)
		{
			menuItemSelectAllPattern_Click(sender, e);
		}

		private void menuItemEditSelectPosePattern_Click(object sender, System.EventArgs e)
		{
			menuItemSelectPosePattern_Click(sender, e);
		}

		private void menuItemEditSelectMotionPattern_Click(object sender, System.EventArgs e)
		{
			menuItemSelectMotionPattern_Click(sender, e);
		}

		private void menuItemEditSelectPatternContainer_Click(object sender, System.EventArgs e)
		{
			menuItemSelectPatternContainer_Click(sender, e);
		}

		private void menuItemEditSelectLipPattern_Click(object sender, System.EventArgs e)
		{
			menuItemSelectLipPattern_Click(sender, e);
		}

		private void menuItemEditSelectMIDIPattern_Click(object sender, System.EventArgs e)
		{
			menuItemSelectMIDIPattern_Click(sender, e);
		}

		private void menuItemEditSelectShortcutPattern_Click(object sender, System.EventArgs e)
		{
			menuItemSelectShortcutPattern_Click(sender, e);
		}

		private void menuItemEditSelectCommentPattern_Click(object sender, System.EventArgs e)
		{
			menuItemSelectCommentPattern_Click(sender, e);
		}

		/// <summary>
		/// Choosing a grid size returns focus to the timeline so keys keep working, and repaints
		/// the grid.
		/// </summary>
		private void toolCmdGrid_TextChanged(object sender, System.EventArgs e)
		{
			this.Activate();
			this.splitTimeLine.Focus();
			picTimeLine.Refresh();
		}

		/// <summary>
		/// Applies the saved grid size and snap setting when the form is first shown.
		/// </summary>
		private void TimeLineForm_Shown(object sender, System.EventArgs e)
		{
			this.toolCmdGrid.SelectedIndex = this.config.Edit.Grid;
			if ( this.config.Edit.OnGrid )
				this.toolBtnGrid.CheckState = System.Windows.Forms.CheckState.Checked;
			else
				this.toolBtnGrid.CheckState = System.Windows.Forms.CheckState.Unchecked;
		}

		private void toolBtnGrid_CheckStateChanged(object sender, System.EventArgs e)
		{
			picTimeLine.Refresh();
		}

		/// <summary>
		/// Public resync of the edit commands with selection, clipboard and lane contents, for use
		/// after changes made outside this form.
		/// </summary>
		public void UpdateEditMenu()
		{
			if ( selectedPatterns.Count > 0 )
			{
				menuItemCutPattern.Enabled = true;
				menuItemCopyPattern.Enabled = true;
				menuItemEditCutPattern.Enabled = true;
				menuItemEditCopyPattern.Enabled = true;
				menuItemDeletePattern.Enabled = true;
				menuItemEditDeletePattern.Enabled = true;
			}
			else
			{
				menuItemCutPattern.Enabled = false;
				menuItemCopyPattern.Enabled = false;
				menuItemEditCutPattern.Enabled = false;
				menuItemEditCopyPattern.Enabled = false;
				menuItemDeletePattern.Enabled = false;
				menuItemEditDeletePattern.Enabled = false;
			}

			if ( copyBuffer.Count > 0 )
			{
				menuItemPastePattern.Enabled = true;
				menuItemEditPastePattern.Enabled = true;
			}
			else
			{
				menuItemPastePattern.Enabled = false;
				menuItemEditPastePattern.Enabled = false;
			}

			if ( selectedModel != null )
				SelectPatternMenuUpdate(selectedModel);
		}

		/// <summary>
		/// Each of the following press handlers ends panning, so clicking any other part of the
		/// window stops a free pan.
		/// </summary>
		private void menuTimeLine_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.PanScrollStop();
		}

		private void toolTimeLine_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.PanScrollStop();
		}

		private void toolBtnZoomOut_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.PanScrollStop();
		}

		private void toolBtnZoomIn_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.PanScrollStop();
		}
		private void toolBtnGrid_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.PanScrollStop();
		}

		private void toolCmdGrid_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.PanScrollStop();
		}

		private void splitTimeLine_Panel2_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.PanScrollStop();
		}

		private void splitModelName_Panel2_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.PanScrollStop();
		}

		private void splitTimeLine_Panel1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.PanScrollStop();
		}

		private void picGauge_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.PanScrollStop();
		}

		private void splitModelName_Panel1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.PanScrollStop();
		}

		private void lblDeltaTime_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.PanScrollStop();
		}

		private void txtPosition_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.PanScrollStop();
		}

		private void txtInputName_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.PanScrollStop();
		}

		private void TimeLineForm_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.PanScrollStop();
		}

		/// <summary>
		/// Moving or resizing the window ends panning, because the pan centre is stored in screen
		/// coordinates.
		/// </summary>
		private void TimeLineForm_Resize(object sender, System.EventArgs e)
		{
			this.PanScrollStop();
		}

		private void TimeLineForm_Move(object sender, System.EventArgs e)
		{
			this.PanScrollStop();
		}

		private void splitTimeLine_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.PanScrollStop();
		}

		private void splitModelName_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.PanScrollStop();
		}

		private void splitParent_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.PanScrollStop();
		}

	}
}
