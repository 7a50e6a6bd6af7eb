/*
 * Undoable edits to a view's tempo and beat tables, each built as an Operation whose Do applies
 * the change and whose Undo reverses it using values captured in the constructor. Tempo edits
 * change two things in step: the event list shown by the SMFView form (at m_track, m_listIndex)
 * and smf.TempoChanges, then rebuild the frame table with CalcFrameAtTempoTable. Beat edits change
 * only smf.BeatChanges, rebuild the tick table, then ask the form to refresh its beat table and
 * timeline. Undo relies on the lists being exactly as Do left them, so operations must be undone
 * in reverse order.
 */
using System.Windows.Forms;
using Editor;

namespace MetMotMk.Edit
{
public class DeleteTempo : Operation {
	private TimeLine m_timeline;
	private int m_track;
	private int m_listIndex;
	private int m_tempoIndex;
	private SMF.Event m_ev;
	private SMF.Position m_pos;
	private SMF.TempoChange m_tc;

	public DeleteTempo(Form frm, TimeLine timeline, int track, int listIndex, int tempoIndex, SMF.Event ev, SMF.Position pos) {
		Name         = "テンポ削除";
		m_form       = frm;
		m_timeline   = timeline;
		m_track      = track;
		m_listIndex  = listIndex;
		m_tempoIndex = tempoIndex;
		m_ev         = ev;
		m_pos        = pos;
		// The removed tempo entry is read here, not in Do, so Undo can put the same object back;
		// tempoIndex must therefore be valid when the operation is built, before Do runs.
		m_tc         = (SMF.TempoChange)m_timeline.smf.TempoChanges[m_tempoIndex];
	}

	public override void Do() {
		SMFView frm = null;
		// m_form must be an SMFView; any other Form makes this cast throw InvalidCastException.
		frm = (SMFView)m_form;
		frm.RemoveEvent(m_track, m_listIndex);
		m_timeline.smf.TempoChanges.RemoveAt(m_tempoIndex);
		// The frame table is rebuilt only after the list change, so it reflects the list without
		// the removed entry.
		m_timeline.smf.CalcFrameAtTempoTable();
	}

	public override void Undo() {
		SMFView frm = null;
		frm = (SMFView)m_form;
		// Inserting at the original indices restores the earlier order, because the removal in Do
		// shifted later items down by one.
		frm.InsertEvent(m_track, m_listIndex, m_ev);
		m_timeline.smf.TempoChanges.Insert(m_tempoIndex, m_tc);
		m_timeline.smf.CalcFrameAtTempoTable();
	}
}

public class DeleteBeat : Operation {
	private TimeLine m_timeline;
	private int m_track;
	private int m_listIndex;
	private int m_beatIndex;
	private SMF.Event m_ev;
	private SMF.Position m_pos;
	private SMF.BeatChange m_bc;

	public DeleteBeat(Form frm, TimeLine timeline, int track, int listIndex, int beatIndex, SMF.Event ev, SMF.Position pos) {
		Name         = "拍子削除";
		m_form       = frm;
		m_timeline   = timeline;
		m_track      = track;
		m_listIndex  = listIndex;
		m_beatIndex  = beatIndex;
		m_ev         = ev;
		m_pos        = pos;
		// Captured before deletion for the same reason as in DeleteTempo: Undo reinserts this
		// exact object at m_beatIndex.
		m_bc         = (SMF.BeatChange)m_timeline.smf.BeatChanges[m_beatIndex];
	}

	public override void Do() {
		SMFView frm = null;
		frm = (SMFView)m_form;
		m_timeline.smf.BeatChanges.RemoveAt(m_beatIndex);
		// The tick table is rebuilt before the form refreshes, so UpdateBeatTable and
		// UpdateTimeline draw from the new data.
		m_timeline.smf.CalcTickAtBeatTable();
		frm.UpdateBeatTable();
		frm.UpdateTimeline();
	}

	public override void Undo() {
		SMFView frm = null;
		frm = (SMFView)m_form;
		m_timeline.smf.BeatChanges.Insert(m_beatIndex, m_bc);
		m_timeline.smf.CalcTickAtBeatTable();
		frm.UpdateBeatTable();
		frm.UpdateTimeline();
	}
}

public class InsertTempo : Operation {
	private TimeLine m_timeline;
	private int m_track;
	private int m_listIndex;
	private int m_tempoIndex;
	private SMF.Event m_ev;
	private SMF.Position m_pos;
	private SMF.TempoChange m_tc;

	/// <summary>
	/// Unlike DeleteTempo, the tempo entry to insert comes from the caller, because it is not yet
	/// in the list.
	/// </summary>
	public InsertTempo(Form frm, TimeLine timeline, int track, int listIndex, int tempoIndex, SMF.Event ev, SMF.TempoChange tc, SMF.Position pos) {
		Name         = "テンポ挿入";
		m_form       = frm;
		m_timeline   = timeline;
		m_track      = track;
		m_listIndex  = listIndex;
		m_tempoIndex = tempoIndex;
		m_ev         = ev;
		m_tc         = tc;
		m_pos        = pos;
	}

	public override void Do() {
		SMFView frm = null;
		frm = (SMFView)m_form;
		frm.InsertEvent(m_track, m_listIndex, m_ev);
		m_timeline.smf.TempoChanges.Insert(m_tempoIndex, m_tc);
		m_timeline.smf.CalcFrameAtTempoTable();
	}

	public override void Undo() {
		SMFView frm = null;
		frm = (SMFView)m_form;
		// Removing at the same indices that Do inserted at is correct only if no other edit has
		// changed those lists since Do.
		frm.RemoveEvent(m_track, m_listIndex);
		m_timeline.smf.TempoChanges.RemoveAt(m_tempoIndex);
		m_timeline.smf.CalcFrameAtTempoTable();
	}
}

public class ReplaceTempo : Operation {
	private TimeLine m_timeline;
	private int m_track;
	private int m_listIndex;
	private int m_tempoIndex;
	private SMF.Event m_new_ev;
	private SMF.Event m_old_ev;
	private SMF.Position m_pos;
	private SMF.TempoChange m_new_tc;
	private SMF.TempoChange m_old_tc;

	/// <summary>
	/// The old and new events and tempo entries all come from the caller; nothing is read from the
	/// lists, so the caller must pass what is currently stored at these indices.
	/// </summary>
	public ReplaceTempo(Form frm, TimeLine timeline, int track, int listIndex, int tempoIndex, SMF.Event old_ev, SMF.TempoChange old_tc, SMF.Event new_ev, SMF.TempoChange new_tc, SMF.Position pos) {
		Name         = "テンポ置換";
		m_form       = frm;
		m_timeline   = timeline;
		m_track      = track;
		m_listIndex  = listIndex;
		m_tempoIndex = tempoIndex;
		m_old_ev     = old_ev;
		m_old_tc     = old_tc;
		m_pos        = pos;
		m_new_ev     = new_ev;
		m_new_tc     = new_tc;
	}

	public override void Do() {
		SMFView frm = null;
		frm = (SMFView)m_form;
		frm.ReplaceEvent(m_track, m_listIndex, m_new_ev);
		// Assigning through the indexer keeps the list length unchanged, so later indices stay
		// valid for other operations.
		m_timeline.smf.TempoChanges[m_tempoIndex] = m_new_tc;
		m_timeline.smf.CalcFrameAtTempoTable();
	}

	public override void Undo() {
		SMFView frm = null;
		frm = (SMFView)m_form;
		frm.ReplaceEvent(m_track, m_listIndex, m_old_ev);
		m_timeline.smf.TempoChanges[m_tempoIndex] = m_old_tc;
		m_timeline.smf.CalcFrameAtTempoTable();
	}
}

public class InsertBeat : Operation {
	private TimeLine m_timeline;
	private int m_track;
	private int m_listIndex;
	private int m_beatIndex;
	private SMF.Event m_ev;
	private SMF.Position m_pos;
	private SMF.BeatChange m_bc;

	public InsertBeat(Form frm, TimeLine timeline, int track, int listIndex, int beatIndex, SMF.Event ev, SMF.BeatChange bc, SMF.Position pos) {
		Name         = "拍子挿入";
		m_form       = frm;
		m_timeline   = timeline;
		m_track      = track;
		m_listIndex  = listIndex;
		m_beatIndex  = beatIndex;
		m_ev         = ev;
		m_bc         = bc;
		m_pos        = pos;
	}

	public override void Do() {
		SMFView frm = null;
		frm = (SMFView)m_form;
		m_timeline.smf.BeatChanges.Insert(m_beatIndex, m_bc);
		m_timeline.smf.CalcTickAtBeatTable();
		frm.UpdateBeatTable();
		frm.UpdateTimeline();
	}

	public override void Undo() {
		SMFView frm = null;
		frm = (SMFView)m_form;
		m_timeline.smf.BeatChanges.RemoveAt(m_beatIndex);
		m_timeline.smf.CalcTickAtBeatTable();
		frm.UpdateBeatTable();
		frm.UpdateTimeline();
	}
}

public class ReplaceBeat : Operation {
	private TimeLine m_timeline;
	private int m_track;
	private int m_listIndex;
	private int m_beatIndex;
	private SMF.Event m_new_ev;
	private SMF.Event m_old_ev;
	private SMF.Position m_pos;
	private SMF.BeatChange m_new_bc;
	private SMF.BeatChange m_old_bc;

	public ReplaceBeat(Form frm, TimeLine timeline, int track, int listIndex, int beatIndex, SMF.Event old_ev, SMF.BeatChange old_bc, SMF.Event new_ev, SMF.BeatChange new_bc, SMF.Position pos) {
		Name         = "拍子置換";
		m_form       = frm;
		m_timeline   = timeline;
		m_track      = track;
		m_listIndex  = listIndex;
		m_beatIndex  = beatIndex;
		m_old_ev     = old_ev;
		m_old_bc     = old_bc;
		m_pos        = pos;
		m_new_ev     = new_ev;
		m_new_bc     = new_bc;
	}

	public override void Do() {
		SMFView frm = null;
		frm = (SMFView)m_form;
		// Swaps in place by index. Undo assigns m_old_bc back and does not check what is currently
		// stored there.
		m_timeline.smf.BeatChanges[m_beatIndex] = m_new_bc;
		m_timeline.smf.CalcTickAtBeatTable();
		frm.UpdateBeatTable();
		frm.UpdateTimeline();
	}

	public override void Undo() {
		SMFView frm = null;
		frm = (SMFView)m_form;
		m_timeline.smf.BeatChanges[m_beatIndex] = m_old_bc;
		m_timeline.smf.CalcTickAtBeatTable();
		frm.UpdateBeatTable();
		frm.UpdateTimeline();
	}
}

public class AddBeat : Operation {
	private TimeLine m_timeline;
	private int m_track;
	private int m_listIndex;
	private SMF.Event m_ev;
	private SMF.Position m_pos;
	private SMF.BeatChange m_bc;

	public AddBeat(Form frm, TimeLine timeline, int track, int listIndex, SMF.Event ev, SMF.BeatChange bc, SMF.Position pos) {
		Name         = "拍子挿入";
		m_form       = frm;
		m_timeline   = timeline;
		m_track      = track;
		m_listIndex  = listIndex;
		m_ev         = ev;
		m_bc         = bc;
		m_pos        = pos;
	}

	public override void Do() {
		SMFView frm = null;
		frm = (SMFView)m_form;
		// Add appends at the end instead of inserting at an index. For example, a list of 3
		// entries becomes 4, with the new entry at index 3.
		m_timeline.smf.BeatChanges.Add(m_bc);
		frm.UpdateBeatTable();
		frm.UpdateTimeline();
	}

	public override void Undo() {
		SMFView frm = null;
		frm = (SMFView)m_form;
		// Undo removes the last element. This removes the entry that Do added only if nothing else
		// has been appended since. In the example above, it removes index 3 (Count 4 minus 1).
		m_timeline.smf.BeatChanges.RemoveAt(m_timeline.smf.BeatChanges.Count - 1);
		frm.UpdateBeatTable();
		frm.UpdateTimeline();
	}
}

}
