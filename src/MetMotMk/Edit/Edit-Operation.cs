/*
 * Undoable edits of the timeline: each class captures at construction what it needs to apply and
 * reverse one change to models, patterns, pose data or song length. Do and Undo change the shared
 * TimeLine or its models and patterns, set TimeLine.Changed, then cast the stored form to
 * TimeLineForm and ask it to relayout or redraw. Several edits also take affected patterns out of
 * the form's selectedPatterns, so the selection does not hold patterns that have left the
 * timeline. Where an edit works by index or by list position, Undo relies on Do having run just
 * before it with nothing else changed in between.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace MetMotMk.Edit {
	using Editor;
	using MMD;

	/* モデル削除 ============================================================= */
	public class DeleteModel : Operation {
		/// <summary>
		/// Kept so Undo can put the very same model object back after Do removes it by index.
		/// </summary>
		Model		m_model;
		/// <summary>
		/// Undo reinserts at this position to restore order, e.g. index 2 in [A,B,C,D] removes C,
		/// and Insert(2, C) puts it back between B and D.
		/// </summary>
		int			m_modelIndex;
		TimeLine	m_timeline;
	
		public DeleteModel(Form form,TimeLine timeline,int modelIndex) {
			this.Name = "モデル削除";
			m_form = form;
			m_timeline = timeline;
			m_modelIndex =modelIndex;
			// The model is read from the index now, so the index must be valid when the operation
			// is built, not only when Do runs.
			m_model = (Model)timeline.Models[modelIndex];
		}
	
		public override void Do() {
			TimeLineForm f = (TimeLineForm)m_form;

			// Removal by index assumes the list matches its state at construction; on Redo it
			// follows an Undo that reinserted at this same index.
			m_timeline.Models.RemoveAt(m_modelIndex);
			m_timeline.Changed = true;
			// The removed model is deselected, and its selected patterns are dropped from the
			// form's selection below, so nothing off the timeline stays selected.
			m_model.Selected = false;

			// モデル配下のパターンが選択されていれば除去
			Pattern l_pattern;
			for (int i = 0; i < m_model.Patterns.Count; i++) {
				l_pattern = (Pattern)m_model.Patterns[i];
				if (l_pattern.Selected) {
					f.selectedPatterns.RemovePattern(l_pattern);
				}
			}

			f.ModelLayout();
			// The model menu is turned off because the model just deleted has been deselected.
			f.SetModelMenuEnabled(false);
			f.UpdateTimeLine();
		}
	
		public override void Undo() {
			TimeLineForm f = (TimeLineForm)m_form;
	
			// Insert at the saved index restores the original order; the model stays deselected
			// and its patterns are not reselected.
			m_timeline.Models.Insert(m_modelIndex,m_model);
			m_timeline.Changed = true;
	
			f.ModelLayout();
			f.UpdateTimeLine();
		}
	}
	

	/* モデル追加 ============================================================= */
	public class AddModel : Operation {
		Model		m_model;
		TimeLine	m_timeline;
	
		public AddModel(Form form,TimeLine timeline,Model model) {
			this.Name = "モデル追加";
			m_form = form;
			m_timeline = timeline;
			// The same instance is kept, so Undo removes it by reference wherever it sits in the
			// list.
			m_model =model;
		}
	
		public override void Do() {
			TimeLineForm f = (TimeLineForm)m_form;

			m_timeline.Models.Add(m_model);
			m_timeline.Changed = true;
	
			f.ModelLayout();
			f.UpdateTimeLine();
		}
	
		public override void Undo() {
			TimeLineForm f = (TimeLineForm)m_form;

			// Remove by reference takes out this model object, not whatever is last in the list.
			m_timeline.Models.Remove(m_model);
			m_model.Selected = false;
			m_timeline.Changed = true;

			// モデル配下のパターンが選択されていれば除去
			Pattern l_pattern;
			for (int i = 0; i < m_model.Patterns.Count; i++) {
				l_pattern = (Pattern)m_model.Patterns[i];
				if (l_pattern.Selected) {
					f.selectedPatterns.RemovePattern(l_pattern);
				}
			}

			f.ModelLayout();
			f.SetModelMenuEnabled(false);
			f.UpdateTimeLine();
		}
	}


	/** モデル枠：高さ変更　******************************************/
	public class ModelResize : Operation {

		Model m_model;
		TimeLine m_timeline;
		/// <summary>
		/// Both heights are stored as absolute values, so Do and Undo just assign them rather than
		/// apply a difference.
		/// </summary>
		int m_old_height;
		int m_new_height;

		public ModelResize(Form form,TimeLine timeline,Model model ,int old_height ,int new_height) {
			this.Name = "モデル枠高さ変更";
			m_form = form;
			m_timeline = timeline;
			m_model = model;
			m_old_height = old_height;
			m_new_height = new_height;
		}

		public override void Do() {
			TimeLineForm f = (TimeLineForm)m_form;
			m_timeline.Changed = true;
			// The height is set before ModelLayout so the layout is computed from the new frame
			// height.
			m_model.Height = m_new_height;
			f.ModelLayout();
			f.UpdateTimeLine();
		}
		
		public override void Undo() {
			TimeLineForm f = (TimeLineForm)m_form;
			m_timeline.Changed = true;
			m_model.Height = m_old_height;
			f.ModelLayout();
			f.UpdateTimeLine();
		}
	}

	/** モデル枠：モデル名変更　******************************************/
	public class ModelRename : Operation {

		Model m_model;
		TimeLine m_timeline;
		string m_old_name;
		string m_new_name;

		//コンストラクタ
		public ModelRename(Form form,TimeLine timeline,Model model ,string old_name ,string new_name) {
			this.Name = "モデル名変更";
			m_form = form;
			m_timeline = timeline;
			m_model = model;
			m_old_name = old_name;
			m_new_name = new_name;
		}

		public override void Do() {
			TimeLineForm f = (TimeLineForm)m_form;
			m_timeline.Changed = true;
			// Each call builds a new MMD.String from the stored text, so Do and Undo never share
			// one name object with the model.
			m_model.Name = new MMD.String( m_new_name);	// sjis
			f.UpdateTimeLine();
		}
		
		public override void Undo() {
			TimeLineForm f = (TimeLineForm)m_form;
			m_timeline.Changed = true;
			m_model.Name = new MMD.String(m_old_name);	// sjis
			f.UpdateTimeLine();
		}
	}

	/* パターン貼付け ======================================================== */
	public class PatternPaste : Operation {
		Model		m_model;
		TimeLine	m_timeline;
		
		/// <summary>
		/// The same pattern instances are added by Do and removed by Undo, so Undo takes out
		/// exactly what Do put in.
		/// </summary>
		ArrayList	m_patterns;
		/// <summary>
		/// When true, each pattern goes to the model its own Model field names; when false, all go
		/// to m_model.
		/// </summary>
		bool		m_multi_model;
	
		public PatternPaste(Form form,TimeLine timeline,Model model, ArrayList patterns, bool multi_model) {
			this.Name = "パターンのペースト";
			m_form = form;
			m_timeline = timeline;
			m_model = model;
			m_patterns = patterns;
			m_multi_model = multi_model;
		}
	
		public override void Do() {
			for (int p = 0; p < m_patterns.Count; p++) {
				Pattern pattern = (Pattern) m_patterns[p];
				if (m_multi_model) {
					pattern.Model.AddPattern(pattern);
				} else {
					m_model.AddPattern(pattern);
				}
			}
			m_timeline.Changed = true;
	
			TimeLineForm f = (TimeLineForm)m_form;
			f.UpdateTimeLine();
		}
	
		public override void Undo() {
			Pattern l_pattern = null;

			TimeLineForm f = (TimeLineForm)m_form;
			for(int p = 0; p < m_patterns.Count; p++) {
				l_pattern = (Pattern) m_patterns[p];

				// 先に選択解除
				if (l_pattern.Selected) {
					f.selectedPatterns.RemovePattern(l_pattern);
				}

				// Each pattern is removed from the model its Model field names, by reference.
				l_pattern.Model.Patterns.Remove(l_pattern);
			}
			m_timeline.Changed = true;
	
			f.UpdateTimeLine();
		}
	}
	
	
	/*ポーズファイル読込み ***/
	public class OpenVPD : Operation {
		
		Model m_model;
		Pattern m_pattern;
		TimeLine m_timeline;

		public OpenVPD(Form form ,TimeLine timeline, Model model, Pattern pattern){
			this.Name = "ポーズデータ読込";
			
			m_form = form ;
			m_model = model ;
			m_pattern = pattern ;
			m_timeline = timeline;

		}
		
		public override void Do(){
	
			TimeLineForm f = (TimeLineForm)m_form;
			
			// The loaded pattern is appended to the model; Undo removes the same instance by
			// reference.
			m_model.AddPattern(m_pattern);
			m_timeline.Changed = true;
			f.UpdateTimeLine();


		}
		
		public override void Undo(){
				
			TimeLineForm f = (TimeLineForm)m_form;

			m_model.Patterns.Remove(m_pattern);
			m_timeline.Changed = true;
			// 一応、選択解除
			if (m_pattern.Selected) {
				f.selectedPatterns.RemovePattern(m_pattern);
			}

			f.UpdateTimeLine();
		}		
	}	


	/* パターン編集 =========================================================== */
	public class PatternEdit : Operation {
		Model		m_model;
		int			m_patternIndex;
		/// <summary>
		/// Copies taken in the constructor, so later edits to the objects passed in cannot change
		/// what Do and Undo restore.
		/// </summary>
		Pattern	m_old_pattern;
		Pattern	m_new_pattern;
		TimeLine	m_timeline;

		public PatternEdit(Form form,TimeLine timeline,Model model,int patternIndex,Pattern old_pattern,Pattern new_pattern) {
			this.Name = "パターン編集";
			m_form = form;
			m_timeline = timeline;
			m_model = model;
			m_patternIndex = patternIndex;
			m_old_pattern = old_pattern.Copy();
			m_new_pattern = new_pattern.Copy();
		}

		/// <summary>
		/// The saved contents are copied into the pattern at the stored index, so the list keeps
		/// the same object and only its data changes; the index must still point at that pattern.
		/// </summary>
		public override void Do() {
			((Pattern) m_model.Patterns[m_patternIndex]).CopyFrom( m_new_pattern);
			m_timeline.Changed = true;

			TimeLineForm f = (TimeLineForm)m_form;
			f.UpdateTimeLine();
		}
	
		public override void Undo() {
			((Pattern) m_model.Patterns[m_patternIndex]).CopyFrom( m_old_pattern);
			m_timeline.Changed = true;

			TimeLineForm f = (TimeLineForm)m_form;
			f.UpdateTimeLine();
		}
	}

	class ReplaceVPD : Operation {
		TimeLine m_timeline;
		Pattern m_pattern;
		MMD.VPD.Item m_old_vpd;
		MMD.VPD.Item m_new_vpd;

		public ReplaceVPD(Form form, TimeLine timeline, Pattern pattern, MMD.VPD.Item old_vpd, MMD.VPD.Item new_vpd) {
			this.Name = "ポーズデータ置換";
			m_form = form;
			m_timeline = timeline;
			m_pattern = pattern;
			// Copies are taken here and again on each assignment below, so edits made through
			// m_pattern.vpd afterwards leave the stored items intact for a later Redo or Undo.
			m_old_vpd = old_vpd.Copy();
			m_new_vpd = new_vpd.Copy();
		}

		public override void Do() {
			m_pattern.vpd = m_new_vpd.Copy();
			m_timeline.Changed = true;

			TimeLineForm f = (TimeLineForm)m_form;
			f.UpdateTimeLine();
		}

		public override void Undo() {
			m_pattern.vpd = m_old_vpd.Copy();
			m_timeline.Changed = true;

			TimeLineForm f = (TimeLineForm)m_form;
			f.UpdateTimeLine();
		}
	}

	/* パターン移動 =========================================================== */
	public class PatternMove : Operation {
		TimeLine		m_timeline;
		/// <summary>
		/// Tick and vertical deltas; Undo subtracts what Do adds. E.g. moveTick 480 on a pattern
		/// spanning ticks 960–1920 gives 1440–2400 after Do and 960–1920 again after Undo.
		/// </summary>
		int				m_moveTick;
		int				m_moveY;
		/// <summary>
		/// The selection buffer is copied, so a later change of selection does not change which
		/// patterns Do and Undo move.
		/// </summary>
		PatternBuffer	m_selectedPatterns;
		/// <summary>
		/// When true, the copied buffer's bounding rectangle is recomputed after the move.
		/// </summary>
		bool			m_updateSelectedRectangle;
	
		public PatternMove(Form form,TimeLine timeline, int moveTick, int moveY, SelectedPatterns selectedPatterns ,bool UpdateSelectedRectangle ) {
			this.Name = "パターンの移動";
			m_form = form;
			m_timeline = timeline;
			m_moveTick = moveTick;
			m_moveY = moveY;
			m_selectedPatterns = selectedPatterns.Copy();
			m_updateSelectedRectangle = UpdateSelectedRectangle;

		}
	
		public override void Do() {
			Pattern l_pattern = null;
			for(int p = 0; p < m_selectedPatterns.Count; p++) {
				l_pattern = m_selectedPatterns.GetPatternAt(p);
				l_pattern.Top += m_moveY;
				l_pattern.Begin.GlobalTick += m_moveTick;
				l_pattern.End.GlobalTick += m_moveTick;
				// The rectangle is recomputed after Top, Begin and End change, so it matches the
				// new position.
				l_pattern.UpdateRectangle();
			}

			if( m_updateSelectedRectangle) {
				m_selectedPatterns.UpdateRectangle();
			}
			m_timeline.Changed = true;

			TimeLineForm f = (TimeLineForm)m_form;
			f.UpdateTimeLine();
		}
	
		public override void Undo() {
			Pattern l_pattern = null;
			for(int p = 0; p < m_selectedPatterns.Count; p++) {
				l_pattern = m_selectedPatterns.GetPatternAt(p);
				l_pattern.Top -= m_moveY;
				l_pattern.Begin.GlobalTick -= m_moveTick;
				l_pattern.End.GlobalTick -= m_moveTick;
				l_pattern.UpdateRectangle();
			}

			if( m_updateSelectedRectangle) {
				m_selectedPatterns.UpdateRectangle();
			}
			m_timeline.Changed = true;
	
			TimeLineForm f = (TimeLineForm)m_form;
			f.UpdateTimeLine();
		}
	}

	/* パターン削除 =========================================================== */
	public class PatternDelete : Operation {
		protected TimeLine		m_timeline;
		protected PatternBuffer	m_selectedPatterns;

		public PatternDelete(Form form,TimeLine timeline, SelectedPatterns selectedPatterns) {
			this.Name = "パターンの削除";
			m_form = form;
			m_timeline = timeline;
			// The selection is copied and then cleared, so the patterns about to be deleted start
			// out deselected.
			m_selectedPatterns = selectedPatterns.Copy();
			selectedPatterns.Clear();
		}
	
		/// <summary>
		/// Sets nothing; a subclass using this constructor must fill m_form, m_timeline and
		/// m_selectedPatterns itself.
		/// </summary>
		protected PatternDelete() {
			// for PatternCut
		}
	
		public override void Do() {
			Pattern l_pattern = null;
			for (int p = 0; p < m_selectedPatterns.Count; p++) {
				l_pattern = m_selectedPatterns.GetPatternAt(p);
				// やり直しの前に選び直されていれば選択解除
				if (l_pattern.Selected) {
					((TimeLineForm)m_form).selectedPatterns.RemovePattern(l_pattern);
				}
				l_pattern.Model.Patterns.Remove(l_pattern);
			}
			m_timeline.Changed = true;
	
			TimeLineForm f = (TimeLineForm)m_form;
			f.UpdateTimeLine();
		}
	
		public override void Undo() {
			Pattern l_pattern = null;
			for (int p = 0; p < m_selectedPatterns.Count; p++) {
				l_pattern = m_selectedPatterns.GetPatternAt(p);
				// Add appends, so each restored pattern lands at the end of its model's Patterns
				// list rather than at its former position.
				l_pattern.Model.Patterns.Add(l_pattern);
			}
			m_timeline.Changed = true;
	
			TimeLineForm f = (TimeLineForm)m_form;
			f.UpdateTimeLine();
		}
	}

	
	/* パターンカット ========================================================= */
	public class PatternCut : PatternDelete {
		/// <summary>
		/// Same setup as the public PatternDelete constructor with a different Name; Do and Undo
		/// are inherited unchanged.
		/// </summary>
		public PatternCut(Form form,TimeLine timeline, SelectedPatterns selectedPatterns) {
			this.Name = "パターンのカット";
			m_form = form;
			m_timeline = timeline;
			m_selectedPatterns = selectedPatterns.Copy();
			selectedPatterns.Clear();
		}
	}

	/* 曲の長さの変更 ========================================================= */
	class SetSongLength : Operation {
		protected TimeLine		m_timeline;
		protected int m_old_maxTick;
		protected int m_new_maxTick;

		public SetSongLength(Form form,TimeLine timeline, int maxTick) {
			this.Name = "曲の長さの変更";
			m_form = form;
			m_timeline = timeline;
			// The old length is read from the timeline's current MaxTick, so the operation must be
			// built before the length is changed.
			m_old_maxTick = timeline.smf.MaxTick;
			m_new_maxTick = maxTick;
		}
	
		public override void Do() {
			TimeLineForm f = (TimeLineForm) m_form;

			m_timeline.smf.MaxTick = m_new_maxTick;
			m_timeline.Changed = true;
			
			// The timeline width is set from the new MaxTick before the redraw and the song length
			// display update.
			f.SetPicTimeLineWidth();
			f.UpdateTimeLine();
			f.UpdateSongLength();
		}
	
		public override void Undo() {
			TimeLineForm f = (TimeLineForm) m_form;

			m_timeline.smf.MaxTick = m_old_maxTick;
			m_timeline.Changed = true;

			f.SetPicTimeLineWidth();
			f.UpdateTimeLine();
			f.UpdateSongLength();
		}
	}

	/* パターンの長さの変更 ========================================================== */
	public class PatternResize : Operation {
		TimeLine m_timeline;
		int m_moveX;
		int m_old_Repeat;
		int m_new_Width;
		Pattern m_Pattern;

		//コンストラクタ
		public PatternResize(Form form,TimeLine timeline, int moveX, Pattern pattern) {
			this.Name = "パターンのリサイズ";
			m_form = form;
			m_timeline = timeline;
			m_moveX = moveX;
			m_Pattern = pattern;
			m_old_Repeat = m_Pattern.Repeat;
			// Target width is the current width plus the drag offset, e.g. width 100 with moveX
			// -30 gives 70; it is computed once, so Redo applies the same width.
			m_new_Width = m_Pattern.Width + m_moveX;
			
		}

		public override void Do() {
		
			TimeLineForm f = (TimeLineForm)m_form;
			
			// Do passes the target width to UpdateRectangle; Undo instead restores the saved
			// Repeat and recomputes the rectangle with no argument.
			m_Pattern.UpdateRectangle( m_new_Width);
			m_timeline.Changed = true;

			f.UpdateTimeLine();
		}
			
		public override void Undo() {
			
			TimeLineForm f = (TimeLineForm)m_form;
			
			m_Pattern.Repeat = m_old_Repeat;
			m_Pattern.UpdateRectangle();
			m_timeline.Changed = true;

			f.UpdateTimeLine();
		}
	}
}
