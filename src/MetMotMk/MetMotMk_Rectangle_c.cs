/*
 * Keeps a rectangle whose edges and sizes stay consistent, so that Bottom equals Top plus Height
 * and Right equals Left plus Width: setting one value recomputes the dependent one. PatternBuffer
 * extends it with a list of patterns and keeps its rectangle enclosing them, with -1 edges marking
 * the empty state. Adding a pattern widens the bounds step by step. Removing one rebuilds the
 * bounds from the remaining patterns.
 */
using System;
using System.Collections;

namespace MetMotMk {
    // 矩形
    //
    // 1.0 2005/05/14
    // 矩形として必要なプロパティ
    // Top,Height,Bottom,Left,Width,Rightの各プロパティを提供
    public class Rectangle {
        #region "フィールドの宣言"
        //上
        protected int m_Top;
        //高さ
        protected int m_Height;
        //下
        protected int m_Bottom;
        //左
        protected int m_Left;
        //幅
        protected int m_Width;
        //右
        protected int m_Right;
        #endregion
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Rectangle() {
        }

        #region "プロパティ"
        //矩形の上座標
        public int Top {
            get { return m_Top; }
            set {
                //Topが更新されるとき、イベントを出す
                OnTopChanged(value);
                // The hook runs before m_Top is assigned, so an override receives the incoming
                // value while the Top property still returns the old one.
                m_Top = value;
                // Moving Top keeps Height and shifts Bottom: with Top 10 and Height 5, setting Top
                // to 20 gives Bottom 25.
                m_Bottom = m_Top + m_Height;
            }
        }
        //矩形の高さ
        public int Height {
            get { return m_Height; }
            set {
                m_Height = value;
                m_Bottom = m_Top + m_Height;
            }
        }
        //矩形の下座標
        public int Bottom {
            get { return m_Bottom; }
            set {
                m_Bottom = value;
                // Bottom moves without moving Top, and Height absorbs the change; for example, Top
                // 10 and Bottom set to 30 give Height 20.
                m_Height = m_Bottom - m_Top;
            }
        }
        //矩形の左座標
        public int Left {
            get { return m_Left; }
            set {
                m_Left = value;
                m_Right = m_Left + m_Width;
            }
        }
        //矩形の幅
        public int Width {
            get { return m_Width; }
            set {
                m_Width = value;
                m_Right = m_Left + m_Width;
            }
        }
        //矩形の右座標
        public int Right {
            get { return m_Right; }
            set {
                m_Right = value;
                // Likewise, setting Right keeps Left and recomputes Width.
                m_Width = m_Right - m_Left;
            }
        }
        #endregion
        protected virtual void OnTopChanged(int LastValue) {
            //実装側でオーバーライド
        }
    }


    // 1.0 2005/05/14
    // 選択したパターンを格納しておくクラス

    public class PatternBuffer : Rectangle {

        #region "フィールドの宣言"
        protected ArrayList Patterns;
        #endregion
        public PatternBuffer() {
            this.Patterns = new ArrayList();

            //矩形の範囲をクリア
            this.Left = -1;
            this.Top = -1;
            this.Right = -1;
            // After these four assignments all edges are -1 and Width and Height are 0.
            // UpdateRectangle treats a negative edge as not yet set.
            this.Bottom = -1;
        }

        public void AddPattern(Pattern pattern) {
            int cntPat;
            bool Exist;
            Exist = false;

            //既存のパターンかどうかを判断し、既存なら、登録しない
            for (cntPat = 0; cntPat < this.Patterns.Count; cntPat++) {
                // Patterns are compared with ==, so one already stored is not added a second time.
                if (((Pattern)this.Patterns[cntPat]) == pattern) {
                    Exist = true;
                }
            }

            //登録
            if (!Exist) {
                this.Patterns.Add(pattern);
                UpdateRectangle(pattern);
            }
        }

        /// <summary>
        /// 1つパターンを削除する
        /// </summary>
        /// <param name="pattern"></param>
        public void RemovePattern(Pattern pattern) {
            // 複数削除するかもしれないので、ループ
            for (int i = 0; i < this.Patterns.Count; i++) {
                if (((Pattern)this.Patterns[i]) == pattern) {
                    // Each removal goes through RemovePatternAt, which rebuilds the rectangle from
                    // the patterns that are left.
                    RemovePatternAt(i);
                }
            }
        }
        /// <summary>
        /// リストから指定したインデックスを消す
        /// </summary>
        /// <remarks>1.0 2005/05/14
        /// </remarks>
        public void RemovePatternAt(int index) {
            // 削除する
            this.Patterns.RemoveAt(index);

            //矩形の更新
            this.UpdateRectangle();
        }

        public void Clear() {
            this.Patterns.Clear();

            // 矩形の範囲をクリアする
            this.Left = -1;
            this.Top = -1;
            this.Right = -1;
            this.Bottom = -1;
        }

        public Pattern GetPatternAt(int argIndex) {
            return ((Pattern)this.Patterns[argIndex]);
        }

        public PatternBuffer Copy() {
            int Index;
            PatternBuffer CopyPatternBuffer = null;

            //コピー用のパターンバッファ
            CopyPatternBuffer = new PatternBuffer();

            for (Index = 0; Index < this.Patterns.Count; Index++) {
                // The copy is filled through AddPattern, so it holds the same Pattern objects but
                // computes its own rectangle fields.
                CopyPatternBuffer.AddPattern(this.GetPatternAt(Index));
            }

            return CopyPatternBuffer;
        }

        /// <summary>
        /// パターンが複数のモデルにまたがっているかどうか
        /// </summary>
        public bool MultiModel() {
            int Index;
            Pattern CurPattern = null;
            bool retval;
            Model BaseModel = null;

            retval = false;

            for (Index = 0; Index < this.Count; Index++) {
                CurPattern = GetPatternAt(Index);

                if (Index == 0) {
                    BaseModel = CurPattern.Model;
                } else {
                    // Every pattern's model is compared with the first pattern's model. Fewer than
                    // two patterns give false, and models A, A, B give true.
                    if (CurPattern.Model != BaseModel)
                        retval = true;
                }
            }

            return retval;
        }

        #region "プライベートメソッド"
        protected void UpdateRectangle(Pattern pattern) {
            //要素の大きさにあわせて、自身の矩形範囲を調整する。
            if (this.Left < 0) {
                this.Left = pattern.Left;
            } else if (pattern.Left < this.Left) {
                // 幅を先に広げて、右端を動かさない
                this.Width = this.Right - pattern.Left;
                this.Left = pattern.Left;
            }

            if (this.Top < 0) {
                this.Top = pattern.Top;
            } else if (pattern.Top < this.Top) {
                // The top edge uses the same order, so Bottom stays put.
                this.Height = this.Bottom - pattern.Top;
                this.Top = pattern.Top;
            }

            if (this.Right < 0) {
                this.Right = pattern.Right;
            } else if (pattern.Right > this.Right) {
                // Setting Right or Bottom keeps the left or top edge and grows Width or Height.
                this.Right = pattern.Right;
            }

            if (this.Bottom < 0) {
                this.Bottom = pattern.Bottom;
            } else if (pattern.Bottom > this.Bottom) {
                this.Bottom = pattern.Bottom;
            }
        }
        /// <summary>
        /// A removal can shrink the bounds, so they restart from the first pattern and widen over
        /// the others. An empty list falls back to the -1 state set by Clear.
        /// </summary>
        public void UpdateRectangle() {
            // まず、最初にインデックスのPatternで初期化。
            Pattern CurPattern = null;
            if (this.Patterns.Count > 0) {
                CurPattern = GetPatternAt(0);
                this.Left = CurPattern.Left;
                this.Top = CurPattern.Top;
                this.Right = CurPattern.Right;
                this.Bottom = CurPattern.Bottom;
                for (int i = 1; i < this.Patterns.Count; i++) {
                    UpdateRectangle(GetPatternAt(i));
                }
            } else {
                // 空になったら矩形の範囲もクリア
                this.Clear();
            }

        }
        #endregion
        #region "プロパティ"
        public int Count {
            get {
                return this.Patterns.Count;
            }
        }
        #endregion

    }
}
