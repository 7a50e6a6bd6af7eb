/*
 * A modal Windows Forms dialog loads a VPD pose file, lists each pose's bone name, translation and
 * rotation, and gathers begin, end and repeat positions into a Pattern of type VPD. The caller
 * sets config, and sets timeline before the dialog is used, because the timeline setter builds the
 * Begin and End positions on the timeline's smf, and the measure handlers read MaxBeat and
 * DeltaTime from them. Loading runs OpenVPD, then pattern.vpd.Open, then DrawVPDListView, which
 * enables OK and Reload. btnOk_Click checks the text boxes, copies every control value into the
 * pattern and only then sets DialogResult.OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using MetMotMk.Patterns;
using MetMotMk.Option;
using MetMotMk;

namespace MetMotMk
{
	/// <summary>
	/// PoseDataDialog の概要の説明をします
	/// </summary>
	public class PoseDataDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// Created in the constructor and filled by btnOk_Click; the caller reads it after the
		/// dialog returns OK.
		/// </summary>
		public Pattern		pattern;
		private TimeLine	m_timeline = null;
		/// <summary>
		/// Used here only for the browse dialog's starting folder, so it must be set before the
		/// browse button is clicked.
		/// </summary>
		public  Config		config;
		private System.Windows.Forms.Label lblVPDFile;
		private System.Windows.Forms.TextBox txtVPDFile;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.Button btnOpenVPDFile;
		private System.Windows.Forms.Label lblPoseData;
		private System.Windows.Forms.ListView lvwPoseData;
		private System.Windows.Forms.Label lblBeginTick;
		private System.Windows.Forms.NumericUpDown updownBeginTick;
		private System.Windows.Forms.Label lblBeginBeat;
		private System.Windows.Forms.NumericUpDown updownBeginBeat;
		private System.Windows.Forms.Label lblBeginMeasure;
		private System.Windows.Forms.NumericUpDown updownBeginMeasure;
		private System.Windows.Forms.TextBox txtBeginShiftTick;
		private System.Windows.Forms.Label lblBeginShiftTick;
		private System.Windows.Forms.TextBox txtBeginShiftFrame;
		private System.Windows.Forms.Label lblBeginShiftFrame;
		private System.Windows.Forms.Label lblEndTick;
		private System.Windows.Forms.NumericUpDown updownEndTick;
		private System.Windows.Forms.Label lblEndBeat;
		private System.Windows.Forms.NumericUpDown updownEndBeat;
		private System.Windows.Forms.Label lblEndMeasure;
		private System.Windows.Forms.NumericUpDown updownEndMeasure;
		private System.Windows.Forms.Label lblEndShiftFrame;
		private System.Windows.Forms.TextBox txtEndShiftFrame;
		private System.Windows.Forms.Label lblEndShiftTick;
		private System.Windows.Forms.TextBox txtEndShiftTick;
		private System.Windows.Forms.Label lblRepeatTick;
		private System.Windows.Forms.NumericUpDown updownRepeatTick;
		private System.Windows.Forms.Label lblRepeatBeat;
		private System.Windows.Forms.NumericUpDown updownRepeatBeat;
		private System.Windows.Forms.Label lblRepeatMeasure;
		private System.Windows.Forms.NumericUpDown updownRepeatMeasure;
		private System.Windows.Forms.GroupBox groupBegin;
		private System.Windows.Forms.GroupBox groupEnd;
		private System.Windows.Forms.GroupBox groupRepeat;
		private System.Windows.Forms.Label lblRepeatTimes;
		private System.Windows.Forms.Label lblRepeatInterval;
		private System.Windows.Forms.TextBox txtRepeat;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.CheckBox checkNoLength;
		private System.Windows.Forms.Button btnReload;

		/// <summary> 必要なデザイナ変数です。</summary>
		private System.ComponentModel.Container components = null;

		// プロパティ共通
		public TimeLine timeline {
			get {return this.m_timeline;}
			// Replaces Begin, End and Step, so any positions stored earlier are dropped; a null
			// value throws when smf is read.
			set {
				this.m_timeline			= value;
				this.pattern.Begin		= new SMF.Position(this.m_timeline.smf);
				this.pattern.End		= new SMF.Position(this.m_timeline.smf);
				this.pattern.Step		= new SMF.Position();
			}
		}

		// プロパティ
		public TextBox txtVPDFileControl {get {return this.txtVPDFile;}}

		/// <summary>
		/// These accessors expose the designer controls so the owner can prefill or read them;
		/// typed values reach pattern only through btnOk_Click.
		/// </summary>
		public NumericUpDown updownBeginMeasureControl {get {return this.updownBeginMeasure;}}
		public NumericUpDown updownBeginBeatControl {get {return this.updownBeginBeat;}}
		public NumericUpDown updownBeginTickControl {get {return this.updownBeginTick;}}
		public Label lblBeginTickControl {get {return this.lblBeginTick;}}
		public TextBox txtBeginShiftTickControl {get {return this.txtBeginShiftTick;}}
		public TextBox txtBeginShiftFrameControl {get {return this.txtBeginShiftFrame;}}

		public CheckBox checkNoLengthControl {get {return this.checkNoLength;}}

		public NumericUpDown updownEndMeasureControl {get {return this.updownEndMeasure;}}
		public NumericUpDown updownEndBeatControl {get {return this.updownEndBeat;}}
		public NumericUpDown updownEndTickControl {get {return this.updownEndTick;}}
		public Label lblEndTickControl {get {return this.lblEndTick;}}
		public TextBox txtEndShiftFrameControl {get {return this.txtEndShiftFrame;}}
		public TextBox txtEndShiftTickControl {get {return this.txtEndShiftTick;}}

		public NumericUpDown updownRepeatMeasureControl {get {return this.updownRepeatMeasure;}}
		public NumericUpDown updownRepeatBeatControl {get {return this.updownRepeatBeat;}}
		public NumericUpDown updownRepeatTickControl {get {return this.updownRepeatTick;}}
		public Label lblRepeatTickControl {get {return this.lblRepeatTick;}}
		public TextBox txtRepeatControl {get {return this.txtRepeat;}}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public PoseDataDialog()
		{
			//
			// デザイナ サポートに必要です。
			//
			InitializeComponent();

			// Runs after InitializeComponent because lvwPoseData exists only from then on.
			InitPoseDataListView();

			// OK and Reload stay disabled until a successful load reaches DrawVPDListView, so OK
			// cannot be pressed before poses are listed.
			this.btnReload.Enabled = false;
			this.btnOk.Enabled = false;
			// OK closes the dialog from btnOk_Click only when the numbers can be read.
			this.btnOk.DialogResult = DialogResult.None;
			// The pattern made here is the one whose vpd OpenVPD fills and whose positions
			// btnOk_Click writes.
			this.pattern = new Pattern();
			this.pattern.Type = MetMotMk.Patterns.Type.VPD;
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.lblVPDFile = new System.Windows.Forms.Label();
			this.txtVPDFile = new System.Windows.Forms.TextBox();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.btnOpenVPDFile = new System.Windows.Forms.Button();
			this.lblPoseData = new System.Windows.Forms.Label();
			this.lvwPoseData = new System.Windows.Forms.ListView();
			this.lblBeginTick = new System.Windows.Forms.Label();
			this.updownBeginTick = new System.Windows.Forms.NumericUpDown();
			this.lblBeginBeat = new System.Windows.Forms.Label();
			this.updownBeginBeat = new System.Windows.Forms.NumericUpDown();
			this.lblBeginMeasure = new System.Windows.Forms.Label();
			this.updownBeginMeasure = new System.Windows.Forms.NumericUpDown();
			this.txtBeginShiftTick = new System.Windows.Forms.TextBox();
			this.lblBeginShiftTick = new System.Windows.Forms.Label();
			this.txtBeginShiftFrame = new System.Windows.Forms.TextBox();
			this.lblBeginShiftFrame = new System.Windows.Forms.Label();
			this.lblEndTick = new System.Windows.Forms.Label();
			this.updownEndTick = new System.Windows.Forms.NumericUpDown();
			this.lblEndBeat = new System.Windows.Forms.Label();
			this.updownEndBeat = new System.Windows.Forms.NumericUpDown();
			this.lblEndMeasure = new System.Windows.Forms.Label();
			this.updownEndMeasure = new System.Windows.Forms.NumericUpDown();
			this.lblEndShiftFrame = new System.Windows.Forms.Label();
			this.txtEndShiftFrame = new System.Windows.Forms.TextBox();
			this.lblEndShiftTick = new System.Windows.Forms.Label();
			this.txtEndShiftTick = new System.Windows.Forms.TextBox();
			this.lblRepeatTick = new System.Windows.Forms.Label();
			this.updownRepeatTick = new System.Windows.Forms.NumericUpDown();
			this.lblRepeatBeat = new System.Windows.Forms.Label();
			this.updownRepeatBeat = new System.Windows.Forms.NumericUpDown();
			this.lblRepeatMeasure = new System.Windows.Forms.Label();
			this.updownRepeatMeasure = new System.Windows.Forms.NumericUpDown();
			this.groupBegin = new System.Windows.Forms.GroupBox();
			this.groupEnd = new System.Windows.Forms.GroupBox();
			this.groupRepeat = new System.Windows.Forms.GroupBox();
			this.lblRepeatTimes = new System.Windows.Forms.Label();
			this.lblRepeatInterval = new System.Windows.Forms.Label();
			this.txtRepeat = new System.Windows.Forms.TextBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.checkNoLength = new System.Windows.Forms.CheckBox();
			this.btnReload = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.updownBeginTick)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.updownBeginBeat)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.updownBeginMeasure)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.updownEndTick)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.updownEndBeat)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.updownEndMeasure)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.updownRepeatTick)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.updownRepeatBeat)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.updownRepeatMeasure)).BeginInit();
			this.groupBegin.SuspendLayout();
			this.groupEnd.SuspendLayout();
			this.groupRepeat.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblVPDFile
			// 
			this.lblVPDFile.AutoSize = true;
			this.lblVPDFile.Location = new System.Drawing.Point(397, 10);
			this.lblVPDFile.Name = "lblVPDFile";
			this.lblVPDFile.Size = new System.Drawing.Size(79, 12);
			this.lblVPDFile.TabIndex = 0;
			this.lblVPDFile.Text = "VPDファイル(&F):";
			// 
			// txtVPDFile
			// 
			this.txtVPDFile.Location = new System.Drawing.Point(399, 25);
			this.txtVPDFile.Name = "txtVPDFile";
			this.txtVPDFile.Size = new System.Drawing.Size(216, 19);
			this.txtVPDFile.TabIndex = 1;
			this.txtVPDFile.TextChanged += new System.EventHandler(this.txtVPDFile_TextChanged);
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.FileName = "openFileDialog1";
			// 
			// btnOpenVPDFile
			// 
			this.btnOpenVPDFile.Location = new System.Drawing.Point(621, 25);
			this.btnOpenVPDFile.Name = "btnOpenVPDFile";
			this.btnOpenVPDFile.Size = new System.Drawing.Size(66, 19);
			this.btnOpenVPDFile.TabIndex = 2;
			this.btnOpenVPDFile.Text = "参照(&B)...";
			this.btnOpenVPDFile.UseVisualStyleBackColor = true;
			this.btnOpenVPDFile.Click += new System.EventHandler(this.btnOpenVPDFile_Click);
			// 
			// lblPoseData
			// 
			this.lblPoseData.AutoSize = true;
			this.lblPoseData.Location = new System.Drawing.Point(12, 9);
			this.lblPoseData.Name = "lblPoseData";
			this.lblPoseData.Size = new System.Drawing.Size(81, 12);
			this.lblPoseData.TabIndex = 3;
			this.lblPoseData.Text = "ポーズデータ(&D):";
			// 
			// lvwPoseData
			// 
			this.lvwPoseData.FullRowSelect = true;
			this.lvwPoseData.GridLines = true;
			this.lvwPoseData.Location = new System.Drawing.Point(12, 24);
			this.lvwPoseData.Name = "lvwPoseData";
			this.lvwPoseData.Size = new System.Drawing.Size(381, 303);
			this.lvwPoseData.TabIndex = 4;
			this.lvwPoseData.UseCompatibleStateImageBehavior = false;
			this.lvwPoseData.View = System.Windows.Forms.View.Details;
			// 
			// lblBeginTick
			// 
			this.lblBeginTick.AutoSize = true;
			this.lblBeginTick.Location = new System.Drawing.Point(227, 20);
			this.lblBeginTick.Name = "lblBeginTick";
			this.lblBeginTick.Size = new System.Drawing.Size(29, 12);
			this.lblBeginTick.TabIndex = 26;
			this.lblBeginTick.Text = "/240";
			// 
			// updownBeginTick
			// 
			this.updownBeginTick.Location = new System.Drawing.Point(167, 18);
			this.updownBeginTick.Name = "updownBeginTick";
			this.updownBeginTick.Size = new System.Drawing.Size(54, 19);
			this.updownBeginTick.TabIndex = 25;
			this.updownBeginTick.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// lblBeginBeat
			// 
			this.lblBeginBeat.AutoSize = true;
			this.lblBeginBeat.Location = new System.Drawing.Point(144, 20);
			this.lblBeginBeat.Name = "lblBeginBeat";
			this.lblBeginBeat.Size = new System.Drawing.Size(17, 12);
			this.lblBeginBeat.TabIndex = 24;
			this.lblBeginBeat.Text = "拍";
			// 
			// updownBeginBeat
			// 
			this.updownBeginBeat.Location = new System.Drawing.Point(102, 18);
			this.updownBeginBeat.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.updownBeginBeat.Name = "updownBeginBeat";
			this.updownBeginBeat.Size = new System.Drawing.Size(36, 19);
			this.updownBeginBeat.TabIndex = 23;
			this.updownBeginBeat.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.updownBeginBeat.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// lblBeginMeasure
			// 
			this.lblBeginMeasure.AutoSize = true;
			this.lblBeginMeasure.Location = new System.Drawing.Point(67, 20);
			this.lblBeginMeasure.Name = "lblBeginMeasure";
			this.lblBeginMeasure.Size = new System.Drawing.Size(29, 12);
			this.lblBeginMeasure.TabIndex = 22;
			this.lblBeginMeasure.Text = "小節";
			// 
			// updownBeginMeasure
			// 
			this.updownBeginMeasure.Location = new System.Drawing.Point(6, 18);
			this.updownBeginMeasure.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.updownBeginMeasure.Name = "updownBeginMeasure";
			this.updownBeginMeasure.Size = new System.Drawing.Size(55, 19);
			this.updownBeginMeasure.TabIndex = 21;
			this.updownBeginMeasure.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.updownBeginMeasure.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.updownBeginMeasure.ValueChanged += new System.EventHandler(this.updownBeginMeasure_ValueChanged);
			// 
			// txtBeginShiftTick
			// 
			this.txtBeginShiftTick.Location = new System.Drawing.Point(6, 43);
			this.txtBeginShiftTick.Name = "txtBeginShiftTick";
			this.txtBeginShiftTick.Size = new System.Drawing.Size(55, 19);
			this.txtBeginShiftTick.TabIndex = 28;
			this.txtBeginShiftTick.Text = "0";
			this.txtBeginShiftTick.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// lblBeginShiftTick
			// 
			this.lblBeginShiftTick.AutoSize = true;
			this.lblBeginShiftTick.Location = new System.Drawing.Point(67, 46);
			this.lblBeginShiftTick.Name = "lblBeginShiftTick";
			this.lblBeginShiftTick.Size = new System.Drawing.Size(60, 12);
			this.lblBeginShiftTick.TabIndex = 29;
			this.lblBeginShiftTick.Text = "tickずらす。";
			// 
			// txtBeginShiftFrame
			// 
			this.txtBeginShiftFrame.Location = new System.Drawing.Point(146, 43);
			this.txtBeginShiftFrame.Name = "txtBeginShiftFrame";
			this.txtBeginShiftFrame.Size = new System.Drawing.Size(55, 19);
			this.txtBeginShiftFrame.TabIndex = 30;
			this.txtBeginShiftFrame.Text = "0";
			this.txtBeginShiftFrame.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// lblBeginShiftFrame
			// 
			this.lblBeginShiftFrame.AutoSize = true;
			this.lblBeginShiftFrame.Location = new System.Drawing.Point(207, 46);
			this.lblBeginShiftFrame.Name = "lblBeginShiftFrame";
			this.lblBeginShiftFrame.Size = new System.Drawing.Size(78, 12);
			this.lblBeginShiftFrame.TabIndex = 31;
			this.lblBeginShiftFrame.Text = "フレームずらす。";
			// 
			// lblEndTick
			// 
			this.lblEndTick.AutoSize = true;
			this.lblEndTick.Location = new System.Drawing.Point(227, 20);
			this.lblEndTick.Name = "lblEndTick";
			this.lblEndTick.Size = new System.Drawing.Size(29, 12);
			this.lblEndTick.TabIndex = 37;
			this.lblEndTick.Text = "/240";
			// 
			// updownEndTick
			// 
			this.updownEndTick.Location = new System.Drawing.Point(167, 18);
			this.updownEndTick.Name = "updownEndTick";
			this.updownEndTick.Size = new System.Drawing.Size(54, 19);
			this.updownEndTick.TabIndex = 36;
			this.updownEndTick.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// lblEndBeat
			// 
			this.lblEndBeat.AutoSize = true;
			this.lblEndBeat.Location = new System.Drawing.Point(144, 20);
			this.lblEndBeat.Name = "lblEndBeat";
			this.lblEndBeat.Size = new System.Drawing.Size(17, 12);
			this.lblEndBeat.TabIndex = 35;
			this.lblEndBeat.Text = "拍";
			// 
			// updownEndBeat
			// 
			this.updownEndBeat.Location = new System.Drawing.Point(102, 18);
			this.updownEndBeat.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.updownEndBeat.Name = "updownEndBeat";
			this.updownEndBeat.Size = new System.Drawing.Size(36, 19);
			this.updownEndBeat.TabIndex = 34;
			this.updownEndBeat.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.updownEndBeat.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// lblEndMeasure
			// 
			this.lblEndMeasure.AutoSize = true;
			this.lblEndMeasure.Location = new System.Drawing.Point(67, 20);
			this.lblEndMeasure.Name = "lblEndMeasure";
			this.lblEndMeasure.Size = new System.Drawing.Size(29, 12);
			this.lblEndMeasure.TabIndex = 33;
			this.lblEndMeasure.Text = "小節";
			// 
			// updownEndMeasure
			// 
			this.updownEndMeasure.Location = new System.Drawing.Point(6, 18);
			this.updownEndMeasure.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.updownEndMeasure.Name = "updownEndMeasure";
			this.updownEndMeasure.Size = new System.Drawing.Size(55, 19);
			this.updownEndMeasure.TabIndex = 32;
			this.updownEndMeasure.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.updownEndMeasure.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.updownEndMeasure.ValueChanged += new System.EventHandler(this.updownEndMeasure_ValueChanged);
			// 
			// lblEndShiftFrame
			// 
			this.lblEndShiftFrame.AutoSize = true;
			this.lblEndShiftFrame.Location = new System.Drawing.Point(207, 46);
			this.lblEndShiftFrame.Name = "lblEndShiftFrame";
			this.lblEndShiftFrame.Size = new System.Drawing.Size(78, 12);
			this.lblEndShiftFrame.TabIndex = 41;
			this.lblEndShiftFrame.Text = "フレームずらす。";
			// 
			// txtEndShiftFrame
			// 
			this.txtEndShiftFrame.Location = new System.Drawing.Point(146, 43);
			this.txtEndShiftFrame.Name = "txtEndShiftFrame";
			this.txtEndShiftFrame.Size = new System.Drawing.Size(55, 19);
			this.txtEndShiftFrame.TabIndex = 40;
			this.txtEndShiftFrame.Text = "0";
			this.txtEndShiftFrame.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// lblEndShiftTick
			// 
			this.lblEndShiftTick.AutoSize = true;
			this.lblEndShiftTick.Location = new System.Drawing.Point(67, 46);
			this.lblEndShiftTick.Name = "lblEndShiftTick";
			this.lblEndShiftTick.Size = new System.Drawing.Size(60, 12);
			this.lblEndShiftTick.TabIndex = 39;
			this.lblEndShiftTick.Text = "tickずらす。";
			// 
			// txtEndShiftTick
			// 
			this.txtEndShiftTick.Location = new System.Drawing.Point(6, 43);
			this.txtEndShiftTick.Name = "txtEndShiftTick";
			this.txtEndShiftTick.Size = new System.Drawing.Size(55, 19);
			this.txtEndShiftTick.TabIndex = 38;
			this.txtEndShiftTick.Text = "0";
			this.txtEndShiftTick.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// lblRepeatTick
			// 
			this.lblRepeatTick.AutoSize = true;
			this.lblRepeatTick.Location = new System.Drawing.Point(227, 20);
			this.lblRepeatTick.Name = "lblRepeatTick";
			this.lblRepeatTick.Size = new System.Drawing.Size(29, 12);
			this.lblRepeatTick.TabIndex = 48;
			this.lblRepeatTick.Text = "/240";
			// 
			// updownRepeatTick
			// 
			this.updownRepeatTick.Location = new System.Drawing.Point(167, 18);
			this.updownRepeatTick.Name = "updownRepeatTick";
			this.updownRepeatTick.Size = new System.Drawing.Size(54, 19);
			this.updownRepeatTick.TabIndex = 47;
			this.updownRepeatTick.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// lblRepeatBeat
			// 
			this.lblRepeatBeat.AutoSize = true;
			this.lblRepeatBeat.Location = new System.Drawing.Point(144, 20);
			this.lblRepeatBeat.Name = "lblRepeatBeat";
			this.lblRepeatBeat.Size = new System.Drawing.Size(17, 12);
			this.lblRepeatBeat.TabIndex = 46;
			this.lblRepeatBeat.Text = "拍";
			// 
			// updownRepeatBeat
			// 
			this.updownRepeatBeat.Location = new System.Drawing.Point(102, 18);
			this.updownRepeatBeat.Name = "updownRepeatBeat";
			this.updownRepeatBeat.Size = new System.Drawing.Size(36, 19);
			this.updownRepeatBeat.TabIndex = 45;
			this.updownRepeatBeat.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.updownRepeatBeat.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// lblRepeatMeasure
			// 
			this.lblRepeatMeasure.AutoSize = true;
			this.lblRepeatMeasure.Location = new System.Drawing.Point(67, 20);
			this.lblRepeatMeasure.Name = "lblRepeatMeasure";
			this.lblRepeatMeasure.Size = new System.Drawing.Size(29, 12);
			this.lblRepeatMeasure.TabIndex = 44;
			this.lblRepeatMeasure.Text = "小節";
			// 
			// updownRepeatMeasure
			// 
			this.updownRepeatMeasure.Location = new System.Drawing.Point(6, 18);
			this.updownRepeatMeasure.Name = "updownRepeatMeasure";
			this.updownRepeatMeasure.Size = new System.Drawing.Size(55, 19);
			this.updownRepeatMeasure.TabIndex = 43;
			this.updownRepeatMeasure.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// groupBegin
			// 
			this.groupBegin.Controls.Add(this.updownBeginMeasure);
			this.groupBegin.Controls.Add(this.lblBeginMeasure);
			this.groupBegin.Controls.Add(this.updownBeginBeat);
			this.groupBegin.Controls.Add(this.lblBeginBeat);
			this.groupBegin.Controls.Add(this.updownBeginTick);
			this.groupBegin.Controls.Add(this.lblBeginTick);
			this.groupBegin.Controls.Add(this.txtBeginShiftTick);
			this.groupBegin.Controls.Add(this.lblBeginShiftTick);
			this.groupBegin.Controls.Add(this.txtBeginShiftFrame);
			this.groupBegin.Controls.Add(this.lblBeginShiftFrame);
			this.groupBegin.Location = new System.Drawing.Point(399, 50);
			this.groupBegin.Name = "groupBegin";
			this.groupBegin.Size = new System.Drawing.Size(288, 72);
			this.groupBegin.TabIndex = 49;
			this.groupBegin.TabStop = false;
			this.groupBegin.Text = "開始位置(&S)";
			// 
			// groupEnd
			// 
			this.groupEnd.Controls.Add(this.updownEndMeasure);
			this.groupEnd.Controls.Add(this.lblEndMeasure);
			this.groupEnd.Controls.Add(this.updownEndBeat);
			this.groupEnd.Controls.Add(this.lblEndBeat);
			this.groupEnd.Controls.Add(this.updownEndTick);
			this.groupEnd.Controls.Add(this.lblEndTick);
			this.groupEnd.Controls.Add(this.txtEndShiftTick);
			this.groupEnd.Controls.Add(this.lblEndShiftTick);
			this.groupEnd.Controls.Add(this.txtEndShiftFrame);
			this.groupEnd.Controls.Add(this.lblEndShiftFrame);
			this.groupEnd.Location = new System.Drawing.Point(399, 150);
			this.groupEnd.Name = "groupEnd";
			this.groupEnd.Size = new System.Drawing.Size(288, 72);
			this.groupEnd.TabIndex = 50;
			this.groupEnd.TabStop = false;
			this.groupEnd.Text = "終了位置(&E)";
			// 
			// groupRepeat
			// 
			this.groupRepeat.Controls.Add(this.lblRepeatTimes);
			this.groupRepeat.Controls.Add(this.lblRepeatInterval);
			this.groupRepeat.Controls.Add(this.txtRepeat);
			this.groupRepeat.Controls.Add(this.updownRepeatMeasure);
			this.groupRepeat.Controls.Add(this.lblRepeatMeasure);
			this.groupRepeat.Controls.Add(this.updownRepeatBeat);
			this.groupRepeat.Controls.Add(this.lblRepeatTick);
			this.groupRepeat.Controls.Add(this.lblRepeatBeat);
			this.groupRepeat.Controls.Add(this.updownRepeatTick);
			this.groupRepeat.Location = new System.Drawing.Point(399, 228);
			this.groupRepeat.Name = "groupRepeat";
			this.groupRepeat.Size = new System.Drawing.Size(288, 72);
			this.groupRepeat.TabIndex = 51;
			this.groupRepeat.TabStop = false;
			this.groupRepeat.Text = "繰返し(&K)";
			// 
			// lblRepeatTimes
			// 
			this.lblRepeatTimes.AutoSize = true;
			this.lblRepeatTimes.Location = new System.Drawing.Point(118, 46);
			this.lblRepeatTimes.Name = "lblRepeatTimes";
			this.lblRepeatTimes.Size = new System.Drawing.Size(67, 12);
			this.lblRepeatTimes.TabIndex = 51;
			this.lblRepeatTimes.Text = "回繰り返す。";
			// 
			// lblRepeatInterval
			// 
			this.lblRepeatInterval.AutoSize = true;
			this.lblRepeatInterval.Location = new System.Drawing.Point(6, 46);
			this.lblRepeatInterval.Name = "lblRepeatInterval";
			this.lblRepeatInterval.Size = new System.Drawing.Size(39, 12);
			this.lblRepeatInterval.TabIndex = 50;
			this.lblRepeatInterval.Text = "ごとに、";
			// 
			// txtRepeat
			// 
			this.txtRepeat.Location = new System.Drawing.Point(51, 43);
			this.txtRepeat.Name = "txtRepeat";
			this.txtRepeat.Size = new System.Drawing.Size(61, 19);
			this.txtRepeat.TabIndex = 49;
			this.txtRepeat.Text = "1";
			this.txtRepeat.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(608, 306);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(79, 22);
			this.btnCancel.TabIndex = 53;
			this.btnCancel.Text = "キャンセル(&C)";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(532, 306);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(70, 22);
			this.btnOk.TabIndex = 52;
			this.btnOk.Text = "OK(&O)";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// checkNoLength
			// 
			this.checkNoLength.AutoSize = true;
			this.checkNoLength.Location = new System.Drawing.Point(399, 128);
			this.checkNoLength.Name = "checkNoLength";
			this.checkNoLength.Size = new System.Drawing.Size(110, 16);
			this.checkNoLength.TabIndex = 54;
			this.checkNoLength.Text = "ポーズ長さ無し(&Z)";
			this.checkNoLength.UseVisualStyleBackColor = true;
			this.checkNoLength.CheckedChanged += new System.EventHandler(this.checkNoLength_CheckedChanged);
			// 
			// btnReload
			// 
			this.btnReload.Location = new System.Drawing.Point(588, 6);
			this.btnReload.Name = "btnReload";
			this.btnReload.Size = new System.Drawing.Size(99, 19);
			this.btnReload.TabIndex = 55;
			this.btnReload.Text = "読込/再読込(&R)";
			this.btnReload.UseVisualStyleBackColor = true;
			this.btnReload.Click += new System.EventHandler(this.btnReload_Click);
			// 
			// PoseDataDialog
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(699, 339);
			this.Controls.Add(this.btnReload);
			this.Controls.Add(this.checkNoLength);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.groupEnd);
			this.Controls.Add(this.groupRepeat);
			this.Controls.Add(this.groupBegin);
			this.Controls.Add(this.lvwPoseData);
			this.Controls.Add(this.lblPoseData);
			this.Controls.Add(this.btnOpenVPDFile);
			this.Controls.Add(this.txtVPDFile);
			this.Controls.Add(this.lblVPDFile);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PoseDataDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "ポーズデータ設定";
			this.Load += new System.EventHandler(this.PoseDataDialog_Load);
			((System.ComponentModel.ISupportInitialize)(this.updownBeginTick)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.updownBeginBeat)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.updownBeginMeasure)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.updownEndTick)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.updownEndBeat)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.updownEndMeasure)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.updownRepeatTick)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.updownRepeatBeat)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.updownRepeatMeasure)).EndInit();
			this.groupBegin.ResumeLayout(false);
			this.groupBegin.PerformLayout();
			this.groupEnd.ResumeLayout(false);
			this.groupEnd.PerformLayout();
			this.groupRepeat.ResumeLayout(false);
			this.groupRepeat.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region ユーザ定義メソッド
		/// <summary>
		/// ListView.Clear removes both rows and columns, so the eight headers are added again on
		/// every call; DrawVPDListView relies on this to start from an empty list.
		/// </summary>
		private void InitPoseDataListView() {
			this.lvwPoseData.Clear();
			this.lvwPoseData.Columns.Add("ボーン名", 100);
			this.lvwPoseData.Columns.Add("移動X", 80, HorizontalAlignment.Right);
			this.lvwPoseData.Columns.Add("移動Y", 80, HorizontalAlignment.Right);
			this.lvwPoseData.Columns.Add("移動Z", 80, HorizontalAlignment.Right);
			this.lvwPoseData.Columns.Add("回転X", 80, HorizontalAlignment.Right);
			this.lvwPoseData.Columns.Add("回転Y", 80, HorizontalAlignment.Right);
			this.lvwPoseData.Columns.Add("回転Z", 80, HorizontalAlignment.Right);
			this.lvwPoseData.Columns.Add("回転W", 80, HorizontalAlignment.Right);
		}
		/// <summary>
		/// Checking "no length" only disables the End group; btnOk_Click still copies the End
		/// values and stores the flag in NoLength.
		/// </summary>
		private void checkNoLength_CheckedChanged(object sender, System.EventArgs e) {
			if (this.checkNoLength.Checked == true) {
				this.groupEnd.Enabled = false;
			}else{
				this.groupEnd.Enabled = true;
			}
		}

		/// <summary>
		/// FileName is blanked so the earlier choice does not prefill the box; cancelling the file
		/// dialog leaves everything unchanged.
		/// </summary>
		private void btnOpenVPDFile_Click(object sender, System.EventArgs e) {
			// ダイアログを作る
			this.openFileDialog1.InitialDirectory	= this.config.Path.MMD_Pose;
			this.openFileDialog1.FileName			= "";
			this.openFileDialog1.Filter				= "Vocaloid Pose Data files|*.vpd|すべてのファイル|*.*";
			this.openFileDialog1.Title				= "VPDファイルの読込";
			// ファイルが指定されたら
			if (this.openFileDialog1.ShowDialog() == DialogResult.OK) {
				// ファイルをオープンする
				OpenVPD( this.openFileDialog1.FileName );
			}
		}

		private void btnReload_Click(object sender, System.EventArgs e)
		{
			// Re-reads whatever path is in the text box, including one typed by hand.
			OpenVPD(this.txtVPDFile.Text);
		}

		/// <summary>
		/// vpd.FileName is set before Open, so it keeps the new name even when Open returns false;
		/// on failure the list and buttons stay as they were.
		/// </summary>
		public void OpenVPD( string filename ) {
			this.Cursor = Cursors.WaitCursor;
			// VPDをオープンする
			this.pattern.vpd.FileName = filename;
			if (this.pattern.vpd.Open() == true) {
				// 成功したら
				// ListViewを再描画
				DrawVPDListView();
			}
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Item index i matches pose index i only because InitPoseDataListView has just emptied the
		/// list. Three poses give three rows of eight columns: the name and seven sub-items.
		/// </summary>
		private void DrawVPDListView() {
			int i;
			MMD.Pose pose = null;
			InitPoseDataListView();
			for (i = 0; i < this.pattern.vpd.Poses.Count; i++) {
				pose = (MMD.Pose)this.pattern.vpd.Poses[i];
				this.lvwPoseData.Items.Add(pose.Name.ToString());
				this.lvwPoseData.Items[i].SubItems.Add(pose.Trans.X.ToString());
				this.lvwPoseData.Items[i].SubItems.Add(pose.Trans.Y.ToString());
				this.lvwPoseData.Items[i].SubItems.Add(pose.Trans.Z.ToString());
				this.lvwPoseData.Items[i].SubItems.Add(pose.Rot.X.ToString());
				this.lvwPoseData.Items[i].SubItems.Add(pose.Rot.Y.ToString());
				this.lvwPoseData.Items[i].SubItems.Add(pose.Rot.Z.ToString());
				this.lvwPoseData.Items[i].SubItems.Add(pose.Rot.W.ToString());
			}
			this.txtVPDFile.Text = this.pattern.vpd.FileName;
			this.btnReload.Enabled = true;
			this.btnOk.Enabled = true;
			// AcceptButton makes Enter trigger OK; focus then moves to the begin group.
			this.AcceptButton = this.btnOk;
			this.btnOk.Focus();
			this.groupBegin.Focus();
		}

		/// <summary>
		/// Because btnOk has DialogResult None, returning early keeps the dialog open. Input such
		/// as "1.5" or an empty box is reported and nothing is stored in the pattern.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e) {
			// ずらす数と繰り返し回数が整数でなければ、知らせて閉じない
			int number;
			// The box order matters only for which check fails first; all five must parse before
			// any field is written.
			foreach (TextBox box in new TextBox[] { this.txtBeginShiftTick, this.txtBeginShiftFrame, this.txtEndShiftTick, this.txtEndShiftFrame, this.txtRepeat }) {
				if (!int.TryParse(box.Text, out number)) {
					MessageBox.Show("ずらす数と繰り返し回数には整数を入力してください。", this.Text);
					return;
				}
			}
			// 開始位置を格納
			this.pattern.Begin.Measure			= (int)this.updownBeginMeasure.Value;
			this.pattern.Begin.Beat				= (int)this.updownBeginBeat.Value;
			this.pattern.Begin.Tick				= (int)this.updownBeginTick.Value;
			// The shift, shift frame and repeat text boxes hold integers, checked above.
			this.pattern.Begin.ShiftTick		= int.Parse(this.txtBeginShiftTick.Text);
			this.pattern.Begin.ShiftFrame		= int.Parse(this.txtBeginShiftFrame.Text);
			// 終了位置を格納
			this.pattern.End.Measure			= (int)this.updownEndMeasure.Value;
			this.pattern.End.Beat				= (int)this.updownEndBeat.Value;
			this.pattern.End.Tick				= (int)this.updownEndTick.Value;
			this.pattern.End.ShiftTick			= int.Parse(this.txtEndShiftTick.Text);
			this.pattern.End.ShiftFrame			= int.Parse(this.txtEndShiftFrame.Text);
			// ポーズ長さを格納
			this.pattern.NoLength				= this.checkNoLength.Checked;
			// 繰り返し
			this.pattern.Step.Measure			= (int)this.updownRepeatMeasure.Value;
			this.pattern.Step.Beat				= (int)this.updownRepeatBeat.Value;
			this.pattern.Step.Tick				= (int)this.updownRepeatTick.Value;
			this.pattern.Repeat					= int.Parse(this.txtRepeat.Text);
			// Setting DialogResult closes the modal dialog and returns OK to the caller of
			// ShowDialog.
			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Measure is stored first, so MaxBeat and DeltaTime are read after the new measure is in
		/// place. For example, if DeltaTime is 240, the label shows "/240" and the tick maximum
		/// becomes 239. If MaxBeat drops from 4 to 3 while beat is 4, the beat is clamped to 3.
		/// </summary>
		private void updownBeginMeasure_ValueChanged(object sender, System.EventArgs e) {
			int delta_time;
			// 小節位置を更新
			this.pattern.Begin.Measure = (int)this.updownBeginMeasure.Value;
			// 拍の最大位置が変わっていれば
			this.updownBeginBeat.Maximum = this.pattern.Begin.MaxBeat;
			// 現在の拍位置が最大位置を超えていれば最大位置にする
			if (this.updownBeginBeat.Value > this.updownBeginBeat.Maximum) {
				this.updownBeginBeat.Value = this.updownBeginBeat.Maximum;
			}
			// ティックの最大位置が変わっていれば
			delta_time = this.pattern.Begin.DeltaTime;
			this.lblBeginTick.Text = "/" + delta_time.ToString();
			delta_time = delta_time - 1;
			this.updownBeginTick.Maximum = delta_time;
			// 現在のティック位置が最大位置を超えていれば最大位置にする
			if (this.updownBeginTick.Value > delta_time) {
				this.updownBeginTick.Value = delta_time;
			}
		}

		/// <summary>
		/// The same clamping as the begin handler, applied to the End position; beat and tick
		/// changes alone do not update the pattern until OK.
		/// </summary>
		private void updownEndMeasure_ValueChanged(object sender, System.EventArgs e) {
			int	delta_time;
			// 小節位置を更新
			this.pattern.End.Measure = (int)this.updownEndMeasure.Value;
			// 拍の最大位置が変わっていれば
			this.updownEndBeat.Maximum = this.pattern.End.MaxBeat;
			// 現在の拍位置が最大位置を超えていれば最大位置にする
			if (this.updownEndBeat.Value > this.updownEndBeat.Maximum) {
				this.updownEndBeat.Value = this.updownEndBeat.Maximum;
			}
			// ティックの最大位置が変わっていれば
			delta_time = this.pattern.End.DeltaTime;
			updownEndTick.Maximum = delta_time - 1;
			this.lblEndTick.Text = "/" + delta_time.ToString();
			// 現在のティック位置が最大位置を超えていれば最大位置にする
			if (this.updownEndTick.Value > updownEndTick.Maximum) {
				this.updownEndTick.Value = updownEndTick.Maximum;
			}
		}

		/// <summary>
		/// If the pattern already holds poses, for example after a caller ran OpenVPD before
		/// showing the dialog, the list is drawn on load, which also enables OK.
		/// </summary>
		private void PoseDataDialog_Load(object sender, System.EventArgs e){
			if (pattern.vpd.Poses.Count > 0) {
				DrawVPDListView();
			}
		}

		private void txtVPDFile_TextChanged(object sender, System.EventArgs e)
		{
			// Any non-empty text enables Reload, even before a file has loaded; DrawVPDListView's
			// assignment to Text also passes through here.
			if (txtVPDFile.Text == "") {
				btnReload.Enabled = false;
			} else {
				btnReload.Enabled = true;
			}
		}
		#endregion
	}
}
