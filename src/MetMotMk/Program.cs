/*
 * Runs the main form with the command-line arguments; WinForms needs STAThread.
 */
using System;
using System.Windows.Forms;

namespace MetMotMk
{
	/// <summary>
	/// アプリケーションの開始点
	/// </summary>
	static class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			Application.Run(new Form1(args));
		}
	}
}
