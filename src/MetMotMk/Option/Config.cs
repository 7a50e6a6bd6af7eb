/*
 * Holds the program's settings in five groups (Path, Edit, Color, Window and Version) and stores
 * them as a Shift_JIS text file of bracketed sections with key=value lines. Save writes every
 * group under its own section header. Open reads the lines into a dictionary keyed by section
 * header plus key name, then overwrites only the settings whose keys are present and parse, so
 * anything else keeps its current value. Copy builds a new Config and replaces each group with
 * that group's own Copy result. Colors are stored as six hex RGB digits: alpha is dropped on save
 * and forced opaque on load.
 */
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
        /// <summary>
        /// Inside this class the field name hides System.Drawing.Color, which is why Rgb spells the
        /// drawing type out in full.
        /// </summary>
        public Color Color;
        public Window Window;
        public Version Version;

        /// <summary>
        /// Open treats whatever these constructors set as the fallback for any setting it cannot
        /// read.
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
            // The groups the constructor creates here are replaced straight away by the copies
            // below.
            Config res = new Config();
            res.Path = Path.Copy();  //受け渡し用の入れ物の中のPath変数に、thisのPathデータコピー入れる
            res.Edit = Edit.Copy();
            res.Color = Color.Copy();
            res.Window = Window.Copy();
            res.Version = Version.Copy();
            return res;
        }

        /// <summary>
        /// Reads back the file that Save writes. A missing file leaves every default, as on a
        /// first start, and a value that cannot be read leaves that setting's default.
        /// </summary>
        public void Open(string FileName)  //MetMotMk.iniから調整データロード
        {
            // Open only ever overwrites, so on a Config that has already been changed, settings
            // with absent keys keep those changes rather than going back to defaults.
            if (!File.Exists(FileName))
            {
                return;
            }
            var values = new System.Collections.Generic.Dictionary<string, string>();
            // Until a header is seen, section is empty, so key=value lines above the first header
            // are stored under bare names that none of the lookups below ask for.
            string section = "";
            foreach (string line in File.ReadAllLines(FileName, Encoding.GetEncoding("Shift_JIS")))
            {
                int eq = line.IndexOf('=');
                // The header test runs before the '=' test, so a line starting with '[' counts as
                // a header even if it contains '='. The trimmed header keeps its brackets, so
                // "[PATH]" followed by "PROJECT=x" gives the key "[PATH]PROJECT".
                if (line.StartsWith("["))
                {
                    section = line.Trim();
                }
                else if (eq > 0)
                {
                    // Requiring eq > 0 skips lines with no '=' (-1) and lines that start with '='
                    // (0). The key is not trimmed, and a repeated key replaces the earlier one.
                    // For example, "GRID=16" under [EDIT] stores "16" under "[EDIT]GRID".
                    values[section + line.Substring(0, eq)] = line.Substring(eq + 1);
                }
            }

            // Text keeps the value exactly as read, spaces included, and an empty value still
            // replaces the current one. Read, by contrast, trims before parsing.
            Path.Project = Text(values, "[PATH]PROJECT", Path.Project);
            Path.Pattern = Text(values, "[PATH]PATTERN", Path.Pattern);
            Path.MIDI = Text(values, "[PATH]MIDI", Path.MIDI);
            Path.MMD_UserFile = Text(values, "[PATH]MMD_USERFILE", Path.MMD_UserFile);
            // bool.Parse accepts the "True"/"False" text that Save writes.
            Path.ExplicitPath = Read(values, "[PATH]MMD_EXPLICIT_PATH", bool.Parse, Path.ExplicitPath);
            Path.MMD_Pose = Text(values, "[PATH]MMD_POSE", Path.MMD_Pose);
            Path.MMD_Motion = Text(values, "[PATH]MMD_MOTION", Path.MMD_Motion);
            Path.MMD_Model = Text(values, "[PATH]MMD_MODEL", Path.MMD_Model);

            Edit.OnGrid = Read(values, "[EDIT]ON_GRID", bool.Parse, Edit.OnGrid);
            Edit.Grid = Read(values, "[EDIT]GRID", int.Parse, Edit.Grid);
            Edit.GridClickOnLine = Read(values, "[EDIT]GRID_CLICK_ON_LINE", bool.Parse, Edit.GridClickOnLine);
            Edit.DefaultModelHeight = Read(values, "[EDIT]MODEL_HEIGHT", int.Parse, Edit.DefaultModelHeight);
            Edit.ShowModel = Read(values, "[EDIT]SHOW_MODEL", bool.Parse, Edit.ShowModel);
            Edit.ModelName = Text(values, "[EDIT]MODEL_NAME", Edit.ModelName);
            // Save writes this number and Open parses it with the current culture's formatting, so
            // both sides agree on the decimal separator only under the same culture. A value that
            // fails to parse keeps the default.
            Edit.DnDScrollWait = Read(values, "[EDIT]DND_SCROLL_WAIT", double.Parse, Edit.DnDScrollWait);

            // The loop casts index i to Patterns.Type, so this list's order must follow the
            // numeric order of those enum values; for example, kinds[3], "LIPSYNC", is read into
            // type 3. Save writes them by name as VPD, VMD, Container, Lip, MIDI, Shortcut and
            // Comment.
            string[] kinds = { "POSE", "MOTION", "CONTAINER", "LIPSYNC", "MIDI", "SHORTCUT", "COMMENT" };
            for (int i = 0; i < kinds.Length; i++)
            {
                PatternColor pc = Color.GetPatternColor((Patterns.Type)i);
                pc.FontColor = Read(values, "[COLOR]" + kinds[i] + "_FONT", Rgb, pc.FontColor);
                pc.ForeColor = Read(values, "[COLOR]" + kinds[i] + "_FORE", Rgb, pc.ForeColor);
                pc.BackColor = Read(values, "[COLOR]" + kinds[i] + "_BACK", Rgb, pc.BackColor);
            }

            // Casting an int to an enum does not check its range, so any integer in the file
            // becomes the stored mode.
            Window.Pos = (WindowStates.Type)Read(values, "[WINDOW]POS_MODE", int.Parse, (int)Window.Pos);
            Window.Size = (WindowStates.Type)Read(values, "[WINDOW]SIZE_MODE", int.Parse, (int)Window.Size);
            Window.Left = Read(values, "[WINDOW]LEFT", int.Parse, Window.Left);
            Window.Top = Read(values, "[WINDOW]TOP", int.Parse, Window.Top);
            Window.Width = Read(values, "[WINDOW]WIDTH", int.Parse, Window.Width);
            Window.Height = Read(values, "[WINDOW]HEIGHT", int.Parse, Window.Height);
            Window.MDIChildMaximized = Read(values, "[WINDOW]CHILD_MAXIMIZED", bool.Parse, Window.MDIChildMaximized);

            Version.Frequency = (VersionCheck.Frequency)Read(values, "[VERSION]FREQUENCY", int.Parse, (int)Version.Frequency);
            Version.NextDayOfWeek = (DayOfWeek)Read(values, "[VERSION]NEXT_DAY_OF_WEEK", int.Parse, (int)Version.NextDayOfWeek);
            Version.NextDay = Read(values, "[VERSION]NEXT_DAY", int.Parse, Version.NextDay);
            // LAST_CHECK is written with DateTime's default current-culture text and parsed back
            // here the same way.
            Version.LastCheckDate = Read(values, "[VERSION]LAST_CHECK", DateTime.Parse, Version.LastCheckDate);
            Version.NextCheckDate = Read(values, "[VERSION]NEXT_CHECK", DateTime.Parse, Version.NextCheckDate);
            Version.ProxySetting = (Proxy.Settings)Read(values, "[VERSION]PROXY", int.Parse, (int)Version.ProxySetting);
            Version.ProxyHost = Text(values, "[VERSION]PROXY_HOST", Version.ProxyHost);
            Version.ProxyPort = Read(values, "[VERSION]PROXY_PORT", int.Parse, Version.ProxyPort);
        }

        /// <summary>
        /// Returns current when the key is absent; otherwise it returns the stored text unchanged.
        /// </summary>
        private static string Text(System.Collections.Generic.IDictionary<string, string> values, string key, string current)
        {
            string value;
            return values.TryGetValue(key, out value) ? value : current;
        }

        // 読めない値は既定値のまま
        private static T Read<T>(System.Collections.Generic.IDictionary<string, string> values, string key, Func<string, T> parse, T current)
        {
            string value;
            if (values.TryGetValue(key, out value))
            {
                try
                {
                    return parse(value.Trim());
                }
                catch (FormatException)
                {
                }
                catch (OverflowException)
                {
                }
            }
            return current;
        }

        // RRGGBB の6桁を不透明な色に
        private static System.Drawing.Color Rgb(string text)
        {
            // A hex parse would accept a short string such as "FF", so the length check forces
            // exactly six digits. A non-hex character still throws FormatException from int.Parse,
            // which Read catches.
            if (text.Length != 6)
            {
                throw new FormatException(text);
            }
            // The unchecked cast is needed because 0xFF000000 is above int.MaxValue. For example,
            // "00FF80" parses to 0x00FF80, and the OR gives 0xFF00FF80, an opaque color.
            return System.Drawing.Color.FromArgb(unchecked((int)0xFF000000) | int.Parse(text, System.Globalization.NumberStyles.HexNumber));
        }

        public void Save(string FileName)  //MetMotMk.iniに調整データセーブ
        {
            StreamWriter sw = null;  //テキストファイル書き込み設定変数
            // er only carries the caught exception into the message text.
            Exception er = null;

            Encoding sjis = Encoding.GetEncoding("Shift_JIS");
            try
            {
                // The file is rewritten from scratch, so only the keys written below survive a
                // save.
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
                
                // Masking with 0xFFFFFF drops alpha, and X6 pads to six uppercase digits. For
                // example, ARGB 0xFF00FF80 is masked to 0x00FF80 and written as "00FF80", which is
                // the form Rgb requires on load.
                sw.WriteLine("POSE_FONT={0,6:X6}", (Color.GetPatternColor(Patterns.Type.VPD).FontColor.ToArgb() & 0xFFFFFF));
                sw.WriteLine("POSE_FORE={0,6:X6}", (Color.GetPatternColor(Patterns.Type.VPD).ForeColor.ToArgb() & 0xFFFFFF));
                sw.WriteLine("POSE_BACK={0,6:X6}", (Color.GetPatternColor(Patterns.Type.VPD).BackColor.ToArgb() & 0xFFFFFF));

                sw.WriteLine("MOTION_FONT={0,6:X6}", (Color.GetPatternColor(Patterns.Type.VMD).FontColor.ToArgb() & 0xFFFFFF));
                sw.WriteLine("MOTION_FORE={0,6:X6}", (Color.GetPatternColor(Patterns.Type.VMD).ForeColor.ToArgb() & 0xFFFFFF));
                sw.WriteLine("MOTION_BACK={0,6:X6}", (Color.GetPatternColor(Patterns.Type.VMD).BackColor.ToArgb() & 0xFFFFFF));

                sw.WriteLine("CONTAINER_FONT={0,6:X6}", (Color.GetPatternColor(Patterns.Type.Container).FontColor.ToArgb() & 0xFFFFFF));
                sw.WriteLine("CONTAINER_FORE={0,6:X6}", (Color.GetPatternColor(Patterns.Type.Container).ForeColor.ToArgb() & 0xFFFFFF));
                sw.WriteLine("CONTAINER_BACK={0,6:X6}", (Color.GetPatternColor(Patterns.Type.Container).BackColor.ToArgb() & 0xFFFFFF));

                sw.WriteLine("LIPSYNC_FONT={0,6:X6}", (Color.GetPatternColor(Patterns.Type.Lip).FontColor.ToArgb() & 0xFFFFFF));
                sw.WriteLine("LIPSYNC_FORE={0,6:X6}", (Color.GetPatternColor(Patterns.Type.Lip).ForeColor.ToArgb() & 0xFFFFFF));
                sw.WriteLine("LIPSYNC_BACK={0,6:X6}", (Color.GetPatternColor(Patterns.Type.Lip).BackColor.ToArgb() & 0xFFFFFF));

                sw.WriteLine("MIDI_FONT={0,6:X6}", (Color.GetPatternColor(Patterns.Type.MIDI).FontColor.ToArgb() & 0xFFFFFF));
                sw.WriteLine("MIDI_FORE={0,6:X6}", (Color.GetPatternColor(Patterns.Type.MIDI).ForeColor.ToArgb() & 0xFFFFFF));
                sw.WriteLine("MIDI_BACK={0,6:X6}", (Color.GetPatternColor(Patterns.Type.MIDI).BackColor.ToArgb() & 0xFFFFFF));

                sw.WriteLine("SHORTCUT_FONT={0,6:X6}", (Color.GetPatternColor(Patterns.Type.Shortcut).FontColor.ToArgb() & 0xFFFFFF));
                sw.WriteLine("SHORTCUT_FORE={0,6:X6}", (Color.GetPatternColor(Patterns.Type.Shortcut).ForeColor.ToArgb() & 0xFFFFFF));
                sw.WriteLine("SHORTCUT_BACK={0,6:X6}", (Color.GetPatternColor(Patterns.Type.Shortcut).BackColor.ToArgb() & 0xFFFFFF));

                sw.WriteLine("COMMENT_FONT={0,6:X6}", (Color.GetPatternColor(Patterns.Type.Comment).FontColor.ToArgb() & 0xFFFFFF));
                sw.WriteLine("COMMENT_FORE={0,6:X6}", (Color.GetPatternColor(Patterns.Type.Comment).ForeColor.ToArgb() & 0xFFFFFF));
                sw.WriteLine("COMMENT_BACK={0,6:X6}", (Color.GetPatternColor(Patterns.Type.Comment).BackColor.ToArgb() & 0xFFFFFF));


                sw.WriteLine();	//一行空ける

                sw.WriteLine("[WINDOW]");  //その他設定の変数をテキストファイルに仕込む
                // Enums are written as integers to match the int.Parse and cast that Open uses for
                // them.
                sw.WriteLine("POS_MODE={0}", (int)Window.Pos );
                sw.WriteLine("SIZE_MODE={0}", (int)Window.Size);
                sw.WriteLine("LEFT={0}", Window.Left);
                sw.WriteLine("TOP={0}", Window.Top);
                sw.WriteLine("WIDTH={0}", Window.Width);
                sw.WriteLine("HEIGHT={0}", Window.Height);
                sw.WriteLine("CHILD_MAXIMIZED={0}", Window.MDIChildMaximized);
                sw.WriteLine();	//一行空ける

                sw.WriteLine("[VERSION]");
                sw.WriteLine("FREQUENCY={0}", (int)Version.Frequency);
                sw.WriteLine("NEXT_DAY_OF_WEEK={0}", (int)Version.NextDayOfWeek);
                sw.WriteLine("NEXT_DAY={0}", Version.NextDay);
                sw.WriteLine("LAST_CHECK={0}", Version.LastCheckDate);
                sw.WriteLine("NEXT_CHECK={0}", Version.NextCheckDate);
                sw.WriteLine("PROXY={0}", (int)Version.ProxySetting);
                sw.WriteLine("PROXY_HOST={0}", Version.ProxyHost);
                sw.WriteLine("PROXY_PORT={0}", Version.ProxyPort);

                sw.WriteLine();	//一行空ける
                // Close flushes the writer's buffer to the file, so the lines above reach disk
                // only once this runs.
                sw.Close();
            }
            catch (Exception e)
            {
                er = e;
                // A failure is shown in a message box and not rethrown, so Save's caller is not
                // told that the save failed.
                MessageBox.Show("MetMotMk.ini 保存時に問題が発生しました。\n" + er.ToString(), "error");
            }

        }
 
    }

}
