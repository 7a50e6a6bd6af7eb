/*
 * Tells the user that a newer version is published, with its file name in a read-only box. The
 * caller sets version and zip after construction. Load copies them into the controls, and OK, the
 * accept button, closes with DialogResult.OK.
 */
using System;
using System.Windows.Forms;

namespace MetMotMk
{
	/// <summary>
	/// 新しいバージョンが公開されていることを知らせるダイアログ
	/// </summary>
	public class NewVersionDialog : System.Windows.Forms.Form
	{
		// 新しいバージョン
		public string version;
		// 新しいバージョンのファイル名
		public string zip;

		private System.Windows.Forms.Label lblMessage;
		private System.Windows.Forms.TextBox txtZip;
		private System.Windows.Forms.Button btnOk;

		public NewVersionDialog()
		{
			InitializeComponent();
		}

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.lblMessage = new System.Windows.Forms.Label();
			this.txtZip = new System.Windows.Forms.TextBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblMessage
			// 
			this.lblMessage.Location = new System.Drawing.Point(12, 12);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(300, 36);
			this.lblMessage.TabIndex = 0;
			// 
			// txtZip
			// 
			this.txtZip.Location = new System.Drawing.Point(12, 52);
			this.txtZip.Name = "txtZip";
			this.txtZip.ReadOnly = true;
			this.txtZip.Size = new System.Drawing.Size(300, 19);
			this.txtZip.TabIndex = 1;
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(242, 82);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(70, 22);
			this.btnOk.TabIndex = 2;
			this.btnOk.Text = "OK(&O)";
			this.btnOk.UseVisualStyleBackColor = true;
			// 
			// NewVersionDialog
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(324, 116);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.txtZip);
			this.Controls.Add(this.lblMessage);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NewVersionDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "最新バージョン";
			this.Load += new System.EventHandler(this.NewVersionDialog_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		// version と zip は作成後に設定されるので、表示の直前に反映する
		private void NewVersionDialog_Load(object sender, EventArgs e)
		{
			lblMessage.Text = "Metronome Motion Maker ver" + version + " が公開されています。";
			txtZip.Text = zip;
		}
	}
}
