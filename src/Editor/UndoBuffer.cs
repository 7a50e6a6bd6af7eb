using System.Collections;

namespace Editor {
	/// <summary>
	/// Operations that have been done, and those undone, newest last.
	/// </summary>
	public class UndoBuffer {
		private ArrayList m_undo = new ArrayList();
		private ArrayList m_redo = new ArrayList();

		/// <summary>
		/// Records an operation that has been done; what was undone can no longer be redone.
		/// </summary>
		public void Add(Operation op) {
			m_undo.Add(op);
			m_redo.Clear();
		}

		/// <summary>
		/// Undoes the newest operation done; nothing when there is none.
		/// </summary>
		public void Undo() {
			Operation op = Last(m_undo);
			if (op is null) {
				return;
			}
			m_undo.RemoveAt(m_undo.Count - 1);
			op.Undo();
			m_redo.Add(op);
		}

		/// <summary>
		/// Redoes the newest operation undone; nothing when there is none.
		/// </summary>
		public void Redo() {
			Operation op = Last(m_redo);
			if (op is null) {
				return;
			}
			m_redo.RemoveAt(m_redo.Count - 1);
			op.Redo();
			m_undo.Add(op);
		}

		public string GetUndoName() {
			return Last(m_undo)?.Name;
		}

		public string GetRedoName() {
			return Last(m_redo)?.Name;
		}

		private static Operation Last(ArrayList list) {
			return list.Count > 0 ? (Operation)list[list.Count - 1] : null;
		}
	}
}
