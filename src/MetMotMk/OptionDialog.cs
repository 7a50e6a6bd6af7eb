/*
 * Lets the user edit the shared `config` object across five tabs: paths, editing, pattern colours,
 * window placement, and version check with proxy. The caller assigns `config` before showing the
 * dialog. The Shown event then runs `UpdateControls`, which copies `config` into the controls. The
 * `CheckedChanged` and `TextChanged` handlers keep the dependent fields enabled or derived while
 * the user edits. OK runs `CheckDirectory` on the folder fields, and only if all pass does it copy
 * every control back into the same `config` object. Colour picks and the per-tab default button
 * write into `config` immediately, without waiting for OK.
 */
using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace MetMotMk
{
	/// <summary>
	/// OptionDialog の概要の説明です。
	/// </summary>
	public partial class OptionDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// Must be set by the caller before the dialog is shown, because `OptionDialog_Shown` reads
		/// it at once. The dialog changes this object in place, so the caller sees the results
		/// through its own reference.
		/// </summary>
		public MetMotMk.Option.Config	config;
		private System.Windows.Forms.TabControl tabOption;
		private System.Windows.Forms.TabPage tabPath;
		private System.Windows.Forms.TabPage tabEdit;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.TabPage tabColor;
		private System.Windows.Forms.TabPage tabWindow;
		private System.Windows.Forms.Button btnDefault;
		private System.Windows.Forms.Button btnMMD;
		private System.Windows.Forms.TextBox txtMMD;
		private System.Windows.Forms.Label lblMMD;
		private System.Windows.Forms.Button btnMIDI;
		private System.Windows.Forms.TextBox txtMIDI;
		private System.Windows.Forms.Label lblMIDI;
		private System.Windows.Forms.Button btnProject;
		private System.Windows.Forms.TextBox txtProject;
		private System.Windows.Forms.Label lblProject;
		private System.Windows.Forms.Button btnMotion;
		private System.Windows.Forms.TextBox txtMotion;
		private System.Windows.Forms.Label lblMotion;
		private System.Windows.Forms.Button btnPose;
		private System.Windows.Forms.TextBox txtPose;
		private System.Windows.Forms.Label lblPose;
		private System.Windows.Forms.CheckBox chkVPDVMD;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		private System.Windows.Forms.Button btnPattern;
		private System.Windows.Forms.TextBox txtPattern;
		private System.Windows.Forms.Label lblPattern;
		private System.Windows.Forms.Button btnModel;
		private System.Windows.Forms.TextBox txtModel;
		private System.Windows.Forms.Label lblModel;
		private System.Windows.Forms.Label lblGrid;
		private System.Windows.Forms.Label lblEditModel;
		private System.Windows.Forms.TextBox txtEditModel;
		private System.Windows.Forms.CheckBox chkEditModel;
		private System.Windows.Forms.ComboBox cmbGrid;
		private System.Windows.Forms.GroupBox groupPattern;
		private System.Windows.Forms.ListBox lstPattern;
		private System.Windows.Forms.Label lblPatternBgColor;
		private System.Windows.Forms.Label lblPatternColor;
		private System.Windows.Forms.Label lblFontColor;
		private System.Windows.Forms.PictureBox picPatternBgColor;
		private System.Windows.Forms.PictureBox picPatternColor;
		private System.Windows.Forms.PictureBox picFontColor;
		private System.Windows.Forms.ColorDialog colorDialog1;
		private System.Windows.Forms.GroupBox groupWinSize;
		private System.Windows.Forms.GroupBox groupWinPos;
		private System.Windows.Forms.RadioButton radioPosDefault;
		private System.Windows.Forms.RadioButton radioPosSet;
		private System.Windows.Forms.RadioButton radioPosPresent;
		private System.Windows.Forms.RadioButton radioPosExit;
		private System.Windows.Forms.TextBox txtSizeHeight;
		private System.Windows.Forms.Label lblSizeHeight;
		private System.Windows.Forms.TextBox txtSizeWidth;
		private System.Windows.Forms.Label lblSizeWidth;
		private System.Windows.Forms.RadioButton radioSizeSet;
		private System.Windows.Forms.RadioButton radioSizePresent;
		private System.Windows.Forms.RadioButton radioSizeExit;
		private System.Windows.Forms.RadioButton radioSizeDefault;
		private System.Windows.Forms.TextBox txtPosY;
		private System.Windows.Forms.Label lblPosY;
		private System.Windows.Forms.TextBox txtPosX;
		private System.Windows.Forms.Label lblPosX;
		private System.Windows.Forms.CheckBox chkMaximize;
		private System.Windows.Forms.TabPage tabVersionCheck;
		private System.Windows.Forms.GroupBox groupVersionCheck;
		private System.Windows.Forms.ComboBox cmbDayOfWeek;
		private System.Windows.Forms.RadioButton radioCheckEveryWeek;
		private System.Windows.Forms.RadioButton radioCheckEveryTime;
		private System.Windows.Forms.RadioButton radioCheckManually;
		private System.Windows.Forms.RadioButton radioCheckEveryMonth;
		private System.Windows.Forms.Label lblCheckDayOfWeek;
		private System.Windows.Forms.ComboBox cmdDayOfMonth;
		private System.Windows.Forms.Label lblCheckEveryMonth;
		private System.Windows.Forms.RadioButton radioCheckEveryDay;
		private System.Windows.Forms.GroupBox groupProxy;
		private System.Windows.Forms.RadioButton radioNoProxy;
		private System.Windows.Forms.RadioButton radioAutoProxy;
		private System.Windows.Forms.Label lblProxyPort;
		private System.Windows.Forms.TextBox txtProxyHost;
		private System.Windows.Forms.Label lblProxyHost;
		private System.Windows.Forms.RadioButton radioManualProxy;
		private System.Windows.Forms.TextBox txtProxyPort;
		private System.Windows.Forms.NumericUpDown updownDefaultModelHeight;
		private System.Windows.Forms.Label lblModelHeight;
		private System.Windows.Forms.CheckBox chkOnGrid;
		private System.Windows.Forms.NumericUpDown updownDnDScrollWait;
		private System.Windows.Forms.Label lblDnDScrollWait;
		private System.Windows.Forms.Label lblDnDScrollWaitSec;
		private System.Windows.Forms.GroupBox groupGrid;
		private System.Windows.Forms.RadioButton radioOnLine;
		private System.Windows.Forms.RadioButton radioInterLine;
	
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// `InitializeComponent` must run first. The lines after it override designer values,
		/// including `btnOk.DialogResult`, which the designer sets to OK.
		/// </summary>
		public OptionDialog()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			
			// The explicit-path fields start disabled. If the stored `ExplicitPath` is false,
			// setting `chkVPDVMD.Checked = false` in `UpdateControls` raises no `CheckedChanged`,
			// so this initial state is what keeps them disabled.
			txtPose.Enabled = false;
			btnPose.Enabled = false;
			txtMotion.Enabled = false;
			btnMotion.Enabled = false;
			txtModel.Enabled = false;
			btnModel.Enabled = false;
			// Same reason as above for `txtEditModel`: unchecking an already unchecked box raises
			// no event, so the box is disabled directly here.
			chkEditModel.Checked = false;
			txtEditModel.Enabled = false;
			// OK closes the dialog from btnOk_Click only when the values are right.
			this.btnOk.DialogResult = DialogResult.None;
		}

		/// <summary>
		/// Builds the control tree and wires every event handler used below. The tab order added to
		/// `tabOption` (Path, Edit, Color, Window, VersionCheck) gives the indices 0 to 4 that
		/// `btnDefault_Click` switches on.
		/// </summary>
		private void InitializeComponent()
		{
			this.tabOption = new System.Windows.Forms.TabControl();
			this.tabPath = new System.Windows.Forms.TabPage();
			this.btnModel = new System.Windows.Forms.Button();
			this.txtModel = new System.Windows.Forms.TextBox();
			this.lblModel = new System.Windows.Forms.Label();
			this.btnPattern = new System.Windows.Forms.Button();
			this.txtPattern = new System.Windows.Forms.TextBox();
			this.lblPattern = new System.Windows.Forms.Label();
			this.btnMotion = new System.Windows.Forms.Button();
			this.txtMotion = new System.Windows.Forms.TextBox();
			this.lblMotion = new System.Windows.Forms.Label();
			this.btnPose = new System.Windows.Forms.Button();
			this.txtPose = new System.Windows.Forms.TextBox();
			this.lblPose = new System.Windows.Forms.Label();
			this.chkVPDVMD = new System.Windows.Forms.CheckBox();
			this.btnMMD = new System.Windows.Forms.Button();
			this.txtMMD = new System.Windows.Forms.TextBox();
			this.lblMMD = new System.Windows.Forms.Label();
			this.btnMIDI = new System.Windows.Forms.Button();
			this.txtMIDI = new System.Windows.Forms.TextBox();
			this.lblMIDI = new System.Windows.Forms.Label();
			this.btnProject = new System.Windows.Forms.Button();
			this.txtProject = new System.Windows.Forms.TextBox();
			this.lblProject = new System.Windows.Forms.Label();
			this.tabEdit = new System.Windows.Forms.TabPage();
			this.lblDnDScrollWaitSec = new System.Windows.Forms.Label();
			this.updownDnDScrollWait = new System.Windows.Forms.NumericUpDown();
			this.lblDnDScrollWait = new System.Windows.Forms.Label();
			this.chkOnGrid = new System.Windows.Forms.CheckBox();
			this.updownDefaultModelHeight = new System.Windows.Forms.NumericUpDown();
			this.lblModelHeight = new System.Windows.Forms.Label();
			this.lblEditModel = new System.Windows.Forms.Label();
			this.txtEditModel = new System.Windows.Forms.TextBox();
			this.chkEditModel = new System.Windows.Forms.CheckBox();
			this.cmbGrid = new System.Windows.Forms.ComboBox();
			this.lblGrid = new System.Windows.Forms.Label();
			this.tabColor = new System.Windows.Forms.TabPage();
			this.groupPattern = new System.Windows.Forms.GroupBox();
			this.picPatternBgColor = new System.Windows.Forms.PictureBox();
			this.lblPatternColor = new System.Windows.Forms.Label();
			this.picPatternColor = new System.Windows.Forms.PictureBox();
			this.picFontColor = new System.Windows.Forms.PictureBox();
			this.lblPatternBgColor = new System.Windows.Forms.Label();
			this.lblFontColor = new System.Windows.Forms.Label();
			this.lstPattern = new System.Windows.Forms.ListBox();
			this.tabWindow = new System.Windows.Forms.TabPage();
			this.chkMaximize = new System.Windows.Forms.CheckBox();
			this.groupWinSize = new System.Windows.Forms.GroupBox();
			this.txtSizeHeight = new System.Windows.Forms.TextBox();
			this.lblSizeHeight = new System.Windows.Forms.Label();
			this.txtSizeWidth = new System.Windows.Forms.TextBox();
			this.lblSizeWidth = new System.Windows.Forms.Label();
			this.radioSizeSet = new System.Windows.Forms.RadioButton();
			this.radioSizePresent = new System.Windows.Forms.RadioButton();
			this.radioSizeExit = new System.Windows.Forms.RadioButton();
			this.radioSizeDefault = new System.Windows.Forms.RadioButton();
			this.groupWinPos = new System.Windows.Forms.GroupBox();
			this.txtPosY = new System.Windows.Forms.TextBox();
			this.lblPosY = new System.Windows.Forms.Label();
			this.txtPosX = new System.Windows.Forms.TextBox();
			this.lblPosX = new System.Windows.Forms.Label();
			this.radioPosSet = new System.Windows.Forms.RadioButton();
			this.radioPosPresent = new System.Windows.Forms.RadioButton();
			this.radioPosExit = new System.Windows.Forms.RadioButton();
			this.radioPosDefault = new System.Windows.Forms.RadioButton();
			this.tabVersionCheck = new System.Windows.Forms.TabPage();
			this.groupProxy = new System.Windows.Forms.GroupBox();
			this.txtProxyPort = new System.Windows.Forms.TextBox();
			this.lblProxyPort = new System.Windows.Forms.Label();
			this.txtProxyHost = new System.Windows.Forms.TextBox();
			this.lblProxyHost = new System.Windows.Forms.Label();
			this.radioManualProxy = new System.Windows.Forms.RadioButton();
			this.radioAutoProxy = new System.Windows.Forms.RadioButton();
			this.radioNoProxy = new System.Windows.Forms.RadioButton();
			this.groupVersionCheck = new System.Windows.Forms.GroupBox();
			this.radioCheckEveryDay = new System.Windows.Forms.RadioButton();
			this.lblCheckEveryMonth = new System.Windows.Forms.Label();
			this.cmdDayOfMonth = new System.Windows.Forms.ComboBox();
			this.radioCheckEveryMonth = new System.Windows.Forms.RadioButton();
			this.lblCheckDayOfWeek = new System.Windows.Forms.Label();
			this.cmbDayOfWeek = new System.Windows.Forms.ComboBox();
			this.radioCheckEveryWeek = new System.Windows.Forms.RadioButton();
			this.radioCheckEveryTime = new System.Windows.Forms.RadioButton();
			this.radioCheckManually = new System.Windows.Forms.RadioButton();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnDefault = new System.Windows.Forms.Button();
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.colorDialog1 = new System.Windows.Forms.ColorDialog();
			this.groupGrid = new System.Windows.Forms.GroupBox();
			this.radioOnLine = new System.Windows.Forms.RadioButton();
			this.radioInterLine = new System.Windows.Forms.RadioButton();
			this.tabOption.SuspendLayout();
			this.tabPath.SuspendLayout();
			this.tabEdit.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.updownDnDScrollWait)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.updownDefaultModelHeight)).BeginInit();
			this.tabColor.SuspendLayout();
			this.groupPattern.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picPatternBgColor)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picPatternColor)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picFontColor)).BeginInit();
			this.tabWindow.SuspendLayout();
			this.groupWinSize.SuspendLayout();
			this.groupWinPos.SuspendLayout();
			this.tabVersionCheck.SuspendLayout();
			this.groupProxy.SuspendLayout();
			this.groupVersionCheck.SuspendLayout();
			this.groupGrid.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabOption
			// 
			this.tabOption.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.tabOption.Controls.Add(this.tabPath);
			this.tabOption.Controls.Add(this.tabEdit);
			this.tabOption.Controls.Add(this.tabColor);
			this.tabOption.Controls.Add(this.tabWindow);
			this.tabOption.Controls.Add(this.tabVersionCheck);
			this.tabOption.Location = new System.Drawing.Point(12, 12);
			this.tabOption.Name = "tabOption";
			this.tabOption.SelectedIndex = 0;
			this.tabOption.Size = new System.Drawing.Size(516, 259);
			this.tabOption.TabIndex = 0;
			// 
			// tabPath
			// 
			this.tabPath.Controls.Add(this.btnModel);
			this.tabPath.Controls.Add(this.txtModel);
			this.tabPath.Controls.Add(this.lblModel);
			this.tabPath.Controls.Add(this.btnPattern);
			this.tabPath.Controls.Add(this.txtPattern);
			this.tabPath.Controls.Add(this.lblPattern);
			this.tabPath.Controls.Add(this.btnMotion);
			this.tabPath.Controls.Add(this.txtMotion);
			this.tabPath.Controls.Add(this.lblMotion);
			this.tabPath.Controls.Add(this.btnPose);
			this.tabPath.Controls.Add(this.txtPose);
			this.tabPath.Controls.Add(this.lblPose);
			this.tabPath.Controls.Add(this.chkVPDVMD);
			this.tabPath.Controls.Add(this.btnMMD);
			this.tabPath.Controls.Add(this.txtMMD);
			this.tabPath.Controls.Add(this.lblMMD);
			this.tabPath.Controls.Add(this.btnMIDI);
			this.tabPath.Controls.Add(this.txtMIDI);
			this.tabPath.Controls.Add(this.lblMIDI);
			this.tabPath.Controls.Add(this.btnProject);
			this.tabPath.Controls.Add(this.txtProject);
			this.tabPath.Controls.Add(this.lblProject);
			this.tabPath.Location = new System.Drawing.Point(4, 22);
			this.tabPath.Name = "tabPath";
			this.tabPath.Padding = new System.Windows.Forms.Padding(3);
			this.tabPath.Size = new System.Drawing.Size(508, 233);
			this.tabPath.TabIndex = 0;
			this.tabPath.Text = "パス";
			this.tabPath.UseVisualStyleBackColor = true;
			// 
			// btnModel
			// 
			this.btnModel.Location = new System.Drawing.Point(441, 187);
			this.btnModel.Name = "btnModel";
			this.btnModel.Size = new System.Drawing.Size(56, 19);
			this.btnModel.TabIndex = 21;
			this.btnModel.Text = "参照...";
			this.btnModel.UseVisualStyleBackColor = true;
			this.btnModel.Click += new System.EventHandler(this.btnModel_Click);
			// 
			// txtModel
			// 
			this.txtModel.Location = new System.Drawing.Point(102, 187);
			this.txtModel.Name = "txtModel";
			this.txtModel.Size = new System.Drawing.Size(326, 19);
			this.txtModel.TabIndex = 20;
			// 
			// lblModel
			// 
			this.lblModel.AutoSize = true;
			this.lblModel.Location = new System.Drawing.Point(6, 190);
			this.lblModel.Name = "lblModel";
			this.lblModel.Size = new System.Drawing.Size(79, 12);
			this.lblModel.TabIndex = 19;
			this.lblModel.Text = "MMD の Model";
			// 
			// btnPattern
			// 
			this.btnPattern.Location = new System.Drawing.Point(441, 36);
			this.btnPattern.Name = "btnPattern";
			this.btnPattern.Size = new System.Drawing.Size(56, 19);
			this.btnPattern.TabIndex = 18;
			this.btnPattern.Text = "参照...";
			this.btnPattern.UseVisualStyleBackColor = true;
			this.btnPattern.Click += new System.EventHandler(this.btnPattern_Click);
			// 
			// txtPattern
			// 
			this.txtPattern.Location = new System.Drawing.Point(102, 36);
			this.txtPattern.Name = "txtPattern";
			this.txtPattern.Size = new System.Drawing.Size(326, 19);
			this.txtPattern.TabIndex = 17;
			// 
			// lblPattern
			// 
			this.lblPattern.AutoSize = true;
			this.lblPattern.Location = new System.Drawing.Point(6, 39);
			this.lblPattern.Name = "lblPattern";
			this.lblPattern.Size = new System.Drawing.Size(76, 12);
			this.lblPattern.TabIndex = 16;
			this.lblPattern.Text = "パターンファイル";
			// 
			// btnMotion
			// 
			this.btnMotion.Location = new System.Drawing.Point(441, 162);
			this.btnMotion.Name = "btnMotion";
			this.btnMotion.Size = new System.Drawing.Size(56, 19);
			this.btnMotion.TabIndex = 15;
			this.btnMotion.Text = "参照...";
			this.btnMotion.UseVisualStyleBackColor = true;
			this.btnMotion.Click += new System.EventHandler(this.btnMotion_Click);
			// 
			// txtMotion
			// 
			this.txtMotion.Location = new System.Drawing.Point(102, 162);
			this.txtMotion.Name = "txtMotion";
			this.txtMotion.Size = new System.Drawing.Size(326, 19);
			this.txtMotion.TabIndex = 14;
			// 
			// lblMotion
			// 
			this.lblMotion.AutoSize = true;
			this.lblMotion.Location = new System.Drawing.Point(6, 165);
			this.lblMotion.Name = "lblMotion";
			this.lblMotion.Size = new System.Drawing.Size(83, 12);
			this.lblMotion.TabIndex = 13;
			this.lblMotion.Text = "MMD の Motion";
			// 
			// btnPose
			// 
			this.btnPose.Location = new System.Drawing.Point(441, 137);
			this.btnPose.Name = "btnPose";
			this.btnPose.Size = new System.Drawing.Size(56, 19);
			this.btnPose.TabIndex = 12;
			this.btnPose.Text = "参照...";
			this.btnPose.UseVisualStyleBackColor = true;
			this.btnPose.Click += new System.EventHandler(this.btnPose_Click);
			// 
			// txtPose
			// 
			this.txtPose.Location = new System.Drawing.Point(102, 137);
			this.txtPose.Name = "txtPose";
			this.txtPose.Size = new System.Drawing.Size(326, 19);
			this.txtPose.TabIndex = 11;
			// 
			// lblPose
			// 
			this.lblPose.AutoSize = true;
			this.lblPose.Location = new System.Drawing.Point(6, 140);
			this.lblPose.Name = "lblPose";
			this.lblPose.Size = new System.Drawing.Size(74, 12);
			this.lblPose.TabIndex = 10;
			this.lblPose.Text = "MMD の Pose";
			// 
			// chkVPDVMD
			// 
			this.chkVPDVMD.AutoSize = true;
			this.chkVPDVMD.Location = new System.Drawing.Point(8, 115);
			this.chkVPDVMD.Name = "chkVPDVMD";
			this.chkVPDVMD.Size = new System.Drawing.Size(268, 16);
			this.chkVPDVMD.TabIndex = 9;
			this.chkVPDVMD.Text = "MMD の Pose, Motion, Model のパスを個別に指定";
			this.chkVPDVMD.UseVisualStyleBackColor = true;
			this.chkVPDVMD.CheckedChanged += new System.EventHandler(this.chkVPDVMD_CheckedChanged);
			// 
			// btnMMD
			// 
			this.btnMMD.Location = new System.Drawing.Point(441, 86);
			this.btnMMD.Name = "btnMMD";
			this.btnMMD.Size = new System.Drawing.Size(56, 19);
			this.btnMMD.TabIndex = 8;
			this.btnMMD.Text = "参照...";
			this.btnMMD.UseVisualStyleBackColor = true;
			this.btnMMD.Click += new System.EventHandler(this.btnMMD_Click);
			// 
			// txtMMD
			// 
			this.txtMMD.Location = new System.Drawing.Point(102, 86);
			this.txtMMD.Name = "txtMMD";
			this.txtMMD.Size = new System.Drawing.Size(326, 19);
			this.txtMMD.TabIndex = 7;
			this.txtMMD.TextChanged += new System.EventHandler(this.txtMMD_TextChanged);
			// 
			// lblMMD
			// 
			this.lblMMD.AutoSize = true;
			this.lblMMD.Location = new System.Drawing.Point(6, 89);
			this.lblMMD.Name = "lblMMD";
			this.lblMMD.Size = new System.Drawing.Size(92, 12);
			this.lblMMD.TabIndex = 6;
			this.lblMMD.Text = "MMD の UserFile";
			// 
			// btnMIDI
			// 
			this.btnMIDI.Location = new System.Drawing.Point(441, 61);
			this.btnMIDI.Name = "btnMIDI";
			this.btnMIDI.Size = new System.Drawing.Size(56, 19);
			this.btnMIDI.TabIndex = 5;
			this.btnMIDI.Text = "参照...";
			this.btnMIDI.UseVisualStyleBackColor = true;
			this.btnMIDI.Click += new System.EventHandler(this.btnMIDI_Click);
			// 
			// txtMIDI
			// 
			this.txtMIDI.Location = new System.Drawing.Point(102, 61);
			this.txtMIDI.Name = "txtMIDI";
			this.txtMIDI.Size = new System.Drawing.Size(326, 19);
			this.txtMIDI.TabIndex = 4;
			// 
			// lblMIDI
			// 
			this.lblMIDI.AutoSize = true;
			this.lblMIDI.Location = new System.Drawing.Point(6, 64);
			this.lblMIDI.Name = "lblMIDI";
			this.lblMIDI.Size = new System.Drawing.Size(66, 12);
			this.lblMIDI.TabIndex = 3;
			this.lblMIDI.Text = "MIDI ファイル";
			// 
			// btnProject
			// 
			this.btnProject.Location = new System.Drawing.Point(441, 11);
			this.btnProject.Name = "btnProject";
			this.btnProject.Size = new System.Drawing.Size(56, 19);
			this.btnProject.TabIndex = 2;
			this.btnProject.Text = "参照...";
			this.btnProject.UseVisualStyleBackColor = true;
			this.btnProject.Click += new System.EventHandler(this.btnProject_Click);
			// 
			// txtProject
			// 
			this.txtProject.Location = new System.Drawing.Point(102, 11);
			this.txtProject.Name = "txtProject";
			this.txtProject.Size = new System.Drawing.Size(326, 19);
			this.txtProject.TabIndex = 1;
			// 
			// lblProject
			// 
			this.lblProject.AutoSize = true;
			this.lblProject.Location = new System.Drawing.Point(6, 14);
			this.lblProject.Name = "lblProject";
			this.lblProject.Size = new System.Drawing.Size(90, 12);
			this.lblProject.TabIndex = 0;
			this.lblProject.Text = "プロジェクトファイル";
			// 
			// tabEdit
			// 
			this.tabEdit.Controls.Add(this.groupGrid);
			this.tabEdit.Controls.Add(this.lblDnDScrollWaitSec);
			this.tabEdit.Controls.Add(this.updownDnDScrollWait);
			this.tabEdit.Controls.Add(this.lblDnDScrollWait);
			this.tabEdit.Controls.Add(this.chkOnGrid);
			this.tabEdit.Controls.Add(this.updownDefaultModelHeight);
			this.tabEdit.Controls.Add(this.lblModelHeight);
			this.tabEdit.Controls.Add(this.lblEditModel);
			this.tabEdit.Controls.Add(this.txtEditModel);
			this.tabEdit.Controls.Add(this.chkEditModel);
			this.tabEdit.Controls.Add(this.cmbGrid);
			this.tabEdit.Controls.Add(this.lblGrid);
			this.tabEdit.Location = new System.Drawing.Point(4, 22);
			this.tabEdit.Name = "tabEdit";
			this.tabEdit.Padding = new System.Windows.Forms.Padding(3);
			this.tabEdit.Size = new System.Drawing.Size(508, 233);
			this.tabEdit.TabIndex = 1;
			this.tabEdit.Text = "編集";
			this.tabEdit.UseVisualStyleBackColor = true;
			// 
			// lblDnDScrollWaitSec
			// 
			this.lblDnDScrollWaitSec.AutoSize = true;
			this.lblDnDScrollWaitSec.Location = new System.Drawing.Point(360, 160);
			this.lblDnDScrollWaitSec.Name = "lblDnDScrollWaitSec";
			this.lblDnDScrollWaitSec.Size = new System.Drawing.Size(17, 12);
			this.lblDnDScrollWaitSec.TabIndex = 10;
			this.lblDnDScrollWaitSec.Text = "秒";
			// 
			// updownDnDScrollWait
			// 
			this.updownDnDScrollWait.DecimalPlaces = 1;
			this.updownDnDScrollWait.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
			this.updownDnDScrollWait.Location = new System.Drawing.Point(311, 158);
			this.updownDnDScrollWait.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
			this.updownDnDScrollWait.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
			this.updownDnDScrollWait.Name = "updownDnDScrollWait";
			this.updownDnDScrollWait.Size = new System.Drawing.Size(43, 19);
			this.updownDnDScrollWait.TabIndex = 9;
			this.updownDnDScrollWait.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.updownDnDScrollWait.Value = new decimal(new int[] {
            1,
            0,
            0,
            65536});
			// 
			// lblDnDScrollWait
			// 
			this.lblDnDScrollWait.AutoSize = true;
			this.lblDnDScrollWait.Location = new System.Drawing.Point(1, 160);
			this.lblDnDScrollWait.Name = "lblDnDScrollWait";
			this.lblDnDScrollWait.Size = new System.Drawing.Size(304, 12);
			this.lblDnDScrollWait.TabIndex = 8;
			this.lblDnDScrollWait.Text = "ドラッグ＆ドロップ時、画面端でのスクロール開始までの待ち時間";
			// 
			// chkOnGrid
			// 
			this.chkOnGrid.AutoSize = true;
			this.chkOnGrid.Location = new System.Drawing.Point(3, 6);
			this.chkOnGrid.Name = "chkOnGrid";
			this.chkOnGrid.Size = new System.Drawing.Size(303, 16);
			this.chkOnGrid.TabIndex = 7;
			this.chkOnGrid.Text = "プロジェクトを開いたとき、「グリッドに合わせる」を有効にする。";
			this.chkOnGrid.UseVisualStyleBackColor = true;
			// 
			// updownDefaultModelHeight
			// 
			this.updownDefaultModelHeight.Increment = new decimal(new int[] {
            50,
            0,
            0,
            0});
			this.updownDefaultModelHeight.Location = new System.Drawing.Point(214, 104);
			this.updownDefaultModelHeight.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
			this.updownDefaultModelHeight.Minimum = new decimal(new int[] {
            50,
            0,
            0,
            0});
			this.updownDefaultModelHeight.Name = "updownDefaultModelHeight";
			this.updownDefaultModelHeight.Size = new System.Drawing.Size(53, 19);
			this.updownDefaultModelHeight.TabIndex = 6;
			this.updownDefaultModelHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.updownDefaultModelHeight.Value = new decimal(new int[] {
            250,
            0,
            0,
            0});
			// 
			// lblModelHeight
			// 
			this.lblModelHeight.AutoSize = true;
			this.lblModelHeight.Location = new System.Drawing.Point(3, 106);
			this.lblModelHeight.Name = "lblModelHeight";
			this.lblModelHeight.Size = new System.Drawing.Size(205, 12);
			this.lblModelHeight.TabIndex = 5;
			this.lblModelHeight.Text = "モデル追加時のデフォルトのモデル枠の高さ";
			// 
			// lblEditModel
			// 
			this.lblEditModel.AutoSize = true;
			this.lblEditModel.Location = new System.Drawing.Point(297, 132);
			this.lblEditModel.Name = "lblEditModel";
			this.lblEditModel.Size = new System.Drawing.Size(127, 12);
			this.lblEditModel.TabIndex = 4;
			this.lblEditModel.Text = "が追加された状態にする。";
			// 
			// txtEditModel
			// 
			this.txtEditModel.Location = new System.Drawing.Point(172, 129);
			this.txtEditModel.Name = "txtEditModel";
			this.txtEditModel.Size = new System.Drawing.Size(120, 19);
			this.txtEditModel.TabIndex = 3;
			// 
			// chkEditModel
			// 
			this.chkEditModel.AutoSize = true;
			this.chkEditModel.Location = new System.Drawing.Point(3, 131);
			this.chkEditModel.Name = "chkEditModel";
			this.chkEditModel.Size = new System.Drawing.Size(172, 16);
			this.chkEditModel.TabIndex = 2;
			this.chkEditModel.Text = "新規プロジェクト作成時、モデル";
			this.chkEditModel.UseVisualStyleBackColor = true;
			this.chkEditModel.CheckedChanged += new System.EventHandler(this.chkEditModel_CheckedChanged);
			// 
			// cmbGrid
			// 
			this.cmbGrid.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbGrid.FormattingEnabled = true;
			this.cmbGrid.Items.AddRange(new object[] {
            "4分音符",
            "8分音符",
            "16分音符",
            "32分音符",
            "64分音符"});
			this.cmbGrid.Location = new System.Drawing.Point(134, 29);
			this.cmbGrid.Name = "cmbGrid";
			this.cmbGrid.Size = new System.Drawing.Size(91, 20);
			this.cmbGrid.TabIndex = 1;
			// 
			// lblGrid
			// 
			this.lblGrid.AutoSize = true;
			this.lblGrid.Location = new System.Drawing.Point(3, 32);
			this.lblGrid.Name = "lblGrid";
			this.lblGrid.Size = new System.Drawing.Size(125, 12);
			this.lblGrid.TabIndex = 0;
			this.lblGrid.Text = "デフォルトのグリッドの間隔";
			// 
			// tabColor
			// 
			this.tabColor.Controls.Add(this.groupPattern);
			this.tabColor.Location = new System.Drawing.Point(4, 22);
			this.tabColor.Name = "tabColor";
			this.tabColor.Padding = new System.Windows.Forms.Padding(3);
			this.tabColor.Size = new System.Drawing.Size(508, 233);
			this.tabColor.TabIndex = 2;
			this.tabColor.Text = "色";
			this.tabColor.UseVisualStyleBackColor = true;
			// 
			// groupPattern
			// 
			this.groupPattern.Controls.Add(this.picPatternBgColor);
			this.groupPattern.Controls.Add(this.lblPatternColor);
			this.groupPattern.Controls.Add(this.picPatternColor);
			this.groupPattern.Controls.Add(this.picFontColor);
			this.groupPattern.Controls.Add(this.lblPatternBgColor);
			this.groupPattern.Controls.Add(this.lblFontColor);
			this.groupPattern.Controls.Add(this.lstPattern);
			this.groupPattern.Location = new System.Drawing.Point(6, 6);
			this.groupPattern.Name = "groupPattern";
			this.groupPattern.Size = new System.Drawing.Size(496, 94);
			this.groupPattern.TabIndex = 0;
			this.groupPattern.TabStop = false;
			this.groupPattern.Text = "パターン";
			// 
			// picPatternBgColor
			// 
			this.picPatternBgColor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.picPatternBgColor.Location = new System.Drawing.Point(387, 37);
			this.picPatternBgColor.Name = "picPatternBgColor";
			this.picPatternBgColor.Size = new System.Drawing.Size(86, 44);
			this.picPatternBgColor.TabIndex = 6;
			this.picPatternBgColor.TabStop = false;
			this.picPatternBgColor.Click += new System.EventHandler(this.picPatternBgColor_Click);
			// 
			// lblPatternColor
			// 
			this.lblPatternColor.AutoSize = true;
			this.lblPatternColor.Location = new System.Drawing.Point(279, 22);
			this.lblPatternColor.Name = "lblPatternColor";
			this.lblPatternColor.Size = new System.Drawing.Size(64, 12);
			this.lblPatternColor.TabIndex = 2;
			this.lblPatternColor.Text = "パターンの色";
			// 
			// picPatternColor
			// 
			this.picPatternColor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.picPatternColor.Location = new System.Drawing.Point(281, 37);
			this.picPatternColor.Name = "picPatternColor";
			this.picPatternColor.Size = new System.Drawing.Size(86, 44);
			this.picPatternColor.TabIndex = 5;
			this.picPatternColor.TabStop = false;
			this.picPatternColor.Click += new System.EventHandler(this.picPatternColor_Click);
			// 
			// picFontColor
			// 
			this.picFontColor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.picFontColor.Location = new System.Drawing.Point(173, 37);
			this.picFontColor.Name = "picFontColor";
			this.picFontColor.Size = new System.Drawing.Size(86, 44);
			this.picFontColor.TabIndex = 4;
			this.picFontColor.TabStop = false;
			this.picFontColor.Click += new System.EventHandler(this.picFontColor_Click);
			// 
			// lblPatternBgColor
			// 
			this.lblPatternBgColor.AutoSize = true;
			this.lblPatternBgColor.Location = new System.Drawing.Point(385, 22);
			this.lblPatternBgColor.Name = "lblPatternBgColor";
			this.lblPatternBgColor.Size = new System.Drawing.Size(88, 12);
			this.lblPatternBgColor.TabIndex = 3;
			this.lblPatternBgColor.Text = "パターンの背景色";
			// 
			// lblFontColor
			// 
			this.lblFontColor.AutoSize = true;
			this.lblFontColor.Location = new System.Drawing.Point(171, 22);
			this.lblFontColor.Name = "lblFontColor";
			this.lblFontColor.Size = new System.Drawing.Size(60, 12);
			this.lblFontColor.TabIndex = 1;
			this.lblFontColor.Text = "フォントの色";
			// 
			// lstPattern
			// 
			this.lstPattern.FormattingEnabled = true;
			this.lstPattern.ItemHeight = 12;
			this.lstPattern.Items.AddRange(new object[] {
            "ポーズパターン",
            "モーションパターン",
            "複合パターン",
            "リップパターン",
            "演奏パターン",
            "ショートカット",
            "コメント"});
			this.lstPattern.Location = new System.Drawing.Point(12, 18);
			this.lstPattern.Name = "lstPattern";
			this.lstPattern.Size = new System.Drawing.Size(141, 64);
			this.lstPattern.TabIndex = 0;
			this.lstPattern.SelectedIndexChanged += new System.EventHandler(this.lstPattern_SelectedIndexChanged);
			// 
			// tabWindow
			// 
			this.tabWindow.Controls.Add(this.chkMaximize);
			this.tabWindow.Controls.Add(this.groupWinSize);
			this.tabWindow.Controls.Add(this.groupWinPos);
			this.tabWindow.Location = new System.Drawing.Point(4, 22);
			this.tabWindow.Name = "tabWindow";
			this.tabWindow.Padding = new System.Windows.Forms.Padding(3);
			this.tabWindow.Size = new System.Drawing.Size(508, 233);
			this.tabWindow.TabIndex = 3;
			this.tabWindow.Text = "ウィンドウ";
			this.tabWindow.UseVisualStyleBackColor = true;
			// 
			// chkMaximize
			// 
			this.chkMaximize.AutoSize = true;
			this.chkMaximize.Location = new System.Drawing.Point(7, 149);
			this.chkMaximize.Name = "chkMaximize";
			this.chkMaximize.Size = new System.Drawing.Size(310, 16);
			this.chkMaximize.TabIndex = 2;
			this.chkMaximize.Text = "プロジェクトを開いたとき、子ウィンドウを最大化の状態にする。";
			this.chkMaximize.UseVisualStyleBackColor = true;
			// 
			// groupWinSize
			// 
			this.groupWinSize.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupWinSize.Controls.Add(this.txtSizeHeight);
			this.groupWinSize.Controls.Add(this.lblSizeHeight);
			this.groupWinSize.Controls.Add(this.txtSizeWidth);
			this.groupWinSize.Controls.Add(this.lblSizeWidth);
			this.groupWinSize.Controls.Add(this.radioSizeSet);
			this.groupWinSize.Controls.Add(this.radioSizePresent);
			this.groupWinSize.Controls.Add(this.radioSizeExit);
			this.groupWinSize.Controls.Add(this.radioSizeDefault);
			this.groupWinSize.Location = new System.Drawing.Point(257, 9);
			this.groupWinSize.Name = "groupWinSize";
			this.groupWinSize.Size = new System.Drawing.Size(245, 134);
			this.groupWinSize.TabIndex = 1;
			this.groupWinSize.TabStop = false;
			this.groupWinSize.Text = "起動時のウィンドウのサイズ";
			// 
			// txtSizeHeight
			// 
			this.txtSizeHeight.Location = new System.Drawing.Point(143, 102);
			this.txtSizeHeight.Name = "txtSizeHeight";
			this.txtSizeHeight.Size = new System.Drawing.Size(58, 19);
			this.txtSizeHeight.TabIndex = 15;
			this.txtSizeHeight.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSizeHeight_KeyPress);
			// 
			// lblSizeHeight
			// 
			this.lblSizeHeight.AutoSize = true;
			this.lblSizeHeight.Location = new System.Drawing.Point(112, 105);
			this.lblSizeHeight.Name = "lblSizeHeight";
			this.lblSizeHeight.Size = new System.Drawing.Size(25, 12);
			this.lblSizeHeight.TabIndex = 14;
			this.lblSizeHeight.Text = "高さ";
			// 
			// txtSizeWidth
			// 
			this.txtSizeWidth.Location = new System.Drawing.Point(48, 102);
			this.txtSizeWidth.Name = "txtSizeWidth";
			this.txtSizeWidth.Size = new System.Drawing.Size(58, 19);
			this.txtSizeWidth.TabIndex = 13;
			this.txtSizeWidth.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSizeWidth_KeyPress);
			// 
			// lblSizeWidth
			// 
			this.lblSizeWidth.AutoSize = true;
			this.lblSizeWidth.Location = new System.Drawing.Point(26, 105);
			this.lblSizeWidth.Name = "lblSizeWidth";
			this.lblSizeWidth.Size = new System.Drawing.Size(17, 12);
			this.lblSizeWidth.TabIndex = 12;
			this.lblSizeWidth.Text = "幅";
			// 
			// radioSizeSet
			// 
			this.radioSizeSet.AutoSize = true;
			this.radioSizeSet.Location = new System.Drawing.Point(6, 84);
			this.radioSizeSet.Name = "radioSizeSet";
			this.radioSizeSet.Size = new System.Drawing.Size(76, 16);
			this.radioSizeSet.TabIndex = 11;
			this.radioSizeSet.Text = "指定サイズ";
			this.radioSizeSet.UseVisualStyleBackColor = true;
			this.radioSizeSet.CheckedChanged += new System.EventHandler(this.radioSizeSet_CheckedChanged);
			// 
			// radioSizePresent
			// 
			this.radioSizePresent.AutoSize = true;
			this.radioSizePresent.Location = new System.Drawing.Point(6, 62);
			this.radioSizePresent.Name = "radioSizePresent";
			this.radioSizePresent.Size = new System.Drawing.Size(175, 16);
			this.radioSizePresent.TabIndex = 10;
			this.radioSizePresent.Text = "現在のサイズを指定サイズとする";
			this.radioSizePresent.UseVisualStyleBackColor = true;
			// 
			// radioSizeExit
			// 
			this.radioSizeExit.AutoSize = true;
			this.radioSizeExit.Location = new System.Drawing.Point(6, 40);
			this.radioSizeExit.Name = "radioSizeExit";
			this.radioSizeExit.Size = new System.Drawing.Size(98, 16);
			this.radioSizeExit.TabIndex = 9;
			this.radioSizeExit.Text = "終了時のサイズ";
			this.radioSizeExit.UseVisualStyleBackColor = true;
			// 
			// radioSizeDefault
			// 
			this.radioSizeDefault.AutoSize = true;
			this.radioSizeDefault.Checked = true;
			this.radioSizeDefault.Location = new System.Drawing.Point(6, 18);
			this.radioSizeDefault.Name = "radioSizeDefault";
			this.radioSizeDefault.Size = new System.Drawing.Size(117, 16);
			this.radioSizeDefault.TabIndex = 8;
			this.radioSizeDefault.TabStop = true;
			this.radioSizeDefault.Text = "デフォルト(800x600)";
			this.radioSizeDefault.UseVisualStyleBackColor = true;
			// 
			// groupWinPos
			// 
			this.groupWinPos.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupWinPos.Controls.Add(this.txtPosY);
			this.groupWinPos.Controls.Add(this.lblPosY);
			this.groupWinPos.Controls.Add(this.txtPosX);
			this.groupWinPos.Controls.Add(this.lblPosX);
			this.groupWinPos.Controls.Add(this.radioPosSet);
			this.groupWinPos.Controls.Add(this.radioPosPresent);
			this.groupWinPos.Controls.Add(this.radioPosExit);
			this.groupWinPos.Controls.Add(this.radioPosDefault);
			this.groupWinPos.Location = new System.Drawing.Point(6, 9);
			this.groupWinPos.Name = "groupWinPos";
			this.groupWinPos.Size = new System.Drawing.Size(245, 134);
			this.groupWinPos.TabIndex = 0;
			this.groupWinPos.TabStop = false;
			this.groupWinPos.Text = "起動時のウィンドウの位置";
			// 
			// txtPosY
			// 
			this.txtPosY.Location = new System.Drawing.Point(130, 102);
			this.txtPosY.Name = "txtPosY";
			this.txtPosY.Size = new System.Drawing.Size(58, 19);
			this.txtPosY.TabIndex = 7;
			this.txtPosY.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPosY_KeyPress);
			// 
			// lblPosY
			// 
			this.lblPosY.AutoSize = true;
			this.lblPosY.Location = new System.Drawing.Point(112, 105);
			this.lblPosY.Name = "lblPosY";
			this.lblPosY.Size = new System.Drawing.Size(12, 12);
			this.lblPosY.TabIndex = 6;
			this.lblPosY.Text = "Y";
			// 
			// txtPosX
			// 
			this.txtPosX.Location = new System.Drawing.Point(44, 102);
			this.txtPosX.Name = "txtPosX";
			this.txtPosX.Size = new System.Drawing.Size(58, 19);
			this.txtPosX.TabIndex = 5;
			this.txtPosX.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPosX_KeyPress);
			// 
			// lblPosX
			// 
			this.lblPosX.AutoSize = true;
			this.lblPosX.Location = new System.Drawing.Point(26, 105);
			this.lblPosX.Name = "lblPosX";
			this.lblPosX.Size = new System.Drawing.Size(12, 12);
			this.lblPosX.TabIndex = 4;
			this.lblPosX.Text = "X";
			// 
			// radioPosSet
			// 
			this.radioPosSet.AutoSize = true;
			this.radioPosSet.Location = new System.Drawing.Point(6, 84);
			this.radioPosSet.Name = "radioPosSet";
			this.radioPosSet.Size = new System.Drawing.Size(71, 16);
			this.radioPosSet.TabIndex = 3;
			this.radioPosSet.Text = "指定位置";
			this.radioPosSet.UseVisualStyleBackColor = true;
			this.radioPosSet.CheckedChanged += new System.EventHandler(this.radioPosSet_CheckedChanged);
			// 
			// radioPosPresent
			// 
			this.radioPosPresent.AutoSize = true;
			this.radioPosPresent.Location = new System.Drawing.Point(6, 62);
			this.radioPosPresent.Name = "radioPosPresent";
			this.radioPosPresent.Size = new System.Drawing.Size(165, 16);
			this.radioPosPresent.TabIndex = 2;
			this.radioPosPresent.Text = "現在の位置を指定位置とする";
			this.radioPosPresent.UseVisualStyleBackColor = true;
			// 
			// radioPosExit
			// 
			this.radioPosExit.AutoSize = true;
			this.radioPosExit.Location = new System.Drawing.Point(6, 40);
			this.radioPosExit.Name = "radioPosExit";
			this.radioPosExit.Size = new System.Drawing.Size(93, 16);
			this.radioPosExit.TabIndex = 1;
			this.radioPosExit.Text = "終了時の位置";
			this.radioPosExit.UseVisualStyleBackColor = true;
			// 
			// radioPosDefault
			// 
			this.radioPosDefault.AutoSize = true;
			this.radioPosDefault.Checked = true;
			this.radioPosDefault.Location = new System.Drawing.Point(6, 18);
			this.radioPosDefault.Name = "radioPosDefault";
			this.radioPosDefault.Size = new System.Drawing.Size(125, 16);
			this.radioPosDefault.TabIndex = 0;
			this.radioPosDefault.TabStop = true;
			this.radioPosDefault.Text = "Windows のデフォルト";
			this.radioPosDefault.UseVisualStyleBackColor = true;
			// 
			// tabVersionCheck
			// 
			this.tabVersionCheck.Controls.Add(this.groupProxy);
			this.tabVersionCheck.Controls.Add(this.groupVersionCheck);
			this.tabVersionCheck.Location = new System.Drawing.Point(4, 22);
			this.tabVersionCheck.Name = "tabVersionCheck";
			this.tabVersionCheck.Padding = new System.Windows.Forms.Padding(3);
			this.tabVersionCheck.Size = new System.Drawing.Size(508, 233);
			this.tabVersionCheck.TabIndex = 4;
			this.tabVersionCheck.Text = "バージョンチェック";
			this.tabVersionCheck.UseVisualStyleBackColor = true;
			// 
			// groupProxy
			// 
			this.groupProxy.Controls.Add(this.txtProxyPort);
			this.groupProxy.Controls.Add(this.lblProxyPort);
			this.groupProxy.Controls.Add(this.txtProxyHost);
			this.groupProxy.Controls.Add(this.lblProxyHost);
			this.groupProxy.Controls.Add(this.radioManualProxy);
			this.groupProxy.Controls.Add(this.radioAutoProxy);
			this.groupProxy.Controls.Add(this.radioNoProxy);
			this.groupProxy.Location = new System.Drawing.Point(236, 6);
			this.groupProxy.Name = "groupProxy";
			this.groupProxy.Size = new System.Drawing.Size(266, 140);
			this.groupProxy.TabIndex = 1;
			this.groupProxy.TabStop = false;
			this.groupProxy.Text = "httpプロキシ";
			// 
			// txtProxyPort
			// 
			this.txtProxyPort.Location = new System.Drawing.Point(44, 109);
			this.txtProxyPort.Name = "txtProxyPort";
			this.txtProxyPort.Size = new System.Drawing.Size(58, 19);
			this.txtProxyPort.TabIndex = 6;
			this.txtProxyPort.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtProxyPort_KeyPress);
			// 
			// lblProxyPort
			// 
			this.lblProxyPort.AutoSize = true;
			this.lblProxyPort.Location = new System.Drawing.Point(6, 112);
			this.lblProxyPort.Name = "lblProxyPort";
			this.lblProxyPort.Size = new System.Drawing.Size(33, 12);
			this.lblProxyPort.TabIndex = 5;
			this.lblProxyPort.Text = "ポート";
			// 
			// txtProxyHost
			// 
			this.txtProxyHost.Location = new System.Drawing.Point(44, 84);
			this.txtProxyHost.Name = "txtProxyHost";
			this.txtProxyHost.Size = new System.Drawing.Size(216, 19);
			this.txtProxyHost.TabIndex = 4;
			// 
			// lblProxyHost
			// 
			this.lblProxyHost.AutoSize = true;
			this.lblProxyHost.Location = new System.Drawing.Point(6, 87);
			this.lblProxyHost.Name = "lblProxyHost";
			this.lblProxyHost.Size = new System.Drawing.Size(32, 12);
			this.lblProxyHost.TabIndex = 3;
			this.lblProxyHost.Text = "ホスト";
			// 
			// radioManualProxy
			// 
			this.radioManualProxy.AutoSize = true;
			this.radioManualProxy.Location = new System.Drawing.Point(6, 62);
			this.radioManualProxy.Name = "radioManualProxy";
			this.radioManualProxy.Size = new System.Drawing.Size(121, 16);
			this.radioManualProxy.TabIndex = 2;
			this.radioManualProxy.TabStop = true;
			this.radioManualProxy.Text = "プロキシを設定する。";
			this.radioManualProxy.UseVisualStyleBackColor = true;
			this.radioManualProxy.CheckedChanged += new System.EventHandler(this.radioManualProxy_CheckedChanged);
			// 
			// radioAutoProxy
			// 
			this.radioAutoProxy.AutoSize = true;
			this.radioAutoProxy.Location = new System.Drawing.Point(6, 40);
			this.radioAutoProxy.Name = "radioAutoProxy";
			this.radioAutoProxy.Size = new System.Drawing.Size(145, 16);
			this.radioAutoProxy.TabIndex = 1;
			this.radioAutoProxy.TabStop = true;
			this.radioAutoProxy.Text = "プロキシを自動検出する。";
			this.radioAutoProxy.UseVisualStyleBackColor = true;
			// 
			// radioNoProxy
			// 
			this.radioNoProxy.AutoSize = true;
			this.radioNoProxy.Location = new System.Drawing.Point(6, 18);
			this.radioNoProxy.Name = "radioNoProxy";
			this.radioNoProxy.Size = new System.Drawing.Size(131, 16);
			this.radioNoProxy.TabIndex = 0;
			this.radioNoProxy.TabStop = true;
			this.radioNoProxy.Text = "プロキシを使用しない。";
			this.radioNoProxy.UseVisualStyleBackColor = true;
			// 
			// groupVersionCheck
			// 
			this.groupVersionCheck.Controls.Add(this.radioCheckEveryDay);
			this.groupVersionCheck.Controls.Add(this.lblCheckEveryMonth);
			this.groupVersionCheck.Controls.Add(this.cmdDayOfMonth);
			this.groupVersionCheck.Controls.Add(this.radioCheckEveryMonth);
			this.groupVersionCheck.Controls.Add(this.lblCheckDayOfWeek);
			this.groupVersionCheck.Controls.Add(this.cmbDayOfWeek);
			this.groupVersionCheck.Controls.Add(this.radioCheckEveryWeek);
			this.groupVersionCheck.Controls.Add(this.radioCheckEveryTime);
			this.groupVersionCheck.Controls.Add(this.radioCheckManually);
			this.groupVersionCheck.Location = new System.Drawing.Point(6, 6);
			this.groupVersionCheck.Name = "groupVersionCheck";
			this.groupVersionCheck.Size = new System.Drawing.Size(224, 140);
			this.groupVersionCheck.TabIndex = 0;
			this.groupVersionCheck.TabStop = false;
			this.groupVersionCheck.Text = "バージョンチェックの頻度";
			// 
			// radioCheckEveryDay
			// 
			this.radioCheckEveryDay.AutoSize = true;
			this.radioCheckEveryDay.Location = new System.Drawing.Point(6, 62);
			this.radioCheckEveryDay.Name = "radioCheckEveryDay";
			this.radioCheckEveryDay.Size = new System.Drawing.Size(98, 16);
			this.radioCheckEveryDay.TabIndex = 2;
			this.radioCheckEveryDay.TabStop = true;
			this.radioCheckEveryDay.Text = "毎日確認する。";
			this.radioCheckEveryDay.UseVisualStyleBackColor = true;
			// 
			// lblCheckEveryMonth
			// 
			this.lblCheckEveryMonth.AutoSize = true;
			this.lblCheckEveryMonth.Location = new System.Drawing.Point(105, 116);
			this.lblCheckEveryMonth.Name = "lblCheckEveryMonth";
			this.lblCheckEveryMonth.Size = new System.Drawing.Size(77, 12);
			this.lblCheckEveryMonth.TabIndex = 8;
			this.lblCheckEveryMonth.Text = "日に確認する。";
			// 
			// cmdDayOfMonth
			// 
			this.cmdDayOfMonth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmdDayOfMonth.FormattingEnabled = true;
			this.cmdDayOfMonth.Items.AddRange(new object[] {
            " 1",
            " 2",
            " 3",
            " 4",
            " 5",
            " 6",
            " 7",
            " 8",
            " 9",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15",
            "16",
            "17",
            "18",
            "19",
            "20",
            "21",
            "22",
            "23",
            "24",
            "25",
            "26",
            "27",
            "28",
            "29",
            "30",
            "31"});
			this.cmdDayOfMonth.Location = new System.Drawing.Point(59, 110);
			this.cmdDayOfMonth.Name = "cmdDayOfMonth";
			this.cmdDayOfMonth.Size = new System.Drawing.Size(40, 20);
			this.cmdDayOfMonth.TabIndex = 7;
			// 
			// radioCheckEveryMonth
			// 
			this.radioCheckEveryMonth.AutoSize = true;
			this.radioCheckEveryMonth.Location = new System.Drawing.Point(6, 114);
			this.radioCheckEveryMonth.Name = "radioCheckEveryMonth";
			this.radioCheckEveryMonth.Size = new System.Drawing.Size(47, 16);
			this.radioCheckEveryMonth.TabIndex = 6;
			this.radioCheckEveryMonth.TabStop = true;
			this.radioCheckEveryMonth.Text = "毎月";
			this.radioCheckEveryMonth.UseVisualStyleBackColor = true;
			this.radioCheckEveryMonth.CheckedChanged += new System.EventHandler(this.radioCheckEveryMonth_CheckedChanged);
			// 
			// lblCheckDayOfWeek
			// 
			this.lblCheckDayOfWeek.AutoSize = true;
			this.lblCheckDayOfWeek.Location = new System.Drawing.Point(130, 89);
			this.lblCheckDayOfWeek.Name = "lblCheckDayOfWeek";
			this.lblCheckDayOfWeek.Size = new System.Drawing.Size(65, 12);
			this.lblCheckDayOfWeek.TabIndex = 5;
			this.lblCheckDayOfWeek.Text = "に確認する。";
			// 
			// cmbDayOfWeek
			// 
			this.cmbDayOfWeek.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbDayOfWeek.FormattingEnabled = true;
			this.cmbDayOfWeek.Items.AddRange(new object[] {
            "日曜日",
            "月曜日",
            "火曜日",
            "水曜日",
            "木曜日",
            "金曜日",
            "土曜日"});
			this.cmbDayOfWeek.Location = new System.Drawing.Point(59, 84);
			this.cmbDayOfWeek.Name = "cmbDayOfWeek";
			this.cmbDayOfWeek.Size = new System.Drawing.Size(65, 20);
			this.cmbDayOfWeek.TabIndex = 4;
			// 
			// radioCheckEveryWeek
			// 
			this.radioCheckEveryWeek.AutoSize = true;
			this.radioCheckEveryWeek.Location = new System.Drawing.Point(6, 87);
			this.radioCheckEveryWeek.Name = "radioCheckEveryWeek";
			this.radioCheckEveryWeek.Size = new System.Drawing.Size(47, 16);
			this.radioCheckEveryWeek.TabIndex = 3;
			this.radioCheckEveryWeek.TabStop = true;
			this.radioCheckEveryWeek.Text = "毎週";
			this.radioCheckEveryWeek.UseVisualStyleBackColor = true;
			this.radioCheckEveryWeek.CheckedChanged += new System.EventHandler(this.radioCheckEveryWeek_CheckedChanged);
			// 
			// radioCheckEveryTime
			// 
			this.radioCheckEveryTime.AutoSize = true;
			this.radioCheckEveryTime.Location = new System.Drawing.Point(6, 40);
			this.radioCheckEveryTime.Name = "radioCheckEveryTime";
			this.radioCheckEveryTime.Size = new System.Drawing.Size(212, 16);
			this.radioCheckEveryTime.TabIndex = 1;
			this.radioCheckEveryTime.TabStop = true;
			this.radioCheckEveryTime.Text = "アプリケーション起動時に毎回確認する。";
			this.radioCheckEveryTime.UseVisualStyleBackColor = true;
			// 
			// radioCheckManually
			// 
			this.radioCheckManually.AutoSize = true;
			this.radioCheckManually.Location = new System.Drawing.Point(6, 18);
			this.radioCheckManually.Name = "radioCheckManually";
			this.radioCheckManually.Size = new System.Drawing.Size(108, 16);
			this.radioCheckManually.TabIndex = 0;
			this.radioCheckManually.TabStop = true;
			this.radioCheckManually.Text = "手動で確認する。";
			this.radioCheckManually.UseVisualStyleBackColor = true;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(449, 277);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(79, 22);
			this.btnCancel.TabIndex = 26;
			this.btnCancel.Text = "キャンセル(&C)";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(373, 277);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(70, 22);
			this.btnOk.TabIndex = 25;
			this.btnOk.Text = "OK(&O)";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnDefault
			// 
			this.btnDefault.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnDefault.Location = new System.Drawing.Point(13, 277);
			this.btnDefault.Name = "btnDefault";
			this.btnDefault.Size = new System.Drawing.Size(175, 21);
			this.btnDefault.TabIndex = 27;
			this.btnDefault.Text = "このタブのみデフォルトに戻す(&D)";
			this.btnDefault.UseVisualStyleBackColor = true;
			this.btnDefault.Click += new System.EventHandler(this.btnDefault_Click);
			// 
			// colorDialog1
			// 
			this.colorDialog1.FullOpen = true;
			// 
			// groupGrid
			// 
			this.groupGrid.Controls.Add(this.radioInterLine);
			this.groupGrid.Controls.Add(this.radioOnLine);
			this.groupGrid.Location = new System.Drawing.Point(3, 55);
			this.groupGrid.Name = "groupGrid";
			this.groupGrid.Size = new System.Drawing.Size(496, 43);
			this.groupGrid.TabIndex = 11;
			this.groupGrid.TabStop = false;
			this.groupGrid.Text = "グリッドの合わせ方";
			// 
			// radioOnLine
			// 
			this.radioOnLine.AutoSize = true;
			this.radioOnLine.Location = new System.Drawing.Point(6, 18);
			this.radioOnLine.Name = "radioOnLine";
			this.radioOnLine.Size = new System.Drawing.Size(165, 16);
			this.radioOnLine.TabIndex = 0;
			this.radioOnLine.TabStop = true;
			this.radioOnLine.Text = "グリッドの線の上をクリックする。";
			this.radioOnLine.UseVisualStyleBackColor = true;
			// 
			// radioInterLine
			// 
			this.radioInterLine.AutoSize = true;
			this.radioInterLine.Location = new System.Drawing.Point(249, 18);
			this.radioInterLine.Name = "radioInterLine";
			this.radioInterLine.Size = new System.Drawing.Size(185, 16);
			this.radioInterLine.TabIndex = 1;
			this.radioInterLine.TabStop = true;
			this.radioInterLine.Text = "グリッドの線と線の間をクリックする。";
			this.radioInterLine.UseVisualStyleBackColor = true;
			// 
			// OptionDialog
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(540, 308);
			this.Controls.Add(this.btnDefault);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.tabOption);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OptionDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "オプション";
			this.Shown += new System.EventHandler(this.OptionDialog_Shown);
			this.tabOption.ResumeLayout(false);
			this.tabPath.ResumeLayout(false);
			this.tabPath.PerformLayout();
			this.tabEdit.ResumeLayout(false);
			this.tabEdit.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.updownDnDScrollWait)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.updownDefaultModelHeight)).EndInit();
			this.tabColor.ResumeLayout(false);
			this.groupPattern.ResumeLayout(false);
			this.groupPattern.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.picPatternBgColor)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picPatternColor)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picFontColor)).EndInit();
			this.tabWindow.ResumeLayout(false);
			this.tabWindow.PerformLayout();
			this.groupWinSize.ResumeLayout(false);
			this.groupWinSize.PerformLayout();
			this.groupWinPos.ResumeLayout(false);
			this.groupWinPos.PerformLayout();
			this.tabVersionCheck.ResumeLayout(false);
			this.groupProxy.ResumeLayout(false);
			this.groupProxy.PerformLayout();
			this.groupVersionCheck.ResumeLayout(false);
			this.groupVersionCheck.PerformLayout();
			this.groupGrid.ResumeLayout(false);
			this.groupGrid.PerformLayout();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Opens the folder browser starting at `defaultPath`. On OK it returns the chosen folder;
		/// on cancel it returns `defaultPath` unchanged. This lets each browse button assign the
		/// result back to its text box unconditionally.
		/// </summary>
		private string GetDirectory(string title, string defaultPath)
		{
			string	path = null;

			path = defaultPath;
			folderBrowserDialog1.ShowNewFolderButton = true;
			folderBrowserDialog1.Description = title;
			folderBrowserDialog1.SelectedPath = path;
			if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
			{
				path = folderBrowserDialog1.SelectedPath;
			}
		
			return path;
		}

		/// <summary>
		/// Each browse button round-trips its own text box through `GetDirectory`, so cancelling
		/// leaves the text as it was.
		/// </summary>
		private void btnProject_Click(object sender, System.EventArgs e)
		{
			txtProject.Text = GetDirectory("プロジェクトファイルのディレクトリ", txtProject.Text);
		}

		private void btnPattern_Click(object sender, System.EventArgs e)
		{
			txtPattern.Text = GetDirectory("パターンファイルのディレクトリ", txtPattern.Text);
		}

		private void btnMIDI_Click(object sender, System.EventArgs e)
		{
			txtMIDI.Text = GetDirectory("MIDIデータのディレクトリ", txtMIDI.Text);
		}

		private void btnMMD_Click(object sender, System.EventArgs e)
		{
			// Assigning `txtMMD.Text` raises `txtMMD_TextChanged`, which re-derives the Pose,
			// Motion and Model paths when they are not set explicitly.
			txtMMD.Text = GetDirectory("MikuMikuDance の UserFile", txtMMD.Text);
		}

		private void btnPose_Click(object sender, System.EventArgs e)
		{
			txtPose.Text = GetDirectory("MikuMikuDance の Pose", txtPose.Text);
		}

		private void btnMotion_Click(object sender, System.EventArgs e)
		{
			txtMotion.Text = GetDirectory("MikuMikuDance の Motion", txtMotion.Text);
		}

		private void btnModel_Click(object sender, System.EventArgs e)
		{
			txtModel.Text = GetDirectory("MikuMikuDance の Model", txtModel.Text);
		}

		/// <summary>
		/// Checking the box unlocks the three sub-paths for hand entry. Unchecking overwrites them
		/// with paths derived from the UserFile folder and locks them again, discarding anything
		/// typed by hand.
		/// </summary>
		private void chkVPDVMD_CheckedChanged(object sender, System.EventArgs e)
		{
			if (chkVPDVMD.Checked)
			{
				txtPose.Enabled = true;
				btnPose.Enabled = true;
				txtMotion.Enabled = true;
				btnMotion.Enabled = true;
				txtModel.Enabled = true;
				btnModel.Enabled = true;
			}
			else
			{
				// An empty UserFile folder yields bare relative names. For example, "" gives
				// "Pose". A non-empty one, such as C:\MMD\UserFile, gives C:\MMD\UserFile\Pose.
				if (txtMMD.Text == "")
				{
					txtPose.Text   = "Pose";
					txtMotion.Text = "Motion";
					txtModel.Text  = "Model";
				}
				else
				{
					txtPose.Text   = txtMMD.Text + @"\" + "Pose";
					txtMotion.Text = txtMMD.Text + @"\" + "Motion";
					txtModel.Text  = txtMMD.Text + @"\" + "Model";
				}
				txtPose.Enabled = false;
				btnPose.Enabled = false;
				txtMotion.Enabled = false;
				btnMotion.Enabled = false;
				txtModel.Enabled = false;
				btnModel.Enabled = false;
			}
		}

		/// <summary>
		/// Keeps the derived sub-paths in step with every edit of the UserFile box, but only while
		/// explicit paths are off. When they are on, the sub-paths are left alone.
		/// </summary>
		private void txtMMD_TextChanged(object sender, System.EventArgs e)
		{
			if (!chkVPDVMD.Checked)
			{
				if (txtMMD.Text == "")
				{
					txtPose.Text   = "Pose";
					txtMotion.Text = "Motion";
					txtModel.Text  = "Model";
				}
				else
				{
					txtPose.Text   = txtMMD.Text + @"\" + "Pose";
					txtMotion.Text = txtMMD.Text + @"\" + "Motion";
					txtModel.Text  = txtMMD.Text + @"\" + "Model";
				}
			}
		}

		/// <summary>
		/// The model name box is usable only while the "show model on new project" option is
		/// checked.
		/// </summary>
		private void chkEditModel_CheckedChanged(object sender, System.EventArgs e)
		{
			if (chkEditModel.Checked)
			{
				txtEditModel.Enabled = true;
			}
			else
			{
				txtEditModel.Enabled = false;
			}
		}

		/// <summary>
		/// Writes the picked font colour straight into `config.Color` for the pattern selected in
		/// `lstPattern`, before OK. `UpdateControls` ensures a selection exists once the dialog is
		/// shown.
		/// </summary>
		private void picFontColor_Click(object sender, System.EventArgs e)
		{
			Color	oldColor = picFontColor.BackColor;
			Color	newColor;

			newColor = GetColor(oldColor);
			picFontColor.BackColor = newColor;
			// The list index is cast to `Patterns.Type`, so the order of the seven `lstPattern`
			// entries must match that enum as well as `config.Color.Items`.
			config.Color.GetPatternColor((Patterns.Type) lstPattern.SelectedIndex).FontColor = picFontColor.BackColor;
		}

		/// <summary>
		/// Same flow as the font colour, but it stores the pattern's foreground colour.
		/// </summary>
		private void picPatternColor_Click(object sender, System.EventArgs e)
		{
			Color	oldColor = picPatternColor.BackColor;
			Color	newColor;
	
			newColor = GetColor(oldColor);
			picPatternColor.BackColor = newColor;
			config.Color.GetPatternColor((Patterns.Type) lstPattern.SelectedIndex).ForeColor = picPatternColor.BackColor;
		}

		/// <summary>
		/// Same flow again, for the pattern's background colour.
		/// </summary>
		private void picPatternBgColor_Click(object sender, System.EventArgs e)
		{
			Color	oldColor = picPatternBgColor.BackColor;
			Color	newColor;
	
			newColor = GetColor(oldColor);
			picPatternBgColor.BackColor = newColor;
			config.Color.GetPatternColor((Patterns.Type) lstPattern.SelectedIndex).BackColor = picPatternBgColor.BackColor;
		}

		/// <summary>
		/// Opens the colour dialog preset to `color`. It returns the chosen colour on OK and the
		/// original colour on cancel, so callers may assign the result unconditionally.
		/// </summary>
		private Color GetColor(Color color)
		{
			Color	newColor;

			colorDialog1.Color = color;
			if (colorDialog1.ShowDialog() == DialogResult.OK)
			{
				color = colorDialog1.Color;
			}
			newColor = color;
			
			return newColor;
		}

		/// <summary>
		/// Refreshes the three colour swatches whenever another pattern type is selected.
		/// </summary>
		private void lstPattern_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateColors();
		}

		/// <summary>
		/// Reads the colours by list position from `config.Color.Items`. The same index addresses
		/// `Patterns.Type` in the click handlers, so both must share one order.
		/// </summary>
		private void UpdateColors()
		{
			Option.PatternColor	color = null;
			
			color = (Option.PatternColor)  config.Color.Items[lstPattern.SelectedIndex];
			picFontColor.BackColor		= color.FontColor;
			picPatternColor.BackColor	= color.ForeColor;
			picPatternBgColor.BackColor	= color.BackColor;

		}

		/// <summary>
		/// Loading happens on Shown rather than in the constructor, because `config` is assigned
		/// only after construction.
		/// </summary>
		private void OptionDialog_Shown(object sender, System.EventArgs e)
		{
			UpdateControls();
		}

		/// <summary>
		/// Copies every `config` section into the controls. It is also rerun by `btnDefault_Click`
		/// after a section is replaced. `btnOk_Click` performs the reverse copy.
		/// </summary>
		private void UpdateControls()
		{
			txtProject.Text		= config.Path.Project;
			txtPattern.Text		= config.Path.Pattern;		
			txtMIDI.Text		= config.Path.MIDI;	
			txtMMD.Text			= config.Path.MMD_UserFile;
			// This line comes after `txtMMD` and before the three sub-path boxes. Any path
			// derivation it triggers through `chkVPDVMD_CheckedChanged` is then overwritten by the
			// stored Pose, Motion and Model values.
			chkVPDVMD.Checked	= config.Path.ExplicitPath;
			txtPose.Text		= config.Path.MMD_Pose;			
			txtMotion.Text		= config.Path.MMD_Motion;	
			txtModel.Text		= config.Path.MMD_Model;

			chkOnGrid.Checked	= config.Edit.OnGrid;
			// The stored grid value is used directly as a combo index. Index 0 is a quarter note
			// and 4 is a sixty-fourth note.
			cmbGrid.SelectedIndex = (int) config.Edit.Grid;
			if (config.Edit.GridClickOnLine)
			{
				radioOnLine.Checked = true;
			}
			else
			{
				radioInterLine.Checked = true;
			}
			chkEditModel.Checked = config.Edit.ShowModel;
			txtEditModel.Text = config.Edit.ModelName;
			// A `NumericUpDown` rejects values outside its range, which is 50 to 2000 here and 0.1
			// to 5 for the scroll wait. Stored values must lie inside these ranges.
			updownDefaultModelHeight.Value = config.Edit.DefaultModelHeight;
			updownDnDScrollWait.Value = (decimal) config.Edit.DnDScrollWait;

			// Guarantees `lstPattern` has a selection for `UpdateColors` and the colour click
			// handlers. Setting it here also raises `SelectedIndexChanged`.
			if (lstPattern.SelectedIndex < 0)
			{
				lstPattern.SelectedIndex = 0;
			}

			// Each case sets the radio button and the X/Y enablement explicitly, because
			// `radioPosSet_CheckedChanged` fires only when its own checked state changes.
			switch (config.Window.Pos)
			{
				case Option.WindowStates.Type.Default:
					radioPosDefault.Checked = true;
					txtPosX.Enabled = false;
					txtPosY.Enabled = false;
					break;
				case Option.WindowStates.Type.LastExit:
					radioPosExit.Checked = true;
					txtPosX.Enabled = false;
					txtPosY.Enabled = false;
					break;
				case Option.WindowStates.Type.Current:
					radioPosPresent.Checked = true;
					txtPosX.Enabled = false;
					txtPosY.Enabled = false;
					break;
				case Option.WindowStates.Type.Fixed:
					radioPosSet.Checked = true;
					txtPosX.Enabled = true;
					txtPosY.Enabled = true;
					break;
			}
			// Same pattern as the position switch, for the startup size and the width and height
			// boxes.
			switch (config.Window.Size)
			{
				case Option.WindowStates.Type.Default:
					radioSizeDefault.Checked = true;
					txtSizeWidth.Enabled = false;
					txtSizeHeight.Enabled = false;
					break;
				case Option.WindowStates.Type.LastExit:
					radioSizeExit.Checked = true;
					txtSizeWidth.Enabled = false;
					txtSizeHeight.Enabled = false;
					break;
				case Option.WindowStates.Type.Current:
					radioSizePresent.Checked = true;
					txtSizeWidth.Enabled = false;
					txtSizeHeight.Enabled = false;
					break;
				case Option.WindowStates.Type.Fixed:
					radioSizeSet.Checked = true;
					txtSizeWidth.Enabled = true;
					txtSizeHeight.Enabled = true;
					break;
			}

			// The numeric boxes are filled in every case, even while disabled, so switching to a
			// fixed position or size later shows the stored numbers.
			txtPosX.Text = config.Window.Left.ToString();
			txtPosY.Text = config.Window.Top.ToString();
			txtSizeWidth.Text = config.Window.Width.ToString();
			txtSizeHeight.Text = config.Window.Height.ToString();
			chkMaximize.Checked = config.Window.MDIChildMaximized;

			// The day combos are enabled only for the weekly and monthly modes; every other mode
			// disables both.
			switch (config.Version.Frequency)
			{
				case Option.VersionCheck.Frequency.MANUAL:
					radioCheckManually.Checked = true;
					cmbDayOfWeek.Enabled = false;
					cmdDayOfMonth.Enabled = false;
					break;
				case Option.VersionCheck.Frequency.EVERY_TIME:
					radioCheckEveryTime.Checked = true;
					cmbDayOfWeek.Enabled = false;
					cmdDayOfMonth.Enabled = false;
					break;
				case Option.VersionCheck.Frequency.EVERY_DAY:
					radioCheckEveryDay.Checked = true;
					cmbDayOfWeek.Enabled = false;
					cmdDayOfMonth.Enabled = false;
					break;
				case Option.VersionCheck.Frequency.EVERY_WEEK:
					radioCheckEveryWeek.Checked = true;
					cmbDayOfWeek.Enabled = true;
					cmdDayOfMonth.Enabled = false;
					break;
				case Option.VersionCheck.Frequency.EVERY_MONTH:
					radioCheckEveryMonth.Checked = true;
					cmbDayOfWeek.Enabled = false;
					cmdDayOfMonth.Enabled = true;
					break;
			}
			// The combo lists Sunday first, matching `DayOfWeek`, where Sunday is 0. So the enum
			// value is used directly as the index.
			cmbDayOfWeek.SelectedIndex = (int) config.Version.NextDayOfWeek;
			// Days 1 to 31 map to indices 0 to 30. For example, `NextDay` 15 selects index 14,
			// whose text is "15".
			cmdDayOfMonth.SelectedIndex = (int) (config.Version.NextDay - 1);

			// Host and port are editable only for manual proxy. Their stored text is still loaded
			// below for the other settings.
			switch (config.Version.ProxySetting)
			{
				case Option.Proxy.Settings.NOT_USE:
					radioNoProxy.Checked = true;
					txtProxyHost.Enabled = false;
					txtProxyPort.Enabled = false;
					break;
				case Option.Proxy.Settings.AUTO_DETECT:
					radioAutoProxy.Checked	= true;
					txtProxyHost.Enabled = false;
					txtProxyPort.Enabled = false;
					break;
				case Option.Proxy.Settings.MANUAL:
					radioManualProxy.Checked = true;
					txtProxyHost.Enabled = true;
					txtProxyPort.Enabled = true;
					break;
			}
			txtProxyHost.Text = config.Version.ProxyHost;
			txtProxyPort.Text = config.Version.ProxyPort.ToString();

			// Runs again here because, when `lstPattern` already had a selection (for example
			// after a reset), the code above raised no `SelectedIndexChanged`.
			UpdateColors();
		}

		/// <summary>
		/// Enables the weekday combo only while weekly checking is chosen. Radio buttons in a group
		/// uncheck each other, so this fires both when the option is chosen and when another is
		/// picked.
		/// </summary>
		private void radioCheckEveryWeek_CheckedChanged(object sender, System.EventArgs e)
		{
			if (radioCheckEveryWeek.Checked)
			{
				cmbDayOfWeek.Enabled = true;
			}
			else
			{
				cmbDayOfWeek.Enabled = false;
			}
		}

		/// <summary>
		/// Same behaviour as the weekly handler, for the day-of-month combo.
		/// </summary>
		private void radioCheckEveryMonth_CheckedChanged(object sender, System.EventArgs e)
		{
			if (radioCheckEveryMonth.Checked)
			{
				cmdDayOfMonth.Enabled = true;
			}
			else
			{
				cmdDayOfMonth.Enabled = false;
			}
		}

		/// <summary>
		/// Replaces only the section of `config` for the visible tab with a fresh instance, then
		/// reloads every control. The reset takes effect in `config` immediately, not on OK.
		/// </summary>
		private void btnDefault_Click(object sender, System.EventArgs e)
		{
			switch (tabOption.SelectedIndex)
			{
				case 0:
					config.Path = new Option.Path();
					break;
				case 1:
					config.Edit = new Option.Edit();
					break;
				case 2:
					config.Color = new Option.Color();
					break;
				case 3:
					config.Window = new Option.Window();
					break;
				case 4:
					config.Version = new Option.Version();
					break;
			}
			UpdateControls();
		}

		/// <summary>
		/// Copies the controls back into config, the reverse of UpdateControls. A folder that
		/// CheckDirectory finds wrong is reported and the dialog stays open.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			TextBox[] folders;
			string	message;

			// The Pose, Motion and Model folders are validated only when they are set explicitly.
			// Otherwise they are derived from the UserFile folder, and only that folder is
			// checked.
			if (chkVPDVMD.Checked)
			{
				folders = new TextBox[] { txtProject, txtPattern, txtMIDI, txtMMD, txtPose, txtMotion, txtModel };
			}
			else
			{
				folders = new TextBox[] { txtProject, txtPattern, txtMIDI, txtMMD };
			}
			foreach (TextBox folder in folders)
			{
				message = CheckDirectory(folder.Text);
				// The first bad folder shows its message and returns before anything is written to
				// `config`. Because `btnOk.DialogResult` is None, the dialog stays open.
				if (message != "")
				{
					MessageBox.Show(message, "オプション");
					return;
				}
			}

			config.Path.Project			= txtProject.Text;
			config.Path.Pattern			= txtPattern.Text;
			config.Path.MIDI			= txtMIDI.Text;
			config.Path.MMD_UserFile	= txtMMD.Text;
			config.Path.ExplicitPath	= chkVPDVMD.Checked;
			config.Path.MMD_Pose		= txtPose.Text;
			config.Path.MMD_Motion		= txtMotion.Text;
			config.Path.MMD_Model		= txtModel.Text;

			config.Edit.OnGrid			= chkOnGrid.Checked;
			config.Edit.Grid			= cmbGrid.SelectedIndex;
			config.Edit.GridClickOnLine	= radioOnLine.Checked;
			config.Edit.ShowModel		= chkEditModel.Checked;
			config.Edit.ModelName		= txtEditModel.Text;
			config.Edit.DefaultModelHeight = (int) updownDefaultModelHeight.Value;
			config.Edit.DnDScrollWait	= (double) updownDnDScrollWait.Value;

			// Position and size share one enum, so the same helper maps either group of radio
			// buttons.
			config.Window.Pos	= WindowState(radioPosDefault, radioPosExit, radioPosPresent);
			config.Window.Size	= WindowState(radioSizeDefault, radioSizeExit, radioSizePresent);
			// If a box is empty or not a valid int, the previous `config` value is kept. For
			// example, "" leaves `Left` unchanged, while "120" stores 120.
			config.Window.Left	= Number(txtPosX.Text, config.Window.Left);
			config.Window.Top	= Number(txtPosY.Text, config.Window.Top);
			config.Window.Width	= Number(txtSizeWidth.Text, config.Window.Width);
			config.Window.Height = Number(txtSizeHeight.Text, config.Window.Height);
			config.Window.MDIChildMaximized = chkMaximize.Checked;

			if (radioCheckManually.Checked)
				config.Version.Frequency = Option.VersionCheck.Frequency.MANUAL;
			else if (radioCheckEveryTime.Checked)
				config.Version.Frequency = Option.VersionCheck.Frequency.EVERY_TIME;
			else if (radioCheckEveryDay.Checked)
				config.Version.Frequency = Option.VersionCheck.Frequency.EVERY_DAY;
			else if (radioCheckEveryWeek.Checked)
				config.Version.Frequency = Option.VersionCheck.Frequency.EVERY_WEEK;
			else
				config.Version.Frequency = Option.VersionCheck.Frequency.EVERY_MONTH;
			// These lines are the inverse of the loading steps. The weekday index converts back to
			// `DayOfWeek`, and combo index 14 becomes day 15.
			config.Version.NextDayOfWeek = (DayOfWeek) cmbDayOfWeek.SelectedIndex;
			config.Version.NextDay = cmdDayOfMonth.SelectedIndex + 1;

			if (radioNoProxy.Checked)
				config.Version.ProxySetting = Option.Proxy.Settings.NOT_USE;
			else if (radioAutoProxy.Checked)
				config.Version.ProxySetting = Option.Proxy.Settings.AUTO_DETECT;
			else
				config.Version.ProxySetting = Option.Proxy.Settings.MANUAL;
			config.Version.ProxyHost = txtProxyHost.Text;
			config.Version.ProxyPort = Number(txtProxyPort.Text, config.Version.ProxyPort);
			// Setting `DialogResult` closes the modal dialog with OK. This is the only path to an
			// OK result, since the button itself carries None.
			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Tests the three named radio buttons in order. When none is checked, the fourth "set"
		/// button must be, so `Fixed` is the fallback.
		/// </summary>
		private static Option.WindowStates.Type WindowState(RadioButton byDefault, RadioButton lastExit, RadioButton current)
		{
			if (byDefault.Checked)
				return Option.WindowStates.Type.Default;
			if (lastExit.Checked)
				return Option.WindowStates.Type.LastExit;
			if (current.Checked)
				return Option.WindowStates.Type.Current;
			return Option.WindowStates.Type.Fixed;
		}

		// 数字の欄：読めなければ元の値のまま
		private static int Number(string text, int current)
		{
			int value;
			return int.TryParse(text, out value) ? value : current;
		}

		/// <summary>
		/// Returns "" when the path is empty, since empty folders are allowed, or when the
		/// directory exists. Otherwise it returns a message for the user.
		/// </summary>
		private string CheckDirectory(string path)
		{
			string	message = null;
			message = "";

			if (path != "")
			{

				try
				{
					// The `DirectoryInfo` constructor throws on malformed or over-long paths. The
					// catch blocks below turn those exceptions into the returned message instead
					// of letting them escape the OK handler.
					DirectoryInfo	info = new DirectoryInfo(path);
					if (!info.Exists)
					{
						message = string.Format("指定されたパス\n\"{0}\"\nが存在しません。", path);
					}
				}
				catch (ArgumentNullException err)
				{
					message = err.Message;
				}
				catch (System.Security.SecurityException err)
				{
					message = err.Message;
				}
				catch (ArgumentException err)
				{
					message = err.Message;
				}
				catch (PathTooLongException err)
				{
					message = err.Message;
				}

			}

			return message;
		}

		/// <summary>
		/// Only the "set position" radio is wired. Its `CheckedChanged` also fires when a sibling
		/// is checked, so the X/Y boxes are disabled again in that case.
		/// </summary>
		private void radioPosSet_CheckedChanged(object sender, System.EventArgs e)
		{
			if (radioPosSet.Checked)
			{
				txtPosX.Enabled = true;
				txtPosY.Enabled = true;
			}
			else
			{
				txtPosX.Enabled = false;
				txtPosY.Enabled = false;
			}
		}

		/// <summary>
		/// Same mechanism as the position handler, for the width and height boxes.
		/// </summary>
		private void radioSizeSet_CheckedChanged(object sender, System.EventArgs e)
		{
			if (radioSizeSet.Checked)
			{
				txtSizeWidth.Enabled = true;
				txtSizeHeight.Enabled = true;
			}
			else
			{
				txtSizeWidth.Enabled = false;
				txtSizeHeight.Enabled = false;
			}
		}

		/// <summary>
		/// Same mechanism again: host and port are editable only while the manual proxy option is
		/// checked.
		/// </summary>
		private void radioManualProxy_CheckedChanged(object sender, System.EventArgs e)
		{
			if (radioManualProxy.Checked)
			{
				txtProxyHost.Enabled = true;
				txtProxyPort.Enabled = true;
			}
			else
			{
				txtProxyHost.Enabled = false;
				txtProxyPort.Enabled = false;
			}
		}

		private void txtProxyPort_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Lets control characters below 0x20 through, such as backspace and Ctrl+C or Ctrl+V,
			// along with the digits 0 to 9. For example, 'a' (0x61) or '-' is dropped, while '5'
			// passes. Negative numbers cannot be typed.
			if ((e.KeyChar >= Convert.ToChar(0x20)) && (e.KeyChar != Convert.ToChar(0x08)) &&
				((e.KeyChar < '0') || (e.KeyChar > '9')))
			{
				// Replacing the character with '\0' suppresses it, so the text box never receives
				// the key.
				e.KeyChar = Convert.ToChar(0);
			}
		}

		private void txtPosX_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Same digit-only filter, for the X position.
			if ((e.KeyChar >= Convert.ToChar(0x20)) && (e.KeyChar != Convert.ToChar(0x08)) &&
				((e.KeyChar < '0') || (e.KeyChar > '9')))
			{
				e.KeyChar = Convert.ToChar(0);
			}
		}

		private void txtPosY_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Same digit-only filter, for the Y position.
			if ((e.KeyChar >= Convert.ToChar(0x20)) && (e.KeyChar != Convert.ToChar(0x08)) &&
				((e.KeyChar < '0') || (e.KeyChar > '9')))
			{
				e.KeyChar = Convert.ToChar(0);
			}
		}

		private void txtSizeWidth_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Same digit-only filter, for the width.
			if ((e.KeyChar >= Convert.ToChar(0x20)) && (e.KeyChar != Convert.ToChar(0x08)) &&
				((e.KeyChar < '0') || (e.KeyChar > '9')))
			{
				e.KeyChar = Convert.ToChar(0);
			}
		}

		private void txtSizeHeight_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Same digit-only filter, for the height.
			if ((e.KeyChar >= Convert.ToChar(0x20)) && (e.KeyChar != Convert.ToChar(0x08)) &&
				((e.KeyChar < '0') || (e.KeyChar > '9')))
			{
				e.KeyChar = Convert.ToChar(0);
			}
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The `finally` block makes sure the base form is disposed even if disposing
			// `components` throws.
			try {
		  		if (disposing) 
				{
            		if (components != null) 
					{
               			components.Dispose();
            		}
         		}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}

	}
}
