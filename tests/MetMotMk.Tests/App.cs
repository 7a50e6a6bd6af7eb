using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

// The program's windows share Mono's one window system: one test at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace MetMotMk.Tests
{
	/// <summary>
	/// Starts the program as Main starts it, with a MetMotMk.ini beside the exe whose version check
	/// is manual, reaches its private members, and answers the modal dialogs that it shows.
	/// </summary>
	static class App
	{
		const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

		public static Form1 Start(params string[] args)
		{
			File.WriteAllText(Path.Combine(Application.StartupPath, "MetMotMk.ini"), "[VERSION]\nFREQUENCY=0\n");
			Form1 form = new Form1(args);
			form.Show();
			Application.DoEvents();
			return form;
		}

		public static void Close(Form1 form)
		{
			form.Dispose();
			File.Delete(Path.Combine(Application.StartupPath, "MetMotMk.ini"));
		}

		public static T Field<T>(object target, string name)
		{
			return (T)target.GetType().GetField(name, Members).GetValue(target);
		}

		public static void SetField(object target, string name, object value)
		{
			target.GetType().GetField(name, Members).SetValue(target, value);
		}

		public static object Call(object target, string name, params object[] args)
		{
			MethodInfo method = target.GetType().GetMethods(Members).First(m => m.Name == name && m.GetParameters().Length == args.Length);
			return method.Invoke(target, args);
		}

		/// <summary>
		/// Runs open, and gives the innermost modal window that it shows, each time one is waiting,
		/// to the next answer; a window left over is closed. Returns the windows' captions.
		/// </summary>
		public static List<string> Answer(Action open, params Action<Form>[] answers)
		{
			var captions = new List<string>();
			var timers = new List<Timer>();
			var busy = new HashSet<Form>();
			EventHandler tick = null;
			tick = (sender, e) =>
			{
				Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && !busy.Contains(f));
				if (top == null)
				{
					return;
				}
				busy.Add(top);
				captions.Add(top.Text);
				((Timer)sender).Stop();
				// A fresh timer answers a window that this answer opens in turn.
				var next = new Timer { Interval = 50 };
				next.Tick += tick;
				timers.Add(next);
				next.Start();
				Action<Form> answer = captions.Count <= answers.Length ? answers[captions.Count - 1] : (f => f.Close());
				answer(top);
				busy.Remove(top);
			};
			var first = new Timer { Interval = 50 };
			first.Tick += tick;
			timers.Add(first);
			first.Start();
			try
			{
				open();
			}
			finally
			{
				foreach (Timer timer in timers)
				{
					timer.Stop();
					timer.Dispose();
				}
			}
			return captions;
		}

		/// <summary>
		/// Clicks the named button of a dialog.
		/// </summary>
		public static void Click(Form dialog, string button)
		{
			Field<Button>(dialog, button).PerformClick();
		}
	}
}
