using System;
using System.IO;
using System.Windows.Forms;

namespace MetMotMk.Tests
{
	/// <summary>
	/// Starts the program as Main starts it, with a MetMotMk.ini whose version check is manual.
	/// </summary>
	static class App
	{
		public static Form1 Start()
		{
			File.WriteAllText(Path.Combine(Application.StartupPath, "MetMotMk.ini"), "[VERSION]\nFREQUENCY=0\n");
			Form1 form = new Form1(new string[0]);
			form.Show();
			Application.DoEvents();
			return form;
		}

		public static void Close(Form1 form)
		{
			form.Dispose();
			File.Delete(Path.Combine(Application.StartupPath, "MetMotMk.ini"));
		}
	}
}
