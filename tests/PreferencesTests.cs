/*
 * Checks that OK saves a file that both a new Preferences and a restarted bar read back. It also
 * checks that Cancel or Close keep the saved values and leave the same window reusable.
 */
using System;
using System.IO;
using System.Windows.Forms;
using NUnit.Framework;

namespace ClipboardX.Tests
{
	/// <summary>
	/// The Preferences window and file.
	/// </summary>
	[TestFixture]
	public class PreferencesTests : BarTest
	{
		[Test]
		public void okSavesWhatNextStartUses()
		{
			this.start();
			this.bar.ContextMenu.MenuItems[0].PerformClick();	// Preferences
			Preferences prefs = this.bar.prefs;
			Assert.IsTrue(prefs.Visible);
			// The first NumericUpDown is the buffer count and the first CheckBox is clear on
			// paste, following the constructor's row order.
			find<NumericUpDown>(prefs, 0).Value = 3;
			find<CheckBox>(prefs, 0).Checked = true;	// clear on paste
			((Button) prefs.AcceptButton).PerformClick();

			Assert.IsFalse(prefs.Visible);
			Assert.IsTrue(prefs.r_clear_on_paste);
			Preferences loaded = new Preferences();
			Assert.AreEqual(3, loaded.r_no_of_buffers);
			Assert.IsTrue(loaded.r_clear_on_paste);
			Assert.IsFalse(loaded.r_kbd_support);
			// Fields left unedited are saved with their defaults.
			Assert.AreEqual((int) Native.MY_RIGHT, loaded.r_dock_edge);
			this.bar.Dispose();
			this.start();
			Assert.AreEqual(3, this.buttons().Length);
		}

		[Test]
		public void cancelAndCloseDropEditsAndWindowOpensAgain()
		{
			File.WriteAllText(prefsFile, "r_no_of_buffers=4\n");
			Preferences prefs = new Preferences();
			prefs.Show();
			find<NumericUpDown>(prefs, 0).Value = 7;
			((Button) prefs.CancelButton).PerformClick();
			Assert.IsFalse(prefs.Visible);
			// Cancel leaves the file exactly as it was written.
			Assert.AreEqual("r_no_of_buffers=4\n", File.ReadAllText(prefsFile));
			Assert.AreEqual(4, prefs.r_no_of_buffers);

			prefs.Show();
			Assert.AreEqual(4, find<NumericUpDown>(prefs, 0).Value);
			find<NumericUpDown>(prefs, 0).Value = 7;
			prefs.Close();
			Assert.IsFalse(prefs.IsDisposed);
			prefs.Show();
			Assert.IsTrue(prefs.Visible);
			// Reopening refills the controls from the fields, dropping the 7.
			Assert.AreEqual(4, find<NumericUpDown>(prefs, 0).Value);
			prefs.Dispose();
		}
	}
}
