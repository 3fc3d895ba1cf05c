using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;

namespace ClipboardX.Tests
{
	/// <summary>
	/// What the tests share: a folder of their own for the preferences file and the
	/// debug log, the bar started as Main starts it, and its events raised as Windows Forms raises them.
	/// </summary>
	public abstract class BarTest
	{
		protected static readonly string folder = Path.Combine(Path.GetTempPath(), "clipboardx-tests");
		protected static readonly string prefsFile = Path.Combine(folder, "ClipboardX.prefs");
		protected Form1 bar;

		[SetUp]
		public void clean()
		{
			Directory.CreateDirectory(folder);
			// On Unix, ApplicationData follows XDG_CONFIG_HOME, so the bar's preferences file
			// resolves to prefsFile.
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
			Environment.CurrentDirectory = folder;
			// Each test starts from the default preferences.
			File.Delete(prefsFile);
		}

		[TearDown]
		public void stop()
		{
			if (this.bar != null && !this.bar.IsDisposed)
				this.bar.Dispose();
		}

		protected Form1 start()
		{
			this.bar = new Form1();
			return this.bar;
		}

		protected ClipButton[] buttons()
		{
			ClipButton[] clipButtons = new ClipButton[this.bar.MAX_CLIPBUTTONS];
			foreach (Control control in this.bar.Controls)
				if (control is ClipButton)
					clipButtons[control.TabIndex] = (ClipButton) control;
			return clipButtons;
		}

		protected static T find<T>(Control pParent, int pIndex) where T : Control
		{
			foreach (Control control in pParent.Controls)
				if (control is T && pIndex-- == 0)
					return (T) control;
			return null;
		}

		protected static object invoke(object pTarget, string pMethod, params object[] pArgs)
		{
			// Only non-public instance methods are found, which reaches protected handlers such as
			// OnMouseDown.
			return pTarget.GetType().GetMethod(pMethod, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(pTarget, pArgs);
		}
	}
}
