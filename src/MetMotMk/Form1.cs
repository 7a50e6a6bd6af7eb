/*
 * Main MDI window that loads an SMF or builds one from the new-project dialog, keeps it in one
 * shared TimeLine bound to the MIDI-data view and the timeline view, and writes it out either as a
 * project text file or as VMD bone and morph keys. Each of the three load paths saves the
 * show/save menu states and disables those items, replaces the timeline, closes the child views so
 * the Show methods rebuild them on the new data, then resets the undo buffer and enables the
 * items; a cancelled dialog puts the saved states back. Child forms report edits through Exec,
 * which marks the timeline changed so FileConfirmation offers a save before data is dropped.
 * Settings are read from an ini file in the startup folder and written back on exit in the
 * remember-last modes, on accepted options and after a version check.
 */
using System;
using System.Data;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.IO;
using MetMotMk.TimeUnits;
using System.Net;
using System.Diagnostics;

namespace MetMotMk
{
	/// <summary>
	/// メインフォーム
	/// </summary>
	public partial class Form1 : Form
	{
		/// <summary>
		/// Arguments given to the constructor; Form1_Shown opens Args[0] as a project when at least
		/// one is present.
		/// </summary>
		private string[] Args;
		/// <summary>
		/// The one timeline both child views work on; every load path replaces it, so the views
		/// must then be rebuilt or rebound with SetTimeLine.
		/// </summary>
		private TimeLine timeline;
		/// <summary>
		/// Built anew by each SaveMetronomeMotion call and saved to the file chosen there.
		/// </summary>
		private MMD.VMD.Item vmd;
		private TimeLineForm frmTimeLine;
		private SMFView frmSMF;
		/// <summary>
		/// Null while the project has no file; SaveProject then falls back to the Save As dialog,
		/// and titles show the new-project text.
		/// </summary>
		private string ProjectFileName;
		/// <summary>
		/// Replaced by a copy, not edited in place, when the options dialog is accepted, so forms
		/// holding the old object must be handed the new one.
		/// </summary>
		public Option.Config config;
		public string ConfigFileName;
		/// <summary>
		/// Recreated on each load so undo cannot step back into a previous project.
		/// </summary>
		private Editor.UndoBuffer undoBuffer;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.MenuStrip menuStripMain;
		private System.Windows.Forms.ToolStripMenuItem menuItemFile;
		private System.Windows.Forms.ToolStripMenuItem menuItemNew;
		private System.Windows.Forms.ToolStripMenuItem menuItemOpenSMF;
		private System.Windows.Forms.ToolStripMenuItem menuItemOpenProject;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem menuItemSaveProject;
		private System.Windows.Forms.ToolStripMenuItem menuItemSaveAsProject;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem menuItemExit;
		private System.Windows.Forms.ToolStripMenuItem menuItemHelp;
		private System.Windows.Forms.ToolStripMenuItem menuItemVersion;
		private System.Windows.Forms.ToolStripMenuItem menuItemView;
		private System.Windows.Forms.ToolStripMenuItem menuItemShowTimeLine;
		private System.Windows.Forms.ToolStripMenuItem menuItemShowMIDIData;
		private System.Windows.Forms.ToolStripMenuItem menuItemEdit;
		private System.Windows.Forms.ToolStripMenuItem menuItemWindow;
		private System.Windows.Forms.ToolStripMenuItem menuItemCascade;
		private System.Windows.Forms.ToolStripMenuItem menuItemTileHorizontal;
		private System.Windows.Forms.ToolStripMenuItem menuItemTileVertical;
		private System.Windows.Forms.ToolStripMenuItem menuItemNewProject;
		private System.Windows.Forms.ToolStripMenuItem menuItemSaveVMD;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripMenuItem menuItemOpenMetronome;
		private System.Windows.Forms.StatusStrip statusBar;
		private System.Windows.Forms.ToolStripStatusLabel statusMessage;
		private System.Windows.Forms.ToolStripProgressBar statusProgressBar;
		private System.Windows.Forms.ToolStripStatusLabel statusCursorPos;
		private System.Windows.Forms.ToolStripMenuItem menuItemTool;
		private System.Windows.Forms.ToolStripMenuItem menuItemToolOption;
		private System.Windows.Forms.ToolStripMenuItem menuItemCheckVersion;
		private System.Windows.Forms.ToolStrip toolMain;
		private System.Windows.Forms.ToolStripMenuItem menuItemManual;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripButton toolBtnUndo;
		private System.Windows.Forms.ToolStripButton toolBtnRedo;
		private System.Windows.Forms.ToolStripMenuItem menuItemEditUndo;
		private System.Windows.Forms.ToolStripMenuItem menuItemEditRedo;
		/// <summary>
		/// コンテナ変数
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public Form1(string[] args)
		{
			// Any exception disposes the partly built form and is rethrown, so the caller never
			// receives a half-initialized window.
			try
			{
				//
				// Windows フォーム デザイナ サポートに必要です。
				//
				InitializeComponent();

				config = new Option.Config();
				ConfigFileName = Application.StartupPath + @"\MetMotMk.ini";
				config.Open(ConfigFileName);
				// Position is applied in three of the position modes; a stored Left or Top of zero
				// or less leaves that coordinate at its default.
				if (config.Window.Pos == Option.WindowStates.Type.LastExit ||
					config.Window.Pos == Option.WindowStates.Type.Current ||
					config.Window.Pos == Option.WindowStates.Type.Fixed)
				{
					StartPosition = FormStartPosition.Manual;
					if (config.Window.Left > 0)
					{
						this.Left = config.Window.Left;
					}
					if (config.Window.Top > 0)
					{
						this.Top = config.Window.Top;
					}
				}
				// Size follows the same modes; a stored width or height of zero or less keeps the
				// designer size on that axis.
				if (config.Window.Size == Option.WindowStates.Type.LastExit ||
					config.Window.Size == Option.WindowStates.Type.Current ||
					config.Window.Size == Option.WindowStates.Type.Fixed)
				{
					if (config.Window.Width > 0)
					{
						this.Width = config.Window.Width;
					}
					if (config.Window.Height > 0)
					{
						this.Height = config.Window.Height;
					}

				}
				// An empty SMF gives the MIDI view something to bind to before any file is loaded.
				timeline = new TimeLine();
				timeline.smf = new SMF.File();
				// This timeline form is never shown, so its Created stays false and the first
				// ShowTimeLine replaces it with one bound to the current timeline.
				frmTimeLine = new TimeLineForm();
				frmTimeLine.MdiParent = this;
				frmTimeLine.config = config;

				frmSMF = new SMFView();
				frmSMF.MdiParent = this;
				frmSMF.SetTimeLine(timeline);
				frmSMF.InitEventListview();

				// Showing and saving stay disabled until Open_SMF, the new-project dialog or
				// Open_Project produces a timeline.
				menuItemShowMIDIData.Enabled = false;
				menuItemShowTimeLine.Enabled = false;
				menuItemSaveAsProject.Enabled = false;
				menuItemSaveProject.Enabled = false;
				ProjectFileName = null;
				menuItemOpenProject.Enabled = true;
				undoBuffer = new Editor.UndoBuffer();
				// With an empty buffer both undo and redo start disabled.
				UndoToolUpdate();
				menuItemSaveVMD.Enabled = false;
				menuItemOpenMetronome.Enabled = false;
				this.Args = args;
			}
			catch
			{
				Dispose();
				throw;
			}
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only a managed dispose releases the component container; the base call runs in both
			// cases.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナサポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.Windows.Forms.ToolStripItem[] menuItemFileChildren;
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.menuStripMain = new System.Windows.Forms.MenuStrip();
			this.menuItemFile = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemNew = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemOpenSMF = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemOpenMetronome = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemNewProject = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemOpenProject = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItemSaveProject = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemSaveAsProject = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItemSaveVMD = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItemExit = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemEdit = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemEditUndo = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemEditRedo = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemView = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemShowMIDIData = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemShowTimeLine = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemWindow = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemCascade = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemTileVertical = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemTileHorizontal = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemTool = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemToolOption = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemHelp = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemManual = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItemCheckVersion = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemVersion = new System.Windows.Forms.ToolStripMenuItem();
			this.statusBar = new System.Windows.Forms.StatusStrip();
			this.statusMessage = new System.Windows.Forms.ToolStripStatusLabel();
			this.statusProgressBar = new System.Windows.Forms.ToolStripProgressBar();
			this.statusCursorPos = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolMain = new System.Windows.Forms.ToolStrip();
			this.toolBtnUndo = new System.Windows.Forms.ToolStripButton();
			this.toolBtnRedo = new System.Windows.Forms.ToolStripButton();
			this.menuStripMain.SuspendLayout();
			this.statusBar.SuspendLayout();
			this.toolMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.FileName = "openFileDialog1";
			// 
			// menuStripMain
			// 
			menuItemFileChildren = new System.Windows.Forms.ToolStripItem[] {
            this.menuItemFile,
            this.menuItemEdit,
            this.menuItemView,
            this.menuItemWindow,
            this.menuItemTool,
            this.menuItemHelp};
			this.menuStripMain.Items.AddRange(menuItemFileChildren);
			this.menuStripMain.Location = new System.Drawing.Point(0, 0);
			this.menuStripMain.MdiWindowListItem = this.menuItemWindow;
			this.menuStripMain.Name = "menuStripMain";
			this.menuStripMain.Size = new System.Drawing.Size(784, 26);
			this.menuStripMain.TabIndex = 16;
			this.menuStripMain.Text = "menuStrip1";
			this.menuStripMain.MouseDown += new System.Windows.Forms.MouseEventHandler(this.menuStripMain_MouseDown);
			// 
			// menuItemFile
			// 
			menuItemFileChildren = new System.Windows.Forms.ToolStripItem[] {
            this.menuItemNew,
            this.menuItemOpenProject,
            this.toolStripSeparator1,
            this.menuItemSaveProject,
            this.menuItemSaveAsProject,
            this.toolStripSeparator2,
            this.menuItemSaveVMD,
            this.toolStripSeparator3,
            this.menuItemExit};
			this.menuItemFile.DropDownItems.AddRange(menuItemFileChildren);
			this.menuItemFile.Name = "menuItemFile";
			this.menuItemFile.Size = new System.Drawing.Size(85, 22);
			this.menuItemFile.Text = "ファイル(&F)";
			this.menuItemFile.MouseDown += new System.Windows.Forms.MouseEventHandler(this.menuItemFile_MouseDown);
			// 
			// menuItemNew
			// 
			menuItemFileChildren = new System.Windows.Forms.ToolStripItem[] {
            this.menuItemOpenSMF,
            this.menuItemOpenMetronome,
            this.menuItemNewProject};
			this.menuItemNew.DropDownItems.AddRange(menuItemFileChildren);
			this.menuItemNew.Name = "menuItemNew";
			this.menuItemNew.Size = new System.Drawing.Size(274, 22);
			this.menuItemNew.Text = "新規(&N)";
			// 
			// menuItemOpenSMF
			// 
			this.menuItemOpenSMF.Name = "menuItemOpenSMF";
			this.menuItemOpenSMF.Size = new System.Drawing.Size(204, 22);
			this.menuItemOpenSMF.Text = "SMF読込(&S)...";
			this.menuItemOpenSMF.Click += new System.EventHandler(this.menuItemOpenSMF_Click);
			// 
			// menuItemOpenMetronome
			// 
			this.menuItemOpenMetronome.Name = "menuItemOpenMetronome";
			this.menuItemOpenMetronome.Size = new System.Drawing.Size(204, 22);
			this.menuItemOpenMetronome.Text = "メトロノーム読込(&M)...";
			// 
			// menuItemNewProject
			// 
			this.menuItemNewProject.Name = "menuItemNewProject";
			this.menuItemNewProject.Size = new System.Drawing.Size(204, 22);
			this.menuItemNewProject.Text = "プロジェクト(&P)...";
			this.menuItemNewProject.Click += new System.EventHandler(this.menuItemNewProject_Click);
			// 
			// menuItemOpenProject
			// 
			this.menuItemOpenProject.Name = "menuItemOpenProject";
			this.menuItemOpenProject.Size = new System.Drawing.Size(274, 22);
			this.menuItemOpenProject.Text = "プロジェクトを開く(&O)...";
			this.menuItemOpenProject.Click += new System.EventHandler(this.menuItemOpenProject_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(271, 6);
			// 
			// menuItemSaveProject
			// 
			this.menuItemSaveProject.Name = "menuItemSaveProject";
			this.menuItemSaveProject.ShortcutKeyDisplayString = "Ctrl+S";
			this.menuItemSaveProject.Size = new System.Drawing.Size(274, 22);
			this.menuItemSaveProject.Text = "プロジェクト保存(&S)";
			this.menuItemSaveProject.Click += new System.EventHandler(this.menuItemSaveProject_Click);
			// 
			// menuItemSaveAsProject
			// 
			this.menuItemSaveAsProject.Name = "menuItemSaveAsProject";
			this.menuItemSaveAsProject.Size = new System.Drawing.Size(274, 22);
			this.menuItemSaveAsProject.Text = "名前をつけてプロジェクト保存(&A)...";
			this.menuItemSaveAsProject.Click += new System.EventHandler(this.menuItemSaveAsProject_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(271, 6);
			// 
			// menuItemSaveVMD
			// 
			this.menuItemSaveVMD.Name = "menuItemSaveVMD";
			this.menuItemSaveVMD.Size = new System.Drawing.Size(274, 22);
			this.menuItemSaveVMD.Text = "すべてのモーションデータ保存(&V)...";
			this.menuItemSaveVMD.Click += new System.EventHandler(this.menuItemSaveVMD_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(271, 6);
			// 
			// menuItemExit
			// 
			this.menuItemExit.Name = "menuItemExit";
			this.menuItemExit.ShortcutKeyDisplayString = "";
			this.menuItemExit.Size = new System.Drawing.Size(274, 22);
			this.menuItemExit.Text = "終了(&X)";
			this.menuItemExit.Click += new System.EventHandler(this.menuItemExit_Click);
			// 
			// menuItemEdit
			// 
			menuItemFileChildren = new System.Windows.Forms.ToolStripItem[] {
            this.menuItemEditUndo,
            this.menuItemEditRedo};
			this.menuItemEdit.DropDownItems.AddRange(menuItemFileChildren);
			this.menuItemEdit.Name = "menuItemEdit";
			this.menuItemEdit.Size = new System.Drawing.Size(61, 22);
			this.menuItemEdit.Text = "編集(&E)";
			this.menuItemEdit.MouseDown += new System.Windows.Forms.MouseEventHandler(this.menuItemEdit_MouseDown);
			// 
			// menuItemEditUndo
			// 
			this.menuItemEditUndo.Name = "menuItemEditUndo";
			this.menuItemEditUndo.ShortcutKeyDisplayString = "Ctrl+Z";
			this.menuItemEditUndo.Size = new System.Drawing.Size(190, 22);
			this.menuItemEditUndo.Text = "元に戻す(&U)";
			this.menuItemEditUndo.Click += new System.EventHandler(this.menuItemEditUndo_Click);
			// 
			// menuItemEditRedo
			// 
			this.menuItemEditRedo.Name = "menuItemEditRedo";
			this.menuItemEditRedo.ShortcutKeyDisplayString = "Ctrl+Y";
			this.menuItemEditRedo.Size = new System.Drawing.Size(190, 22);
			this.menuItemEditRedo.Text = "やり直し(&R)";
			this.menuItemEditRedo.Click += new System.EventHandler(this.menuItemEditRedo_Click);
			// 
			// menuItemView
			// 
			menuItemFileChildren = new System.Windows.Forms.ToolStripItem[] {
            this.menuItemShowMIDIData,
            this.menuItemShowTimeLine};
			this.menuItemView.DropDownItems.AddRange(menuItemFileChildren);
			this.menuItemView.Name = "menuItemView";
			this.menuItemView.Size = new System.Drawing.Size(62, 22);
			this.menuItemView.Text = "表示(&V)";
			this.menuItemView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.menuItemView_MouseDown);
			// 
			// menuItemShowMIDIData
			// 
			this.menuItemShowMIDIData.Name = "menuItemShowMIDIData";
			this.menuItemShowMIDIData.Size = new System.Drawing.Size(166, 22);
			this.menuItemShowMIDIData.Text = "MIDIデータ(&M)";
			this.menuItemShowMIDIData.Click += new System.EventHandler(this.menuItemShowMIDIData_Click);
			// 
			// menuItemShowTimeLine
			// 
			this.menuItemShowTimeLine.Name = "menuItemShowTimeLine";
			this.menuItemShowTimeLine.Size = new System.Drawing.Size(166, 22);
			this.menuItemShowTimeLine.Text = "タイムライン(&T)";
			this.menuItemShowTimeLine.Click += new System.EventHandler(this.menuItemTimeLine_Click);
			// 
			// menuItemWindow
			// 
			menuItemFileChildren = new System.Windows.Forms.ToolStripItem[] {
            this.menuItemCascade,
            this.menuItemTileVertical,
            this.menuItemTileHorizontal};
			this.menuItemWindow.DropDownItems.AddRange(menuItemFileChildren);
			this.menuItemWindow.Name = "menuItemWindow";
			this.menuItemWindow.Size = new System.Drawing.Size(102, 22);
			this.menuItemWindow.Text = "ウィンドウ(&W)";
			this.menuItemWindow.MouseDown += new System.Windows.Forms.MouseEventHandler(this.menuItemWindow_MouseDown);
			// 
			// menuItemCascade
			// 
			this.menuItemCascade.Name = "menuItemCascade";
			this.menuItemCascade.ShortcutKeyDisplayString = "";
			this.menuItemCascade.Size = new System.Drawing.Size(191, 22);
			this.menuItemCascade.Text = "重ねて表示(&C)";
			this.menuItemCascade.Click += new System.EventHandler(this.menuItemCascade_Click);
			// 
			// menuItemTileVertical
			// 
			this.menuItemTileVertical.Name = "menuItemTileVertical";
			this.menuItemTileVertical.Size = new System.Drawing.Size(191, 22);
			this.menuItemTileVertical.Text = "左右に並べて表示(&V)";
			this.menuItemTileVertical.Click += new System.EventHandler(this.menuItemTileVertical_Click);
			// 
			// menuItemTileHorizontal
			// 
			this.menuItemTileHorizontal.Name = "menuItemTileHorizontal";
			this.menuItemTileHorizontal.Size = new System.Drawing.Size(191, 22);
			this.menuItemTileHorizontal.Text = "上下に並べて表示(&H)";
			this.menuItemTileHorizontal.Click += new System.EventHandler(this.menuItemTileHorizontal_Click);
			// 
			// menuItemTool
			// 
			menuItemFileChildren = new System.Windows.Forms.ToolStripItem[] {
            this.menuItemToolOption};
			this.menuItemTool.DropDownItems.AddRange(menuItemFileChildren);
			this.menuItemTool.Name = "menuItemTool";
			this.menuItemTool.Size = new System.Drawing.Size(74, 22);
			this.menuItemTool.Text = "ツール(&T)";
			this.menuItemTool.MouseDown += new System.Windows.Forms.MouseEventHandler(this.menuItemTool_MouseDown);
			// 
			// menuItemToolOption
			// 
			this.menuItemToolOption.Name = "menuItemToolOption";
			this.menuItemToolOption.Size = new System.Drawing.Size(167, 22);
			this.menuItemToolOption.Text = "オプション(&O)...";
			this.menuItemToolOption.Click += new System.EventHandler(this.menuItemToolOption_Click);
			// 
			// menuItemHelp
			// 
			menuItemFileChildren = new System.Windows.Forms.ToolStripItem[] {
            this.menuItemManual,
            this.toolStripSeparator4,
            this.menuItemCheckVersion,
            this.menuItemVersion};
			this.menuItemHelp.DropDownItems.AddRange(menuItemFileChildren);
			this.menuItemHelp.Name = "menuItemHelp";
			this.menuItemHelp.Size = new System.Drawing.Size(75, 22);
			this.menuItemHelp.Text = "ヘルプ(&H)";
			this.menuItemHelp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.menuItemHelp_MouseDown);
			// 
			// menuItemManual
			// 
			this.menuItemManual.Name = "menuItemManual";
			this.menuItemManual.Size = new System.Drawing.Size(238, 22);
			this.menuItemManual.Text = "マニュアル(&M)";
			this.menuItemManual.ToolTipText = "http://docs.example/doc/MetMotMk/ を開く。";
			this.menuItemManual.Click += new System.EventHandler(this.menuItemManual_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(235, 6);
			// 
			// menuItemCheckVersion
			// 
			this.menuItemCheckVersion.Name = "menuItemCheckVersion";
			this.menuItemCheckVersion.Size = new System.Drawing.Size(238, 22);
			this.menuItemCheckVersion.Text = "最新バージョンチェック(&V)...";
			this.menuItemCheckVersion.Click += new System.EventHandler(this.menuItemCheckVersion_Click);
			// 
			// menuItemVersion
			// 
			this.menuItemVersion.Name = "menuItemVersion";
			this.menuItemVersion.Size = new System.Drawing.Size(238, 22);
			this.menuItemVersion.Text = "バージョン情報(&A)...";
			this.menuItemVersion.Click += new System.EventHandler(this.menuItemVersion_Click);
			// 
			// statusBar
			// 
			menuItemFileChildren = new System.Windows.Forms.ToolStripItem[] {
            this.statusMessage,
            this.statusProgressBar,
            this.statusCursorPos};
			this.statusBar.Items.AddRange(menuItemFileChildren);
			this.statusBar.Location = new System.Drawing.Point(0, 535);
			this.statusBar.Name = "statusBar";
			this.statusBar.Size = new System.Drawing.Size(784, 27);
			this.statusBar.TabIndex = 18;
			this.statusBar.Text = "statusStrip1";
			this.statusBar.MouseDown += new System.Windows.Forms.MouseEventHandler(this.statusBar_MouseDown);
			// 
			// statusMessage
			// 
			this.statusMessage.AutoSize = false;
			this.statusMessage.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
			this.statusMessage.BorderStyle = Border3DStyle.SunkenInner;
			this.statusMessage.Name = "statusMessage";
			this.statusMessage.Size = new System.Drawing.Size(567, 22);
			this.statusMessage.Spring = true;
			this.statusMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.statusMessage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.statusMessage_MouseDown);
			// 
			// statusProgressBar
			// 
			this.statusProgressBar.AutoSize = false;
			this.statusProgressBar.Name = "statusProgressBar";
			this.statusProgressBar.Size = new System.Drawing.Size(100, 21);
			this.statusProgressBar.MouseDown += new System.Windows.Forms.MouseEventHandler(this.statusProgressBar_MouseDown);
			// 
			// statusCursorPos
			// 
			this.statusCursorPos.AutoSize = false;
			this.statusCursorPos.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
			this.statusCursorPos.BorderStyle = Border3DStyle.SunkenInner;
			this.statusCursorPos.Name = "statusCursorPos";
			this.statusCursorPos.Size = new System.Drawing.Size(100, 22);
			this.statusCursorPos.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.statusCursorPos.MouseDown += new System.Windows.Forms.MouseEventHandler(this.statusCursorPos_MouseDown);
			// 
			// toolMain
			// 
			menuItemFileChildren = new System.Windows.Forms.ToolStripItem[] {
            this.toolBtnUndo,
            this.toolBtnRedo};
			this.toolMain.Items.AddRange(menuItemFileChildren);
			this.toolMain.Location = new System.Drawing.Point(0, 26);
			this.toolMain.Name = "toolMain";
			this.toolMain.Size = new System.Drawing.Size(784, 25);
			this.toolMain.TabIndex = 20;
			this.toolMain.Text = "toolStrip1";
			this.toolMain.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolMain_MouseDown);
			// 
			// toolBtnUndo
			// 
			this.toolBtnUndo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolBtnUndo.Image = ((System.Drawing.Image)(resources.GetObject("toolBtnUndo.Image")));
			this.toolBtnUndo.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolBtnUndo.Name = "toolBtnUndo";
			this.toolBtnUndo.Size = new System.Drawing.Size(23, 22);
			this.toolBtnUndo.Text = "toolStripButton1";
			this.toolBtnUndo.ToolTipText = "元に戻す";
			this.toolBtnUndo.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolBtnUndo_MouseDown);
			this.toolBtnUndo.Click += new System.EventHandler(this.toolBtnUndo_Click);
			// 
			// toolBtnRedo
			// 
			this.toolBtnRedo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolBtnRedo.Image = ((System.Drawing.Image)(resources.GetObject("toolBtnRedo.Image")));
			this.toolBtnRedo.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolBtnRedo.Name = "toolBtnRedo";
			this.toolBtnRedo.Size = new System.Drawing.Size(23, 22);
			this.toolBtnRedo.Text = "toolStripButton2";
			this.toolBtnRedo.ToolTipText = "やり直し";
			this.toolBtnRedo.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolBtnRedo_MouseDown);
			this.toolBtnRedo.Click += new System.EventHandler(this.toolBtnRedo_Click);
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(784, 562);
			this.Controls.Add(this.toolMain);
			this.Controls.Add(this.statusBar);
			this.Controls.Add(this.menuStripMain);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.IsMdiContainer = true;
			this.KeyPreview = true;
			this.MainMenuStrip = this.menuStripMain;
			this.Name = "Form1";
			this.Text = "Metronome Motion Maker";
			this.Shown += new System.EventHandler(this.Form1_Shown);
			this.Move += new System.EventHandler(this.Form1_Move);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
			this.Resize += new System.EventHandler(this.Form1_Resize);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form1_KeyDown);
			this.menuStripMain.ResumeLayout(false);
			this.menuStripMain.PerformLayout();
			this.statusBar.ResumeLayout(false);
			this.statusBar.PerformLayout();
			this.toolMain.ResumeLayout(false);
			this.toolMain.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		void Open_SMF()
		{
			bool show_timeline,show_mididata;
			bool save_as_enabled,save_enabled;

			// The current enable states are kept so a cancelled dialog can restore them; the items
			// stay disabled while the dialog is open.
			show_timeline = menuItemShowTimeLine.Enabled;
			show_mididata = menuItemShowMIDIData.Enabled;
			save_as_enabled = menuItemSaveAsProject.Enabled;
			save_enabled = menuItemSaveProject.Enabled;
			menuItemSaveAsProject.Enabled = false;
			menuItemSaveProject.Enabled = false;
			menuItemShowMIDIData.Enabled = false;
			menuItemShowTimeLine.Enabled = false;

			openFileDialog1.FileName = "";
			openFileDialog1.InitialDirectory = config.Path.MIDI;
			openFileDialog1.Filter = "Standard MIDI File|*.mid;*.smf|すべてのファイル|*.*";
			openFileDialog1.Title = "スタンダードMIDIファイルの読込";
			if(openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				this.Cursor = Cursors.WaitCursor;

				// The old timeline is dropped before the file is read, so the previous project is
				// gone even when reading fails.
				ProjectFileName = null;
				this.Text = "Metronome Motion Maker - " + "新規プロジェクト";
				timeline = new TimeLine();
				timeline.smf = new SMF.File();
				try
				{
					timeline.smf.Open(openFileDialog1.FileName);
				}
				catch(Exception ex)
				{
					// The message is shown and the program goes on with that empty timeline.
					MessageBox.Show(ex.Message, "エラー");
					menuItemSaveVMD.Enabled = false;
					this.Cursor = Cursors.Default;
					return;
				}

				// Closing a view makes Created false, which forces ShowMIDIData and ShowTimeLine
				// to build new forms bound to the new timeline; ShowTimeLine(true) may also add
				// the default model.
				frmSMF.Close();
				ShowMIDIData();

				frmTimeLine.Close();
				frmTimeLine.Dispose();
				ShowTimeLine(true);

				if(config.Window.MDIChildMaximized)
				{
					frmTimeLine.WindowState = FormWindowState.Maximized;
				}
				else
				{
					frmTimeLine.WindowState = FormWindowState.Normal;
				}
				// A fresh buffer, so undo cannot reach operations made on the replaced timeline.
				undoBuffer = new Editor.UndoBuffer();
				UndoToolUpdate();
				menuItemShowMIDIData.Enabled = true;
				menuItemShowTimeLine.Enabled = true;
				menuItemSaveAsProject.Enabled = true;
				menuItemSaveProject.Enabled = true;
				menuItemSaveVMD.Enabled = true;
				SetStatusProgressBar(0);
				this.Cursor = Cursors.Default;
			}
			else
			{
				menuItemShowMIDIData.Enabled = show_mididata;
				menuItemShowTimeLine.Enabled = show_timeline;
				menuItemSaveAsProject.Enabled = save_as_enabled;
				menuItemSaveProject.Enabled = save_enabled;
				return;
			}
		}

		/// <summary>
		/// motionファイル保存処理
		/// </summary>
		void Save_VMD()
		{
			// SaveMetronomeMotion builds and writes the file; a cancelled dialog writes nothing.
			saveFileDialog1.InitialDirectory = config.Path.MMD_Motion;
			saveFileDialog1.Filter = "Vocaloid Motion Data files|*.vmd|すべてのファイル|*.*";
			saveFileDialog1.Title = "VMDファイルの保存";
			if (saveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				SaveMetronomeMotion(saveFileDialog1.FileName);
			}
		}

		/// <summary>
		/// メトロノームのモーションをVMDファイルに保存
		/// </summary>
		public void SaveMetronomeMotion(string filename)
		{
			int i,j,k,t;
			SMF.BeatChange bc = null;
			int patternptr;
			int beat_count;
			MMD.VMD.Bone b = null;
			uint frame;
			int m,n;
			uint delta;
			double d1,tempo2,v,v1,v2,shift;
			double radstep,bl,bll,radsub2;
			int n1,n2;
			double g1;
			SMF.BeatChange bc0;
			
			b = null;
			MMD.VMD.Morph_Pattern[] metronome = null;
			MMD.VMD.Morph morph = null;

			// Three key groups are built into a new vmd: one pendulum bone key per click, morph
			// keys at every quarter click from an eight-step cycle, and weight morph keys at tempo
			// changes; t counts each group for the header.
			vmd = new MMD.VMD.Item("メトロノーム");
			t = 0;
			delta = 0;
			i = 0;
			// BeatChanges must hold at least one entry; index 0 sets the first click length, and
			// an empty list makes this indexer throw.
			bc = (SMF.BeatChange)timeline.smf.BeatChanges[i];
			// Ticks per click: cc counts MIDI clocks per click and a quarter note has 24 clocks,
			// so DeltaTime 480 with cc 24 gives 480 ticks and with cc 12 gives 240.
			beat_count = timeline.smf.Header.DeltaTime * bc.BeatInfo.cc / 24;
			// Each pass covers one tempo segment from TempoChanges[m] to [m+1]; with fewer than
			// two tempo changes no keys are made. delta carries over between segments, so clicks
			// stay evenly spaced in ticks across tempo changes.
			for(m=0;m<timeline.smf.TempoChanges.Count-1;m++)
			{
				n1 = ((SMF.TempoChange)timeline.smf.TempoChanges[m]).Tick;
				n2 = ((SMF.TempoChange)timeline.smf.TempoChanges[m+1]).Tick;
				g1 = ((SMF.TempoChange)timeline.smf.TempoChanges[m]).Frame;
				tempo2 = ((SMF.TempoChange)timeline.smf.TempoChanges[m]).Tempo;
				// The last segment runs to MaxTick plus four clicks, so keys continue a little
				// past the song end.
				if(m == timeline.smf.TempoChanges.Count-2)
				{
					n2 = timeline.smf.MaxTick + beat_count * 4;
				}
				// delta only grows by beat_count, so a beat_count of zero would keep this loop
				// from ending.
				while(delta <= n2)
				{
					// Only the next beat change is checked, once per click; when delta reaches its
					// tick the click length follows the new cc.
					if(i < timeline.smf.BeatChanges.Count - 1)
					{
						bc0 = (SMF.BeatChange)timeline.smf.BeatChanges[i+1];
						if(delta >= bc0.Tick)
						{
							i++;
							bc = bc0;
							beat_count = timeline.smf.Header.DeltaTime * bc.BeatInfo.cc / 24;
						}
					}
					b = new MMD.VMD.Bone();
					b.SetName("振り子");
					// Ticks to frames: (delta - n1)/DeltaTime beats, divided by tempo for minutes,
					// times 60*30 for frames, plus the segment start frame g1. With DeltaTime 480,
					// tempo 120, g1 0, n1 0 and delta 480: 480*1800/57600 = 15.
					b.FrameNo = (uint)Math.Round(g1 + ((delta - n1) * 60 * 30 / (timeline.smf.Header.DeltaTime * tempo2)));
					b.Pose.Trans.Z = 0.0f;
					b.Pose.Trans.Y = 0.0f;
					b.Pose.Trans.X = 0.0f;
					b.Pose.Rot.Y = 0.0f;
					b.Pose.Rot.X = 0.0f;
					// Odd and even clicks get the same W and opposite Z, mirrored rotations about
					// Z only, so the pendulum swings to the other side on each click.
					if( (t & 1) != 0 )
					{
						b.Pose.Rot.Z = -0.1736481f;
						b.Pose.Rot.W = 0.9848077f;
					}
					else
					{
						b.Pose.Rot.Z = 0.1736481f;
						b.Pose.Rot.W = 0.9848077f;
					}
					vmd.Bone.Add(b);
					delta += (uint)beat_count;
					t++;
				}
			}
			// t here is the number of bone keys just added.
			vmd.Header.BoneLength = (uint)t;

			// The morph pass starts again from the first beat change; k, a quarter click, is the
			// length of one pattern step.
			i = 0;
			bc = (SMF.BeatChange)timeline.smf.BeatChanges[i];
			beat_count = timeline.smf.Header.DeltaTime * bc.BeatInfo.cc / 24;
			k = beat_count / 4;

			n = 8;
			// Eight steps of k ticks each span two clicks when beat_count divides by 4; Next links
			// them in a ring from step 7 back to step 0.
			metronome = new MMD.VMD.Morph_Pattern[n];
			for(m=0;m<n;m++)
			{
				metronome[m] = new MMD.VMD.Morph_Pattern();
			}
			for(m=0;m<n-1;m++)
			{
				metronome[m].Next = metronome[m+1];
			}
			metronome[n-1].Next = metronome[0];

			// shift is the fraction of k by which odd steps start early: with k 120 TickShift
			// becomes (int)-(48.0) = -48.
			shift = 0.4d;//0.0d to 1.0d
			metronome[0].SetName("あ");
			// Even steps carry MuteFrame -2 and odd ones +2; it is added to a key's frame to place
			// the zero key that ends it.
			metronome[0].Tick = k * 0;
			metronome[0].MuteFrame = -2;
			metronome[0].Value = 0.7f;

			metronome[1].SetName("あ");
			metronome[1].Tick = k * 1;
			metronome[1].TickShift = (int)-(k * shift);
			metronome[1].MuteFrame = 2;
			metronome[1].Value = 0.7f;

			metronome[2].SetName("え");
			metronome[2].Tick = k * 2;
			metronome[2].MuteFrame = -2;
			metronome[2].Value = 0.5f;

			metronome[3].SetName("え");
			metronome[3].Tick = k * 3;
			metronome[3].TickShift = (int)-(k * shift);
			metronome[3].MuteFrame = 2;
			metronome[3].Value = 0.5f;

			metronome[4].SetName("い");
			metronome[4].Tick = k * 4;
			metronome[4].MuteFrame = -2;
			metronome[4].Value = 0.7f;

			metronome[5].SetName("い");
			metronome[5].Tick = k * 5;
			metronome[5].TickShift = (int)-(k * shift);
			metronome[5].MuteFrame = 2;
			metronome[5].Value = 0.7f;

			metronome[6].SetName("え");
			metronome[6].Tick = k * 6;
			metronome[6].MuteFrame = -2;
			metronome[6].Value = 0.5f;

			metronome[7].SetName("え");
			metronome[7].Tick = k * 7;
			metronome[7].TickShift = (int)-(k * shift);
			metronome[7].MuteFrame = 2;
			metronome[7].Value = 0.5f;

			// v holds a pending accent: -1 means none, 1.0 means the latest bar-line step was
			// accented and the next plain step should repeat it.
			patternptr = 0;
			v = -1.0d;
			t = 0;
			delta = 0;
			for(m=0;m<timeline.smf.TempoChanges.Count-1;m++)
			{
				n1 = ((SMF.TempoChange)timeline.smf.TempoChanges[m]).Tick;
				n2 = ((SMF.TempoChange)timeline.smf.TempoChanges[m+1]).Tick;
				v2 = ((SMF.TempoChange)timeline.smf.TempoChanges[m]).Frame;
				d1 = ((SMF.TempoChange)timeline.smf.TempoChanges[m]).Tempo;
				if(m == timeline.smf.TempoChanges.Count-2)
				{
					n2 = timeline.smf.MaxTick + beat_count * 4;
				}
				while(delta <= n2)
				{
					// On a beat change k and every step's Tick are recomputed; TickShift is
					// rewritten only on odd steps, so even steps keep their earlier value.
					if(i < timeline.smf.BeatChanges.Count - 1)
					{
						bc0 = (SMF.BeatChange)timeline.smf.BeatChanges[i+1];
						if(delta >= bc0.Tick)
						{
							i++;
							bc = bc0;
							beat_count = timeline.smf.Header.DeltaTime * bc.BeatInfo.cc / 24;
							k = beat_count / 4;
							for(j=0;j<n;j++)
							{
								metronome[j].Tick = j * k;
								if((j&1) != 0)
								{
									metronome[j].TickShift = (int)-(k * shift);
								}
							}
						}
					}
					// Same tick-to-frame rule as the bone pass, with the step's TickShift added to
					// delta, so odd steps land that many ticks early.
					frame = (uint)Math.Round(v2 + ((delta + metronome[patternptr].TickShift - n1) * 60 * 30 / (timeline.smf.Header.DeltaTime * d1)));
					// An 'え' step is written as two morphs at once, 'あ' at 0.5 and 'い' at 0.3,
					// rather than under its own name.
					if(metronome[patternptr].Name.ToString().Equals("え"))
					{
						morph = new MMD.VMD.Morph();
						morph.SetName("あ");
						morph.FrameNo = frame;
						morph.Value = 0.5f;
						vmd.Morph.Add(morph);
						t++;
						morph = new MMD.VMD.Morph();
						morph.SetName("い");
						morph.FrameNo = frame;
						morph.Value = 0.3f;
						vmd.Morph.Add(morph);
						t++;
						// MuteFrame is cast to uint, so -2 becomes a large value and the unchecked
						// uint addition wraps round to frame - 2; the frame >= 2 guard keeps that
						// from passing below zero, and at frames 0 and 1 no zero key is written.
						if(frame >= 2)
						{
							morph = new MMD.VMD.Morph();
							morph.SetName("あ");
							morph.FrameNo = frame + (uint)metronome[patternptr].MuteFrame;
							morph.Value = 0.0f;
							vmd.Morph.Add(morph);
							t++;
							morph = new MMD.VMD.Morph();
							morph.SetName("い");
							morph.FrameNo = frame + (uint)metronome[patternptr].MuteFrame;
							morph.Value = 0.0f;
							vmd.Morph.Add(morph);
							t++;
						}
					}
					else
					{
						morph = new MMD.VMD.Morph();
						morph.SetName(metronome[patternptr].Name.ToString());
						morph.FrameNo = frame;
						// A step on a bar line, counted from the current beat change with nn
						// clicks per bar, gets 1.0: in 4/4 with 480-tick clicks a bar is 1920
						// ticks, so delta 1920 after a change at tick 0 is accented.
						if( (((int)(delta-bc.Tick))%(bc.BeatInfo.nn*beat_count)) == (0) )
						{
							v = 1.0d;
							morph.Value = (float)v;
						}
						else
						{
							// The first plain step after an accented one also gets 1.0 and clears
							// the pending accent; other steps take the pattern's value.
							if(v > 0.0d)
							{
								morph.Value = (float)v;
								v = -1.0d;
							}
							else
							{
								morph.Value = metronome[patternptr].Value;
							}
						}
						vmd.Morph.Add(morph);
						t++;
						if(frame >= 2)
						{
							morph = new MMD.VMD.Morph();
							morph.SetName(metronome[patternptr].Name.ToString());
							morph.FrameNo = frame + (uint)metronome[patternptr].MuteFrame;
							morph.Value = 0.0f;
							vmd.Morph.Add(morph);
							t++;
						}
					}
					// Advance by one step; patternptr wraps from 7 back to 0.
					delta += (uint)k;
					patternptr++;
					if(patternptr >= n)
					{
						patternptr = 0;
					}
				}
			}
			// Weight pass: one 'おもり' key per tempo change except the last, plus one two frames
			// earlier. t is not reset, so MorphLength counts these together with the step morphs.
			i = 0;
			bc = (SMF.BeatChange)timeline.smf.BeatChanges[i];
			// radstep converts tempo to a per-click rate: tempo 120 with cc 12 gives radstep 2 and
			// 240 per click.
			radstep = 24.0 / bc.BeatInfo.cc;
			radsub2 = 0.0;
			v2 = 0.0;
			for(m=0;m<timeline.smf.TempoChanges.Count-1;m++)
			{
				n1 = ((SMF.TempoChange)timeline.smf.TempoChanges[m]).Tick;
				d1 = ((SMF.TempoChange)timeline.smf.TempoChanges[m]).Tempo;
				frame = (uint)Math.Round(((SMF.TempoChange)timeline.smf.TempoChanges[m]).Frame);
				// Only the next beat change is compared, against the tempo change's tick, so at
				// most one beat change is taken per tempo change.
				if(i < timeline.smf.BeatChanges.Count - 1)
				{
					bc0 = (SMF.BeatChange)timeline.smf.BeatChanges[i+1];
					if(n1 >= bc0.Tick)
					{
						i++;
						bc = bc0;
						radstep = 24.0 / bc.BeatInfo.cc;
					}
				}
				// The key two frames before the change repeats the previous segment's value from
				// v2 and radsub2, so the weight holds until then and moves over those two frames.
				// For the first change both are 0, giving 208/168, clamped to 1.0.
				if(frame >= 2)
				{
					morph = new MMD.VMD.Morph();
					morph.SetName("おもり");
					morph.FrameNo = frame - 2;
					bll = 208.0 - (v2 * radsub2);
					if(bll < 0.0)
					{
						bll = 0.0;
					}
					else if(bll > 208.0)
					{
						bll = 208.0;
					}
					v1 = bll / 168.0;
					if(v1 < 0.0d)
					{
						v1 = 0.0d;
					}
					else if(v1 > 1.0d)
					{
						v1 = 1.0d;
					}
					morph.Value = (float)v1;
					vmd.Morph.Add(morph);
					t++;
				}
				morph = new MMD.VMD.Morph();
				morph.SetName("おもり");
				morph.FrameNo = frame;
				// Value is clamp(208 - tempo*radstep, 0, 208)/168, clamped to 1: tempo 120 with
				// radstep 1 gives 88/168 ≈ 0.524; 40 or less per click gives 1.0, and 208 or more
				// gives 0.
				bl = 208.0 - (d1 * radstep);
				if(bl < 0.0)
				{
					bl = 0.0;
				}
				else if(bl > 208.0)
				{
					bl = 208.0;
				}
				v1 = bl / 168.0;
				if(v1 < 0.0d)
				{
					v1 = 0.0d;
				}
				else if(v1 > 1.0d)
				{
					v1 = 1.0d;
				}
				morph.Value = (float)v1;
				vmd.Morph.Add(morph);
				t++;
				// This change's tempo and radstep feed the pre-key of the next change.
				v2 = d1;
				radsub2 = radstep;
			}
			// The count covers both morph passes, since t kept counting through the weight pass.
			vmd.Header.MorphLength = (uint)t;
			vmd.Save(filename);
		}

		/// <summary>
		/// VMD読込テスト
		/// </summary>
		void VMD_Open_Test()
		{
			int i;
			uint n,m;
			int j;
			byte[] initargs;
			byte[] s;
			uint frame;
			float k;
			
			BinaryReader fvmd = null;
			byte[] tempvmdbytes = null;
			byte[] vmdbytes = null;
			string vmdstring = null;
			byte[] tempvmdsjisbytes = null;
			byte[] vmdsjisbytes = null;
			string vmdsjisstring = null;
			openFileDialog1.InitialDirectory = config.Path.MMD_Motion;
			openFileDialog1.Filter = "VMDファイル|*.vmd|すべてのファイル|*.*";
			openFileDialog1.Title = "VMDファイルの読込";
			if(openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				// Shows each bone record, then each morph record, in a message box; Cancel ends
				// that list early. Layout read: a 50-byte header and a uint count, per bone 15
				// name bytes, a uint, seven floats and 64 more bytes; then a uint count and per
				// morph 15 name bytes, a uint frame and a float.
				fvmd = new BinaryReader(File.Open(openFileDialog1.FileName, FileMode.Open));
				initargs = fvmd.ReadBytes(50);
				n = fvmd.ReadUInt32();
				for (m=0; m<n; m++)
				{
					tempvmdbytes = fvmd.ReadBytes(15);
					// The name ends at the first zero byte of the 15 and is decoded as Shift_JIS.
					for(i=0;i<tempvmdbytes.Length;i++)
					{
						if(tempvmdbytes[i] == 0)
						{
							vmdbytes = new byte[i];
							for(j=0;j<i;j++)
							{
								vmdbytes[j] = tempvmdbytes[j];
							}
							break;
						}
					}
					vmdstring = System.Text.Encoding.GetEncoding("Shift_JIS").GetString( vmdbytes );
					uint boneIndex = fvmd.ReadUInt32();
					Single Fx = fvmd.ReadSingle();
					Single Fy = fvmd.ReadSingle();
					Single Fz = fvmd.ReadSingle();
					Single Qx = fvmd.ReadSingle();
					Single Qy = fvmd.ReadSingle();
					Single Qz = fvmd.ReadSingle();
					Single Qw = fvmd.ReadSingle();
					s = fvmd.ReadBytes(64);
					if (MessageBox.Show(vmdstring + String.Format(":[{0:D}] ({8:D}/{9:D}) ({1:E},{2:E},{3:E}), ({4:E},{5:E},{6:E},{7:E})", boneIndex, Fx, Fy, Fz, Qx, Qy, Qz, Qw, m+1, n), "data", MessageBoxButtons.OKCancel) == DialogResult.Cancel )
					{
						break;
					}
				}
				n =  fvmd.ReadUInt32();
				for (m=0; m<n; m++)
				{
					tempvmdsjisbytes = fvmd.ReadBytes(15);
					for(i=0;i<tempvmdsjisbytes.Length;i++)
					{
						if(tempvmdsjisbytes[i] == 0)
						{
							vmdsjisbytes = new byte[i];
							for(j=0;j<i;j++)
							{
								vmdsjisbytes[j] = tempvmdsjisbytes[j];
							}
							break;
						}
					}
					vmdsjisstring = System.Text.Encoding.GetEncoding("Shift_JIS").GetString( vmdsjisbytes );
					frame = fvmd.ReadUInt32();
					k = fvmd.ReadSingle();
					if (MessageBox.Show(vmdsjisstring + String.Format(":[{0:D}] ({2:D}/{3:D}) {1:E}", frame, k, m+1, n), "data", MessageBoxButtons.OKCancel) == DialogResult.Cancel )
					{
						break;
					}
				}
				fvmd.Close();
			}
		}

		/// <summary>
		/// バージョン情報表示処理
		/// </summary>
		private void menuItemVersion_Click(object sender, System.EventArgs e)
		{
			AppInfo dlg = null;
			dlg = new AppInfo();
			dlg.ShowDialog((IWin32Window)this);
		}

		/// <summary>
		/// SMFファイル読込処理
		/// </summary>
		private void menuItemOpenSMF_Click(object sender, System.EventArgs e)
		{
			// Unsaved changes are offered for saving first; cancelling that prompt aborts the
			// load.
			if( ! FileConfirmation() )
			{
				return;
			}
			Open_SMF();
		}

		private void menuItemSaveVMD_Click(object sender, System.EventArgs e)
		{
			//motionファイル保存処理
			Save_VMD();
		}

		/// <summary>
		/// タイムライン表示処理
		/// </summary>
		private void menuItemTimeLine_Click(object sender, System.EventArgs e)
		{
			// false: reopening the view never adds the default model.
			ShowTimeLine(false);
		}

		/// <summary>
		/// MIDIデータ表示処理
		/// </summary>
		private void menuItemShowMIDIData_Click(object sender, System.EventArgs e)
		{
			ShowMIDIData();
		}

		/// <summary>
		/// MIDIデータ表示処理
		/// </summary>
		private void ShowMIDIData()
		{
			// A view that was closed or never shown is rebuilt on the current timeline; an open
			// one is only brought forward and keeps its binding.
			if(frmSMF == null || !frmSMF.Created)
			{
				if (frmSMF != null)
					frmSMF.Dispose();
				frmSMF = new SMFView();
				frmSMF.SetTimeLine(timeline);
				frmSMF.DrawListview();
				frmSMF.MdiParent = this;
			}
			frmSMF.Show();
			frmSMF.Activate();
		}
		/// <summary>
		/// タイムライン表示処理
		/// </summary>
		/// <param name="New">新規プロジェクトの場合true</param>
		private void ShowTimeLine(bool New)
		{
			Model m = null;
			if(frmTimeLine == null || !frmTimeLine.Created)
			{
				if (frmTimeLine != null)
					frmTimeLine.Dispose();
				frmTimeLine = new TimeLineForm();
				frmTimeLine.SetTimeLine(timeline);
				frmTimeLine.MdiParent = this;
				frmTimeLine.config = config;
				// The default model from the options is added only for a new project and only when
				// the form is rebuilt.
				if(New && config.Edit.ShowModel)
				{
					m = new Model();
					m.Name = new MMD.String(config.Edit.ModelName);
					m.Height = config.Edit.DefaultModelHeight;
					timeline.Models.Add(m);
					frmTimeLine.ModelLayout();
				}
			}
			frmTimeLine.Show();
			frmTimeLine.Activate();
		}

		/// <summary>
		/// 他のフォームから呼び出す用
		/// </summary>
		public void UpdateMIDIData()
		{
			// These calls pass through to the child views that the constructor creates.
			frmSMF.DrawListview();
		}

		/// <summary>
		/// 他のフォームから呼び出す用
		/// </summary>
		public void UpdateSongLength()
		{
			frmSMF.UpdateSongLength();
		}

		/// <summary>
		/// 他のフォームから呼び出す用
		/// </summary>
		public void UpdateTimeLine()
		{
			// Rebinding before the redraw lets the view pick up a timeline replaced since it was
			// built.
			frmTimeLine.SetTimeLine(timeline);
			frmTimeLine.UpdateTimeLine();
		}

		/// <summary>
		/// 終了処理
		/// </summary>
		private void menuItemExit_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// フォームクローズ処理
		/// </summary>
		private void Form1_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Cancelling the save prompt keeps the window open.
			if( ! FileConfirmation() )
			{
				e.Cancel = true;
				return;
			}

			//画面座標保存
			if( config.Window.Pos == Option.WindowStates.Type.LastExit ||
				config.Window.Size == Option.WindowStates.Type.LastExit )
			{
				// Only settings in LastExit mode take the window's current values; Current and
				// Fixed keep what is stored.
				if( config.Window.Pos == Option.WindowStates.Type.LastExit )
				{
					config.Window.Left = this.Left;
					config.Window.Top = this.Top;
				}
				if( config.Window.Size == Option.WindowStates.Type.LastExit )
				{
					config.Window.Width = this.Width;
					config.Window.Height = this.Height;
				}
				config.Save(ConfigFileName);
			}
			// The child views are closed and disposed only after the prompt has passed and the
			// settings are saved.
			frmTimeLine.Close();
			frmTimeLine.Dispose();
			frmSMF.Close();
			frmSMF.Dispose();
			e.Cancel = false;
		}

		/// <summary>
		/// 重ねて表示
		/// </summary>
		private void menuItemCascade_Click(object sender, System.EventArgs e)
		{
			LayoutMdi( MdiLayout.Cascade );
		}
		/// <summary>
		/// 上下に並べて表示
		/// </summary>
		private void menuItemTileHorizontal_Click(object sender, System.EventArgs e)
		{
			LayoutMdi( MdiLayout.TileHorizontal );
		}

		/// <summary>
		/// 左右に並べて表示
		/// </summary>
		private void menuItemTileVertical_Click(object sender, System.EventArgs e)
		{
			LayoutMdi( MdiLayout.TileVertical );
		}

		/// <summary>
		/// 新規プロジェクト
		/// </summary>
		private void menuItemNewProject_Click(object sender, System.EventArgs e)
		{
			NewProjectDialog dlg = null;

			if( ! FileConfirmation() )
			{
				return;
			}
			bool show_timeline,show_mididata;
			bool save_as_enabled,save_enabled;

			// Same save-and-disable of menu states as in Open_SMF, restored below on cancel.
			show_timeline = menuItemShowTimeLine.Enabled;
			show_mididata = menuItemShowMIDIData.Enabled;
			save_as_enabled = menuItemSaveAsProject.Enabled;
			save_enabled = menuItemSaveProject.Enabled;
			menuItemSaveAsProject.Enabled = false;
			menuItemSaveProject.Enabled = false;
			menuItemShowMIDIData.Enabled = false;
			menuItemShowTimeLine.Enabled = false;

			dlg = new NewProjectDialog();

			DialogResult res = dlg.ShowDialog();
			if(res == DialogResult.OK)
			{
				// The old views and timeline are released first; the Show calls below rebuild the
				// views because Created is now false.
				frmTimeLine.Close();
				frmTimeLine.Dispose();
				frmSMF.Close();
				frmSMF.Dispose();
				// The timeline is disposed only when its type implements IDisposable.
				IDisposable d = timeline as IDisposable;
				if (d != null)
					d.Dispose();
				ProjectFileName = null;
				 this.Text = "Metronome Motion Maker - " +"新規プロジェクト";

				timeline = new TimeLine();
				timeline.smf = new SMF.File();
				timeline.smf.Filename = null;
				timeline.smf.Header.DeltaTime = dlg.DeltaTime;
				timeline.smf.Header.Format = 1;
				// MinTick is one bar in ticks, DeltaTime*nn*4/dd: 480 in 4/4 gives 1920, 480 in
				// 3/8 gives 720.
				timeline.smf.MinTick = timeline.smf.Header.DeltaTime * dlg.BeatNN * 4 / dlg.BeatDD;
				int maxtick = 0;
				// maxtick is the song length in ticks from the chosen unit, with tempo in beats
				// per minute.
				switch (dlg.TimeUnit)
				{
					case ProjectTimeUnit.Time:
						// Each minute gives DeltaTime*Tempo ticks and each second a sixtieth of
						// that: 480, tempo 120, 1 min 30 s gives 57600 + 28800 = 86400.
						maxtick = (timeline.smf.Header.DeltaTime * dlg.Tempo * dlg.Minutes) + (timeline.smf.Header.DeltaTime * dlg.Tempo * dlg.Seconds / 60);
						break;
					case ProjectTimeUnit.Measures:
						 maxtick = dlg.Measures * timeline.smf.MinTick;
						break;
					default: //Frame
						// Frames at 30 per second: 900 frames at 480 and tempo 120 give
						// 480*120*900/30/60 = 28800 ticks.
						maxtick = (timeline.smf.Header.DeltaTime * dlg.Tempo * dlg.Frames / 30) / 60;
						break;
				}
				// One track holds the time-signature, tempo and end-of-track events.
				timeline.smf.Header.Tracks = 1;
				timeline.smf.Tracks = new SMF.Track[timeline.smf.Header.Tracks];
				timeline.smf.Tracks[0] = new SMF.Track();
				SMF.Beat beat = new SMF.Beat();
				beat.SetBeat(dlg.BeatNN,dlg.BeatDD,96/dlg.BeatDD,8);
				SMF.BeatChange beatchange = new SMF.BeatChange(beat,0);
				beatchange.Measure = 1;
				timeline.smf.BeatChanges = new ArrayList();
				timeline.smf.BeatChanges.Add(beatchange);
				SMF.Event ev = new SMF.Event();
				ev.DeltaTime = 0;
				ev.GlobalTick = 0;
				ev.status = 0x58;//拍子
				ev.Data = new byte[4];
				ev.Data[0] = (byte)beat.nn;
				ev.Data[1] = 1;
				// Data[1] is the denominator as a power of two: it starts at 1 for 2 and counts
				// doublings, so dd 4 gives 2 and dd 8 gives 3.
				int dd2 = 2;
				while( dd2 < beat.dd )
				{
					ev.Data[1]++;
					dd2 <<= 1;
				}
				ev.Data[2] = (byte)beat.cc;
				ev.Data[3] = (byte)beat.bb;
				timeline.smf.Tracks[0].Events.Add(ev);
				SMF.TempoChange tempochange = new SMF.TempoChange();
				tempochange.Track = 0;
				tempochange.Tick = 0;
				tempochange.Tempo = dlg.Tempo;
				// The tempo changes at tick 0 and at maxtick form the one segment that
				// SaveMetronomeMotion walks.
				tempochange.Frame = 0d;
				timeline.smf.TempoChanges = new ArrayList();
				timeline.smf.TempoChanges.Add(tempochange);
				ev = new SMF.Event();
				ev.DeltaTime = 0;
				ev.GlobalTick = 0;
				ev.status = 0x51;//テンポ
				ev.Data = new byte[3];
				// The tempo event holds microseconds per quarter as three big-endian bytes: tempo
				// 120 gives 500000, written 0x07 0xA1 0x20.
				int usec = (int)Math.Round( 6E+07 / tempochange.Tempo );
				ev.Data[0] = (byte)((usec >>16) & 0xFF);
				ev.Data[1] = (byte)((usec >>8) & 0xFF);
				ev.Data[2] = (byte)(usec & 0xFF);
				timeline.smf.Tracks[0].Events.Add(ev);
				tempochange = new SMF.TempoChange();
				tempochange.Track = 0;
				tempochange.Tick = maxtick;
				tempochange.Tempo = dlg.Tempo;
				// Frame of the closing change by the same tick-to-frame rule: 86400 ticks at 480
				// and tempo 120 give 86400*1800/57600 = 2700.
				tempochange.Frame = maxtick * 30d * 60d / (timeline.smf.Header.DeltaTime * dlg.Tempo);
				timeline.smf.TempoChanges.Add(tempochange);
				ev = new SMF.Event();
				// DeltaTime equals GlobalTick because both earlier events sit at tick 0.
				ev.DeltaTime = maxtick;
				ev.GlobalTick = maxtick;
				ev.status = 0x2F;//トラックエンド
				ev.Data = new byte[0];
				timeline.smf.Tracks[0].Events.Add(ev);
				timeline.smf.MaxTick = maxtick;

				ShowMIDIData();
				ShowTimeLine(true);

				this.Show();
				this.Activate();

				if(config.Window.MDIChildMaximized)
				{
					frmTimeLine.WindowState = FormWindowState.Maximized;
				}
				else
				{
					frmTimeLine.WindowState = FormWindowState.Normal;
				}
				undoBuffer = new Editor.UndoBuffer();
				UndoToolUpdate();
				menuItemShowMIDIData.Enabled = true;
				menuItemShowTimeLine.Enabled = true;
				menuItemSaveAsProject.Enabled = true;
				menuItemSaveProject.Enabled = true;
				menuItemSaveVMD.Enabled = true;
			}
			else
			{
				menuItemShowMIDIData.Enabled = show_mididata;
				menuItemShowTimeLine.Enabled = show_timeline;
				menuItemSaveAsProject.Enabled = save_as_enabled;
				menuItemSaveProject.Enabled = save_enabled;
			}

			// Runs on both outcomes to bring the main window back to the front after the dialog.
			ShowMe();
		}
		/// <summary>
		/// このフォームを最前面にもってくる
		/// </summary>
		public void ShowMe()
		{
			// Setting TopMost and clearing it at once raises the window without leaving it pinned
			// above others.
			TopMost = true;
			TopMost = false;
		}

		/// <summary>
		/// プロジェクト保存
		/// </summary>
		private void menuItemSaveProject_Click(object sender, System.EventArgs e)
		{
			SaveProject();
		}

		/// <summary>
		/// 名前をつけてプロジェクト保存
		/// </summary>
		private void menuItemSaveAsProject_Click(object sender, System.EventArgs e)
		{
			SaveAsProject();
		}

		private bool SaveProject()
		{
			bool ret = false;
			// Without a file name the Save As dialog decides; its cancel returns false, which
			// FileConfirmation treats as abort.
			if(ProjectFileName == null)
			{
				ret = SaveAsProject();
			}
			else
			{
				DoSaveProject();
				ret = true;
			}
			return ret;
		}

		private bool SaveAsProject()
		{
			bool ret = false;
			saveFileDialog1.InitialDirectory = config.Path.Project;
			saveFileDialog1.Filter = "Metronome Motion Maker Project|*.mprj|すべてのファイル|*.*";
			saveFileDialog1.Title = "プロジェクトの保存";
			saveFileDialog1.FileName = "";
			if (saveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				// The chosen name and the title are set before the write.
				ProjectFileName = saveFileDialog1.FileName;
				this.Text = "Metronome Motion Maker - " + ProjectFileName;
				DoSaveProject();
				ret = true;
			}
			return ret;
		}

		private void DoSaveProject()
		{
			int i;
			Model m = null;
			Pattern p;
			object[] args;

			this.Cursor = Cursors.WaitCursor;

			// using closes the file also when a write throws.
			using StreamWriter sw = new StreamWriter(ProjectFileName,false,System.Text.Encoding.GetEncoding("Shift_JIS"));
			// Lines are written by hand as XML-like elements in Shift_JIS, one element per line.
			sw.WriteLine("<Format Name=\"{0}\" Version=\"{1}\"/>", "Metronome Motion Maker Project", "1.2");
			sw.WriteLine("<TimeLine Scale=\"{0}\">",timeline.tickScale);
			sw.WriteLine("  <SMF Name=\"{0}\">",timeline.smf.Filename);
			sw.WriteLine("    <Header Format=\"{0}\" Tracks=\"{1}\" DeltaTime=\"{2}\"/>",timeline.smf.Header.Format,timeline.smf.Header.Tracks,timeline.smf.Header.DeltaTime);
			for(i=0;i<timeline.smf.Header.Tracks;i++)
			{
				sw.WriteLine("    <Track Number=\"{0}\">",i);
				for(int j=0;j<timeline.smf.Tracks[i].Events.Count;j++)
				{
				    SMF.Event ev = (SMF.Event)timeline.smf.Tracks[i].Events[j];
					// Status goes out as two hex digits and Data through ComposeHexDump;
					// GlobalTick, not DeltaTime, is stored.
					sw.WriteLine("      <Event Tick=\"{0}\" Status=\"{1,2:X2}\">{2}</Event>",ev.GlobalTick,ev.status,timeline.smf.ComposeHexDump(ev.Data));
				}
				sw.WriteLine("    </Track>");
			}
			sw.WriteLine("  </SMF>");
			for(i=0;i<timeline.Models.Count;i++)
			{
				m = (Model)timeline.Models[i];
				sw.WriteLine("  <Model Name=\"{0}\">",m.Name.ToString());
				sw.WriteLine("    <Rectangle Left=\"{0}\" Top=\"{1}\" Width=\"{2}\" Height=\"{3}\"/>",m.Left,m.Top,m.Width,m.Height);
				for(int j=0;j<m.Patterns.Count;j++)
				{
					p = (Pattern)m.Patterns[j];
					sw.WriteLine("    <Pattern Type=\"{0}\" NoLength=\"{1}\" Repeat=\"{2}\">",(int)(p.Type),p.NoLength,p.Repeat);
					sw.WriteLine("      <Rectangle Left=\"{0}\" Top=\"{1}\" Width=\"{2}\" Height=\"{3}\"/>",p.Left,p.Top,p.Width,p.Height);
					// Begin and End share one layout: tick, two shifts and the beat fields nn, dd,
					// cc, bb.
					args = new object[7];
					args[0] = p.Begin.GlobalTick;
					args[1] = p.Begin.ShiftTick;
					args[2] = p.Begin.ShiftFrame;
					args[3] = p.Begin.BeatInfo.nn;
					args[4] = p.Begin.BeatInfo.dd;
					args[5] = p.Begin.BeatInfo.cc;
					args[6] = p.Begin.BeatInfo.bb;
					sw.WriteLine("      <Begin GlobalTick=\"{0}\" ShiftTick=\"{1}\" ShiftFrame=\"{2}\" BeatInfo=\"{3},{4},{5},{6}\"/>",args);
					args = new object[7];
					args[0] = p.End.GlobalTick;
					args[1] = p.End.ShiftTick;
					args[2] = p.End.ShiftFrame;
					args[3] = p.End.BeatInfo.nn;
					args[4] = p.End.BeatInfo.dd;
					args[5] = p.End.BeatInfo.cc;
					args[6] = p.End.BeatInfo.bb;
					sw.WriteLine("      <End GlobalTick=\"{0}\" ShiftTick=\"{1}\" ShiftFrame=\"{2}\" BeatInfo=\"{3},{4},{5},{6}\"/>",args);
					args = new object[9];
					args[0] = p.Step.Measure;
					args[1] = p.Step.Beat;
					args[2] = p.Step.Tick;
					args[3] = p.Step.ShiftTick;
					args[4] = p.Step.ShiftFrame;
					args[5] = p.Step.BeatInfo.nn;
					args[6] = p.Step.BeatInfo.dd;
					args[7] = p.Step.BeatInfo.cc;
					args[8] = p.Step.BeatInfo.bb;
					sw.WriteLine("      <Step Measure=\"{0}\" Beat=\"{1}\" Tick=\"{2}\"/>",args);
					// Pose data is written only for VPD patterns, one Bone element per pose.
					if(p.Type == Patterns.Type.VPD)
					{
						sw.WriteLine("      <VPD Name=\"{0}\">",p.vpd.FileName);
						for(int k=0;k<p.vpd.Poses.Count;k++)
						{
							MMD.Pose pose = (MMD.Pose)p.vpd.Poses[k];
							args = new object[8];
							args[0] = pose.Trans.X;
							args[1] = pose.Trans.Y;
							args[2] = pose.Trans.Z;
							args[3] = pose.Rot.X;
							args[4] = pose.Rot.Y;
							args[5] = pose.Rot.Z;
							args[6] = pose.Rot.W;
							args[7] = pose.Name;
							sw.WriteLine("        <Bone Name=\"{7}\" Trans=\"{0},{1},{2}\" Rot=\"{3},{4},{5},{6}\"/>",args);
						}
						sw.WriteLine("      </VPD>");
					}
					sw.WriteLine("    </Pattern>");
				}
				sw.WriteLine("  </Model>");
			}
			sw.WriteLine("</TimeLine>");
			sw.Close();

			// Clearing Changed after a full write lets FileConfirmation skip its prompt.
			timeline.Changed = false;
			this.Text = "Metronome Motion Maker - " + ProjectFileName;
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// プロジェクト読込
		/// </summary>
		private void menuItemOpenProject_Click(object sender, System.EventArgs e)
		{
			if( ! FileConfirmation() )
			{
				return;
			}
			Open_Project();
		}

		/// <summary>
		/// 確認ダイアログ
		/// </summary>
		bool FileConfirmation()
		{
			bool ret = true;
			DialogResult res;
			if(timeline != null &&timeline.Changed)
			{
				res = MessageBox.Show("データが変更されています。\nプロジェクトを保存しますか？","確認",MessageBoxButtons.YesNoCancel);
				if (res == DialogResult.Yes)
				{
					if(SaveProject())
					{
						ret = true;
					}
					else
					{
						ret = false;
					}
				}
				else if(res == DialogResult.Cancel)
				{
					ret = false;
				}
			}
			return ret;
		}

		void Open_Project(string filename)
		{
			string fn;
			bool show_timeline, show_mididata;
			bool save_as_enabled, save_enabled;

			show_timeline = menuItemShowTimeLine.Enabled;
			show_mididata = menuItemShowMIDIData.Enabled;
			save_as_enabled = menuItemSaveAsProject.Enabled;
			save_enabled = menuItemSaveProject.Enabled;
			menuItemSaveAsProject.Enabled = false;
			menuItemSaveProject.Enabled = false;
			menuItemShowMIDIData.Enabled = false;
			menuItemShowTimeLine.Enabled = false;
			// A null name means the dialog chooses; a given name, as from the command line, skips
			// the dialog.
			if(filename == null)
			{
				openFileDialog1.InitialDirectory = config.Path.Project;
				openFileDialog1.FileName = "";
				openFileDialog1.Filter = "Metronome Motion Maker Project|*.mprj|すべてのファイル|*.*";
				openFileDialog1.Title = "プロジェクトの読込";
			}
			if ( (filename != null) || (openFileDialog1.ShowDialog() == DialogResult.OK))
			{
				this.Cursor = Cursors.WaitCursor;
				if(filename == null)
				{
					fn = openFileDialog1.FileName;
				}
				else
				{
					fn = filename;
				}
				// Kept so the previous name can be put back if parsing fails.
				string oldFileName = ProjectFileName;
				ProjectFileName = fn;
				// The title takes the new name only once parsing succeeds; a failure gives the old
				// name back.
				if(ParseProject())
				{
					this.Text = "Metronome Motion Maker - " + ProjectFileName;
					// Closing both views makes the Show calls rebuild them on the parsed timeline;
					// false means no default model is added.
					frmSMF.Close();
					ShowMIDIData();

					frmTimeLine.Close();
					frmTimeLine.Dispose();
					ShowTimeLine(false);

					if(config.Window.MDIChildMaximized)
					{
						frmTimeLine.WindowState = FormWindowState.Maximized;
					}
					else
					{
						frmTimeLine.WindowState = FormWindowState.Normal;
					}
					undoBuffer = new Editor.UndoBuffer();
					UndoToolUpdate();
					menuItemShowMIDIData.Enabled = true;
					menuItemShowTimeLine.Enabled = true;
					menuItemSaveAsProject.Enabled = true;
					menuItemSaveProject.Enabled = true;
					menuItemSaveVMD.Enabled = true;
					// A freshly loaded project starts unchanged.
					timeline.Changed = false;
				}
				else
				{
					ProjectFileName = oldFileName;
					menuItemShowMIDIData.Enabled = show_mididata;
					menuItemShowTimeLine.Enabled = show_timeline;
					menuItemSaveAsProject.Enabled = save_as_enabled;
					menuItemSaveProject.Enabled = save_enabled;
				}
				SetStatusProgressBar(0);
				this.Cursor = Cursors.Default;
			}
			else
			{
				menuItemShowMIDIData.Enabled = show_mididata;
				menuItemShowTimeLine.Enabled = show_timeline;
				menuItemSaveAsProject.Enabled = save_as_enabled;
				menuItemSaveProject.Enabled = save_enabled;
				return;
			}
		}
		void Open_Project()
		{
			Open_Project(null);
		}

		/// <summary>
		/// 他のフォームから呼ばれる
		/// </summary>
		public void OnDataChanged()
		{
			string fn;
			if(ProjectFileName == null)
			{
				fn = "新規プロジェクト";
			}
			else
			{
				fn = ProjectFileName;
			}
			// The trailing * marks unsaved changes; DoSaveProject rewrites the title without it.
			this.Text = "Metronome Motion Maker - " + fn + "*";
		}

		/// <summary>
		/// ショートカット処理
		/// </summary>
		private void Form1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Ctrl+S, Ctrl+Z and Ctrl+Y match the shortcuts shown in the menus; other keys pass
			// on.
			if( e.Control && e.KeyCode == System.Windows.Forms.Keys.S )
			{
				SaveProject();
			}
			else if( e.Control && e.KeyCode == System.Windows.Forms.Keys.Z)
			{
				Undo();
			}
			else if( e.Control && e.KeyCode == System.Windows.Forms.Keys.Y)
			{
				Redo();
			}
		}

		/// <summary>
		/// 下のステータスバーにメッセージ
		/// </summary>
		/// <param name="str">文字列</param>
		public void SetStatusMessage(string str)
		{
			statusMessage.Text = str;
			// Refresh repaints the bar right away rather than at the next paint.
			statusBar.Refresh();
		}
		/// <summary>
		/// 下のステータスバーにプログレスバーMAX値を設定
		/// </summary>
		/// <param name="max">MAX値</param>
		public void SetStatusProgressBarMax(int max)
		{
			statusProgressBar.Maximum = max;
			statusBar.Refresh();
		}

		/// <summary>
		/// 下のステータスバーにプログレスバー値を設定
		/// </summary>
		/// <param name="bar">bar値</param>
		public void SetStatusProgressBar(int bar)
		{
			// bar must lie within the bar's Minimum and Maximum, or the progress bar throws.
			statusProgressBar.Value = bar;
			statusBar.Refresh();
		}

		/// <summary>
		/// 下のステータスバーにポジション文字列を設定
		/// </summary>
		/// <param name="str">ポジション文字列</param>
		public void SetStatusPosition(string str)
		{
			statusCursorPos.Text = str;
			statusBar.Refresh();
		}

		private void menuItemToolOption_Click(object sender, System.EventArgs e)
		{
			OptionDialog dlg = null;

			dlg = new OptionDialog();
			// The dialog edits a copy, so a cancel leaves config untouched.
			dlg.config = config.Copy();
			if( dlg.ShowDialog((IWin32Window)this) == DialogResult.OK )
			{
				// A second copy keeps config apart from the object the dialog holds.
				config = dlg.config.Copy();
				if( config.Window.Pos == Option.WindowStates.Type.Current )
				{
					//現在の画面起動時の座標にする
					config.Window.Left = this.Left;
					config.Window.Top = this.Top;
					//以降、常にこの座標を使う
					config.Window.Pos = Option.WindowStates.Type.Fixed;
				}
				if( config.Window.Size == Option.WindowStates.Type.Default )
				{
					//現在の大きさを800x600として扱い直す
					config.Window.Width = 800;
					config.Window.Height = 600;
				}
				else if( config.Window.Size == Option.WindowStates.Type.Current )
				{
					//現在の画面大きさにする
					config.Window.Width = this.Width;
					config.Window.Height = this.Height;
					//以降、常にこの大きさを使う
					config.Window.Size = Option.WindowStates.Type.Fixed;
				}
				//設定保存
				config.Version.UpdateNextCheckDate();
				config.Save(ConfigFileName);
				// The timeline form still holds the old config object, so it is handed the new one
				// and redrawn.
				if(frmTimeLine != null && frmTimeLine.Created)
				{
					frmTimeLine.config = config;
					UpdateTimeLine();
				}
			}
		}

		/// <summary>
		/// メニュー：最新バージョンチェック
		/// </summary>
		private void menuItemCheckVersion_Click(object sender, System.EventArgs e)
		{
			CheckVersion(true);
		}

		/// <summary>
		/// バージョンチェック
		/// </summary>
		/// <param name="showOk">trueならば、最新バージョン使用中の場合もメッセージを表示する。falseならば、新しいバージョンがある場合のみ表示する。</param>
		void CheckVersion(bool showOk)
		{
			StreamReader sr = null;//Webストリーム読取バッファ
			HttpWebRequest webRequest = null;//WEBリクエスト
			HttpWebResponse webResponse = null;//WEBレスポンス
			System.IO.Stream webStream = null;//Webストリーム

			this.Cursor = Cursors.WaitCursor;
			SetStatusMessage("最新バージョンを確認しています。");
			Version appver = new Version();

			webRequest = null;
			webResponse = null;
			webStream = null;
			sr = null;
			try
			{
				// Proxy use follows the options: none, the system default, or the configured host
				// and port.
				webRequest = WebRequest.Create( appver.URL ) as HttpWebRequest;
				switch(config.Version.ProxySetting)
				{
					case Option.Proxy.Settings.NOT_USE:
						webRequest.Proxy = null;
						break;
					case Option.Proxy.Settings.AUTO_DETECT:
						webRequest.Proxy = HttpWebRequest.DefaultWebProxy;
						break;
					default:
						webRequest.Proxy = new System.Net.WebProxy(config.Version.ProxyHost,config.Version.ProxyPort);// 特定のProxyサーバアドレスを指定して，Proxyサーバのアドレスを明示的に設定します。
						break;
				}
				webResponse = webRequest.GetResponse() as HttpWebResponse;
				webStream = webResponse.GetResponseStream();
				sr = new StreamReader(webStream);
				// The first response line is the server's serial number. Only a larger value reads
				// a second line, passed to the dialog as zip. A missing or bad number shows the
				// error box, as a failed request does.
				int ServerVersion = int.Parse(sr.ReadLine());
				if(ServerVersion > appver.Serial)
				{
					string newzip = sr.ReadLine();
					Version newver = new Version();
					newver.Serial = ServerVersion;
					NewVersionDialog newdlg = new NewVersionDialog();
					newdlg.version = newver.ToString();
					newdlg.zip = newzip;
					newdlg.ShowDialog();
				}
				else
				{
					if(showOk)
					{
						MessageBox.Show("最新バージョンを使用中です。","Metronome Motion Maker");
					}
				}
				// The check date is stored only after an answer was read; a caught failure skips
				// this, so the next automatic check stays due.
				DateTime thisdt = DateTime.Now;
				config.Version.LastCheckDate = thisdt;
				config.Version.UpdateNextCheckDate();
				config.Save(ConfigFileName);
			}
			catch(Exception web) when (web is System.Net.WebException || web is ArgumentNullException || web is FormatException || web is OverflowException)
			{
				MessageBox.Show(web.Message,"エラー");
			}
			// Response and reader are closed after the try whether or not one of the caught errors
			// occurred.
			if(webResponse != null)
				webResponse.Close();
			if(sr != null)
				sr.Close();

			SetStatusMessage("");
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// 自動バージョンチェック
		/// </summary>
		private void Form1_Shown(object sender, System.EventArgs e)
		{
			DateTime today = System.DateTime.Now;

			// EVERY_TIME checks on each start; the daily, weekly and monthly settings check once
			// NextCheckDate has passed.
			if(config.Version.Frequency == Option.VersionCheck.Frequency.EVERY_TIME ||
				(
				(config.Version.Frequency == Option.VersionCheck.Frequency.EVERY_DAY ||
				config.Version.Frequency == Option.VersionCheck.Frequency.EVERY_WEEK ||
				config.Version.Frequency == Option.VersionCheck.Frequency.EVERY_MONTH)
				&& today >= config.Version.NextCheckDate
				))
			{
				CheckVersion(false);
			}
			// The first argument is opened as a project after the version check.
			if(Args.Length > 0)
			{
				Open_Project(Args[0]);
			}
		}

		/// <summary>
		/// 他のフォームから呼ばれる
		/// </summary>
		public void MergeToolbar(ToolStrip toolbar)
		{
			// Child toolbars merge their items into toolMain; RevertMergeToolbar takes them out
			// again.
			System.Windows.Forms.ToolStripManager.Merge(toolbar,toolMain);
		}

		public void RevertMergeToolbar(ToolStrip toolbar)
		{
			System.Windows.Forms.ToolStripManager.RevertMerge(toolMain,toolbar);
		}

		#region Undo/Redo

		/// <summary>
		/// マニュアル処理
		/// </summary>
		private void menuItemManual_Click(object sender, System.EventArgs e)
		{
			System.Diagnostics.ProcessStartInfo p;
			// The manual address is handed to Process.Start to open.
			p = new ProcessStartInfo("http://docs.example/doc/MetMotMk/");
			Process.Start(p);
		}

		/// <summary>
		/// 操作実行
		/// </summary>
		public void Exec(Editor.Operation operation)
		{
			// Changed is set before Do runs; the operation is then pushed so Undo can reverse it.
			timeline.Changed = true;
			operation.Do();
			undoBuffer.Add(operation);
			UndoToolUpdate();
		}

		/// <summary>
		/// 1回アンドゥ
		/// </summary>
		public void Undo()
		{
			// The buffer decides what is undone; the menu and button then follow its new state.
			undoBuffer.Undo();
			UndoToolUpdate();
		}

		/// <summary>
		/// 1回リドゥ
		/// </summary>
		public void Redo()
		{
			undoBuffer.Redo();
			UndoToolUpdate();
		}

		/// <summary>
		/// ツールバー・メニュー更新
		/// </summary>
		public void UndoToolUpdate()
		{
			string s = null;
			// A null name means nothing to undo, so item and button are disabled; otherwise the
			// operation name is shown in brackets.
			s = undoBuffer.GetUndoName();
			if(s == null)
			{
				menuItemEditUndo.Text = "元に戻す";
				menuItemEditUndo.Enabled = false;
				toolBtnUndo.ToolTipText = "元に戻す";
				toolBtnUndo.Enabled = false;
			}
			else
			{
				menuItemEditUndo.Text = "元に戻す(" + s + ")";
				menuItemEditUndo.Enabled = true;
				toolBtnUndo.ToolTipText = "元に戻す(" + s + ")";
				toolBtnUndo.Enabled = true;
			}
			s = undoBuffer.GetRedoName();
			if(s == null)
			{
				menuItemEditRedo.Text = "やり直し";
				menuItemEditRedo.Enabled = false;
				toolBtnRedo.ToolTipText = "やり直し";
				toolBtnRedo.Enabled = false;
			}
			else
			{
				menuItemEditRedo.Text = "やり直し(" + s + ")";
				menuItemEditRedo.Enabled = true;
				toolBtnRedo.ToolTipText = "やり直し(" + s + ")";
				toolBtnRedo.Enabled = true;
			}
		}

		/// <summary>
		/// ツールバー：元に戻す
		/// </summary>
		private void toolBtnUndo_Click(object sender, System.EventArgs e)
		{
			Undo();
		}

		/// <summary>
		/// ツールバー：やり直し
		/// </summary>
		private void toolBtnRedo_Click(object sender, System.EventArgs e)
		{
			Redo();
		}

		/// <summary>
		/// メニュー：元に戻す
		/// </summary>
		private void menuItemEditUndo_Click(object sender, System.EventArgs e)
		{
			Undo();
		}

		/// <summary>
		/// メニュー：やり直し
		/// </summary>
		private void menuItemEditRedo_Click(object sender, System.EventArgs e)
		{
			Redo();
		}

		/// <summary>
		/// 元に戻す・やり直しメニュー
		/// </summary>
		private void menuItemEdit_MouseDown(object sender, MouseEventArgs e)
		{
			if(frmTimeLine != null && frmTimeLine.Created)
			{
				// The timeline form updates the edit menu before the drop-down opens.
				frmTimeLine.UpdateEditMenu();
			}
			PanScrollStop();
		}
		#endregion Undo/Redo

		/// <summary>
		/// テンポを挿入する
		/// </summary>
		/// <param name="track">トラック</param>
		/// <param name="index">挿入位置</param>
		/// <param name="tc">テンポ</param>
		public void InsertTempo(int track, int index, SMF.TempoChange tc)
		{
			// Tempo and beat edits are forwarded to the MIDI view so its list matches the
			// timeline.
			frmSMF.InsertTempo(track,index,tc);
		}
		/// <summary>
		/// テンポを置き換える
		/// </summary>
		/// <param name="track">トラック</param>
		/// <param name="index">置換位置</param>
		/// <param name="tc">テンポ</param>
		public void ReplaceTempo(int track, int index, SMF.TempoChange tc)
		{
			frmSMF.ReplaceTempo(track, index, tc);
		}
		public void InsertBeat(int track, int index, SMF.BeatChange bc)
		{
			frmSMF.InsertBeat(track,index,bc);
		}
		public void AddBeat(int track, SMF.BeatChange bc)
		{
			frmSMF.AddBeat(track,bc);
		}
		public void ReplaceBeat(int track, int index, SMF.BeatChange bc)
		{
			frmSMF.ReplaceBeat(track,index,bc);
		}

		/// <summary>
		/// パン・スクロールモードをキャンセルする
		/// </summary>
		public void PanScrollStop()
		{
			// Any press on the frame's menus, bars or buttons, and any move or resize, cancels the
			// timeline form's pan-scroll mode through here.
			if(frmTimeLine != null && frmTimeLine.Created)
			{
				frmTimeLine.PanScrollStop();
			}
		}
		#region パン・スクロールモードをキャンセルする
		private void menuStripMain_MouseDown(object sender, MouseEventArgs e)
		{
			PanScrollStop();
		}

		private void menuItemHelp_MouseDown(object sender, MouseEventArgs e)
		{
			PanScrollStop();
		}

		private void menuItemTool_MouseDown(object sender, MouseEventArgs e)
		{
			PanScrollStop();
		}

		private void menuItemWindow_MouseDown(object sender, MouseEventArgs e)
		{
			PanScrollStop();
		}

		private void menuItemView_MouseDown(object sender, MouseEventArgs e)
		{
			PanScrollStop();
		}

		private void menuItemFile_MouseDown(object sender, MouseEventArgs e)
		{
			PanScrollStop();
		}

		private void statusBar_MouseDown(object sender, MouseEventArgs e)
		{
			PanScrollStop();
		}

		private void toolMain_MouseDown(object sender, MouseEventArgs e)
		{
			PanScrollStop();
		}

		private void statusMessage_MouseDown(object sender, MouseEventArgs e)
		{
			PanScrollStop();
		}

		private void statusProgressBar_MouseDown(object sender, MouseEventArgs e)
		{
			PanScrollStop();
		}

		private void statusCursorPos_MouseDown(object sender, MouseEventArgs e)
		{
			PanScrollStop();
		}

		private void toolBtnUndo_MouseDown(object sender, MouseEventArgs e)
		{
			PanScrollStop();
		}

		private void toolBtnRedo_MouseDown(object sender, MouseEventArgs e)
		{
			PanScrollStop();
		}

		private void Form1_Resize(object sender, EventArgs e)
		{
			PanScrollStop();
		}

		private void Form1_Move(object sender, EventArgs e)
		{
			PanScrollStop();
		}
		#endregion
	}
}
