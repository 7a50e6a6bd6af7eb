/*
 * Plain data types for Standard MIDI File content: header and track chunk fields with their chunk
 * IDs, a time signature (Beat), and time-signature and tempo changes positioned by tick. Only Beat
 * has behavior. Its copy and set methods move nn, dd, cc and bb together, and its cc is derived
 * from dd whenever dd is non-zero.
 */
using System;
using System.Collections;
using System.Diagnostics;

namespace SMF {
    public class Header {
        public static string Type = "MThd";
        public static int Length = 6;
        public int Format;
        public int Tracks;
        public int DeltaTime;
    }

    public class Track {
        public static string Type = "MTrk";
        public int Length;
        public int Pos;
        public ArrayList Events;

        public Track() {
            Events = new ArrayList();
        }
    }

    public class Beat {
        //拍子の分子
        public int nn;
        //拍子の分母(2^N)
        public int dd;
        //1小節にメトロノームがなる回数
        protected int m_cc;
        //拍の単位
        public int bb;

        // コピー機能を持つ
        public Beat Copy() {
            Beat ret = null;

            ret = new Beat();
            // SetBeat reads cc through the getter, so when dd is non-zero the copy stores 96 / dd
            // rather than this beat's m_cc.
            ret.SetBeat(this);
            //分母確認
            Debug.Assert(this.dd == ret.dd, string.Format("コピー前({0})とコピー後({1})の拍子の分母が一致しない。", dd, ret.dd));

            return ret;
        }

        // 拍子を設定
        public void SetBeat(int argNn, int argDd, int argCc, int argBb) {
            this.nn = argNn;
            this.dd = argDd;
            this.cc = argCc;
            this.bb = argBb;

            //分母は小さすぎだったりゼロだったりしてはおかしい
            Debug.Assert(argDd > 0, "分母がゼロに設定されるのはおかしい。");
        }

        public void SetBeat(Beat argBeat) {
            this.nn = argBeat.nn;
            this.dd = argBeat.dd;
            this.cc = argBeat.cc;
            this.bb = argBeat.bb;

            //分母は小さすぎだったりゼロだったりしてはおかしい
            Debug.Assert(this.dd > 0, "分母がゼロに設定されるのはおかしい。");
        }

        public int cc {
            get {
                int retval;

                if (dd == 0) {
                    retval = m_cc;
                } else {
                    // A non-zero denominator overrides the stored count: dd 4 gives 24 and dd 8
                    // gives 12. Integer division drops any remainder, so a dd above 96 gives 0.
                    retval = 96 / dd;
                }

                return retval;
            }
            set {
                m_cc = value;
            }
        }
    }

    public class BeatChange {
        //拍子情報
        public Beat BeatInfo;
        // 切り替えのタイミング
        public int Tick;
        //（タイミング計算時、小節締めを行った）
        public int Measure;
        public BeatChange(Beat argBeat, int argTick) {
            BeatInfo = new Beat();
            // The values are copied, so later changes to argBeat do not affect this change.
            // Measure is left at 0.
            BeatInfo.SetBeat(argBeat);
            Tick = argTick;
        }
    }


    public class TempoChange {
        // テンポ切り替えのタイミング
        public int Tick;

        // テンポチェンジイベントが含まれているトラック
        public int Track;

        // テンポ補正値
        // 補正前のテンポが、120で、補正後が150ならば、補正値は(150 / 120 = 1.25)
        public double Tempo;

        //切り替えの時点での時刻(ティック変化と無相関)
        public double Frame;
    }
}
