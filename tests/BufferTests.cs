/*
 * Drives the bar's buttons and its message handler directly. Through button colors, the clipboard
 * and the buffers' preview text and state, it checks two things: a click on an empty button stores
 * the clipboard, and a click on a full one puts its data back.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using NUnit.Framework;

namespace ClipboardX.Tests
{
	/// <summary>
	/// The buffers: store, paste back, clear, and the hotkey message.
	/// </summary>
	[TestFixture]
	public class BufferTests : BarTest
	{
		[Test]
		public void eachBufferPastesBackItsOwnText()
		{
			this.start();
			Clipboard.Clear();
			// With an empty clipboard, clicking an empty button twice still leaves it empty.
			this.buttons()[0].clickME();
			this.buttons()[0].clickME();
			Assert.AreEqual(ClipButton.emptyColor, this.buttons()[0].BackColor);

			Clipboard.SetText("first");
			this.buttons()[0].clickME();
			Clipboard.SetText("second");
			this.buttons()[1].clickME();
			Assert.AreEqual(ClipButton.fullColor, this.buttons()[0].BackColor);
			Assert.AreEqual("first", this.bar.clipboardX.getPreviewText(0));
			CollectionAssert.Contains(this.bar.clipboardX.getAllClipTypes(0), DataFormats.UnicodeText);
			// Storing also writes each stored format to the debug log at c:\cbx.txt.
			StringAssert.Contains("Format #1: ", File.ReadAllText(@"c:\cbx.txt"));

			this.buttons()[0].clickME();
			Assert.AreEqual("first", Clipboard.GetText());
			this.buttons()[1].clickME();
			Assert.AreEqual("second", Clipboard.GetText());
			// Without clear on paste, pasting back leaves the buffer full.
			Assert.AreEqual(ClipButton.fullColor, this.buttons()[1].BackColor);
		}

		[Test]
		public void clearOnPasteEmptiesPastedBuffer()
		{
			this.start();
			// Set on the live preferences object, so it takes effect without writing the file.
			this.bar.prefs.r_clear_on_paste = true;
			Clipboard.SetText("once");
			this.buttons()[0].clickME();

			Clipboard.SetText("other");
			this.buttons()[0].clickME();
			Assert.AreEqual("once", Clipboard.GetText());
			Assert.AreEqual(ClipButton.emptyColor, this.buttons()[0].BackColor);
			Assert.AreEqual(0, this.bar.clipboardX.getBufferState(0));
		}

		[Test]
		public void clearBufferEmptiesOnlyItsBuffer()
		{
			this.start();
			Clipboard.SetText("both");
			this.buttons()[0].clickME();
			this.buttons()[1].clickME();

			this.buttons()[1].ContextMenu.MenuItems[0].PerformClick();	// Clear Buffer
			Assert.AreEqual(ClipButton.emptyColor, this.buttons()[1].BackColor);
			Assert.AreEqual("No Data", this.bar.clipboardX.getPreviewText(1));
			Assert.AreEqual("both", this.bar.clipboardX.getPreviewText(0));
		}

		private void sendHotkey(char pLetter)
		{
			// The letter goes in one unmanaged byte that the COPYDATASTRUCT points to. Both blocks
			// are freed only after WndProc returns, since the handler reads them during the call.
			IntPtr letter = Marshal.AllocHGlobal(1);
			Marshal.WriteByte(letter, (byte) pLetter);
			Native.COPYDATASTRUCT copyData = new Native.COPYDATASTRUCT();
			copyData.cbData = 1;
			copyData.lpData = letter;
			IntPtr lParam = Marshal.AllocHGlobal(Marshal.SizeOf(copyData));
			Marshal.StructureToPtr(copyData, lParam, false);
			// WndProc is protected, so it is reached through BarTest.invoke's reflection.
			invoke(this.bar, "WndProc", Message.Create(this.bar.Handle, 0x004A, IntPtr.Zero, lParam));
			Marshal.FreeHGlobal(lParam);
			Marshal.FreeHGlobal(letter);
		}

		[Test]
		public void hotkeyLetterClicksItsButtonOrNextFreeBuffer()
		{
			this.start();
			Clipboard.SetText("by key");
			this.sendHotkey('B');
			Assert.AreEqual("by key", this.bar.clipboardX.getPreviewText(1));
			Assert.AreEqual("No Data", this.bar.clipboardX.getPreviewText(0));

			// Z has no button among the five default buffers, so the data goes to the first empty
			// buffer. B is full, so that is A.
			this.sendHotkey('Z');
			Assert.AreEqual("by key", this.bar.clipboardX.getPreviewText(0));
			Assert.AreEqual(ClipButton.fullColor, this.buttons()[0].BackColor);
		}
	}
}
