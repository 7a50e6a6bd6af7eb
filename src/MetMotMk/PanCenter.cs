/*
 * Small borderless, semi-transparent, topmost 24×24 form showing a centred background image under
 * a move cursor, placed by whoever shows it. A mouse press on it looks up the open form named
 * "Form1" through Application.OpenForms, calls its PanScrollStop, then hides itself, so pressing
 * the marker ends a pan scroll.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace MetMotMk {
	public class PanCenter : System.Windows.Forms.Form {
		private System.ComponentModel.Container components = null;

		public PanCenter() {
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if ( components != null ) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。コード エディタで
		/// この内容を変更しないでください。
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PanCenter));
			this.SuspendLayout();
			// 
			// PanCenter
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.ClientSize = new System.Drawing.Size(24, 24);
			this.ControlBox = false;
			this.Cursor = System.Windows.Forms.Cursors.NoMove2D;
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PanCenter";
			this.Opacity = 0.6;
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "PanCenter";
			this.TopMost = true;
			this.TransparencyKey = System.Drawing.SystemColors.Control;
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PanCenter_MouseDown);
			this.ResumeLayout(false);

		}
		#endregion

		private void PanScrollStop() {
			Form1 l_main_form = (Form1) Application.OpenForms["Form1"];
			l_main_form.PanScrollStop();
		}

		private void PanCenter_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
			PanScrollStop();
			this.Hide();
		}

	}
}
