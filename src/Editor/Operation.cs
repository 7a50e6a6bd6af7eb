/*
 * Undoable edit base: subclasses supply Do and Undo; Redo reruns Do.
 */
using System.Windows.Forms;

namespace Editor {
	using MMD;

	public abstract class Operation {
		public string Name;
	
		protected Form m_form;
	
		public abstract void Do();
		public abstract void Undo();
	
		public void Redo() {
			Do();
		}
	}
}
