/*
 * Rebuilds a timeline from a saved project text file, read as Shift_JIS with one element per
 * trimmed line. ParseProject walks the lines in order and keeps the current timeline, track, model
 * and pattern, so each child line fills whatever its parent line last created. Attribute,
 * ReadEvent and ReadPosition turn single lines into values. Any exception is caught and shown with
 * the file name and line number, from a missing attribute to an element out of order. A failed
 * parse leaves the form's timeline unchanged, and only a complete parse replaces it.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace MetMotMk
{
	public partial class Form1
	{
		/// <summary>
		/// プロジェクト読込：DoSaveProject が書いた ProjectFileName から新しい timeline を作る。
		/// 読めなければ、問題を知らせて false を返し、今の timeline はそのまま。
		/// </summary>
		private bool ParseProject()
		{
			TimeLine tl = null;
			SMF.Track track = null;
			Model model = null;
			Pattern pattern = null;
			// Counts lines as they are read, so a message names the line that failed; after the
			// loop it holds the last line's number.
			int lineNo = 0;
			try
			{
				string[] lines = File.ReadAllLines(ProjectFileName, System.Text.Encoding.GetEncoding("Shift_JIS"));
				if (lines.Length == 0 || !lines[0].StartsWith("<Format Name=\"Metronome Motion Maker Project\""))
				{
					lineNo = 1;
					throw new FormatException("プロジェクトファイルではありません。");
				}
				foreach (string text in lines)
				{
					lineNo++;
					string line = text.Trim();
					Match named = Regex.Match(line, "^<(SMF|Model|VPD) Name=\"(.*)\">$");
					Match bone = Regex.Match(line, "^<Bone Name=\"(.*)\" Trans=\"([^\"]*)\" Rot=\"([^\"]*)\"/>$");
					// The tag name with its opening "<" or "</", e.g. "<Event" or "</SMF". A line
					// that starts with no tag gives an empty string and, like any unknown tag, is
					// skipped.
					string element = Regex.Match(line, "^</?\\w+").Value;
					switch (element)
					{
						case "<TimeLine":
							tl = new TimeLine();
							tl.smf = new SMF.File();
							// 保存されたモデルが最初のメトロノームから並ぶ
							tl.Models = new ArrayList();
							tl.tickScale = double.Parse(Attribute(line, "Scale"));
							break;
						case "<SMF":
							tl.smf.Filename = named.Groups[2].Value == "" ? null : named.Groups[2].Value;
							break;
						case "<Header":
							tl.smf.Header.Format = int.Parse(Attribute(line, "Format"));
							tl.smf.Header.Tracks = int.Parse(Attribute(line, "Tracks"));
							tl.smf.Header.DeltaTime = int.Parse(Attribute(line, "DeltaTime"));
							// The track array is sized here, so Header must come before any Track
							// line; a Number at or past Tracks throws.
							tl.smf.Tracks = new SMF.Track[tl.smf.Header.Tracks];
							break;
						case "<Track":
							track = new SMF.Track();
							tl.smf.Tracks[int.Parse(Attribute(line, "Number"))] = track;
							break;
						case "<Event":
							// Events are appended in file order, which ReadEvent relies on to
							// derive each DeltaTime from the previous one.
							track.Events.Add(ReadEvent(line, track.Events));
							break;
						case "</SMF":
							// Runs once all events are in and computes tables such as the
							// TempoChanges checked below; it comes before the Begin and End lines,
							// which make positions on this SMF.
							tl.smf.CalcTables();
							break;
						case "<Model":
							model = new Model();
							model.Name = new MMD.String(named.Groups[2].Value);
							tl.Models.Add(model);
							pattern = null;
							break;
						case "<Rectangle":
							// Pattern and Model share the Rectangle base, so the four values go to
							// the open pattern or, when none is open, to the current model.
							MetMotMk.Rectangle rect = pattern;
							if (rect == null)
							{
								rect = model;
							}
							rect.Left = int.Parse(Attribute(line, "Left"));
							rect.Top = int.Parse(Attribute(line, "Top"));
							rect.Width = int.Parse(Attribute(line, "Width"));
							rect.Height = int.Parse(Attribute(line, "Height"));
							break;
						case "<Pattern":
							pattern = new Pattern();
							pattern.timeline = tl;
							// Copies the enclosing model's name, so a Pattern line needs a Model
							// line before it.
							pattern.ModelName = model.Name.Copy();
							pattern.Type = (Patterns.Type)int.Parse(Attribute(line, "Type"));
							pattern.NoLength = bool.Parse(Attribute(line, "NoLength"));
							pattern.Repeat = int.Parse(Attribute(line, "Repeat"));
							break;
						case "<Begin":
							pattern.Begin = ReadPosition(line, tl.smf);
							break;
						case "<End":
							pattern.End = ReadPosition(line, tl.smf);
							break;
						case "<Step":
							pattern.Step = new SMF.Position();
							pattern.Step.Measure = int.Parse(Attribute(line, "Measure"));
							pattern.Step.Beat = int.Parse(Attribute(line, "Beat"));
							pattern.Step.Tick = int.Parse(Attribute(line, "Tick"));
							break;
						case "<VPD":
							pattern.vpd.FileName = named.Groups[2].Value;
							break;
						case "<Bone":
							pattern.vpd.Poses.Add(MMD.VPD.Item.NewPose(bone.Groups[1].Value, bone.Groups[2].Value, bone.Groups[3].Value, CultureInfo.CurrentCulture));
							break;
						case "</Pattern":
							model.AddPattern(pattern);
							pattern = null;
							break;
					}
				}
				// A song with one tempo already has two TempoChanges entries (the new-project test
				// shows ticks 0 and 15360), so fewer means the song part is missing.
				if (tl == null || tl.Models.Count == 0 || tl.smf.TempoChanges.Count < 2)
				{
					throw new FormatException("タイムラインがありません。");
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(string.Format("{0}\n{1}行目: {2}", ProjectFileName, lineNo, e.Message), "プロジェクトの読込");
				return false;
			}
			timeline = tl;
			return true;
		}

		// Name="値" の値
		private static string Attribute(string line, string name)
		{
			// The leading space keeps a name from matching the end of a longer one: "Tick" does
			// not match inside " GlobalTick=". The value can't contain a quote.
			Match m = Regex.Match(line, " " + name + "=\"([^\"]*)\"");
			if (!m.Success)
			{
				throw new FormatException(name + " がありません。");
			}
			return m.Groups[1].Value;
		}

		// <Event Tick Status>16進ダンプ</Event>：DeltaTime は前のイベントから
		private static SMF.Event ReadEvent(string line, ArrayList events)
		{
			SMF.Event ev = new SMF.Event();
			ev.GlobalTick = int.Parse(Attribute(line, "Tick"));
			// For ticks 0, 0 and 15360 the deltas are 0, 0 and 15360; the first event counts from
			// tick 0.
			ev.DeltaTime = ev.GlobalTick - (events.Count > 0 ? ((SMF.Event)events[events.Count - 1]).GlobalTick : 0);
			ev.status = int.Parse(Attribute(line, "Status"), NumberStyles.HexNumber);
			// The hex bytes follow the first ">"; an empty dump gives a zero-length Data.
			string dump = Regex.Match(line, ">(.*)</Event>$").Groups[1].Value;
			string[] bytes = dump.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			ev.Data = new byte[bytes.Length];
			for (int i = 0; i < bytes.Length; i++)
			{
				ev.Data[i] = byte.Parse(bytes[i], NumberStyles.HexNumber);
			}
			return ev;
		}

		// <Begin>, <End>：曲の上の位置
		private static SMF.Position ReadPosition(string line, SMF.File smf)
		{
			// Takes four comma-separated numbers; fewer throw IndexOutOfRangeException, which
			// ParseProject reports with the line number.
			int[] beat = Array.ConvertAll(Attribute(line, "BeatInfo").Split(','), int.Parse);
			SMF.Position pos = new SMF.Position(smf);
			pos.BeatInfo.SetBeat(beat[0], beat[1], beat[2], beat[3]);
			pos.GlobalTick = int.Parse(Attribute(line, "GlobalTick"));
			pos.ShiftTick = int.Parse(Attribute(line, "ShiftTick"));
			pos.ShiftFrame = int.Parse(Attribute(line, "ShiftFrame"));
			return pos;
		}
	}
}
