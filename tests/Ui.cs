using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using LaWin;

// The tests share LaWin's settings file and open windows: they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// Drives LaWin's windows as a user would: the window under test runs on the test's thread,
	/// and a second thread waits for the dialogs it opens, edits and clicks their controls.
	/// </summary>
	static class Ui
	{
		public static T Get<T>(object form, string field)
		{
			return (T)form.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(form);
		}

		public static T WaitFor<T>() where T : Form
		{
			for (int i = 0; i < 300; i++)
			{
				try
				{
					foreach (Form form in new ArrayList(Application.OpenForms))
					{
						if (form is T && form.Visible)
						{
							return (T)form;
						}
					}
				}
				catch (InvalidOperationException) {}
				Thread.Sleep(100);
			}
			throw new TimeoutException(typeof(T).Name + " did not open");
		}

		public static void On(Form form, MethodInvoker action)
		{
			form.Invoke(action);
		}

		/// <summary>
		/// Waits until the condition, checked on the form's thread, holds.
		/// </summary>
		public static void Until(Form form, Func<bool> condition)
		{
			for (int i = 0; i < 300 && !(bool)form.Invoke(condition); i++)
			{
				Thread.Sleep(100);
			}
		}

		/// <summary>
		/// Runs open, which shows a dialog, while user works it from another thread. Should user
		/// fail, the open windows are closed so that open returns, and the failure is thrown.
		/// </summary>
		public static void Drive(MethodInvoker open, MethodInvoker user)
		{
			Exception failure = null;
			Thread thread = new Thread(delegate()
			{
				try
				{
					user();
				}
				catch (Exception e)
				{
					failure = e;
					foreach (Form form in new ArrayList(Application.OpenForms))
					{
						form.BeginInvoke(new MethodInvoker(form.Close));
					}
				}
			});
			thread.IsBackground = true;
			thread.Start();
			open();
			thread.Join(30000);
			if (failure != null)
			{
				throw new Exception("UI step failed", failure);
			}
		}
	}

	/// <summary>
	/// Keeps LaWin's settings file as it was before each test.
	/// </summary>
	public class SettingsTest : IDisposable
	{
		static string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.xml");
		string saved = File.ReadAllText(file);

		public void Dispose()
		{
			File.WriteAllText(file, saved);
		}
	}
}
