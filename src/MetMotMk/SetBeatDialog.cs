/*
 * Asks for a time signature and a measure number. The denominator comes from a fixed list and the
 * numerator from a spin box of at least 1. OK copies the three values into the fields behind
 * BeatDD, BeatNN and Measure and hides the form; Cancel only hides it. The properties therefore
 * hold the last accepted values, or 0 before any OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MetMotMk
{
	public class SetBeatDialog : Form
	{
        int                 m_BeatDD;
        int                 m_BeatNN;
        int                 m_Measure;

        private Label lblBeat;
        private Label lblBeatDD;
        private ComboBox cmbBeatDD;
        private Label lblBeatNN;
        private NumericUpDown updownBeatNN;
        private Label lblPosition;
        private NumericUpDown updownMeasure;
        private Label lblMeasure;
        private Button btnCancel;
        private Button btnOk;

        private System.ComponentModel.Container components = null;

        public SetBeatDialog()
        {
            try
            {
                // Selecting index 1 next makes "4" the default denominator. Because the list style
                // allows only listed items, int.Parse in btnOk_Click gets a number.
                InitializeComponent();

                // 拍子の分母を４にしておく
                cmbBeatDD.SelectedIndex = 1;
            }

            catch
            {
                // If building the controls fails, the form is disposed before the exception is
                // rethrown.
                base.Dispose( true );
                throw;
            }
        }

        // Formの初期化
        #region 自動生成

        // 終了
        private void nc()
        {
            if( components != null )
            {
                components.Dispose();
            }
        }

        // 拍子の分母
        public int BeatDD
        {
            get
            {
                return( m_BeatDD );
            }
        }

        // 拍子の分子
        public int BeatNN
        {
            get
            {
                return( m_BeatNN );
            }
        }

        // 位置（小節）
        public int Measure
        {
            get
            {
                return( m_Measure );
            }
        }

        // 位置の入力コントロール
        public NumericUpDown updownMeasureControl
        {
            // Exposes the measure spin box so a caller can set its range or starting value before
            // showing the dialog.
            get
            {
                return( updownMeasure );
            }
        }

        private void InitializeComponent()
        {
            this.lblBeat = new System.Windows.Forms.Label();
            this.lblBeatDD = new System.Windows.Forms.Label();
            this.cmbBeatDD = new System.Windows.Forms.ComboBox();
            this.lblBeatNN = new System.Windows.Forms.Label();
            this.updownBeatNN = new System.Windows.Forms.NumericUpDown();
            this.lblPosition = new System.Windows.Forms.Label();
            this.updownMeasure = new System.Windows.Forms.NumericUpDown();
            this.lblMeasure = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.updownBeatNN)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.updownMeasure)).BeginInit();
            this.SuspendLayout();
            // 
            // lblBeat
            // 
            this.lblBeat.AutoSize = true;
            this.lblBeat.Location = new System.Drawing.Point(12, 9);
            this.lblBeat.Name = "lblBeat";
            this.lblBeat.Size = new System.Drawing.Size(31, 12);
            this.lblBeat.TabIndex = 9;
            this.lblBeat.Text = "拍子:";
            // 
            // lblBeatDD
            // 
            this.lblBeatDD.AutoSize = true;
            this.lblBeatDD.Location = new System.Drawing.Point(115, 9);
            this.lblBeatDD.Name = "lblBeatDD";
            this.lblBeatDD.Size = new System.Drawing.Size(27, 12);
            this.lblBeatDD.TabIndex = 8;
            this.lblBeatDD.Text = "分の";
            // 
            // cmbBeatDD
            // 
            this.cmbBeatDD.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBeatDD.FormattingEnabled = true;
            this.cmbBeatDD.Items.AddRange(new object[] {
            "2",
            "4",
            "8",
            "16",
            "32",
            "64"});
            this.cmbBeatDD.Location = new System.Drawing.Point(53, 6);
            this.cmbBeatDD.Name = "cmbBeatDD";
            this.cmbBeatDD.Size = new System.Drawing.Size(56, 20);
            this.cmbBeatDD.TabIndex = 5;
            // 
            // lblBeatNN
            // 
            this.lblBeatNN.AutoSize = true;
            this.lblBeatNN.Location = new System.Drawing.Point(200, 9);
            this.lblBeatNN.Name = "lblBeatNN";
            this.lblBeatNN.Size = new System.Drawing.Size(29, 12);
            this.lblBeatNN.TabIndex = 6;
            this.lblBeatNN.Text = "拍子";
            // 
            // updownBeatNN
            // 
            this.updownBeatNN.Location = new System.Drawing.Point(148, 7);
            this.updownBeatNN.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.updownBeatNN.Name = "updownBeatNN";
            this.updownBeatNN.Size = new System.Drawing.Size(46, 19);
            this.updownBeatNN.TabIndex = 7;
            this.updownBeatNN.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.updownBeatNN.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
            // 
            // lblPosition
            // 
            this.lblPosition.AutoSize = true;
            this.lblPosition.Location = new System.Drawing.Point(12, 41);
            this.lblPosition.Name = "lblPosition";
            this.lblPosition.Size = new System.Drawing.Size(31, 12);
            this.lblPosition.TabIndex = 10;
            this.lblPosition.Text = "位置:";
            // 
            // updownMeasure
            // 
            this.updownMeasure.Location = new System.Drawing.Point(49, 39);
            this.updownMeasure.Name = "updownMeasure";
            this.updownMeasure.Size = new System.Drawing.Size(60, 19);
            this.updownMeasure.TabIndex = 11;
            this.updownMeasure.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblMeasure
            // 
            this.lblMeasure.AutoSize = true;
            this.lblMeasure.Location = new System.Drawing.Point(115, 41);
            this.lblMeasure.Name = "lblMeasure";
            this.lblMeasure.Size = new System.Drawing.Size(41, 12);
            this.lblMeasure.TabIndex = 12;
            this.lblMeasure.Text = "小節目";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(150, 68);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(79, 22);
            this.btnCancel.TabIndex = 14;
            this.btnCancel.Text = "キャンセル(&C)";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(74, 68);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(70, 22);
            this.btnOk.TabIndex = 13;
            this.btnOk.Text = "OK(&O)";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // SetBeatDialog
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(245, 98);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lblMeasure);
            this.Controls.Add(this.updownMeasure);
            this.Controls.Add(this.lblPosition);
            this.Controls.Add(this.lblBeat);
            this.Controls.Add(this.lblBeatDD);
            this.Controls.Add(this.cmbBeatDD);
            this.Controls.Add(this.lblBeatNN);
            this.Controls.Add(this.updownBeatNN);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetBeatDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "拍子の設定";
            ((System.ComponentModel.ISupportInitialize)(this.updownBeatNN)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.updownMeasure)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        // =========================================
        #region GUIからのイベント

        private void btnOk_Click( object sender, EventArgs e )
        {
            // コントロールから入力された値をメンバ変数にコピー
            m_BeatDD = int.Parse( cmbBeatDD.Text );
            // The decimal spin box values are cast to int, dropping any fraction.
            Decimal x = updownBeatNN.Value;
            m_BeatNN = ( int )x;
            x = updownMeasure.Value;
            m_Measure = ( int )x;

            // ダイアログを閉じる
            Hide();
        }

        private void btnCancel_Click( object sender, EventArgs e )
        {
            // ダイアログを閉じる
            Hide();
        }

        // デストラクタ
        protected override void Dispose( bool disposing )
        {
            if(  disposing )
            {
                try {nc();} finally {base.Dispose(true);}
            }else{
                base.Dispose(false);
            }
        }
        #endregion
    }
}
