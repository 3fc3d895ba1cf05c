/*
 * Checks the bar's menus, tray icon, docking and dragging. It clicks context menu items by index,
 * reads the private tray icon by reflection and calls the bar's protected event methods. The
 * indexes follow the menu order in InitializeComponent: 0 Preferences, 1 Clear All, 2 Minimize, 4
 * Dock or Undock.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;

namespace ClipboardX.Tests
{
	/// <summary>
	/// The bar itself: start, Clear All, Minimize and the tray, Dock / Undock, drag.
	/// </summary>
	[TestFixture]
	public class Form1Tests : BarTest
	{
		private NotifyIcon notifyIcon()
		{
			// cbNotifyIcon is private, so it is read by reflection.
			return (NotifyIcon) typeof(Form1).GetField("cbNotifyIcon", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(this.bar);
		}

		[Test]
		public void startOpensLetteredButtonsTrayIconAndFreshLog()
		{
			// A log left from an earlier run must be gone once the bar starts.
			File.WriteAllText(@"c:\cbx.txt", "last run");
			this.start();

			ClipButton[] clipButtons = this.buttons();
			// SetUp deletes the preferences file, so the expected count is the default of a fresh
			// Preferences.
			Assert.AreEqual(new Preferences().r_no_of_buffers, clipButtons.Length);
			for (int i = 0; i < clipButtons.Length; i++)
			{
				Assert.AreEqual(((char)('A' + i)).ToString(), clipButtons[i].Text);
				Assert.AreEqual(ClipButton.emptyColor, clipButtons[i].BackColor);
			}
			Assert.AreEqual("ClipboardX", this.notifyIcon().Text);
			Assert.IsFalse(this.notifyIcon().Visible);
			Assert.IsFalse(File.Exists(@"c:\cbx.txt"));
		}

		[Test]
		public void clearAllEmptiesEveryBuffer()
		{
			this.start();
			Clipboard.SetText("kept");
			this.buttons()[0].clickME();
			this.buttons()[2].clickME();
			Assert.AreEqual(ClipButton.fullColor, this.buttons()[2].BackColor);

			this.bar.ContextMenu.MenuItems[1].PerformClick();	// Clear All

			foreach (ClipButton clipButton in this.buttons())
			{
				Assert.AreEqual(ClipButton.emptyColor, clipButton.BackColor);
				Assert.AreEqual(0, this.bar.clipboardX.getBufferState(clipButton.TabIndex));
			}
		}

		[Test]
		public void minimizeHidesBehindTrayIconShowBringsBackExitCloses()
		{
			this.start();
			this.bar.ContextMenu.MenuItems[2].PerformClick();	// Minimize
			Assert.AreEqual(FormWindowState.Minimized, this.bar.WindowState);
			Assert.IsTrue(this.notifyIcon().Visible);

			// Tray menu item 0 brings the bar back; item 3 exits.
			this.notifyIcon().ContextMenu.MenuItems[0].PerformClick();	// Show ClipboardX...
			Assert.AreEqual(FormWindowState.Normal, this.bar.WindowState);
			Assert.IsFalse(this.notifyIcon().Visible);

			// Docking first lets the test check that exiting also undocks.
			this.bar.ContextMenu.MenuItems[4].PerformClick();	// Dock
			this.notifyIcon().ContextMenu.MenuItems[3].PerformClick();	// Exit
			Assert.IsTrue(this.bar.IsDisposed);
			Assert.IsFalse(Native.bAppDocked);
		}

		[Test]
		public void startMinimizedStartsAsTrayIcon()
		{
			File.WriteAllText(prefsFile, "r_start_minimized=True\nr_dock_support=True\n");
			// The form is never shown in a test, so OnShown is called directly. The bar's
			// Preferences read this file when the bar is constructed.
			invoke(this.start(), "OnShown", EventArgs.Empty);
			Assert.AreEqual(FormWindowState.Minimized, this.bar.WindowState);
			Assert.IsTrue(this.notifyIcon().Visible);
			// Docking is on in the file, yet starting minimized leaves the bar undocked.
			Assert.IsFalse(Native.bAppDocked);
		}

		[Test]
		public void dockThenUndockFollowsItemTextAndPreference()
		{
			this.start();
			MenuItem docking = this.bar.ContextMenu.MenuItems[4];
			Assert.AreEqual("Dock", docking.Text);

			docking.PerformClick();
			Assert.AreEqual("Undock", docking.Text);
			Assert.IsTrue(this.bar.prefs.r_dock_support);
			Assert.IsTrue(Native.bAppDocked);

			docking.PerformClick();
			Assert.AreEqual("Dock", docking.Text);
			Assert.IsFalse(this.bar.prefs.r_dock_support);
			Assert.IsFalse(Native.bAppDocked);
		}

		[Test]
		public void dragMovesBarAndSnapsToEdges()
		{
			this.start();
			Rectangle screen = Screen.AllScreens[0].WorkingArea;
			// The grab point is 10, 20 inside the bar, so each move puts the bar's top left at the
			// cursor minus that offset. For example, cursor 400, 300 gives 390, 280.
			MouseEventArgs grab = new MouseEventArgs(MouseButtons.Left, 1, 10, 20, 0);
			invoke(this.bar, "OnMouseDown", grab);

			Cursor.Position = new Point(screen.Left + 400, screen.Top + 300);
			invoke(this.bar, "OnMouseMove", grab);
			Assert.AreEqual(new Point(screen.Left + 390, screen.Top + 280), this.bar.Location);

			// Without snapping, this would leave the bar's right edge 10 pixels short of the
			// screen edge; the bar is expected flush right.
			Cursor.Position = new Point(screen.Right - this.bar.Width, screen.Top + 300);
			invoke(this.bar, "OnMouseMove", grab);
			Assert.AreEqual(new Point(screen.Right - this.bar.Width, screen.Top + 280), this.bar.Location);

			// Without snapping, the bar would land at Left + 10; it is expected at Left.
			Cursor.Position = new Point(screen.Left + 20, screen.Top + 300);
			invoke(this.bar, "OnMouseMove", grab);
			Assert.AreEqual(new Point(screen.Left, screen.Top + 280), this.bar.Location);
		}
	}
}
