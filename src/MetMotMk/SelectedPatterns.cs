/*
 * Holds the selected patterns as a PatternBuffer whose list and bounding rectangle stay in step
 * with each pattern's Selected flag. Adding sets the flag and grows the rectangle by that pattern;
 * removing clears the flag and recomputes the rectangle from the rest; Clear unsets every flag,
 * empties the list and sets all four edges to -1.
 */
using System.Windows.Forms;

namespace MetMotMk {
    using Editor;
    using MMD;

    public class SelectedPatterns : PatternBuffer{
        
        public SelectedPatterns() : base() { }

        /* パターン追加 */
        public void AddPattern(Pattern e) {
            bool l_set = false;

            // リストになければ追加
            for(int p = 0; p < this.Patterns.Count; p++) {
                // Match by reference, so adding a pattern already listed leaves one entry and
                // neither sets the flag again nor touches the rectangle.
                if ( this.Patterns[p] == e ) {
                    l_set = true;
                }
            }

            if ( ! l_set ) {
                this.Patterns.Add(e);

                e.Selected = true;

                // 矩形を更新		
                UpdateRectangle(e);
            }
        }

        /* パターン削除 */
        public void RemovePattern(Pattern e) {
            e.Selected = false;
            this.Patterns.Remove(e);

            // 矩形を更新
            UpdateRectangle();
	    }

        /* パターン削除 */
        public void RemovePatternAt(int e) {
            GetPatternAt(e).Selected = false;
            this.Patterns.RemoveAt(e);

            // 矩形を更新		
            UpdateRectangle();
        }

        /* クリア */
        public void Clear() {
            for(int p = 0; p < this.Patterns.Count; p++) {
                GetPatternAt(p).Selected = false;
            }

            this.Patterns.Clear();
            this.Left = -1;
            this.Top = -1;
            this.Right = -1;
            this.Bottom = -1;
        }
    }
}
