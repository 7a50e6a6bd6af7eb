/*
 * One placed pattern on the timeline: its begin, end, repeat count and step as song positions, the
 * pose or motion data it carries, and the rectangle used to draw it. Both UpdateRectangle
 * overloads turn the positions into an unscaled left and width through the timeline's
 * PixelsPerTick. One derives Repeat from a pixel width; the other uses the stored Repeat. Both end
 * in UpdateScaledRectangle, which applies tickScale for zoom. Left, Width and Right read the
 * scaled values but write the unscaled ones.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using MMD;

namespace MetMotMk
{
    public class Pattern : Rectangle
    {
        public TimeLine                 timeline;
        public bool                     Selected;
        public MMD.String               ModelName;
        public Model                    Model;
        public Patterns.Type            Type;
        public SMF.Position             Begin;      // 始点
        public SMF.Position             End;        // 終点
        public bool                     NoLength;   // 同一位置で含む
        public int                      Repeat;     // 繰り返し回数
        public SMF.Position             Step;       // 繰り返すときに加算すればいい位置

        public MMD.VPD.Item                 vpd;        // VPD用ポーズ
        public MMD.VMD.Item                 vmd;        // VMD用モーション

        public PatternBuffer            Patterns;

        // マーキング部分
        public Rectangle                CloseRect;
        public Rectangle                OpenRect;

        // ズーム情報用
        protected int m_ScaledLeft;
        protected int m_ScaledWidth;
        protected int m_ScaledRight;

        // 初期化
        public Pattern()
        {
            // timeline, Begin, End and Step are left unassigned here. UpdateRectangle, Copy and
            // CopyFrom all read them, so they must be set first.
            ModelName = new MMD.String( "" );
            vpd = new MMD.VPD.Item();
            vpd.ModelName = new MMD.String("");
            vmd = new MMD.VMD.Item();
            vmd.Header.ModelName = new MMD.String( "" );
            Patterns = new PatternBuffer();

            CloseRect = new Rectangle();
            OpenRect = new Rectangle();
        }

        // 複製
        public Pattern Copy()
        {
            Pattern Item = null;

            // 複製する
            Item = new Pattern();
            // The copy shares timeline and Model and takes Copy() of the names, positions and
            // motion data. Patterns, Selected and the marking rectangles keep fresh defaults.
            Item.timeline = timeline;
            Item.Model = Model;
            Item.ModelName = ModelName.Copy();
            Item.Type = Type;
            Item.Begin = Begin.Copy();
            Item.End = End.Copy();
            Item.NoLength = NoLength;
            Item.Repeat = Repeat;
            Item.Step = Step.Copy();
            Item.vpd = vpd.Copy();
            Item.vmd = vmd.Copy();
            Item.Top = Top;
            Item.Height = Height;
            Item.UpdateRectangle();

            return( Item );
        }

        // コピー
        public void CopyFrom( Pattern f )
        {
            // Same fields as Copy, overwritten in place. Patterns and Selected keep this pattern's
            // values.
            timeline = f.timeline;
            Model = f.Model;
            ModelName = f.ModelName.Copy();
            Type = f.Type;
            Begin = f.Begin.Copy();
            End = f.End.Copy();
            NoLength = f.NoLength;
            Repeat = f.Repeat;
            Step = f.Step.Copy();
            vpd = f.vpd.Copy();
            vmd = f.vmd.Copy();
            Top = f.Top;
            Height = f.Height;
            UpdateRectangle();
        }

        // 矩形を更新
        public void UpdateRectangle( int Width )
        {
            SMF.Position Pos = null;
            int LastPos;

            // The pixel width divided by scaled pixels per tick gives a span in ticks, raised to
            // at least 1.
            int PatternSize = ( int )Math.Round( Width / ( timeline.tickScale * timeline.PixelsPerTick() ) );
            if( PatternSize <= 0 )
            {
                PatternSize = 1;
            }

            // 始点を初期化
            {
                Pos = new SMF.Position( timeline.smf );
                Pos.GlobalTick = Begin.GlobalTick;
            }

            // パターンの長さが一時的指定サイズになるまで複製
            {
                int EndPos = Pos.GlobalTick + PatternSize;
                Repeat = 0;
                LastPos = Pos.GlobalTick; // まず最初を保持

                // Counts the Step advances that start before the span ends, with LastPos holding
                // the start of the last one. If each Add moves 96 ticks and the span is 200,
                // passes start at 0, 96 and 192 past Begin, so Repeat is 3.
                while( Pos.GlobalTick < EndPos )
                {
                    LastPos = Pos.GlobalTick; // 保持
                    Pos.Add( Step ); // 複製
                    Repeat++;
                }
            }

            // 終点を計算して幅を決定
            LastPos = LastPos + ( End.GlobalTick - Begin.GlobalTick );
            // The last repetition is extended by the begin-to-end length. With End 48 ticks after
            // Begin, the example gives 240 ticks times PixelsPerTick. m_Left is kept as it was.
            m_Width = ( int )Math.Round( ( LastPos - Begin.GlobalTick ) * timeline.PixelsPerTick() ); // 終始点の間の間隔からサイズを決定
            m_Right = m_Left + m_Width;

            UpdateScaledRectangle();
        }

        // 矩形を更新⇒既に設定されたm_Widthを使用
        public void UpdateRectangle()
        {
            SMF.Position Pos = null;

            // 始点を初期化、左端算出
            {
                m_Left = ( int )Math.Round( Begin.GlobalTick * timeline.PixelsPerTick() );
                Pos = new SMF.Position( timeline.smf );
                Pos.GlobalTick = Begin.GlobalTick;
            }

            // 繰り返し回数だけ複製
            for( int i = 1; i < Repeat; i++ )
            {
                // A Repeat of 0 or 1 adds no step, so the width is just the begin-to-end length.
                // Repeat 3 reproduces the other overload's 240 ticks.
                Pos.Add( Step ); // 複製
            }

            // 終点を計算して幅を決定
            Pos.GlobalTick = Pos.GlobalTick + ( End.GlobalTick - Begin.GlobalTick );
            m_Width = ( int )Math.Round( ( Pos.GlobalTick - Begin.GlobalTick ) * timeline.PixelsPerTick() ); // 終始点の間の間隔からサイズを決定
            m_Right = m_Left + m_Width;

            UpdateScaledRectangle();
        }

        // ズームによって変化した座標を更新
        public void UpdateScaledRectangle()
        {
            // Scaling left and width separately, then summing them, keeps the scaled right edge at
            // exactly left plus width after rounding.
            m_ScaledLeft = ( int )Math.Round( m_Left * timeline.tickScale );
            m_ScaledWidth = ( int )Math.Round( m_Width * timeline.tickScale );
            m_ScaledRight = m_ScaledLeft + m_ScaledWidth;
        }

        // Left取得
        public int Left
        {
            get
            {
                return( m_ScaledLeft );
            }

            set
            {
                // Setters change only the unscaled fields, so the getters return old values until
                // UpdateScaledRectangle runs.
                m_Left = value;
                m_Right = m_Left + m_Width;
            }
        }

        // Width取得
        public int Width
        {
            get
            {
                return( m_ScaledWidth );
            }

            set
            {
                m_Width = value;
                m_Right = m_Left + m_Width;
            }
        }

        // Right取得
        public int Right
        {
            get
            {
                return( m_ScaledRight );
            }

            set
            {
                m_Right = value;
                m_Width = m_Right - m_Left;
            }
        }
    }
}
