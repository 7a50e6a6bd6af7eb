/*
 * Exports a model's patterns as a VMD motion file and keeps the patterns' vertical placement tied
 * to the model. SaveVMD takes only VPD-type patterns and turns each pose of each one into bone
 * keyframes, placed by the pattern's begin and end positions, shifts, repeat count and step.
 * AddPattern sizes a pattern's rectangle before linking it to this model. OnTopChanged moves every
 * linked pattern.
 */
using System;
using System.Collections;

using MMD;

namespace MetMotMk
{
    public class Model : Rectangle
    {
        // モデル名
        public MMD.String                   Name;

        // パターン
        public ArrayList                    Patterns;

        // 色々
        public bool                         Selected;

        // 初期化
        public Model()
        {
            // SaveVMD and OnTopChanged cast every element to Pattern, so any other object in this
            // list makes those casts throw.
            Patterns = new ArrayList();
        }

        // VMD出力
        public void SaveVMD( string f )
        {
            MMD.VMD.Bone Bone;
            Pose Pose;
            Pattern Pattern;
            int p, i, r;
            SMF.Position bgen, endpos;
            MMD.VMD.Item Vmd = null;

            Pattern = null;
            Pose = null;
            endpos = null;
            bgen = null;
            Bone = null;

            // 初期化
            Vmd = new MMD.VMD.Item( Name.ToString() );

            // パターンリストを読み込む
            for( i = 0; i < Patterns.Count; i++ )
            {
                // パターンを取得
                Pattern = ( Pattern ) Patterns[ i ];

                // VPDの場合のみ
                if( Pattern.Type == MetMotMk.Patterns.Type.VPD )
                {
                    // ポーズリストを読み込む
                    for( p = 0; p < Pattern.vpd.Poses.Count; p++ )
                    {
                        // ポーズを取得
                        Pose = ( MMD.Pose ) Pattern.vpd.Poses[ p ];

                        // 始点と終点を初期化して、シフトする分を加算する
                        bgen = new SMF.Position( Pattern.Begin.smf );
                        // Both positions are rebuilt for each pose, so every pose's keys start
                        // again at the pattern's shifted begin and end. Tick shifts go into
                        // GlobalTick here; frame shifts are added later to the computed Frame.
                        bgen.GlobalTick = Pattern.Begin.GlobalTick + Pattern.Begin.ShiftTick;
                        endpos = new SMF.Position( Pattern.End.smf );
                        endpos.GlobalTick = Pattern.End.GlobalTick + Pattern.End.ShiftTick;

                        // 繰り返し数だけ
                        for( r = 1; r <= Pattern.Repeat; r++ )
                        {
                            // 始点
                            Bone = new MMD.VMD.Bone();
                            Bone.SetName( Pose.Name.ToString() );
                            // Each pass writes one key at the current begin, so Repeat 3 gives
                            // keys at begin, begin+Step and begin+2·Step. A Repeat of zero or less
                            // writes none.
                            Bone.FrameNo = ( uint )( bgen.Frame + Pattern.Begin.ShiftFrame );
                            Bone.Pose.Trans.X = Pose.Trans.X;
                            Bone.Pose.Trans.Y = Pose.Trans.Y;
                            Bone.Pose.Trans.Z = Pose.Trans.Z;
                            Bone.Pose.Rot.X = Pose.Rot.X;
                            Bone.Pose.Rot.Y = Pose.Rot.Y;
                            Bone.Pose.Rot.Z = Pose.Rot.Z;
                            Bone.Pose.Rot.W = Pose.Rot.W;
                            Vmd.Bone.Add( Bone );

                            // 長くする場合は終点も
                            if( Pattern.NoLength == false )
                            {
                                // With NoLength false, a second key with the same pose is written
                                // at the end position, which holds the pose over the span.
                                Bone = new MMD.VMD.Bone();
                                Bone.SetName( Pose.Name.ToString() );
                                Bone.FrameNo = ( uint )( endpos.Frame + Pattern.End.ShiftFrame );
                                Bone.Pose.Trans.X = Pose.Trans.X;
                                Bone.Pose.Trans.Y = Pose.Trans.Y;
                                Bone.Pose.Trans.Z = Pose.Trans.Z;
                                Bone.Pose.Rot.X = Pose.Rot.X;
                                Bone.Pose.Rot.Y = Pose.Rot.Y;
                                Bone.Pose.Rot.Z = Pose.Rot.Z;
                                Bone.Pose.Rot.W = Pose.Rot.W;
                                Vmd.Bone.Add( Bone );
                            }

                            // 次の始点と終点を決定
                            bgen.Add( Pattern.Step );
                            endpos.Add( Pattern.Step );
                        }
                    }
                }
            }

            // Patterns that are not VPD add no keys, so a model without any VPD patterns still
            // saves an item carrying only its name.
            Vmd.Save( f );
        }

        // パターン追加
        public void AddPattern( Pattern e )
        {
            Patterns.Add( e );
            // UpdateRectangle reads the pattern's timeline and Begin, so both must be set before
            // the pattern is added.
            e.UpdateRectangle();

            e.Model = this;
        }

        // Top変更時
        protected override void OnTopChanged( int _Shift )
        {
            int i;
            Pattern P;

            // すべてのパターンをずらす
            for( i = 0; i < Patterns.Count; i++ )
            {
                P = ( Pattern ) Patterns[ i ];
                // Each pattern's top changes by _Shift minus m_Top. With _Shift 50 and m_Top 30,
                // every pattern's Top grows by 20.
                P.Top = P.Top + _Shift - m_Top;
            }
        }
    }
}
