using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SMF
{
    /// <summary>
    /// Parsed Standard MIDI File: header, tracks, and the beat (time signature) and tempo change
    /// tables that Position and the frame conversions rely on.
    /// </summary>
    public class File
    {
        public File()
        {
            this.beat_1st = new Beat();
            this.BeatChanges = new ArrayList();
            this.TempoChanges = new ArrayList();
            // -1 marks that no end tick has been set through MaxTick yet.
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
        /// Reads a MIDI variable-length number at this track's cursor: 7 bits per byte, most
        /// significant first, and a set high bit means another byte follows. For example, 0x81 0x00
        /// gives 128. The cursor ends just past the last byte.
        /// </summary>
        public int ReadVariableLengthData(int nTrack)
        {
            int varLengthData;
            varLengthData = 0;
            while (true)
            {
                // The byte is added before the end check, so a value whose continuation runs to
                // the end of the track throws instead of reading past it.
                varLengthData = (varLengthData << 7) + (this.m_bytData[this.m_nTrackPos[nTrack]] & 0x7F);
                if (this.EOF(nTrack))
                {
                    throw new Exception("データが異常です。");
                }
                else if ((this.m_bytData[this.m_nTrackPos[nTrack]] & 0x80) == 0)
                {
                    this.m_nTrackPos[nTrack] = this.m_nTrackPos[nTrack] + 1;
                    break;
                }
                this.m_nTrackPos[nTrack] = this.m_nTrackPos[nTrack] + 1;
            }
            return varLengthData;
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
        /// Stores on each tempo change the frame (at 30 fps) where it begins, by adding up the
        /// spans between changes. Each span is ticks * 60 * 30 / (DeltaTime * BPM). For example, at
        /// DeltaTime 480 and 120 BPM, 960 ticks give 30 frames.
        /// </summary>
        public void CalcFrameAtTempoTable()
        {
            // With an empty table nothing is computed.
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
                        // The last entry marks the end (SetMaxTick moves it), so its own tempo is
                        // never used and the previous tempo carries over.
                        if (i < TempoChanges.Count - 1)
                        {
                            nextTempo = ((TempoChange)TempoChanges[i]).Tempo;
                        }
                        else
                        {
                            nextTempo = tempo;
                        }

                        // The span uses the tempo in force before this change, because the change
                        // only takes effect at its own tick.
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
        /// Derives each beat change's start tick from its measure number. Entries must be in
        /// ascending order, since the Measure setter resolves the position through entries already
        /// computed.
        /// </summary>
        public void CalcTickAtBeatTable()
        {
            Position pos = default;
            int i;
            BeatChange beatChange = default;
            {
                ((BeatChange)BeatChanges[0]).Measure = 1;
                pos = new Position(this);
                var loopTo = BeatChanges.Count - 1;
                for (i = 0; i <= loopTo; i++)
                {
                    beatChange = (BeatChange)BeatChanges[i];
                    pos.BeatInfo = beatChange.BeatInfo.Copy();
                    pos.Measure = beatChange.Measure;
                    pos.Beat = 1;
                    pos.Tick = 0;
                    beatChange.Tick = pos.GlobalTick;
                }
            }
        }

        /// <summary>
        /// The reverse of CalcTickAtBeatTable: derives each beat change's measure number from its
        /// tick, in the same ascending order.
        /// </summary>
        public void CalcMeasureAtBeatTable()
        {
            {
                ((BeatChange)BeatChanges[0]).Measure = 1;
                var pos = new Position(this);
                var loopTo = BeatChanges.Count - 1;
                for (int i = 0; i <= loopTo; i++)
                {
                    var beatChange = (BeatChange)BeatChanges[i];
                    pos.BeatInfo = beatChange.BeatInfo.Copy();
                    pos.GlobalTick = beatChange.Tick;
                    beatChange.Measure = pos.Measure;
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
        /// Moves the end of the song: the last tempo entry (the end marker) and the last event of
        /// that entry's track both move to the new tick, and frames are recomputed so the end frame
        /// follows.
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
        /// Key names indexed by [sharps/flats + 7, 0 = major / 1 = minor]. Row 0 is 7 flats, row 7
        /// has no accidentals, and row 14 is 7 sharps.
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

        public int MinTick;

        public Beat beat_1st;
        public ArrayList BeatChanges;

        private int m_MaxTick;

        public ArrayList TempoChanges;
        public Track[] Tracks;
        public readonly Header Header = new Header();

        public string Filename;



        private byte[] m_bytData;
        private int m_nBytesRead;
        private int m_nPos;
        private int[] m_nTrackPos;
    }
}
