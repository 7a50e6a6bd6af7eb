/*
 * Holds one point of a song in several forms at once: measure, beat and tick within the beat,
 * absolute tick, and video frame. Each setter clamps its value and, when a File is attached, calls
 * CalcPosition, which rebuilds the other forms from the file's BeatChanges and TempoChanges and
 * copies the governing time signature into BeatInfo. Without a File the fields are only stored,
 * and Measure and Beat may be 0, which lets such a Position serve as an amount for Add.
 */
using SMF;

using System;
using System.Diagnostics;

namespace SMF
{
    public class Position
    {
        public Position(File targetSMF)
        {
            this.BeatInfo = new Beat();
            this.smf = targetSMF;
            this.m_Measure = 1;
            this.m_Beat = 1;
            this.m_Tick = 0;
        }

        public Position()
        {
            this.BeatInfo = new Beat();
            this.m_Measure = 1;
            this.m_Beat = 1;
            this.m_Tick = 0;
        }

        public Position Copy()
        {
            Position pos;
            pos = new Position(this.smf);
            // BeatInfo is copied only when a File is attached; otherwise the copy keeps the new
            // Beat made by the constructor.
            if (this.smf is object)
            {
                pos.BeatInfo = this.BeatInfo.Copy();
            }

            pos.m_Measure = this.m_Measure;
            pos.m_Beat = this.m_Beat;
            pos.m_Tick = this.m_Tick;
            pos.m_Frame = this.m_Frame;
            pos.m_GlobalTick = this.m_GlobalTick;
            pos.m_RegularTick = this.m_RegularTick;
            pos.ShiftTick = this.ShiftTick;
            pos.ShiftFrame = this.ShiftFrame;
            return pos;
        }

        public override string ToString()
        {
            int TickLen;
            int deltaTime;
            // Without a File, such as a repeat step, the tick is not padded.
            deltaTime = this.smf is object ? this.smf.Header.DeltaTime : 0;
            TickLen = deltaTime.ToString().Length;
            // With DeltaTime 480 the tick is padded to three digits, so measure 3, beat 2, tick 5
            // shows as "3:2:005".
            string ToString = string.Format("{0:D}:{1:D}:{2:D" + TickLen + "}", this.m_Measure, this.m_Beat, this.m_Tick);
            return ToString;
        }

        /// <summary>
        /// 指定された小節:拍:Tickを現在の小節:拍:Tickに加える。
        /// </summary>
        /// <param name="pos"></param>
        public void Add(Position pos)
        {
            // Measures are added first, then beats, which roll over into the next measure past nn,
            // then ticks, which roll over into beats. In 4/4, 1:3:0 plus 0:3:0 reaches measure 2
            // beat 1 with one beat left, then 2:2:0. Every step goes through the setters, so with
            // a File attached BeatInfo follows any signature change crossed; adding ticks needs a
            // File for its DeltaTime.
            int i, j, k;
            int mea = pos.Measure;
            int b = pos.Beat;
            int t = pos.Tick;
            this.Measure = this.Measure + mea;
            int l, l2;
            while (b > 0)
            {
                // k counts the beats from the current one to the end of the measure, the current
                // one included: beat 3 of 4 gives 2.
                k = this.BeatInfo.nn - this.Beat + 1;
                if (b < k)
                {
                    this.Beat = this.Beat + b;
                    break;
                }
                else
                {
                    i = this.Measure;
                    l = i;
                    i = i + 1;
                    this.Measure = i;
                    this.Beat = 1;
                    b = b - k;
                }
            }

            while (t > 0)
            {
                // j is the ticks left in this beat: the ticks per beat unit for this signature
                // (DeltaTime * 4 / dd) minus the current tick.
                j = this.smf.Header.DeltaTime * 4 / this.BeatInfo.dd - this.Tick;
                if (t < j)
                {
                    this.Tick = this.Tick + t;
                    break;
                }
                else if (this.Beat == this.BeatInfo.nn)
                {
                    i = this.Measure;
                    l2 = i;
                    i = i + 1;
                    this.Measure = i;
                    this.Beat = 1;
                }
                else
                {
                    i = this.Beat;
                    l = i;
                    i = i + 1;
                    this.Beat = i;
                }

                this.Tick = 0;
                t = t - j;
            }
        }




        public File smf
        {
            get
            {
                File smf;
                smf = (File)m_smf;
                return smf;
            }

            set
            {
                m_smf = value;
            }
        }

        public int Frame
        {
            get
            {
                int Frame;
                Frame = m_Frame;
                return Frame;
            }

            set
            {
                // Negative frames become 0. With a File, the absolute tick and measure:beat:tick
                // are derived from the frame, which itself stays as set.
                m_Frame = value;
                if (m_Frame < 0)
                {
                    m_Frame = 0;
                }

                if (this.smf is object)
                {
                    this.CalcPosition(CalcPositionMode.FromFrame);
                }
            }
        }

        public int GlobalTick
        {
            get
            {
                int GlobalTick;
                GlobalTick = m_GlobalTick;
                return GlobalTick;
            }

            set
            {
                // Negative ticks become 0. With a File, measure:beat:tick and the frame are
                // derived from the tick.
                m_GlobalTick = value;
                if (m_GlobalTick < 0)
                {
                    m_GlobalTick = 0;
                }

                if (this.smf is object)
                {
                    this.CalcPosition(CalcPositionMode.FromGlobalTick);
                }
            }
        }

        public int Measure
        {
            get
            {
                int Measure;
                Measure = m_Measure;
                return Measure;
            }

            set
            {
                // With a File the lowest measure is 1 and the tick and frame are recomputed;
                // without one the value may be 0.
                m_Measure = value;
                if (this.smf is object)
                {
                    if (m_Measure < 1)
                    {
                        m_Measure = 1;
                    }

                    this.CalcPosition(CalcPositionMode.FromMBT);
                }
                else if (m_Measure < 0)
                {
                    m_Measure = 0;
                }
            }
        }

        public int Beat
        {
            get
            {
                int Beat;
                Beat = m_Beat;
                return Beat;
            }

            set
            {
                m_Beat = value;
                if (this.smf is object)
                {
                    if (m_Beat < 1)
                    {
                        m_Beat = 1;
                    }

                    this.CalcPosition(CalcPositionMode.FromMBT);
                    // A beat past the end of the measure is first turned into an absolute tick and
                    // then folded back: in 4/4 with DeltaTime 480, 2:5:0 gives tick 1920 + 4 × 480
                    // = 3840, which reads back as 3:1:0.
                    if (this.Beat > this.MaxBeat)
                    {
                        this.CalcPosition(CalcPositionMode.FromGlobalTick);
                    }
                }
                else if (m_Beat < 0)
                {
                    m_Beat = 0;
                }
            }
        }

        public int Tick
        {
            get
            {
                int Tick;
                Tick = m_Tick;
                return Tick;
            }

            set
            {
                m_Tick = value;
                if (m_Tick < 0)
                {
                    m_Tick = 0;
                }

                if (this.smf is object)
                {
                    this.CalcPosition(CalcPositionMode.FromMBT);
                    // Likewise a tick past the beat's length carries into later beats: with
                    // DeltaTime 480, beat 1 tick 500 reads back as beat 2 tick 20.
                    if (this.Tick > MaxTick)
                    {
                        this.CalcPosition(CalcPositionMode.FromGlobalTick);
                    }
                }
            }
        }

        public double RegularTick
        {
            get
            {
                double RegularTick;
                RegularTick = m_RegularTick;
                return RegularTick;
            }

            set
            {
                m_RegularTick = value;
                if (this.smf is object)
                    this.CalcPosition(CalcPositionMode.FromMBT);
            }
        }

        public int MaxBeat
        {
            get
            {
                int MaxBeat;
                MaxBeat = BeatInfo.nn;
                return MaxBeat;
            }
        }

        public int DeltaTime
        {
            get
            {
                int DeltaTime;
                // Ticks per beat unit of the current signature: DeltaTime 480 gives 480 in x/4 and
                // 240 in x/8, and a zero denominator falls back to the file's value.
                if (this.BeatInfo.dd > 0)
                {
                    DeltaTime = this.smf.Header.DeltaTime * 4 / this.BeatInfo.dd;
                }
                else
                {
                    DeltaTime = this.smf.Header.DeltaTime;
                }

                return DeltaTime;
            }
        }

        public int MaxTick
        {
            get
            {
                int MaxTick;
                // The highest tick within a beat, 479 when a beat has 480 ticks.
                MaxTick = this.DeltaTime - 1;
                return MaxTick;
            }
        }

        protected void CalcPosition(CalcPositionMode mode)
        {
            BeatChange prevBeat = null;
            int i;
            BeatChange beat = null;
            // requestedMode records whether the caller gave a frame, so that frame is kept as
            // given instead of being rounded back from the tick.
            CalcPositionMode requestedMode = mode;

            switch (mode)
            {
                case var @case when @case == CalcPositionMode.FromFrame:
                    {
                        // A frame is first turned into an absolute tick and then handled like a
                        // tick.
                        this.m_GlobalTick = this.GetTickFromFrame(this.m_Frame);
                        mode = CalcPositionMode.FromGlobalTick;
                        break;
                    }
            }

            switch (mode)
            {
                case var case1 when case1 == CalcPositionMode.FromGlobalTick:
                    {
                        {
                            int t, m, b, tk;
                            int msPerBeat;
                            int beatsPerMeas;
                            {
                                // Scans backward from the last signature change to the first whose
                                // tick is not after the position. With DeltaTime 480 in 4/4 from
                                // tick 0, tick 2500 gives measure 1 + 2500 / 1920 = 2, remainder
                                // 580, beat 580 / 480 + 1 = 2, and tick 100.
                                for (i = this.smf.BeatChanges.Count - 1; i >= 0; i -= 1)
                                {
                                    prevBeat = (BeatChange)this.smf.BeatChanges[i];
                                    if (this.m_GlobalTick >= prevBeat.Tick)
                                    {
                                        t = this.m_GlobalTick - prevBeat.Tick;
                                        msPerBeat = this.smf.Header.DeltaTime * 4 / prevBeat.BeatInfo.dd;
                                        beatsPerMeas = prevBeat.BeatInfo.nn;
                                        this.m_Measure = prevBeat.Measure + t / (msPerBeat * beatsPerMeas);
                                        t = t % (msPerBeat * beatsPerMeas);
                                        this.m_Beat = t / msPerBeat + 1;
                                        this.m_Tick = t % msPerBeat;
                                        this.BeatInfo.SetBeat(prevBeat.BeatInfo);
                                        if (requestedMode == CalcPositionMode.FromGlobalTick)
                                        {
                                            this.m_Frame = (int)Math.Round(this.GetFrameFromTick(this.m_GlobalTick));
                                        }

                                        break;
                                    }
                                }
                            }

                            break;
                        }
                    }

                case var case2 when case2 == CalcPositionMode.FromMBT:
                    {
                        {
                            int m, b;
                            int tk;
                            int msPerBeat;
                            int beatsPerMeas;
                            {
                                // Scans backward for the last change whose measure is not after
                                // the position, then counts whole bars, beats and ticks from that
                                // change's tick: in 4/4 from tick 0, 3:2:100 gives (2 × 4 + 1) ×
                                // 480 + 100 = 4420.
                                for (i = this.smf.BeatChanges.Count - 1; i >= 0; i -= 1)
                                {
                                    beat = (BeatChange)this.smf.BeatChanges[i];
                                    if (this.m_Measure >= beat.Measure)
                                    {
                                        m = this.m_Measure - beat.Measure;
                                        msPerBeat = this.smf.Header.DeltaTime * 4 / beat.BeatInfo.dd;
                                        beatsPerMeas = beat.BeatInfo.nn;
                                        this.m_GlobalTick = beat.Tick + (m * beatsPerMeas + this.m_Beat - 1) * msPerBeat + this.m_Tick;
                                        this.m_Frame = (int)Math.Round(this.GetFrameFromTick(this.m_GlobalTick));
                                        this.BeatInfo.SetBeat(beat.BeatInfo);
                                        break;
                                    }
                                }
                            }

                            break;
                        }
                    }
            }

            // Checked only in builds with DEBUG defined.
            Debug.Assert(this.smf is null || this.smf.BeatChanges.Count == 0 || this.BeatInfo.dd != 0, string.Format("smf != nullptr で拍子変更テーブルが空でない({0})とき、拍子の分母がゼロになるのはおかしい。({1}; {2}:{3}:{4})", this.smf.BeatChanges.Count, this.m_GlobalTick, this.m_Measure, this.m_Beat, this.m_Tick));
        }

        protected int GetTickFromFrame(double pFrame)
        {
            // Finds the tempo span that holds the frame and converts the frames past its start at
            // that span's tempo: frames × DeltaTime × BPM / 1800. With DeltaTime 480 at 120 BPM,
            // 15 frames give 15 × 480 × 120 / 1800 = 480 ticks. A frame at or after the song end
            // matches no span and gives 0.
            int GetTickFromFrame = default;
            TempoChange prevTC = null;
            int i;
            TempoChange tempoC = null;

            {
                prevTC = (TempoChange)this.smf.TempoChanges[0];
                var loopTo = this.smf.TempoChanges.Count - 1;
                for (i = 1; i <= loopTo; i++)
                {
                    tempoC = (TempoChange)this.smf.TempoChanges[i];
                    if (prevTC.Frame <= pFrame && pFrame < tempoC.Frame)
                    {
                        GetTickFromFrame = prevTC.Tick + (int)Math.Round((pFrame - prevTC.Frame) * this.smf.Header.DeltaTime * prevTC.Tempo / 1800.0);
                        break;
                    }

                    prevTC = tempoC;
                }
            }

            return GetTickFromFrame;
        }

        protected double GetFrameFromTick(int pTick)
        {
            // Uses the same spans as GetTickFromFrame in the other direction; a tick at or after
            // the song end matches no span and gives 0.
            double GetFrameFromTick = default;
            TempoChange prevTC = null;
            int i;
            TempoChange tempoC = null;

            {
                prevTC = (TempoChange)this.smf.TempoChanges[0];
                var loopTo = this.smf.TempoChanges.Count - 1;
                for (i = 1; i <= loopTo; i++)
                {
                    tempoC = (TempoChange)this.smf.TempoChanges[i];
                    if (prevTC.Tick <= pTick && pTick < tempoC.Tick)
                    {
                        GetFrameFromTick = prevTC.Frame + (pTick - prevTC.Tick) * 60.0 * 30 / (this.smf.Header.DeltaTime * prevTC.Tempo);
                        break;
                    }

                    prevTC = tempoC;
                }
            }

            return GetFrameFromTick;
        }



        public int ShiftTick;
        public int ShiftFrame;
        public Beat BeatInfo;

        protected File m_smf;
        protected int m_Frame;
        protected int m_GlobalTick;
        protected int m_Measure;
        protected int m_Beat;
        protected int m_Tick;
        protected double m_RegularTick;
    }
}
