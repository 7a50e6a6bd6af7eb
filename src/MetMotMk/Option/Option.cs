/*
 * Holds the program's option groups, each a class whose constructor sets the defaults and whose
 * Copy builds a fresh instance through that constructor before copying the settings across, so a
 * copy can be edited without touching its source. Path derives the Pose, Motion and Model folders
 * from one base folder unless explicit paths are switched on. Edit keeps two forms of the drag
 * scroll setting in step, PatternColor keeps a brush beside each colour, and Color holds one
 * PatternColor per pattern type, looked up by the type's integer value. Version works out the date
 * of the next update check from the chosen frequency.
 */
using System;
using System.Drawing;
using System.Collections;

namespace MetMotMk.Option
{
	/// <summary>
	/// パスの初期設定
	/// </summary>
	public class Path
	{
		/// <summary>既定の作業フォルダ</summary>
		public string Project;
		/// <summary>パターンファイルの探すフォルダ</summary>
		public string Pattern;
		/// <summary>インポートするMIDIファイルの初期パス</summary>
		public string MIDI;
		/// <summary>MMMで使うフォルダの共通基準パス</summary>
		public string MMD_UserFile;
		/// <summary>MMMで使うフォルダを個別にパス指定する</summary>
		public bool ExplicitPath;
		/// <summary>
		/// Stored value for MMD_Pose, returned only while ExplicitPath is true; the Motion and
		/// Model fields below follow the same pattern.
		/// </summary>
		private string m_MMD_Pose;
		/// <summary>MMMで使うフォルダ - Pose</summary>
		public string MMD_Pose 
		{
			get
			{
				string Temp = null;
				// With ExplicitPath false the folder is built from MMD_UserFile, so "D:\MMD" gives
				// "D:\MMD\Pose" and an empty base gives "\Pose"; the setter always stores into the
				// field, whatever ExplicitPath is.
				if (ExplicitPath) 
				{
					Temp = m_MMD_Pose;
				} else {
					Temp = MMD_UserFile + "\\Pose";
				}
				return Temp;
			}
			set
			{
				m_MMD_Pose = value;
			}
		}
		private string m_MMD_Motion;
		/// <summary>MMMで使うフォルダ - Motion</summary>
		public string MMD_Motion
		{
			get
			{
				string Temp = null;
				if (ExplicitPath) 
				{
					Temp = m_MMD_Motion;
				} else {
					Temp = MMD_UserFile + "\\Motion";
				}
				return Temp;
			}
			set
			{
				m_MMD_Motion = value;
			}
		}
		private string m_MMD_Model;
		/// <summary>MMMで使うフォルダ - Model</summary>
		public string MMD_Model
		{
			get
			{
				string Temp = null;
				if (ExplicitPath) 
				{
					Temp = m_MMD_Model;
				} else {
					Temp = MMD_UserFile + "\\Model";
				}
				return Temp;
			}
			set
			{
				m_MMD_Model = value;
			}
		}
		public Path()
		{
			this.Project = "";
			this.Pattern = "";
			this.MIDI = "";
			this.MMD_UserFile = "";
			this.ExplicitPath = false;
			// These are the stored explicit values, returned only once ExplicitPath is turned on.
			this.MMD_Pose = "Pose";
			this.MMD_Motion = "Motion";
			this.MMD_Model = "Model";
		}
		public Path Copy()
		{
			Path Temp = null;
			Temp = new Path();
			Temp.Project = this.Project;
			Temp.Pattern = this.Pattern;
			Temp.MIDI = this.MIDI;
			Temp.MMD_UserFile = this.MMD_UserFile;
			Temp.ExplicitPath = this.ExplicitPath;
			// Reads through the getters, so with ExplicitPath false the copy stores the derived
			// full folders rather than this instance's stored values.
			Temp.MMD_Pose = this.MMD_Pose;
			Temp.MMD_Motion = this.MMD_Motion;
			Temp.MMD_Model = this.MMD_Model;
			return Temp;
		}
	}
	/// <summary>
	/// 編集時の初期設定
	/// </summary>
	public class Edit
	{
		/// <summary>グリッドにスナップさせる</summary>
		public bool OnGrid;
		/// <summary>グリッドの最小分解能 [拍]</summary>
		public int Grid;
		/// <summary>モデルの表示</summary>
		public bool ShowModel;
		/// <summary>モデルの表示 - 名前</summary>
		public string ModelName;
		/// <summary>モデルの表示 - 高さ</summary>
		public int DefaultModelHeight;
		/// <summary>ドラッグ中の自動スクロールの感度<see cref="DnDScrollCount"/></summary>
		private double m_DnDScrollWait;
		/// <summary>ドラッグ中の自動スクロールの感度</summary>
		private int m_DnDScrollCount;
		/// <summary>グリッドのクリック時のカーソルの初期位置をグリッド線の上に置く</summary>
		public bool GridClickOnLine;

		public Edit()
		{
			this.OnGrid = false;
			this.Grid = 2;
			this.ShowModel = true;
			this.ModelName = "新規1";
			this.DefaultModelHeight = 250;
			// Going through the property also sets DnDScrollCount to 5.
			this.DnDScrollWait = 0.5;
			this.GridClickOnLine = true;
		}
		public Edit Copy()
		{
			Edit Temp = null;
			Temp = new Edit();
			Temp.OnGrid = this.OnGrid;
			Temp.Grid = this.Grid;
			Temp.ShowModel = this.ShowModel;
			Temp.ModelName = this.ModelName;
			Temp.DefaultModelHeight = this.DefaultModelHeight;
			// The setter also gives the copy the matching DnDScrollCount.
			Temp.DnDScrollWait = this.DnDScrollWait;
			Temp.GridClickOnLine = this.GridClickOnLine;
			return Temp;
		}
		/// <summary>ドラッグ中の自動スクロールの感度</summary>
		public double DnDScrollWait 
		{
			get 
			{ 
				return m_DnDScrollWait;
			}
			set 
			{ 
				m_DnDScrollWait = value;
				// The count is the wait times ten, rounded by Math.Round, which sends halves to
				// the even number: 0.5 gives 5 and 0.25 gives 2.
				m_DnDScrollCount = (int)Math.Round(value*10);
			}
		}
		/// <summary>ドラッグ中の自動スクロールの感度</summary>
		public int DnDScrollCount 
		{
			get 
			{ 
				return m_DnDScrollCount;
			}
			set
			{ 
				m_DnDScrollCount = value;
				// Dividing by ten keeps the wait matched to the count, so a count of 7 gives a
				// wait of 0.7.
				m_DnDScrollWait = value/10.0;
			}
		}
	}
	/// <summary>
	/// パターン別の色
	/// </summary>
	public class PatternColor
	{
		/// <summary>パターンの種類</summary>
		public Patterns.Type Type;
		private System.Drawing.Color m_FontColor;
		private System.Drawing.Color m_ForeColor;
		private System.Drawing.Color m_BackColor;
		private SolidBrush m_FontBrush;
		private SolidBrush m_ForeBrush;
		private SolidBrush m_BackBrush;
		/// <summary>
		/// The colours stay at their default and all three brushes stay null until each colour is
		/// assigned.
		/// </summary>
		public PatternColor()
		{
			;
		}
		public PatternColor Copy()
		{
			PatternColor Temp = null;
			Temp = new PatternColor();
			Temp.Type = this.Type;
			// Going through the colour setters gives the copy brushes of its own rather than
			// sharing this instance's.
			Temp.FontColor = this.FontColor;
			Temp.ForeColor = this.ForeColor;
			Temp.BackColor = this.BackColor;
			return Temp;
		}
		/// <summary>色 : 文字</summary>
		public System.Drawing.Color FontColor
		{
			get
			{
				return m_FontColor;
			}
			set
			{
				m_FontColor = value;
				// Each colour assignment disposes of the brush and makes a new one.
				m_FontBrush?.Dispose();
				m_FontBrush = new SolidBrush(m_FontColor);
			}
		}
		/// <summary>色 : 前景</summary>
		public System.Drawing.Color ForeColor
		{
			get
			{
				return m_ForeColor;
			}
			set
			{
				m_ForeColor = value;
				m_ForeBrush?.Dispose();
				m_ForeBrush = new SolidBrush(m_ForeColor);
			}
		}
		/// <summary>色 : 背景</summary>
		public System.Drawing.Color BackColor
		{
			get
			{
				return m_BackColor;
			}
			set
			{
				m_BackColor = value;
				m_BackBrush?.Dispose();
				m_BackBrush = new SolidBrush(m_BackColor);
			}
		}
		/// <summary>ブラシ : 文字</summary>
		public SolidBrush FontBrush
		{
			get
			{
				return m_FontBrush;
			}
			set
			{
				m_FontBrush = value;
				// The brush must not be null, because its Color is read at once to keep the colour
				// field in step; ForeBrush and BackBrush work the same way.
				System.Drawing.Color Temp = m_FontBrush.Color;
				m_FontColor = Temp;
			}
		}
		/// <summary>ブラシ : 前景</summary>
		public SolidBrush ForeBrush
		{
			get
			{
				return m_ForeBrush;
			}
			set
			{
				m_ForeBrush = value;
				System.Drawing.Color Temp = m_ForeBrush.Color;
				m_ForeColor = Temp;
			}
		}
		/// <summary>ブラシ : 背景</summary>
		public SolidBrush BackBrush
		{
			get
			{
				return m_BackBrush;
			}
			set
			{
				m_BackBrush = value;
				System.Drawing.Color Temp = m_BackBrush.Color;
				m_BackColor = Temp;
			}
		}
	}
	/// <summary>
	/// 色
	/// </summary>
	public class Color
	{
		/// <summary>各種類のパターン色の配列</summary>
		public ArrayList Items;
		public Color()
		{
			PatternColor Temp = null;
			// Entries are added in the order VPD, VMD, Container, Lip, MIDI, Shortcut, Comment,
			// and GetPatternColor finds an entry by the type's integer value, so this order has to
			// match the enum's values.
			this.Items = new ArrayList();
			Temp = new PatternColor();
			Temp.Type = Patterns.Type.VPD;
			Temp.FontColor = System.Drawing.Color.Black;
			Temp.ForeColor = System.Drawing.Color.FromArgb(255,128,128);
			Temp.BackColor = System.Drawing.Color.FromArgb(255,208,208);
			this.Items.Add(Temp);
			Temp = new PatternColor();
			Temp.Type = Patterns.Type.VMD;
			Temp.FontColor = System.Drawing.Color.Black;
			Temp.ForeColor = System.Drawing.Color.FromArgb(244,162,60);
			Temp.BackColor = System.Drawing.Color.FromArgb(255,224,128);
			this.Items.Add(Temp);
			Temp = new PatternColor();
			Temp.Type = Patterns.Type.Container;
			Temp.FontColor = System.Drawing.Color.Black;
			Temp.ForeColor = System.Drawing.Color.FromArgb(176,176,255);
			Temp.BackColor = System.Drawing.Color.FromArgb(224,224,255);
			this.Items.Add(Temp);
			Temp = new PatternColor();
			Temp.Type = Patterns.Type.Lip;
			Temp.FontColor = System.Drawing.Color.Black;
			Temp.ForeColor = System.Drawing.Color.FromArgb(255,224,224);
			Temp.BackColor = System.Drawing.Color.FromArgb(255,240,240);
			this.Items.Add(Temp);
			Temp = new PatternColor();
			Temp.Type = Patterns.Type.MIDI;
			Temp.FontColor = System.Drawing.Color.Black;
			Temp.ForeColor = System.Drawing.Color.FromArgb(128,224,128);
			Temp.BackColor = System.Drawing.Color.FromArgb(208,255,208);
			this.Items.Add(Temp);
			Temp = new PatternColor();
			Temp.Type = Patterns.Type.Shortcut;
			Temp.FontColor = System.Drawing.Color.Black;
			Temp.ForeColor = System.Drawing.Color.FromArgb(240,224,255);
			Temp.BackColor = System.Drawing.Color.FromArgb(248,240,255);
			this.Items.Add(Temp);
			Temp = new PatternColor();
			Temp.Type = Patterns.Type.Comment;
			Temp.FontColor = System.Drawing.Color.Black;
			Temp.ForeColor = System.Drawing.Color.FromArgb(255,240,224);
			Temp.BackColor = System.Drawing.Color.FromArgb(255,248,240);
			this.Items.Add(Temp);
		}
		public Color Copy()
		{
			int i;
			Color Temp = null;
			PatternColor PatColor = null;
			// The new instance already holds the default entries; each is then overwritten in
			// place by a copy of the entry at the same position.
			Temp = new Color();
			for (i=0;i<this.Items.Count;i++)
			{
				PatColor = (PatternColor)this.Items[i];
				Temp.Items[i]  = PatColor.Copy();
			}
			return Temp;
		}
		/// <summary>
		/// パターンの色のオブジェクトを取得する
		/// </summary>
		/// <param name="PatternType">パターンの種類</param>
		public PatternColor GetPatternColor(Patterns.Type PatternType)
		{
			// A value outside the list's range makes ArrayList throw ArgumentOutOfRangeException.
			PatternColor Temp = (PatternColor)this.Items[(int)PatternType];
			return Temp;
		}
	}
	/// <summary>
	/// ウインドウ表示状態
	/// </summary>
	public class Window : Rectangle
	{
		/// <summary>位置の記憶</summary>
		public WindowStates.Type Pos;
		/// <summary>サイズの記憶</summary>
		public WindowStates.Type Size;
		/// <summary>子ウインドウの表示／非表示の状態</summary>
		public bool MDIChildMaximized;
		public Window()
		{
			// Defaults to an 800 by 600 area at the origin.
			this.Left = 0;
			this.Top = 0;
			this.Width = 800;
			this.Height = 600;
			this.Pos = WindowStates.Type.Default;
			this.Size = WindowStates.Type.Default;
			this.MDIChildMaximized = false;
		}
		public Window Copy()
		{
			Window Temp = null;
			Temp = new Window();
			Temp.Left = this.Left;
			Temp.Top = this.Top;
			Temp.Width = this.Width;
			Temp.Height = this.Height;
			Temp.Pos = this.Pos;
			Temp.Size = this.Size;
			Temp.MDIChildMaximized = this.MDIChildMaximized;
			return Temp;
		}
	}
	/// <summary>
	/// 最新バージョンの確認
	/// </summary>
	public class Version
	{
		/// <summary>起動時の確認 : 頻度</summary>
		public VersionCheck.Frequency Frequency;
		/// <summary>起動時の確認 : 前回の確認日</summary>
		public DateTime LastCheckDate;
		/// <summary>起動時の確認 : 次回の確認日 (確認日を計算するのがこのクラスなので、publicの代入OK)</summary>
		public DateTime NextCheckDate;
		/// <summary>起動時の確認 : 毎月の確認日</summary>
		public int NextDay;
		/// <summary>起動時の確認 : 毎週の確認曜日</summary>
		public DayOfWeek NextDayOfWeek;
		/// <summary>ファイルの更新先のネットワーク環境</summary>
		public Proxy.Settings ProxySetting;
		/// <summary>プロキシサーバーのホスト名</summary>
		public string ProxyHost;
		/// <summary>プロキシサーバーのポート番号</summary>
		public int ProxyPort;

		public Version()
		{
			this.Frequency = VersionCheck.Frequency.EVERY_TIME;
			// Both dates start at the current moment; NextDay and NextDayOfWeek are read only by
			// the weekly and monthly branches of UpdateNextCheckDate.
			this.LastCheckDate = DateTime.Now;
			this.NextCheckDate = DateTime.Now;
			this.NextDay = 1;
			this.NextDayOfWeek = DayOfWeek.Sunday;
			this.ProxySetting = Proxy.Settings.AUTO_DETECT;
			this.ProxyHost = "";
			this.ProxyPort = 8080;
		}
		public Version Copy()
		{
			Version Temp = null;
			Temp = new Version();
			Temp.Frequency = this.Frequency;
			Temp.LastCheckDate = this.LastCheckDate;
			Temp.NextCheckDate = this.NextCheckDate;
			Temp.NextDay = this.NextDay;
			Temp.NextDayOfWeek = this.NextDayOfWeek;
			Temp.ProxySetting = this.ProxySetting;
			Temp.ProxyHost = this.ProxyHost;
			Temp.ProxyPort = this.ProxyPort;
			return Temp;
		}
		/// <summary>
		/// 次回の確認日を計算するメソッド
		/// </summary>
		public void UpdateNextCheckDate()
		{
			int iToday, iNextItem;
			DateTime Temp = DateTime.Now;
			// Each branch keeps only the date part, so the next check falls at midnight; any other
			// frequency, such as EVERY_TIME, leaves NextCheckDate unchanged.
			if (this.Frequency == VersionCheck.Frequency.EVERY_DAY)
			{
				Temp = Temp.AddDays(1);
				this.NextCheckDate = new DateTime(Temp.Year,Temp.Month,Temp.Day);
			} else if (this.Frequency == VersionCheck.Frequency.EVERY_WEEK)
			{
				iToday = (int)Temp.DayOfWeek;
				iNextItem = (int)this.NextDayOfWeek;
				// Days count from Sunday as 0, and a target on or before today moves into next
				// week: today Wednesday (3) with target Sunday (0) becomes 7, so 4 days are added,
				// and a target equal to today gives a week ahead.
				if (iNextItem <= iToday) 
				{
					iNextItem += 7;
				}
				Temp = Temp.AddDays(iNextItem-iToday);
				this.NextCheckDate = new DateTime(Temp.Year,Temp.Month,Temp.Day);
			} else if (this.Frequency == VersionCheck.Frequency.EVERY_MONTH)
			{
				iToday = Temp.Day;
				// A day missing from the month, such as 31 in a 30-day month, stands for its
				// last day.
				iNextItem = Math.Min(this.NextDay, DateTime.DaysInMonth(Temp.Year,Temp.Month));
				// Example: NextDay 10 on the 15th moves to the 10th of next month; on 31 January
				// with NextDay 31, AddMonths lands on the end of February and the clamp gives the
				// 28th or 29th.
				if (iNextItem <= iToday) 
				{
					Temp = Temp.AddMonths(1);
					iNextItem = Math.Min(this.NextDay, DateTime.DaysInMonth(Temp.Year,Temp.Month));
				}
				// NextDay must be at least 1, since 0 or less arrives here as the day and the
				// DateTime constructor throws.
				this.NextCheckDate = new DateTime(Temp.Year,Temp.Month,iNextItem);
			}
		}
	}
}
