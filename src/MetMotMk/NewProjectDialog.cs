/*
 * Collects the settings for a new project in a modal dialog: time signature, tempo, quarter-note
 * resolution, and a song length in one of three units chosen by radio buttons. The radio handlers
 * enable only the text boxes for the chosen unit, and the KeyPress handlers drop printable
 * non-digit keys. On OK, btnOk_Click parses the active fields, refuses empty or zero values with a
 * message, then copies the control values into private fields and sets DialogResult to OK. The
 * read-only properties return those fields, so they hold input only after OK, and fields for units
 * that were not chosen stay zero.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MetMotMk.TimeUnits;

namespace MetMotMk
{
	/// <summary>
	/// Summary description for NewProjectDialog.
	/// </summary>
	public partial class NewProjectDialog : Form
	{
		// フォームに配置したコントロール類の定義
		private NumericUpDown updownBeatNN;
		private Label lblBeatNN;
		private ComboBox cmbBeatDD;
		private Label lblBeatDD;
		private Label lblBeat;
		private Label lblTempo;
		private NumericUpDown updownTempo;
		private GroupBox groupLength;
		private RadioButton radioLengthFrames;
		private RadioButton radioLengthMeasures;
		private RadioButton radioLengthMinutes;
		private Label lblMinutes;
		private TextBox txtMinutes;
		private Label lblMeasures;
		private TextBox txtMeasures;
		private Label lblSeconds;
		private TextBox txtSeconds;
		private Label lblFrames;
		private TextBox txtFrames;
		private Button btnOk;
		private Button btnCancel;
		private PictureBox pic4Onpu;
		private Label lblEQ;
		private Label lblDeltaTime;
		private TextBox txtDeltaTime;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region Constructor
		public NewProjectDialog()
		{
			//
			// Windows Form デザイナ サポートに必要です。
			//
			InitializeComponent();

			// Index 1 is "4" in the list {2, 4, 8, 16, 32, 64}, so with the numerator's default of
			// 4 the dialog opens at 4/4; btnOk_Click parses SelectedItem, so an item must be
			// selected.
			this.cmbBeatDD.SelectedIndex = 1;
			// OK closes the dialog from btnOk_Click only when the values are right.
			this.btnOk.DialogResult = DialogResult.None;
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Property
		// 曲の長さを設定する単位
		public ProjectTimeUnit TimeUnit
		{
			get
			{
				// Frames is the fallback whenever neither of the other two buttons is checked.
				if( this.radioLengthMinutes.Checked )
					return ProjectTimeUnit.Time;
				else if( this.radioLengthMeasures.Checked )
					return ProjectTimeUnit.Measures;
				else
					return ProjectTimeUnit.Frames;
			}
			set
			{
				ProjectTimeUnit unit = value;

				// Checking a radio button raises its CheckedChanged handler, which switches which
				// text boxes are enabled; a value outside the three cases leaves the buttons as
				// they are.
				switch( unit )
				{
					case ProjectTimeUnit.Time:
						this.radioLengthMinutes.Checked = true;
						break;
					case ProjectTimeUnit.Measures:
						this.radioLengthMeasures.Checked = true;
						break;
					case ProjectTimeUnit.Frames:
						this.radioLengthFrames.Checked = true;
						break;
				}
				return;
			}
		}

		// 拍子の分母
		public int BeatDD
		{
			// btnOk_Click sets this and the values below from the controls.
			get { return m_BeatDD; }
		}

		// 拍子の分子
		public int BeatNN
		{
			get { return m_BeatNN; }
		}

		// テンポ
		public int Tempo
		{
			get { return m_Tempo; }
		}

		// 曲の長さ：分
		public int Minutes
		{
			get { return m_Minutes; }
		}

		// 曲の長さ：秒
		public int Seconds
		{
			get { return m_Seconds; }
		}

		// 曲の長さ：小節
		public int Measures
		{
			get { return m_Measures; }
		}

		// 曲の長さ：フレーム
		public int Frames
		{
			get { return m_Frames; }
		}

		// 四分音符の分解能
		public int DeltaTime
		{
			get{ return m_DeltaTime; }
		}
		#endregion
		#region Private member
		private int m_BeatDD;		// 拍子の分母
		private int m_BeatNN;		// 拍子の分子
		private int m_Tempo;		// テンポ
		private int m_Minutes;	// 曲の長さ（分）
		private int m_Seconds;	// 曲の長さ（秒）
		private int m_Measures;	// 曲の長さ（小節）
		private int m_Frames;		// 曲の長さ（フレーム）
		private int m_DeltaTime; // 四分音符の分解能
		#endregion
		#region Windows Form Designer generated code
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。    
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewProjectDialog));
			this.updownBeatNN = new System.Windows.Forms.NumericUpDown();
			this.lblBeatNN = new System.Windows.Forms.Label();
			this.cmbBeatDD = new System.Windows.Forms.ComboBox();
			this.lblBeatDD = new System.Windows.Forms.Label();
			this.lblBeat = new System.Windows.Forms.Label();
			this.lblTempo = new System.Windows.Forms.Label();
			this.updownTempo = new System.Windows.Forms.NumericUpDown();
			this.groupLength = new System.Windows.Forms.GroupBox();
			this.txtFrames = new System.Windows.Forms.TextBox();
			this.txtMeasures = new System.Windows.Forms.TextBox();
			this.lblFrames = new System.Windows.Forms.Label();
			this.lblMeasures = new System.Windows.Forms.Label();
			this.lblSeconds = new System.Windows.Forms.Label();
			this.txtSeconds = new System.Windows.Forms.TextBox();
			this.lblMinutes = new System.Windows.Forms.Label();
			this.txtMinutes = new System.Windows.Forms.TextBox();
			this.radioLengthFrames = new System.Windows.Forms.RadioButton();
			this.radioLengthMeasures = new System.Windows.Forms.RadioButton();
			this.radioLengthMinutes = new System.Windows.Forms.RadioButton();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.pic4Onpu = new System.Windows.Forms.PictureBox();
			this.lblEQ = new System.Windows.Forms.Label();
			this.lblDeltaTime = new System.Windows.Forms.Label();
			this.txtDeltaTime = new System.Windows.Forms.TextBox();

			((System.ComponentModel.ISupportInitialize)(this.updownBeatNN)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.updownTempo)).BeginInit();
			this.groupLength.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pic4Onpu)).BeginInit();
			this.SuspendLayout();

			// updownBeatNN
			this.updownBeatNN.Location = new System.Drawing.Point(149, 16);
			this.updownBeatNN.Minimum = new decimal(new int[] { 1, 0, 0, 0 } );
			this.updownBeatNN.Name = "updownBeatNN";
			this.updownBeatNN.Size = new System.Drawing.Size(46, 19);
			this.updownBeatNN.TabIndex = 15;
			this.updownBeatNN.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.updownBeatNN.Value = new decimal(new int[] { 4, 0, 0, 0 } );

			// lblBeatNN
			this.lblBeatNN.AutoSize = true;
			this.lblBeatNN.Location = new System.Drawing.Point(201, 18);
			this.lblBeatNN.Name = "lblBeatNN";
			this.lblBeatNN.Size = new System.Drawing.Size(29, 12);
			this.lblBeatNN.TabIndex = 16;
			this.lblBeatNN.Text = "拍子";

			// cmbBeatDD
			this.cmbBeatDD.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbBeatDD.FormattingEnabled = true;
			this.cmbBeatDD.Items.AddRange(new object[] { "2", "4", "8", "16", "32", "64" });
			this.cmbBeatDD.Location = new System.Drawing.Point(54, 15);
			this.cmbBeatDD.Name = "cmbBeatDD";
			this.cmbBeatDD.Size = new System.Drawing.Size(56, 20);
			this.cmbBeatDD.TabIndex = 14;

			// lblBeatDD
			this.lblBeatDD.AutoSize = true;
			this.lblBeatDD.Location = new System.Drawing.Point(116, 18);
			this.lblBeatDD.Name = "lblBeatDD";
			this.lblBeatDD.Size = new System.Drawing.Size(27, 12);
			this.lblBeatDD.TabIndex = 14;
			this.lblBeatDD.Text = "分の";

			// lblBeat
			this.lblBeat.AutoSize = true;
			this.lblBeat.Location = new System.Drawing.Point(13, 18);
			this.lblBeat.Name = "lblBeat";
			this.lblBeat.Size = new System.Drawing.Size(31, 12);
			this.lblBeat.TabIndex = 13;
			this.lblBeat.Text = "拍子:";

			// lblTempo
			this.lblTempo.AutoSize = true;
			this.lblTempo.Location = new System.Drawing.Point(13, 56);
			this.lblTempo.Name = "lblTempo";
			this.lblTempo.Size = new System.Drawing.Size(35, 12);
			this.lblTempo.TabIndex = 17;
			this.lblTempo.Text = "テンポ:";

			// updownTempo
			this.updownTempo.Location = new System.Drawing.Point(94, 52);
			this.updownTempo.Maximum = new decimal(new int[] { 1000, 0, 0, 0 } );
			this.updownTempo.Minimum = new decimal(new int[] { 1, 0, 0, 0 } );
			this.updownTempo.Name = "updownTempo";
			this.updownTempo.Size = new System.Drawing.Size(51, 19);
			this.updownTempo.TabIndex = 20;
			this.updownTempo.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.updownTempo.Value = new decimal(new int[] { 120, 0, 0, 0 } );

			// groupLength
			this.groupLength.Controls.Add(this.txtFrames);
			this.groupLength.Controls.Add(this.txtMeasures);
			this.groupLength.Controls.Add(this.lblFrames);
			this.groupLength.Controls.Add(this.lblMeasures);
			this.groupLength.Controls.Add(this.lblSeconds);
			this.groupLength.Controls.Add(this.txtSeconds);
			this.groupLength.Controls.Add(this.lblMinutes);
			this.groupLength.Controls.Add(this.txtMinutes);
			this.groupLength.Controls.Add(this.radioLengthFrames);
			this.groupLength.Controls.Add(this.radioLengthMeasures);
			this.groupLength.Controls.Add(this.radioLengthMinutes);
			this.groupLength.Location = new System.Drawing.Point(15, 118);
			this.groupLength.Name = "groupLength";
			this.groupLength.Size = new System.Drawing.Size(215, 112);
			this.groupLength.TabIndex = 1;
			this.groupLength.TabStop = false;
			this.groupLength.Text = "曲の長さ";

			// txtFrames
			this.txtFrames.Enabled = false;
			this.txtFrames.Location = new System.Drawing.Point(35, 80);
			this.txtFrames.MaxLength = 7;
			this.txtFrames.Name = "txtFrames";
			this.txtFrames.Size = new System.Drawing.Size(55, 19);
			this.txtFrames.TabIndex = 11;
			this.txtFrames.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtFrames.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtFrames_KeyPress);

			// txtMeasures
			this.txtMeasures.Enabled = false;
			this.txtMeasures.Location = new System.Drawing.Point(35, 48);
			this.txtMeasures.MaxLength = 5;
			this.txtMeasures.Name = "txtMeasures";
			this.txtMeasures.Size = new System.Drawing.Size(36, 19);
			this.txtMeasures.TabIndex = 8;
			this.txtMeasures.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtMeasures.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtMeasures_KeyPress);

			// lblFrames
			this.lblFrames.AutoSize = true;
			this.lblFrames.Location = new System.Drawing.Point(96, 83);
			this.lblFrames.Name = "lblFrames";
			this.lblFrames.Size = new System.Drawing.Size(42, 12);
			this.lblFrames.TabIndex = 12;
			this.lblFrames.Text = "フレーム";

			// lblMeasures
			this.lblMeasures.AutoSize = true;
			this.lblMeasures.Location = new System.Drawing.Point(77, 52);
			this.lblMeasures.Name = "lblMeasures";
			this.lblMeasures.Size = new System.Drawing.Size(29, 12);
			this.lblMeasures.TabIndex = 9;
			this.lblMeasures.Text = "小節";

			// lblSeconds
			this.lblSeconds.AutoSize = true;
			this.lblSeconds.Location = new System.Drawing.Point(142, 18);
			this.lblSeconds.Name = "lblSeconds";
			this.lblSeconds.Size = new System.Drawing.Size(17, 12);
			this.lblSeconds.TabIndex = 6;
			this.lblSeconds.Text = "秒";

			// txtSeconds
			this.txtSeconds.Location = new System.Drawing.Point(100, 15);
			this.txtSeconds.MaxLength = 5;
			this.txtSeconds.Name = "txtSeconds";
			this.txtSeconds.Size = new System.Drawing.Size(36, 19);
			this.txtSeconds.TabIndex = 5;
			this.txtSeconds.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtSeconds.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSeconds_KeyPress);

			// lblMinutes
			this.lblMinutes.AutoSize = true;
			this.lblMinutes.Location = new System.Drawing.Point(77, 19);
			this.lblMinutes.Name = "lblMinutes";
			this.lblMinutes.Size = new System.Drawing.Size(17, 12);
			this.lblMinutes.TabIndex = 4;
			this.lblMinutes.Text = "分";

			// txtMinutes
			this.txtMinutes.Location = new System.Drawing.Point(35, 15);
			this.txtMinutes.MaxLength = 5;
			this.txtMinutes.Name = "txtMinutes";
			this.txtMinutes.Size = new System.Drawing.Size(36, 19);
			this.txtMinutes.TabIndex = 3;
			this.txtMinutes.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtMinutes.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtMinutes_KeyPress);

			// radioLengthFrames
			this.radioLengthFrames.AutoSize = true;
			this.radioLengthFrames.Location = new System.Drawing.Point(15, 83);
			this.radioLengthFrames.Name = "radioLengthFrames";
			this.radioLengthFrames.Size = new System.Drawing.Size(14, 13);
			this.radioLengthFrames.TabIndex = 10;
			this.radioLengthFrames.UseVisualStyleBackColor = true;
			this.radioLengthFrames.CheckedChanged += new System.EventHandler(this.radioLengthFrames_CheckedChanged);

			// radioLengthMeasures
			this.radioLengthMeasures.AutoSize = true;
			this.radioLengthMeasures.Location = new System.Drawing.Point(15, 51);
			this.radioLengthMeasures.Name = "radioLengthMeasures";
			this.radioLengthMeasures.Size = new System.Drawing.Size(14, 13);
			this.radioLengthMeasures.TabIndex = 7;
			this.radioLengthMeasures.UseVisualStyleBackColor = true;
			this.radioLengthMeasures.CheckedChanged += new System.EventHandler(this.radioLengthMeasures_CheckedChanged);

			// radioLengthMinutes
			this.radioLengthMinutes.AutoSize = true;
			this.radioLengthMinutes.Checked = true;
			this.radioLengthMinutes.Location = new System.Drawing.Point(16, 18);
			this.radioLengthMinutes.Name = "radioLengthMinutes";
			this.radioLengthMinutes.Size = new System.Drawing.Size(14, 13);
			this.radioLengthMinutes.TabIndex = 2;
			this.radioLengthMinutes.TabStop = true;
			this.radioLengthMinutes.UseVisualStyleBackColor = true;
			this.radioLengthMinutes.CheckedChanged += new System.EventHandler(this.radioLengthMinutes_CheckedChanged);

			// btnOk
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(75, 236);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(70, 22);
			this.btnOk.TabIndex = 23;
			this.btnOk.Text = "OK(&O)";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);

			// btnCancel
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(151, 236);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(79, 22);
			this.btnCancel.TabIndex = 24;
			this.btnCancel.Text = "キャンセル(&C)";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);

			// pic4Onpu
			this.pic4Onpu.Image = ((System.Drawing.Image)(resources.GetObject("pic4Onpu.Image")));
			this.pic4Onpu.Location = new System.Drawing.Point(54, 52);
			this.pic4Onpu.Name = "pic4Onpu";
			this.pic4Onpu.Size = new System.Drawing.Size(16, 16);
			this.pic4Onpu.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pic4Onpu.TabIndex = 13;
			this.pic4Onpu.TabStop = false;

			// lblEQ
			this.lblEQ.AutoSize = true;
			this.lblEQ.Location = new System.Drawing.Point(73, 56);
			this.lblEQ.Name = "lblEQ";
			this.lblEQ.Size = new System.Drawing.Size(17, 12);
			this.lblEQ.TabIndex = 19;
			this.lblEQ.Text = "＝";

			// lblDeltaTime
			this.lblDeltaTime.AutoSize = true;
			this.lblDeltaTime.Location = new System.Drawing.Point(16, 87);
			this.lblDeltaTime.Name = "lblDeltaTime";
			this.lblDeltaTime.Size = new System.Drawing.Size(105, 12);
			this.lblDeltaTime.TabIndex = 21;
			this.lblDeltaTime.Text = "四分音符の分解能：";

			// txtDeltaTime
			this.txtDeltaTime.Location = new System.Drawing.Point(127, 84);
			this.txtDeltaTime.Name = "txtDeltaTime";
			this.txtDeltaTime.Size = new System.Drawing.Size(47, 19);
			this.txtDeltaTime.TabIndex = 22;
			this.txtDeltaTime.Text = "240";
			this.txtDeltaTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtDeltaTime.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtDeltaTime_KeyPress);

			// NewProjectDialog
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(246, 269);
			this.Controls.Add(this.txtDeltaTime);
			this.Controls.Add(this.lblDeltaTime);
			this.Controls.Add(this.lblEQ);
			this.Controls.Add(this.pic4Onpu);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.groupLength);
			this.Controls.Add(this.updownTempo);
			this.Controls.Add(this.lblTempo);
			this.Controls.Add(this.lblBeat);
			this.Controls.Add(this.lblBeatDD);
			this.Controls.Add(this.cmbBeatDD);
			this.Controls.Add(this.lblBeatNN);
			this.Controls.Add(this.updownBeatNN);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NewProjectDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "新規プロジェクト";

			((System.ComponentModel.ISupportInitialize)(this.updownBeatNN)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.updownTempo)).EndInit();
			this.groupLength.ResumeLayout(false);
			this.groupLength.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pic4Onpu)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
		#region Private method
		// radioLengthMinutesが変更されたときの操作
		private void radioLengthMinutes_CheckedChanged(object sender, System.EventArgs e)
		{
			this.txtMinutes.Enabled = true;
			this.txtSeconds.Enabled = true;
			this.txtMeasures.Enabled = false;
			this.txtFrames.Enabled = false;
		}

		// radioLengthMeasuresが変更されたときの操作
		private void radioLengthMeasures_CheckedChanged(object sender, System.EventArgs e)
		{
			this.txtMinutes.Enabled = false;
			this.txtSeconds.Enabled = false;
			this.txtMeasures.Enabled = true;
			this.txtFrames.Enabled = false;
		}

		// radioLengthFrmaesが変更された時の操作
		private void radioLengthFrames_CheckedChanged(object sender, System.EventArgs e)
		{
			this.txtMinutes.Enabled = false;
			this.txtSeconds.Enabled = false;
			this.txtMeasures.Enabled = false;
			this.txtFrames.Enabled = true;
		}

		// 分の入力制限
		private void txtMinutes_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Keys below space, such as Backspace, pass through; any other non-digit is replaced
			// by (char)0, which discards it. Pasted text does not come through here, but
			// btnOk_Click's TryParse turns non-numeric text into 0 and the zero check refuses it.
			if (((e.KeyChar >= ' ') && (e.KeyChar < '0')) || (e.KeyChar > '9'))
			{ // 0～9以外を無視
				e.KeyChar = (char)0;
			}
		}

		// 秒の入力制限
		private void txtSeconds_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (((e.KeyChar >= ' ') && (e.KeyChar < '0')) || (e.KeyChar > '9'))
			{ // 0～9以外を無視
				e.KeyChar = (char)0;
			}
		}

		// 小節の入力制限
		private void txtMeasures_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (((e.KeyChar >= ' ') && (e.KeyChar < '0')) || (e.KeyChar > '9'))
			{ // 0～9以外を無視
				e.KeyChar = (char)0;
			}
		}

		// フレームの入力制限
		private void txtFrames_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (((e.KeyChar >= ' ') && (e.KeyChar < '0')) || (e.KeyChar > '9'))
			{ // 0～9以外を無視
				e.KeyChar = (char)0;
			}
		}

		// [OK]ボタンを押した時
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// 選んだ単位で使う欄と分解能。空か0ならば、どれかを知らせて閉じない
			TextBox[] fields;
			Label[] names;
			switch( this.TimeUnit )
			{
				case ProjectTimeUnit.Time:
					fields = new TextBox[] { this.txtMinutes, this.txtSeconds, this.txtDeltaTime };
					names = new Label[] { this.lblMinutes, this.lblSeconds, this.lblDeltaTime };
					break;
				case ProjectTimeUnit.Measures:
					fields = new TextBox[] { this.txtMeasures, this.txtDeltaTime };
					names = new Label[] { this.lblMeasures, this.lblDeltaTime };
					break;
				default:
					fields = new TextBox[] { this.txtFrames, this.txtDeltaTime };
					names = new Label[] { this.lblFrames, this.lblDeltaTime };
					break;
			}
			int[] values = new int[fields.Length];
			for( int i = 0; i < fields.Length; i++ )
			{
				// TryParse leaves 0 when the text is not a number or does not fit an int.
				// txtDeltaTime has no MaxLength, so a very long entry becomes 0 and is refused
				// below.
				int.TryParse( fields[i].Text, out values[i] );
			}
			for( int i = 0; i < fields.Length; i++ )
			{
				// 分と秒は合わせて長さになるので、片方は0でもよい
				bool zero = ( this.TimeUnit == ProjectTimeUnit.Time && i < 2 ) ? values[0] + values[1] == 0 : values[i] == 0;
				if( fields[i].Text == "" || zero )
				{
					// The label's trailing full-width colon is trimmed to name the field.
					// Returning leaves the dialog open because the constructor set the OK button's
					// DialogResult to None.
					MessageBox.Show( names[i].Text.TrimEnd('：') + "を入力してください。", this.Text );
					return;
				}
			}

			m_BeatNN = (int)this.updownBeatNN.Value;
			m_BeatDD = int.Parse( (string)this.cmbBeatDD.SelectedItem );
			m_Tempo = (int)this.updownTempo.Value;
			m_DeltaTime = values[values.Length - 1];
			switch( this.TimeUnit )
			{
				case ProjectTimeUnit.Time:
					m_Minutes = values[0];
					m_Seconds = values[1];
					break;
				case ProjectTimeUnit.Measures:
					m_Measures = values[0];
					break;
				default:
					m_Frames = values[0];
					break;
			}
			// Setting DialogResult on a form shown with ShowDialog closes it and returns OK to the
			// caller.
			this.DialogResult = DialogResult.OK;
		}

		// [キャンセル]ボタンを押した時
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// The button's DialogResult of Cancel already ends ShowDialog with Cancel; the stored
			// values keep whatever an earlier OK left.
			this.Hide();
		}

		// 四分音符の分解能
		private void txtDeltaTime_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (((e.KeyChar >= ' ') && (e.KeyChar < '0')) || (e.KeyChar > '9'))
			{ // 0～9以外を無視
				e.KeyChar = (char)0;
			}
		}
		#endregion
	}
}
