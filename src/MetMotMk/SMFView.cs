/*
 * Lists every event of every track of the timeline's song, and turns tempo and time-signature
 * edits into operations. SetTimeLine must be called before any other member. The view must be an
 * MDI child of Form1, since Exec and UpdateTimeline hand work to that parent. InsertTempo,
 * ReplaceTempo, InsertBeat, AddBeat and ReplaceBeat build the new event and its position and pass
 * them, with list and table indices, to Form1.Exec. InsertEvent, RemoveEvent and ReplaceEvent
 * change a track's event list directly and redraw the whole list.
 */
using System;
using System.Windows.Forms;

namespace MetMotMk
{
	/// <summary>
	/// MIDIデータ：すべてのトラックのイベントの一覧
	/// </summary>
	public class SMFView : System.Windows.Forms.Form
	{
		private TimeLine timeline;
		private System.Windows.Forms.ListView lvwEvents;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SMFView()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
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
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// </summary>
		private void InitializeComponent()
		{
			this.lvwEvents = new System.Windows.Forms.ListView();
			this.SuspendLayout();
			// 
			// lvwEvents
			// 
			this.lvwEvents.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvwEvents.FullRowSelect = true;
			this.lvwEvents.GridLines = true;
			this.lvwEvents.Name = "lvwEvents";
			this.lvwEvents.TabIndex = 0;
			this.lvwEvents.UseCompatibleStateImageBehavior = false;
			this.lvwEvents.View = System.Windows.Forms.View.Details;
			// 
			// SMFView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(560, 320);
			this.Controls.Add(this.lvwEvents);
			this.Name = "SMFView";
			this.Text = "MIDIデータ";
			this.ResumeLayout(false);
		}
		#endregion

		public void SetTimeLine(TimeLine timeline)
		{
			this.timeline = timeline;
		}

		/// <summary>
		/// 一覧の列
		/// </summary>
		public void InitEventListview()
		{
			// ListView.Clear drops the columns as well as the items, so each redraw adds the
			// columns again.
			this.lvwEvents.Clear();
			this.lvwEvents.Columns.Add("トラック", 60, HorizontalAlignment.Right);
			this.lvwEvents.Columns.Add("位置", 80, HorizontalAlignment.Right);
			this.lvwEvents.Columns.Add("Tick", 70, HorizontalAlignment.Right);
			this.lvwEvents.Columns.Add("ステータス", 70);
			this.lvwEvents.Columns.Add("データ", 160);
			this.lvwEvents.Columns.Add("内容", 100);
		}

		/// <summary>
		/// すべてのトラックのイベントを一覧にする
		/// </summary>
		public void DrawListview()
		{
			SMF.File smf = this.timeline.smf;
			// One position is reused for every event: setting GlobalTick recomputes it, and it
			// shows as measure:beat:tick such as "3:1:000".
			SMF.Position pos = new SMF.Position(smf);
			InitEventListview();
			this.lvwEvents.BeginUpdate();
			for (int t = 0; t < smf.Tracks.Length; t++)
			{
				foreach (SMF.Event ev in smf.Tracks[t].Events)
				{
					pos.GlobalTick = ev.GlobalTick;
					ListViewItem item = this.lvwEvents.Items.Add(t.ToString());
					item.SubItems.Add(pos.ToString());
					item.SubItems.Add(ev.GlobalTick.ToString());
					item.SubItems.Add(string.Format("{0:X2}", ev.status));
					item.SubItems.Add(smf.ComposeHexDump(ev.Data));
					item.SubItems.Add(Meaning(ev));
				}
			}
			this.lvwEvents.EndUpdate();
		}

		// テンポ、拍子、調、トラックエンドの意味
		private static string Meaning(SMF.Event ev)
		{
			switch (ev.status)
			{
				case 0x51:
					// Three bytes of microseconds per quarter, high byte first: 500000 gives
					// 60000000 / 500000 = 120.00.
					return string.Format("{0:F2}", 6E+07 / ((ev.Data[0] << 16) | (ev.Data[1] << 8) | ev.Data[2]));
				case 0x58:
					// The second byte is a power of two, so bytes 3 and 2 show as "3/4".
					return string.Format("{0}/{1}", ev.Data[0], 1 << ev.Data[1]);
				case 0x59:
					// The signed sharps-or-flats count, -7 to 7, is shifted to a row from 0 to 14,
					// and the second byte picks the column.
					return SMF.File.key[(sbyte)ev.Data[0] + 7, ev.Data[1]];
				case 0x2F:
					return "end";
			}
			return "";
		}

		/// <summary>
		/// 曲の長さ(File.MaxTick)が変わったトラックエンドを表示する
		/// </summary>
		public void UpdateSongLength()
		{
			DrawListview();
		}

		public void InsertEvent(int track, int listIndex, SMF.Event ev)
		{
			this.timeline.smf.Tracks[track].Events.Insert(listIndex, ev);
			DrawListview();
		}

		public void RemoveEvent(int track, int listIndex)
		{
			this.timeline.smf.Tracks[track].Events.RemoveAt(listIndex);
			DrawListview();
		}

		public void ReplaceEvent(int track, int listIndex, SMF.Event ev)
		{
			this.timeline.smf.Tracks[track].Events[listIndex] = ev;
			DrawListview();
		}

		/// <summary>
		/// 拍子のイベントを smf.BeatChanges に合わせる。拍子の操作は BeatChanges だけを変え、
		/// プロジェクトには拍子がイベントとしてだけ保存される。
		/// </summary>
		public void UpdateBeatTable()
		{
			SMF.File smf = this.timeline.smf;
			foreach (SMF.Track track in smf.Tracks)
			{
				// Walks backward so that RemoveAt doesn't skip the event after one it removed.
				for (int i = track.Events.Count - 1; i >= 0; i--)
				{
					if (((SMF.Event)track.Events[i]).status == 0x58)
					{
						track.Events.RemoveAt(i);
					}
				}
			}
			// Every time signature is put back into track 0 only, each one before the events at
			// its tick.
			foreach (SMF.BeatChange bc in smf.BeatChanges)
			{
				smf.Tracks[0].Events.Insert(EventIndex(0, bc.Tick), BeatEvent(bc));
			}
			DrawListview();
		}

		/// <summary>
		/// メインフォームのタイムラインを再描画する
		/// </summary>
		public void UpdateTimeline()
		{
			((Form1)this.MdiParent).UpdateTimeLine();
		}

		public void InsertTempo(int track, int tempoIndex, SMF.TempoChange tc)
		{
			Exec(new Edit.InsertTempo(this, this.timeline, track, EventIndex(track, tc.Tick), tempoIndex, TempoEvent(tc), tc, PositionAt(tc.Tick)));
		}

		public void ReplaceTempo(int track, int tempoIndex, SMF.TempoChange tc)
		{
			SMF.TempoChange old = (SMF.TempoChange)this.timeline.smf.TempoChanges[tempoIndex];
			// The old tempo's event is found by its status and exact tick.
			int listIndex = FindEvent(track, 0x51, old.Tick);
			Exec(new Edit.ReplaceTempo(this, this.timeline, track, listIndex, tempoIndex, (SMF.Event)this.timeline.smf.Tracks[track].Events[listIndex], old, TempoEvent(tc), tc, PositionAt(tc.Tick)));
		}

		public void InsertBeat(int track, int beatIndex, SMF.BeatChange bc)
		{
			Exec(new Edit.InsertBeat(this, this.timeline, track, EventIndex(track, bc.Tick), beatIndex, BeatEvent(bc), bc, PositionAt(bc.Tick)));
		}

		public void AddBeat(int track, SMF.BeatChange bc)
		{
			Exec(new Edit.AddBeat(this, this.timeline, track, EventIndex(track, bc.Tick), BeatEvent(bc), bc, PositionAt(bc.Tick)));
		}

		public void ReplaceBeat(int track, int beatIndex, SMF.BeatChange bc)
		{
			SMF.BeatChange old = (SMF.BeatChange)this.timeline.smf.BeatChanges[beatIndex];
			// 既定の4/4拍子には、イベントがないこともある
			int listIndex = FindEvent(track, 0x58, old.Tick);
			SMF.Event oldEvent = listIndex < 0 ? null : (SMF.Event)this.timeline.smf.Tracks[track].Events[listIndex];
			Exec(new Edit.ReplaceBeat(this, this.timeline, track, listIndex, beatIndex, oldEvent, old, BeatEvent(bc), bc, PositionAt(bc.Tick)));
		}

		private void Exec(Editor.Operation op)
		{
			((Form1)this.MdiParent).Exec(op);
		}

		private SMF.Position PositionAt(int tick)
		{
			SMF.Position pos = new SMF.Position(this.timeline.smf);
			pos.GlobalTick = tick;
			return pos;
		}

		// tick のイベントを入れる位置：同じ tick のイベントの前
		private int EventIndex(int track, int tick)
		{
			System.Collections.ArrayList events = this.timeline.smf.Tracks[track].Events;
			// Returns the first index whose tick is not less than tick. With events at 0, 0 and
			// 15360, tick 3840 gives 2, and tick 0 gives 0, before the existing events at 0.
			int i = 0;
			while (i < events.Count && ((SMF.Event)events[i]).GlobalTick < tick)
			{
				i++;
			}
			return i;
		}

		private int FindEvent(int track, int status, int tick)
		{
			System.Collections.ArrayList events = this.timeline.smf.Tracks[track].Events;
			// Searches linearly for the first event with this status at exactly this tick, and
			// returns -1 when none matches.
			for (int i = 0; i < events.Count; i++)
			{
				SMF.Event ev = (SMF.Event)events[i];
				if (ev.status == status && ev.GlobalTick == tick)
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// テンポのイベント：四分音符のマイクロ秒を3バイトで
		/// </summary>
		private static SMF.Event TempoEvent(SMF.TempoChange tc)
		{
			// Converts quarters a minute to microseconds a quarter: 90 gives 666666.67, rounded to
			// 666667 and stored as 0x0A 0x2C 0x2B.
			int usec = (int)Math.Round(6E+07 / tc.Tempo);
			return NewEvent(tc.Tick, 0x51, new byte[] { (byte)((usec >> 16) & 0xFF), (byte)((usec >> 8) & 0xFF), (byte)(usec & 0xFF) });
		}

		/// <summary>
		/// 拍子のイベント：分子、分母の2のべき、cc、bb
		/// </summary>
		private static SMF.Event BeatEvent(SMF.BeatChange bc)
		{
			int power = 0;
			// Finds the smallest power with 2^power ≥ dd: 4 gives 2 and 8 gives 3. A dd that isn't
			// a power of two rounds up, so 6 gives 3.
			while ((1 << power) < bc.BeatInfo.dd)
			{
				power++;
			}
			return NewEvent(bc.Tick, 0x58, new byte[] { (byte)bc.BeatInfo.nn, (byte)power, (byte)bc.BeatInfo.cc, (byte)bc.BeatInfo.bb });
		}

		private static SMF.Event NewEvent(int tick, int status, byte[] data)
		{
			SMF.Event ev = new SMF.Event();
			ev.GlobalTick = tick;
			ev.status = status;
			ev.Data = data;
			return ev;
		}
	}
}
