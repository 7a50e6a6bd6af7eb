using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using MetMotMk.Patterns;
using System.IO;
namespace MetMotMk.Option
{
    public class Config  //上記情報格納
    {
        public Path Path;
        public Edit Edit;
        public Color Color;
        public Window Window;
        public Version Version;

        /// <summary>
        /// Every part is created here, so Save and Copy never find a null part on a new instance.
        /// </summary>
        public Config()  //new後なにもデータが無い状態
        {
            Path = new Path();
            Edit = new Edit();
            Color = new Color();
            Window = new Window();
            Version = new Version();
        }

        public Config Copy()  //インスタンス完コピ
        {
            Config res = new Config();
            // Each part is copied through its own Copy, so changes to the result are meant to
            // leave this instance's parts alone.
            res.Path = Path.Copy();  //受け渡し用の入れ物の中のPath変数に、thisのPathデータコピー入れる
            res.Edit = Edit.Copy();
            res.Color = Color.Copy();
            res.Window = Window.Copy();
            res.Version = Version.Copy();
            return res;
        }

        /// <summary>
        /// Sections are written in a fixed order, each followed by a blank line.
        /// </summary>
        public void Save(string FileName)  //MetMotMk.iniに調整データセーブ
        {
            StreamWriter sw = null;  //テキストファイル書き込み設定変数
            Exception er = null;

            // Shift_JIS is used so Japanese text in paths and model names fits the INI; characters
            // outside that encoding are replaced when written.
            Encoding sjis = Encoding.GetEncoding("Shift_JIS");
            try
            {
                // Passing false truncates the file, so a failure partway through can leave a
                // partly written file.
                sw = new StreamWriter(FileName, false, sjis); //上書き 
                
                sw.WriteLine("[PATH]");  //パス設定の変数をテキストファイルに仕込む
                sw.WriteLine("PROJECT={0}", Path.Project);
                sw.WriteLine("PATTERN={0}", Path.Pattern);
                sw.WriteLine("MIDI={0}", Path.MIDI);
                sw.WriteLine("MMD_USERFILE={0}", Path.MMD_UserFile);
                sw.WriteLine("MMD_EXPLICIT_PATH={0}", Path.ExplicitPath);
                sw.WriteLine("MMD_POSE={0}", Path.MMD_Pose);
                sw.WriteLine("MMD_MOTION={0}", Path.MMD_Motion);
                sw.WriteLine("MMD_MODEL={0}", Path.MMD_Model);
                sw.WriteLine();

                sw.WriteLine("[EDIT]");  //エディット設定の変数をテキストファイルに仕込む
                sw.WriteLine("ON_GRID={0}", Edit.OnGrid);
                sw.WriteLine("GRID={0}", Edit.Grid);
                sw.WriteLine("GRID_CLICK_ON_LINE={0}", Edit.GridClickOnLine);
                sw.WriteLine("MODEL_HEIGHT={0}", Edit.DefaultModelHeight);
                sw.WriteLine("SHOW_MODEL={0}", Edit.ShowModel);
                sw.WriteLine("MODEL_NAME={0}", Edit.ModelName);
                sw.WriteLine("DND_SCROLL_WAIT={0}", Edit.DnDScrollWait);
                sw.WriteLine();

                sw.WriteLine("[COLOR]");  //パターンカラー設定の変数をテキストファイルに仕込む
                
                // Alpha is masked off and the rest is written as six uppercase hex digits, so pure
                // red (ARGB FF FF0000) is saved as FF0000 and any alpha set on the colour is lost.
                sw.WriteLine("POSE_FONT={0,6:X6}", (Color.GetPatternColor(Patterns.Type.Pose).FontColor.ToArgb() & 0xFFFFFF));
                sw.WriteLine("POSE_FORE={0,6:X6}", (Color.GetPatternColor(Patterns.Type.Pose).ForeColor.ToArgb() & 0xFFFFFF));
                sw.WriteLine("POSE_BACK={0,6:X6}", (Color.GetPatternColor(Patterns.Type.Pose).BackColor.ToArgb() & 0xFFFFFF));

                sw.WriteLine("MOTION_FONT={0,6:X6}", (Color.GetPatternColor(Patterns.Type.Motion).FontColor.ToArgb() & 0xFFFFFF));
                sw.WriteLine("MOTION_FORE={0,6:X6}", (Color.GetPatternColor(Patterns.Type.Motion).ForeColor.ToArgb() & 0xFFFFFF));
                sw.WriteLine("MOTION_BACK={0,6:X6}", (Color.GetPatternColor(Patterns.Type.Motion).BackColor.ToArgb() & 0xFFFFFF));

                sw.WriteLine("CONTAINER_FONT={0,6:X6}", (Color.GetPatternColor(Patterns.Type.Container).FontColor.ToArgb() & 0xFFFFFF));
                sw.WriteLine("CONTAINER_FORE={0,6:X6}", (Color.GetPatternColor(Patterns.Type.Container).ForeColor.ToArgb() & 0xFFFFFF));
                sw.WriteLine("CONTAINER_BACK={0,6:X6}", (Color.GetPatternColor(Patterns.Type.Container).BackColor.ToArgb() & 0xFFFFFF));

                sw.WriteLine("LIPSYNC_FONT={0,6:X6}", (Color.GetPatternColor(Patterns.Type.LipSync).FontColor.ToArgb() & 0xFFFFFF));
                sw.WriteLine("LIPSYNC_FORE={0,6:X6}", (Color.GetPatternColor(Patterns.Type.LipSync).ForeColor.ToArgb() & 0xFFFFFF));
                sw.WriteLine("LIPSYNC_BACK={0,6:X6}", (Color.GetPatternColor(Patterns.Type.LipSync).BackColor.ToArgb() & 0xFFFFFF));

                sw.WriteLine("MIDI_FONT={0,6:X6}", (Color.GetPatternColor(Patterns.Type.MIDI).FontColor.ToArgb() & 0xFFFFFF));
                sw.WriteLine("MIDI_FORE={0,6:X6}", (Color.GetPatternColor(Patterns.Type.MIDI).ForeColor.ToArgb() & 0xFFFFFF));
                sw.WriteLine("MIDI_BACK={0,6:X6}", (Color.GetPatternColor(Patterns.Type.MIDI).BackColor.ToArgb() & 0xFFFFFF));

                sw.WriteLine("SHORTCUT_FONT={0,6:X6}", (Color.GetPatternColor(Patterns.Type.Shortcut).FontColor.ToArgb() & 0xFFFFFF));
                sw.WriteLine("SHORTCUT_FORE={0,6:X6}", (Color.GetPatternColor(Patterns.Type.Shortcut).ForeColor.ToArgb() & 0xFFFFFF));
                sw.WriteLine("SHORTCUT_BACK={0,6:X6}", (Color.GetPatternColor(Patterns.Type.Shortcut).BackColor.ToArgb() & 0xFFFFFF));

                // The NotePad pattern kind is saved under COMMENT keys, so renaming the keys would
                // break files already written.
                sw.WriteLine("COMMENT_FONT={0,6:X6}", (Color.GetPatternColor(Patterns.Type.NotePad).FontColor.ToArgb() & 0xFFFFFF));
                sw.WriteLine("COMMENT_FORE={0,6:X6}", (Color.GetPatternColor(Patterns.Type.NotePad).ForeColor.ToArgb() & 0xFFFFFF));
                sw.WriteLine("COMMENT_BACK={0,6:X6}", (Color.GetPatternColor(Patterns.Type.NotePad).BackColor.ToArgb() & 0xFFFFFF));


                sw.WriteLine();	//一行空ける

                sw.WriteLine("[WINDOW]");  //その他設定の変数をテキストファイルに仕込む
                // Position and size modes are saved as their integer values, so renumbering those
                // enums changes the meaning of files that already exist.
                sw.WriteLine("POS_MODE={0}", (int)Window.Pos );
                sw.WriteLine("SIZE_MODE={0}", (int)Window.Size);
                sw.WriteLine("LEFT={0}", Window.Left);
                sw.WriteLine("TOP={0}", Window.Top);
                sw.WriteLine("WIDTH={0}", Window.Width);
                sw.WriteLine("HEIGHT={0}", Window.Height);
                sw.WriteLine("CHILD_MAXIMIZED={0}", Window.MDIChildMaximized);
                sw.WriteLine();	//一行空ける

                sw.WriteLine("[VERSION]");
                // Frequency, day of week and proxy choice are written as integers; keep their enum
                // values stable so saved files keep their meaning.
                sw.WriteLine("FREQUENCY={0}", (int)Version.Frequency);
                sw.WriteLine("NEXT_DAY_OF_WEEK={0}", (int)Version.NextDayOfWeek);
                // Dates and other non-enum values are written with the current culture's default
                // formatting, so a file can read differently on machines with other regional
                // settings.
                sw.WriteLine("NEXT_DAY={0}", Version.NextDay);
                sw.WriteLine("LAST_CHECK={0}", Version.LastCheckDate);
                sw.WriteLine("NEXT_CHECK={0}", Version.NextCheckDate);
                sw.WriteLine("PROXY={0}", (int)Version.ProxySetting);
                sw.WriteLine("PROXY_HOST={0}", Version.ProxyHost);
                sw.WriteLine("PROXY_PORT={0}", Version.ProxyPort);

                sw.WriteLine();	//一行空ける
                // The writer is closed only on success; if a write throws, the stream stays open
                // until it is collected, and the file may stay locked.
                sw.Close();
            }
            catch (Exception e)
            {
                er = e;
                MessageBox.Show("MetMotMk.ini 保存時に問題が発生しました。\n" + er.ToString(), "error");
            }

        }
 
    }

}
