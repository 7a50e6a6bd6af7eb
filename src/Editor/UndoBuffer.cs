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
			Take(m_undo, m_redo)?.Undo();
		}

		/// <summary>
		/// Redoes the newest operation undone; nothing when there is none.
		/// </summary>
		public void Redo() {
			Take(m_redo, m_undo)?.Redo();
		}

		public string GetUndoName() {
			return Last(m_undo)?.Name;
		}

		public string GetRedoName() {
			return Last(m_redo)?.Name;
		}

		// from の最新の操作を to に移す
		private static Operation Take(ArrayList from, ArrayList to) {
			Operation op = Last(from);
			if (op != null) {
				from.RemoveAt(from.Count - 1);
				to.Add(op);
			}
			return op;
		}

		private static Operation Last(ArrayList list) {
			return list.Count > 0 ? (Operation)list[list.Count - 1] : null;
		}
	}
}
