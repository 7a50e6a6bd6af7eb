using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace MetMotMk.Tests
{
	public class SmfTests
	{
		// MThd and MTrk chunks from raw track bytes (delta times already encoded).
		internal static string Write(int format, int deltaTime, params byte[][] tracks)
		{
			var bytes = new List<byte>();
			bytes.AddRange(new byte[] { (byte)'M', (byte)'T', (byte)'h', (byte)'d', 0, 0, 0, 6, 0, (byte)format, 0, (byte)tracks.Length, (byte)(deltaTime >> 8), (byte)deltaTime });
			foreach (byte[] track in tracks)
			{
				bytes.AddRange(new byte[] { (byte)'M', (byte)'T', (byte)'r', (byte)'k', 0, 0, (byte)(track.Length >> 8), (byte)track.Length });
				bytes.AddRange(track);
			}
			string path = Path.GetTempFileName();
			File.WriteAllBytes(path, bytes.ToArray());
			return path;
		}

		// 4/4 and 120 at 0, 90 from measure 2 (tick 1920), 3/4 from measure 3 (3840), end at
		// measure 5 (6720); the second track uses running status.
		internal static string Song()
		{
			return Write(1, 480,
				new byte[] {
					0x00, 0xFF, 0x58, 0x04, 0x04, 0x02, 0x18, 0x08,
					0x00, 0xFF, 0x51, 0x03, 0x07, 0xA1, 0x20,
					0x8F, 0x00, 0xFF, 0x51, 0x03, 0x0A, 0x2C, 0x2B,
					0x8F, 0x00, 0xFF, 0x58, 0x04, 0x03, 0x02, 0x18, 0x08,
					0x96, 0x40, 0xFF, 0x2F, 0x00 },
				new byte[] {
					0x00, 0x90, 0x3C, 0x64,
					0x83, 0x60, 0x3C, 0x00,
					0x00, 0xC0, 0x05,
					0x00, 0xF0, 0x02, 0x7E, 0xF7,
					0x00, 0xFF, 0x2F, 0x00 });
		}

		[Fact]
		public void OpensTheSongWithItsTables()
		{
			var smf = new SMF.File();
			smf.Open(Song());

			Assert.Equal(1, smf.Header.Format);
			Assert.Equal(2, smf.Header.Tracks);
			Assert.Equal(480, smf.Header.DeltaTime);
			Assert.Equal(5, smf.Tracks[0].Events.Count);
			Assert.Equal(new[] { 0, 1920, 6720 }, Ticks(smf.TempoChanges));
			Assert.Equal(90.0, ((SMF.TempoChange)smf.TempoChanges[1]).Tempo, 2);
			Assert.Equal(60.0, ((SMF.TempoChange)smf.TempoChanges[1]).Frame, 3);
			Assert.Equal(260.0, ((SMF.TempoChange)smf.TempoChanges[2]).Frame, 3);
			var beat = (SMF.BeatChange)smf.BeatChanges[1];
			Assert.Equal(new[] { 3840, 3, 3, 4 }, new[] { beat.Tick, beat.Measure, beat.BeatInfo.nn, beat.BeatInfo.dd });
			Assert.Equal(6720, smf.MaxTick);
			Assert.Equal(1920, smf.MinTick);

			var pos = new SMF.Position(smf);
			pos.GlobalTick = 3840;
			Assert.Equal("3:1:000", pos.ToString());
			Assert.Equal(140, pos.Frame);
			pos.GlobalTick = 6720;
			Assert.Equal("5:1:000", pos.ToString());
		}

		[Fact]
		public void ChannelMessagesKeepRunningStatus()
		{
			var smf = new SMF.File();
			smf.Open(Song());
			var events = smf.Tracks[1].Events;

			var noteOff = (SMF.Event)events[1];
			Assert.Equal(new[] { 0x90, 480, 480 }, new[] { noteOff.status, noteOff.DeltaTime, noteOff.GlobalTick });
			Assert.Equal(new byte[] { 0x3C, 0x00 }, noteOff.Data);
			Assert.Equal(new byte[] { 0x05 }, ((SMF.Event)events[2]).Data);
			Assert.Equal(0xF0, ((SMF.Event)events[3]).status);
			Assert.Equal(new byte[] { 0x7E, 0xF7 }, ((SMF.Event)events[3]).Data);
		}

		[Fact]
		public void DefaultsStandAtTickZeroAndTheLatestEndMarksTheSong()
		{
			string path = Write(1, 96,
				new byte[] { 0x60, 0xFF, 0x2F, 0x00 },
				new byte[] { 0x00, 0x90, 0x40, 0x40, 0x81, 0x40, 0xFF, 0x2F, 0x00 });
			var smf = new SMF.File();
			smf.Open(path);

			var first = (SMF.TempoChange)smf.TempoChanges[0];
			Assert.Equal(new[] { 0, 192 }, Ticks(smf.TempoChanges));
			Assert.Equal(120.0, first.Tempo);
			var end = (SMF.TempoChange)smf.TempoChanges[1];
			Assert.Equal(1, end.Track);
			Assert.Equal(192, smf.MaxTick);
			var beat = ((SMF.BeatChange)smf.BeatChanges[0]).BeatInfo;
			Assert.Equal(new[] { 4, 4 }, new[] { beat.nn, beat.dd });

			smf.MaxTick = 384;
			Assert.Equal(384, ((SMF.Event)smf.Tracks[1].Events[1]).GlobalTick);
		}

		[Fact]
		public void AFileThatIsNotAMidiFileOrIsCutShortThrows()
		{
			string text = Path.GetTempFileName();
			File.WriteAllText(text, "This is not a MIDI file.");
			Assert.Throws<Exception>(() => new SMF.File().Open(text));

			string song = Song();
			byte[] bytes = File.ReadAllBytes(song);
			Array.Resize(ref bytes, bytes.Length - 3);
			File.WriteAllBytes(song, bytes);
			Exception e = Assert.Throws<Exception>(() => new SMF.File().Open(song));
			Assert.Contains("途中", e.Message);

			// A variable-length number running on past the end of the last track.
			string runOn = Write(0, 480, new byte[] { 0x00, 0x90, 0x3C, 0x64, 0x81 });
			Assert.Throws<Exception>(() => new SMF.File().Open(runOn));
		}

		// ファイル > 新規 > SMF読込, with path typed into Mono's file dialog (its parts are private
		// fields of FileDialog) and its open button clicked.
		static List<string> OpenSmf(Form1 form, string path)
		{
			FileDialog files = App.Field<OpenFileDialog>(form, "openFileDialog1");
			var members = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			return App.Answer(() => App.Call(form, "Open_SMF"), dialog =>
			{
				((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", members).GetValue(files)).Text = path;
				((Button)typeof(FileDialog).GetField("openSaveButton", members).GetValue(files)).PerformClick();
			});
		}

		[Fact]
		public void ASecondSongReplacesTheTimelineAndAFailedReadLeavesNoMotionToSave()
		{
			Form1 form = App.Start();
			OpenSmf(form, Song());
			OpenSmf(form, Write(1, 96, new byte[] { 0x60, 0xFF, 0x2F, 0x00 }));

			TimeLine timeline = App.Field<TimeLine>(form, "timeline");
			Assert.Equal(96, timeline.smf.Header.DeltaTime);
			Assert.Same(timeline, App.Field<TimeLine>(App.Field<TimeLineForm>(form, "frmTimeLine"), "timeline"));

			string text = Path.GetTempFileName();
			File.WriteAllText(text, "This is not a MIDI file.");
			Assert.Equal("エラー", OpenSmf(form, text).Last());
			Assert.False(App.Field<ToolStripMenuItem>(form, "menuItemSaveVMD").Enabled);
			App.Close(form);
		}

		[Fact]
		public void AddCarriesTicksIntoTheNextBeat()
		{
			var smf = new SMF.File();
			smf.Open(Song());
			var pos = new SMF.Position(smf);
			pos.GlobalTick = 1920 + 401;
			var step = new SMF.Position { Measure = 0, Beat = 0, Tick = 100 };
			pos.Add(step);
			Assert.Equal("2:2:021", pos.ToString());

			step.Tick = 459;
			pos.Add(step);
			Assert.Equal(new object[] { "2:3:000", 2880 }, new object[] { pos.ToString(), pos.GlobalTick });
			// A step has no song to pad its tick to.
			Assert.Equal("0:0:459", step.ToString());
		}

		internal static int[] Ticks(System.Collections.ArrayList tempos)
		{
			var ticks = new int[tempos.Count];
			for (int i = 0; i < ticks.Length; i++)
			{
				ticks[i] = ((SMF.TempoChange)tempos[i]).Tick;
			}
			return ticks;
		}
	}
}
