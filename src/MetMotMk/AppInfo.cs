using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.Resources;
using System.ComponentModel;

namespace MetMotMk {
#region "フォームの定義"
    public class AppInfo : System.Windows.Forms.Form {
        #region "Windows フォーム デザイナで生成されたコード "

        [System.Diagnostics.DebuggerNonUserCode()]
        public unsafe AppInfo()
            : base() {

            //この呼び出しは、Windows フォーム デザイナで必要です。
            InitializeComponent();

            //URL部分をリンク化し、表示しているURLをリンクデータに指定する。
            lblURL.Links.Remove(lblURL.Links[0]);
            // The designer leaves one link at index 0. It is removed and replaced so that a single
            // link spans the full label text and carries that text as LinkData, which
            // lblURL_LinkClicked reads.
            lblURL.Links.Add(0, lblURL.Text.Length, lblURL.Text);

            lblAppName.Text = lblAppName.Text + new string(Module1.fp);

        }

        //Form は、コンポーネント一覧に後処理を実行するために dispose をオーバーライドします。
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing) {
            if (disposing) {
                // Child components are released only on an explicit Dispose call, while the base
                // class runs in both cases.
                DisposeComponents();
            }
            base.Dispose(disposing);
        }

        private void DisposeComponents() {
            if ((components != null)) {
                IDisposable obj = components;
                if (obj != null) {
                    obj.Dispose();
                }
            }
        }
        
        //Windows フォーム デザイナで必要です。
        private System.ComponentModel.Container components;

        #endregion "Windows フォーム デザイナで生成されたコード "

        #region "フォームの宣言"

        [DebuggerStepThrough()]
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AppInfo));
            this.pbIco = new System.Windows.Forms.PictureBox();
            this.lblAppName = new System.Windows.Forms.Label();
            this.lblCopyright = new System.Windows.Forms.Label();
            this.cmdOk = new System.Windows.Forms.Button();
            this.lblURL = new System.Windows.Forms.LinkLabel();
            this.lblSignature = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pbIco)).BeginInit();
            this.SuspendLayout();
            //
            //pbIco
            //
            this.pbIco.Image = ((System.Drawing.Image)(resources.GetObject("pbIco.Image")));
            this.pbIco.Location = new System.Drawing.Point(11, 15);
            this.pbIco.Name = "pbIco";
            this.pbIco.Size = new System.Drawing.Size(64, 64);
            this.pbIco.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbIco.TabIndex = 0;
            this.pbIco.TabStop = false;
            //
            //lblAppName
            //
            this.lblAppName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblAppName.AutoSize = true;
            this.lblAppName.Location = new System.Drawing.Point(81, 15);
            this.lblAppName.Name = "lblAppName";
            this.lblAppName.Size = new System.Drawing.Size(154, 12);
            this.lblAppName.TabIndex = 1;
            this.lblAppName.Text = "Metronome Motion Maker ver";
            this.lblAppName.TextAlign = System.Drawing.ContentAlignment.TopRight;
            //
            //lblCopyright
            //
            this.lblCopyright.AutoSize = true;
            this.lblCopyright.Location = new System.Drawing.Point(81, 38);
            this.lblCopyright.Name = "lblCopyright";
            this.lblCopyright.Size = new System.Drawing.Size(169, 12);
            this.lblCopyright.TabIndex = 2;
            this.lblCopyright.Text = "Copyright (C) 2010-2011 CALNOVIO.";
            //
            //cmdOk
            //
            this.cmdOk.Location = new System.Drawing.Point(194, 94);
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.Size = new System.Drawing.Size(79, 28);
            this.cmdOk.TabIndex = 3;
            this.cmdOk.Text = "OK";
            this.cmdOk.UseVisualStyleBackColor = true;
            this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
            //
            //lblURL
            //
            this.lblURL.AutoSize = true;
            this.lblURL.LinkVisited = true;
            this.lblURL.Location = new System.Drawing.Point(85, 61);
            this.lblURL.Name = "lblURL";
            this.lblURL.Size = new System.Drawing.Size(135, 12);
            this.lblURL.TabIndex = 4;
            this.lblURL.TabStop = true;
            this.lblURL.Text = "http://www.motion-blog.example/blog/";
            this.lblURL.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblURL_LinkClicked);
            //
            //lblSignature
            //
            this.lblSignature.AutoSize = true;
            this.lblSignature.Location = new System.Drawing.Point(26, 125);
            this.lblSignature.Name = "lblSignature";
            this.lblSignature.Size = new System.Drawing.Size(230, 36);
            this.lblSignature.TabIndex = 5;
            this.lblSignature.Text = "CALNOVIO\'s Undermanned Automatic Orchestra.\r\nCALNOVIO Propose CAD/CAM (Computer Aided\r\nDancing" +
                "/Computer Aided Music).";
            //
            //AppInfo
            //
            this.AcceptButton = this.cmdOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 12.0f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(285, 168);
            this.Controls.Add(this.lblSignature);
            this.Controls.Add(this.lblURL);
            this.Controls.Add(this.cmdOk);
            this.Controls.Add(this.lblCopyright);
            this.Controls.Add(this.lblAppName);
            this.Controls.Add(this.pbIco);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AppInfo";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "バージョン情報";
            ((System.ComponentModel.ISupportInitialize)(this.pbIco)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private System.Windows.Forms.PictureBox pbIco;
        private System.Windows.Forms.Label lblAppName;
        private System.Windows.Forms.Label lblCopyright;
        private System.Windows.Forms.Button cmdOk;
        private System.Windows.Forms.LinkLabel lblURL;
        private System.Windows.Forms.Label lblSignature;
        
        #endregion 
        #region "フォームのイベント"

        //
        //"OK" ボタンの動作処理
        //
        private void cmdOk_Click(object sender, System.EventArgs e) {
            //オブジェクトを閉じる。
            this.Close();
        }

        //ハイパーリンク
        private void lblURL_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e) {
            // LinkData is the string captured in the constructor, so a later change to the label
            // text leaves the started address unchanged unless the link is rebuilt.
            Process.Start(new ProcessStartInfo(e.Link.LinkData.ToString()));
        }
        #endregion
    }
    #endregion
}
