/*
 * Reads a Standard MIDI File into memory and builds the tables that map ticks to bars and to video
 * frames. Open loads the bytes and walks the chunks with the shared cursor m_nPos; for each track
 * chunk ReadEvents moves that track's own cursor in m_nTrackPos. CalcTables then builds
 * TempoChanges and BeatChanges and fills their Measure and Frame fields. Position objects read
 * these tables, so the tables must be rebuilt after any change to tempo or beat entries. Frames
 * are counted at 30 per second.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SMF
{
    public class File
    {
        public File()
        {
            this.beat_1st = new Beat();
            this.BeatChanges = new ArrayList();
            this.TempoChanges = new ArrayList();
            // Stays -1 until CalcTables sets the song end.
            this.m_MaxTick = -1;
        }

        public int GetBytesRead()
        {
            int nBytesRead;
            nBytesRead = this.m_nBytesRead;
            return nBytesRead;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool EOF(int nTrack)
        {
            return (this.m_nTrackPos[nTrack] >= (this.Tracks[nTrack].Pos + this.Tracks[nTrack].Length));
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool EOF()
        {
            return (this.m_nPos >= this.m_nBytesRead);
        }

        public void MoveFirst(int nTrack)
        {
            this.m_nTrackPos[nTrack] = this.Tracks[nTrack].Pos;
        }

        public void MoveFirst()
        {
            this.m_nPos = 0;
        }

        /// <summary>
        /// Decodes a MIDI variable-length number: seven bits per byte, most significant first, with
        /// the top bit marking that another byte follows. For example 0x83 0x60 gives 3 × 128 +
        /// 0x60 = 480, and a single 0x40 gives 64.
        /// </summary>
        public int ReadVariableLengthData(int nTrack)
        {
            int varLengthData;
            varLengthData = 0;
            while (true)
            {
                // The end check comes before the byte is read, so a value whose continuation runs
                // to the end of the track throws instead of reading past it.
                if (this.EOF(nTrack))
                {
                    throw new Exception("データが異常です。");
                }
                varLengthData = (varLengthData << 7) + (this.m_bytData[this.m_nTrackPos[nTrack]] & 0x7F);
                if ((this.m_bytData[this.m_nTrackPos[nTrack]] & 0x80) == 0)
                {
                    this.m_nTrackPos[nTrack] = this.m_nTrackPos[nTrack] + 1;
                    break;
                }
                this.m_nTrackPos[nTrack] = this.m_nTrackPos[nTrack] + 1;
            }
            return varLengthData;
        }

        /// <summary>
        /// Reads a Standard MIDI File: the header, each track's events, then the tempo and beat
        /// tables. A file that is not a Standard MIDI File, or is cut short, throws.
        /// </summary>
        public void Open(string filename)
        {
            // The whole file stays in m_bytData, because track events are later read from it by
            // position.
            this.m_bytData = System.IO.File.ReadAllBytes(filename);
            this.m_nBytesRead = this.m_bytData.Length;
            this.Filename = filename;
            this.MoveFirst();
            if (this.ReadChunkType() != Header.Type)
            {
                throw new Exception("スタンダードMIDIファイルではありません。");
            }
            // The header length is read rather than assumed, so a header longer than the six bytes
            // read below is skipped as a whole.
            int headerEnd = this.ReadNumber(4) + this.m_nPos;
            this.Header.Format = this.ReadNumber(2);
            this.Header.Tracks = this.ReadNumber(2);
            // Ticks per quarter note; every tick-to-bar and tick-to-frame formula divides by it.
            this.Header.DeltaTime = this.ReadNumber(2);
            this.m_nPos = headerEnd;

            // Both arrays are sized from the header count. The loop stops after that many track
            // chunks, and a file with fewer than announced throws CutShort when the data runs out.
            this.Tracks = new Track[this.Header.Tracks];
            this.m_nTrackPos = new int[this.Header.Tracks];
            int nTrack = 0;
            while (nTrack < this.Header.Tracks)
            {
                // Chunks of other types are passed over.
                string type = this.ReadChunkType();
                int length = this.ReadNumber(4);
                if (this.m_nPos + length > this.m_nBytesRead)
                {
                    throw new Exception(CutShort);
                }
                if (type == Track.Type)
                {
                    this.Tracks[nTrack] = new Track();
                    this.Tracks[nTrack].Pos = this.m_nPos;
                    this.Tracks[nTrack].Length = length;
                    this.ReadEvents(nTrack);
                    nTrack++;
                }
                // m_nPos advances by the chunk length whatever ReadEvents did, because ReadEvents
                // moves only the track's own cursor.
                this.m_nPos += length;
            }
            this.CalcTables();
        }

        /// <summary>
        /// Derives from the tracks' events the tempo and beat tables, the first beat, one bar of
        /// it (MinTick) and the song's end: the latest end-of-track tick, which the last tempo
        /// entry marks on that track. The MIDI defaults of 120 and 4/4 stand at tick 0 where the
        /// song sets none there.
        /// </summary>
        public void CalcTables()
        {
            var tempos = new System.Collections.Generic.List<TempoChange>();
            var beats = new System.Collections.Generic.List<BeatChange>();
            int end = 0;
            int endTrack = 0;
            for (int t = 0; t < this.Tracks.Length; t++)
            {
                foreach (Event ev in this.Tracks[t].Events)
                {
                    // A tempo event holds microseconds per quarter note in three big-endian bytes;
                    // 500000 gives 60000000 / 500000 = 120 beats per minute.
                    if (ev.status == 0x51 && ev.Data.Length >= 3)
                    {
                        TempoChange tc = new TempoChange();
                        tc.Tick = ev.GlobalTick;
                        tc.Track = t;
                        tc.Tempo = 60000000.0 / ((ev.Data[0] << 16) | (ev.Data[1] << 8) | ev.Data[2]);
                        tempos.Add(tc);
                    }
                    else if (ev.status == 0x58 && ev.Data.Length >= 4)
                    {
                        Beat beat = new Beat();
                        // The second byte is a power-of-two exponent, so data 6, 3 becomes 6/8.
                        beat.SetBeat(ev.Data[0], 1 << ev.Data[1], ev.Data[2], ev.Data[3]);
                        beats.Add(new BeatChange(beat, ev.GlobalTick));
                    }
                    else if (ev.status == 0x2F && ev.GlobalTick >= end)
                    {
                        end = ev.GlobalTick;
                        endTrack = t;
                    }
                }
            }
            // OrderBy keeps events of the same tick in file order.
            tempos = System.Linq.Enumerable.ToList(System.Linq.Enumerable.OrderBy(tempos, tc => tc.Tick));
            beats = System.Linq.Enumerable.ToList(System.Linq.Enumerable.OrderBy(beats, bc => bc.Tick));
            // Tempo 120 is inserted at tick 0 when no tempo starts there, and 4/4 when no
            // signature does, so each table's first entry sits at tick 0, which Position and the
            // frame table rely on.
            if (tempos.Count == 0 || tempos[0].Tick > 0)
            {
                TempoChange tc = new TempoChange();
                tc.Tempo = 120.0;
                tempos.Insert(0, tc);
            }
            if (beats.Count == 0 || beats[0].Tick > 0)
            {
                Beat beat = new Beat();
                beat.SetBeat(4, 4, 24, 8);
                beats.Insert(0, new BeatChange(beat, 0));
            }
            // An extra entry at the song's end closes the last tempo span and gives frame lookups
            // an upper bound; it repeats the last tempo.
            TempoChange last = new TempoChange();
            last.Tick = end;
            last.Track = endTrack;
            last.Tempo = tempos[tempos.Count - 1].Tempo;
            tempos.Add(last);

            this.TempoChanges = new ArrayList(tempos);
            this.BeatChanges = new ArrayList(beats);
            this.beat_1st = beats[0].BeatInfo.Copy();
            // One bar of the first signature in ticks: with DeltaTime 480, 3/4 gives 480 × 3 × 4 /
            // 4 = 1440, and 6/8 gives 480 × 6 × 4 / 8 = 1440.
            this.MinTick = this.Header.DeltaTime * this.beat_1st.nn * 4 / this.beat_1st.dd;
            // Going through the property also moves the end entry and that track's last event to
            // this tick and fills the frames; the last call below fills them again.
            this.MaxTick = end;
            this.CalcMeasureAtBeatTable();
            this.CalcFrameAtTempoTable();
        }

        /// <summary>
        /// Reads one track's events from its first data byte to its end, with running status.
        /// </summary>
        private void ReadEvents(int nTrack)
        {
            int tick = 0;
            int running = 0;
            this.MoveFirst(nTrack);
            while (!this.EOF(nTrack))
            {
                Event ev = new Event();
                ev.DeltaTime = this.ReadVariableLengthData(nTrack);
                // Deltas add up to an absolute tick counted from the start of the track.
                tick += ev.DeltaTime;
                ev.GlobalTick = tick;
                int status = this.ReadTrackByte(nTrack);
                if (status < 0x80)
                {
                    // Running status: this byte is already the first data byte.
                    if (running == 0)
                    {
                        // A data byte with no earlier channel status has no status to reuse, so
                        // the track is rejected.
                        throw new Exception("データが異常です。");
                    }
                    status = running;
                    // The byte is unread so that the data read below starts with it.
                    this.m_nTrackPos[nTrack]--;
                }
                if (status == 0xFF || status == 0xF0 || status == 0xF7)
                {
                    // A meta event keeps its meta type as status; system exclusive keeps its own.
                    ev.status = status == 0xFF ? this.ReadTrackByte(nTrack) : status;
                    // Meta and system exclusive data lengths are variable-length numbers. These
                    // events clear the running status, so a bare data byte right after one is
                    // rejected.
                    ev.Data = this.ReadTrackBytes(nTrack, this.ReadVariableLengthData(nTrack));
                    running = 0;
                }
                else
                {
                    ev.status = status;
                    // Statuses 0xC0 to 0xDF take one data byte and the other channel statuses take
                    // two; for example 0x90 reads two and 0xC5 reads one.
                    ev.Data = this.ReadTrackBytes(nTrack, (status & 0xE0) == 0xC0 ? 1 : 2);
                    running = status;
                }
                this.Tracks[nTrack].Events.Add(ev);
            }
        }

        private int ReadTrackByte(int nTrack)
        {
            return this.ReadTrackBytes(nTrack, 1)[0];
        }

        private byte[] ReadTrackBytes(int nTrack, int count)
        {
            int pos = this.m_nTrackPos[nTrack];
            // Reads are bounded by the track's end, not the file's, so one track's read cannot run
            // into the next chunk.
            if (pos + count > this.Tracks[nTrack].Pos + this.Tracks[nTrack].Length)
            {
                throw new Exception(CutShort);
            }
            byte[] bytes = new byte[count];
            Array.Copy(this.m_bytData, pos, bytes, 0, count);
            this.m_nTrackPos[nTrack] = pos + count;
            return bytes;
        }

        // 4文字のチャンクの種類
        private string ReadChunkType()
        {
            // ReadNumber does the bounds check and advances m_nPos by four; the type is then
            // decoded from those same bytes.
            int start = this.m_nPos;
            this.ReadNumber(4);
            return System.Text.Encoding.ASCII.GetString(this.m_bytData, start, 4);
        }

        // ビッグエンディアンの数
        private int ReadNumber(int count)
        {
            // Bytes 00 00 01 E0 give 0x1E0 = 480; a read past the data throws before m_nPos moves.
            if (this.m_nPos + count > this.m_nBytesRead)
            {
                throw new Exception(CutShort);
            }
            int value = 0;
            for (int i = 0; i < count; i++)
            {
                value = (value << 8) | this.m_bytData[this.m_nPos + i];
            }
            this.m_nPos += count;
            return value;
        }

        /// <summary>
        /// 指定されたバイト型配列の16進ダンプを作る
        /// </summary>
        /// <param name="bytArray">16進ダンプを作るバイト型配列</param>
        public string ComposeHexDump(byte[] bytArray)
        {
            string ComposeHexDump = default;

            string strText = default;
            int Ctr = default;

            // For example {0x0A, 0xFF} becomes "0A FF" with no trailing space, and an empty array
            // gives an empty string.
            strText = "";
            var loopTo = bytArray.Length - 1;
            for (Ctr = 0; Ctr <= loopTo; Ctr++)
            {
                // :X2 で 2桁の16進数
                strText = strText + string.Format(CultureInfo.CurrentCulture, "{0,2:X2}", bytArray[Ctr]);
                if (Ctr < bytArray.Length - 1)
                    strText = strText + " ";
            }

            ComposeHexDump = strText;
            return ComposeHexDump;
        }

        /// <summary>
        /// Each entry's Frame is the previous entry's plus the span between them at the previous
        /// tempo: ticks × 1800 / (DeltaTime × BPM), where 1800 is 60 seconds times 30 frames. With
        /// DeltaTime 480 at 120 BPM, 480 ticks give 480 × 1800 / 57600 = 15 frames. The end entry's
        /// tempo is never used for a span.
        /// </summary>
        public void CalcFrameAtTempoTable()
        {
            if (TempoChanges.Count > 0)
            {
                int i;
                double nextFrame, nextTempo, frame, tempo;
                int prevTick, nextTick;
                {
                    prevTick = ((TempoChange)TempoChanges[0]).Tick;
                    tempo = ((TempoChange)TempoChanges[0]).Tempo;
                    frame = 0.0;
                    ((TempoChange)TempoChanges[0]).Frame = frame;
                    var loopTo = TempoChanges.Count - 1;
                    for (i = 1; i <= loopTo; i++)
                    {
                        nextTick = ((TempoChange)TempoChanges[i]).Tick;
                        if (i < TempoChanges.Count - 1)
                        {
                            nextTempo = ((TempoChange)TempoChanges[i]).Tempo;
                        }
                        else
                        {
                            nextTempo = tempo;
                        }

                        nextFrame = frame + (nextTick - prevTick) * 60.0 * 30 / (Header.DeltaTime * tempo);
                        ((TempoChange)TempoChanges[i]).Frame = nextFrame;
                        prevTick = nextTick;
                        tempo = nextTempo;
                        frame = nextFrame;
                    }
                }
            }
        }

        /// <summary>
        /// Works the opposite way to CalcMeasureAtBeatTable and turns each change's Measure into
        /// its Tick, in order, because each lookup goes through the earlier entries' ticks. With
        /// DeltaTime 480, 4/4 from measure 1 and a change at measure 5: measure 4 starts at 3 ×
        /// 1920 = 5760, and one 4/4 bar of 1920 more gives 7680.
        /// </summary>
        public void CalcTickAtBeatTable()
        {
            Position pos = default;
            int i;
            BeatChange beatChange = default;
            {
                ((BeatChange)BeatChanges[0]).Measure = 1;
                ((BeatChange)BeatChanges[0]).Tick = 0;
                pos = new Position(this);
                var loopTo = BeatChanges.Count - 1;
                for (i = 1; i <= loopTo; i++)
                {
                    beatChange = (BeatChange)BeatChanges[i];
                    pos.BeatInfo = beatChange.BeatInfo.Copy();
                    // The measure before the change still lies in the previous entry's span, so
                    // the change starts one bar of that signature later.
                    pos.Measure = beatChange.Measure - 1;
                    pos.Beat = 1;
                    // Each setter recomputes the position; the recomputation run by this last
                    // assignment produces the values read below.
                    pos.Tick = 0;
                    beatChange.Tick = pos.GlobalTick + pos.DeltaTime * pos.MaxBeat;
                }
            }
        }

        /// <summary>
        /// Turns each change's Tick into its Measure, in order, since each lookup uses the Measures
        /// already set for earlier entries. With DeltaTime 480 and 4/4 from tick 0, a change at
        /// tick 7680 looks up tick 7679, measure 1 + 7679 / 1920 = 4, so it starts measure 5; a
        /// change at tick 8000 looks up measure 5 and is counted as measure 6.
        /// </summary>
        public void CalcMeasureAtBeatTable()
        {
            {
                ((BeatChange)BeatChanges[0]).Measure = 1;
                var pos = new Position(this);
                var loopTo = BeatChanges.Count - 1;
                for (int i = 1; i <= loopTo; i++)
                {
                    var beatChange = (BeatChange)BeatChanges[i];
                    pos.BeatInfo = beatChange.BeatInfo.Copy();
                    // The tick before the change lies in the previous entry's span; the change
                    // starts the next measure.
                    pos.GlobalTick = beatChange.Tick - 1;
                    beatChange.Measure = pos.Measure + 1;
                }
            }
        }

        public int MaxTick
        {
            get
            {
                int MaxTick;
                MaxTick = m_MaxTick;
                return MaxTick;
            }

            set
            {
                this.SetMaxTick(value);
            }
        }

        /// <summary>
        /// Moves the song end: the last tempo entry takes the new tick, the frames are recomputed,
        /// and the last event of the track that entry names gets the same tick. That track is
        /// expected to hold at least one event.
        /// </summary>
        private void SetMaxTick(int Value)
        {
            TempoChange tc = null;
            int num;
            int i = this.m_MaxTick;
            this.m_MaxTick = Value;
            tc = (TempoChange)this.TempoChanges[this.TempoChanges.Count - 1];
            tc.Tick = Value;
            this.CalcFrameAtTempoTable();
            num = tc.Track;
            Event @event = (Event)this.Tracks[num].Events[this.Tracks[num].Events.Count - 1];
            @event.GlobalTick = Value;
        }

        /// <summary>
        /// Column 0 holds a major key's name and column 1 its relative minor's; rows run from seven
        /// flats at row 0, through none at row 7, to seven sharps at row 14.
        /// </summary>
        public static string[,] key = new string[15, 2] {
            {
                "変ハ長調",
                "変イ短調"
            },
            {
                "変ト長調",
                "変ホ短調"
            },
            {
                "変ニ長調",
                "変ロ短調"
            },
            {
                "変イ長調",
                "ヘ短調"
            },
            {
                "変ホ長調",
                "ハ短調"
            },
            {
                "変ロ長調",
                "ト短調"
            },
            {
                "ヘ長調",
                "ニ短調"
            },
            {
                "ハ長調",
                "イ短調"
            },
            {
                "ト長調",
                "ホ短調"
            },
            {
                "ニ長調",
                "ロ短調"
            },
            {
                "イ長調",
                "嬰へ短調"
            },
            {
                "ホ長調",
                "嬰ハ短調"
            },
            {
                "ロ長調",
                "嬰ト短調"
            },
            {
                "嬰へ長調",
                "嬰二短調"
            },
            {
                "嬰ハ長調",
                "嬰イ短調"
            }
        };

        /// <summary>
        /// Ticks in one bar of the first signature, set by CalcTables.
        /// </summary>
        public int MinTick;

        public Beat beat_1st;
        /// <summary>
        /// Sorted by tick, with the first entry at tick 0 and measure 1.
        /// </summary>
        public ArrayList BeatChanges;

        private int m_MaxTick;

        /// <summary>
        /// Sorted by tick, starting at tick 0 and ending with the song-end entry that CalcTables
        /// adds.
        /// </summary>
        public ArrayList TempoChanges;
        public Track[] Tracks;
        public readonly Header Header = new Header();

        public string Filename;



        private const string CutShort = "データが途中で終わっています。";

        private byte[] m_bytData;
        private int m_nBytesRead;
        /// <summary>
        /// Cursor over the whole file for header and chunk reads; m_nTrackPos holds one cursor per
        /// track for event reads.
        /// </summary>
        private int m_nPos;
        private int[] m_nTrackPos;
    }
}
