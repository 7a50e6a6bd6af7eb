/*
 * Asks for a tempo and for a position given as measure, beat and tick. The caller assigns smf and
 * can set the starting values through the exposed spinner and label controls. OK copies the four
 * spinner values into fields read through Tempo, Measure, Beat and Tick, while Cancel leaves those
 * fields alone. Both buttons only hide the form, so the values can still be read after it closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace MetMotMk
{
	public class SetTempoDialog : System.Windows.Forms.Form
	{
		#region Visual Studio Designer用記述

		private System.Windows.Forms.NumericUpDown updownTempo;
		private System.Windows.Forms.Label lblTempo;
		private System.Windows.Forms.Label lblMeasure;
		private System.Windows.Forms.NumericUpDown updownMeasure;
		private System.Windows.Forms.Label lblPosition;
		private System.Windows.Forms.NumericUpDown updownBeat;
		private System.Windows.Forms.Label lblBeat;
		private System.Windows.Forms.NumericUpDown updownTick;
		private System.Windows.Forms.Label lblTick;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Label lblEQ;
		private System.Windows.Forms.PictureBox pic4Onpu;

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion

		public SetTempoDialog()
		{
			//
			// Windows フォーム デザイナ対応
			//
			InitializeComponent();

		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( components != null ) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Must be set before the measure spinner's value changes, because that handler builds an
		/// SMF.Position from it.
		/// </summary>
		public SMF.File smf;

		private int m_Tempo;
		private int m_Measure;
		private int m_Beat;
		private int m_Tick;

		/// <summary>
		/// Each stays 0 until OK is clicked.
		/// </summary>
		public int Tempo { get { return m_Tempo; } }
		public int Measure { get { return m_Measure; } }
		public int Beat { get { return m_Beat; } }
		public int Tick { get { return m_Tick; } }
		public NumericUpDown updownMeasureControl { get { return updownMeasure; } }
		public NumericUpDown updownBeatControl { get { return updownBeat; } }
		public NumericUpDown updownTickControl { get { return updownTick; } }
		public Label lblTickControl { get { return lblTick; } }

		#region Windows フォーム デザイナで生成されたコード 

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetTempoDialog));
			this.updownTempo = new System.Windows.Forms.NumericUpDown();
			this.lblTempo = new System.Windows.Forms.Label();
			this.lblMeasure = new System.Windows.Forms.Label();
			this.updownMeasure = new System.Windows.Forms.NumericUpDown();
			this.lblPosition = new System.Windows.Forms.Label();
			this.updownBeat = new System.Windows.Forms.NumericUpDown();
			this.lblBeat = new System.Windows.Forms.Label();
			this.updownTick = new System.Windows.Forms.NumericUpDown();
			this.lblTick = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.lblEQ = new System.Windows.Forms.Label();
			this.pic4Onpu = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.updownTempo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.updownMeasure)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.updownBeat)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.updownTick)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pic4Onpu)).BeginInit();
			this.SuspendLayout();
			// 
			// updownTempo
			// 
			this.updownTempo.Location = new System.Drawing.Point(88, 5);
			this.updownTempo.Maximum = new System.Decimal(new int[] {
																		1000,
																		0,
																		0,
																		0});
			this.updownTempo.Minimum = new System.Decimal(new int[] {
																		1,
																		0,
																		0,
																		0});
			this.updownTempo.Name = "updownTempo";
			this.updownTempo.Size = new System.Drawing.Size(51, 19);
			this.updownTempo.TabIndex = 8;
			this.updownTempo.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.updownTempo.Value = new System.Decimal(new int[] {
																	  120,
																	  0,
																	  0,
																	  0});
			// 
			// lblTempo
			// 
			this.lblTempo.AutoSize = true;
			this.lblTempo.Location = new System.Drawing.Point(12, 9);
			this.lblTempo.Name = "lblTempo";
			this.lblTempo.Size = new System.Drawing.Size(35, 12);
			this.lblTempo.TabIndex = 9;
			this.lblTempo.Text = "テンポ:";
			// 
			// lblMeasure
			// 
			this.lblMeasure.AutoSize = true;
			this.lblMeasure.Location = new System.Drawing.Point(110, 42);
			this.lblMeasure.Name = "lblMeasure";
			this.lblMeasure.Size = new System.Drawing.Size(29, 12);
			this.lblMeasure.TabIndex = 15;
			this.lblMeasure.Text = "小節";
			// 
			// updownMeasure
			// 
			this.updownMeasure.Location = new System.Drawing.Point(49, 40);
			this.updownMeasure.Minimum = new System.Decimal(new int[] {
																		  1,
																		  0,
																		  0,
																		  0});
			this.updownMeasure.Name = "updownMeasure";
			this.updownMeasure.Size = new System.Drawing.Size(55, 19);
			this.updownMeasure.TabIndex = 14;
			this.updownMeasure.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.updownMeasure.Value = new System.Decimal(new int[] {
																		1,
																		0,
																		0,
																		0});
			this.updownMeasure.ValueChanged += new System.EventHandler(this.updownMeasure_ValueChanged);
			// 
			// lblPosition
			// 
			this.lblPosition.AutoSize = true;
			this.lblPosition.Location = new System.Drawing.Point(12, 42);
			this.lblPosition.Name = "lblPosition";
			this.lblPosition.Size = new System.Drawing.Size(31, 12);
			this.lblPosition.TabIndex = 13;
			this.lblPosition.Text = "位置:";
			// 
			// updownBeat
			// 
			this.updownBeat.Location = new System.Drawing.Point(145, 40);
			this.updownBeat.Minimum = new System.Decimal(new int[] {
																	   1,
																	   0,
																	   0,
																	   0});
			this.updownBeat.Name = "updownBeat";
			this.updownBeat.Size = new System.Drawing.Size(36, 19);
			this.updownBeat.TabIndex = 16;
			this.updownBeat.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.updownBeat.Value = new System.Decimal(new int[] {
																	 1,
																	 0,
																	 0,
																	 0});
			// 
			// lblBeat
			// 
			this.lblBeat.AutoSize = true;
			this.lblBeat.Location = new System.Drawing.Point(187, 42);
			this.lblBeat.Name = "lblBeat";
			this.lblBeat.Size = new System.Drawing.Size(17, 12);
			this.lblBeat.TabIndex = 17;
			this.lblBeat.Text = "拍";
			// 
			// updownTick
			// 
			this.updownTick.Location = new System.Drawing.Point(210, 40);
			this.updownTick.Name = "updownTick";
			this.updownTick.Size = new System.Drawing.Size(54, 19);
			this.updownTick.TabIndex = 18;
			this.updownTick.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// lblTick
			// 
			this.lblTick.AutoSize = true;
			this.lblTick.Location = new System.Drawing.Point(270, 42);
			this.lblTick.Name = "lblTick";
			this.lblTick.Size = new System.Drawing.Size(29, 12);
			this.lblTick.TabIndex = 19;
			this.lblTick.Text = "/240";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(220, 75);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(79, 22);
			this.btnCancel.TabIndex = 21;
			this.btnCancel.Text = "キャンセル(&C)";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(144, 75);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(70, 22);
			this.btnOk.TabIndex = 20;
			this.btnOk.Text = "OK(&O)";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// lblEQ
			// 
			this.lblEQ.AutoSize = true;
			this.lblEQ.Location = new System.Drawing.Point(72, 9);
			this.lblEQ.Name = "lblEQ";
			this.lblEQ.Size = new System.Drawing.Size(17, 12);
			this.lblEQ.TabIndex = 23;
			this.lblEQ.Text = "＝";
			// 
			// pic4Onpu
			// 
			this.pic4Onpu.Image = ((System.Drawing.Image)(resources.GetObject("pic4Onpu.Image")));
			this.pic4Onpu.Location = new System.Drawing.Point(53, 5);
			this.pic4Onpu.Name = "pic4Onpu";
			this.pic4Onpu.Size = new System.Drawing.Size(16, 16);
			this.pic4Onpu.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pic4Onpu.TabIndex = 22;
			this.pic4Onpu.TabStop = false;
			// 
			// SetTempoDialog
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(314, 107);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.updownTempo,
																		  this.lblEQ,
																		  this.pic4Onpu,
																		  this.btnCancel,
																		  this.btnOk,
																		  this.lblTick,
																		  this.updownTick,
																		  this.lblBeat,
																		  this.updownBeat,
																		  this.lblMeasure,
																		  this.updownMeasure,
																		  this.lblPosition,
																		  this.lblTempo});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SetTempoDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "テンポの設定";
			((System.ComponentModel.ISupportInitialize)(this.updownTempo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.updownMeasure)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.updownBeat)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.updownTick)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pic4Onpu)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			decimal Value;
			// The casts to int drop any fractional part of the decimal spinner values.
			Value = updownTempo.Value;
			m_Tempo = (int)Value;
			Value = updownMeasure.Value;
			m_Measure = (int)Value;
			Value = updownBeat.Value;
			m_Beat = (int)Value;
			Value = updownTick.Value;
			m_Tick = (int)Value;
			this.Hide();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Hide();
		}

		private void updownMeasure_ValueChanged(object sender, System.EventArgs e)
		{
			// Re-bounds the beat and tick spinners for the chosen measure: the beat limit comes
			// from Pos.MaxBeat, and a Pos.DeltaTime of 240 shows "/240" and allows ticks 0 to 239,
			// with values above a new limit pulled down to it.
			int MaxTick;
			SMF.Position Pos = null;
			Pos = new SMF.Position(smf);
			decimal Value;
			Value = updownMeasure.Value;
			Pos.Measure = (int)Value;
			updownBeat.Maximum = (decimal)Pos.MaxBeat;
			if (updownBeat.Value > updownBeat.Maximum)
			{
				updownBeat.Value = updownBeat.Maximum;
			}
			MaxTick = Pos.DeltaTime;
			lblTick.Text = "/"+MaxTick;
			MaxTick--;
			updownTick.Maximum = MaxTick;
			if (updownTick.Value > updownTick.Maximum)
			{
				updownTick.Value = updownTick.Maximum;
			}
		}
	}
}
