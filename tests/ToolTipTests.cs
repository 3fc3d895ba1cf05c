/*
 * Hovers buttons by calling their protected OnMouseEnter. It reads the preview's controls in the
 * order they were added: label 0 is the letter, label 1 the text, text box 0 the tag.
 */
using System;
using System.Windows.Forms;
using NUnit.Framework;

namespace ClipboardX.Tests
{
	/// <summary>
	/// The preview beside the bar, opened as the mouse enters a button, and the tag edited in it.
	/// </summary>
	[TestFixture]
	public class ToolTipTests : BarTest
	{
		private void hover(int pButton)
		{
			invoke(this.buttons()[pButton], "OnMouseEnter", EventArgs.Empty);
		}

		[Test]
		public void previewShowsLetterTextAndTagOrNoData()
		{
			this.start();
			Clipboard.SetText("preview me");
			this.buttons()[0].clickME();

			this.hover(0);
			Assert.IsTrue(this.bar.tooltip.Visible);
			Assert.AreEqual("A", find<Label>(this.bar.tooltip, 0).Text);
			Assert.AreEqual("preview me", find<Label>(this.bar.tooltip, 1).Text);
			// A buffer with no tag yet shows this prompt.
			Assert.AreEqual("[Double Click to change Tag]", find<TextBox>(this.bar.tooltip, 0).Text);

			this.hover(1);
			Assert.AreEqual("B", find<Label>(this.bar.tooltip, 0).Text);
			// An empty buffer previews as No Data.
			Assert.AreEqual("No Data", find<Label>(this.bar.tooltip, 1).Text);
		}

		[Test]
		public void tagTypedAndEnteredIsKeptByItsBufferOnly()
		{
			this.start();
			Clipboard.SetText("tagged");
			this.buttons()[0].clickME();
			this.buttons()[1].clickME();

			this.hover(1);
			TextBox tag = find<TextBox>(this.bar.tooltip, 0);
			// The double click unlocks the box, and Enter then hands the text to buffer 1 only.
			invoke(tag, "OnDoubleClick", EventArgs.Empty);
			tag.Text = "work";
			invoke(tag, "OnKeyDown", new KeyEventArgs(Keys.Enter));

			Assert.AreEqual("work", this.bar.clipboardX.getTagText(1));
			Assert.AreEqual("[Double Click to change Tag]", this.bar.clipboardX.getTagText(0));
			this.hover(0);
			// Hovering away and back reloads the tag from the buffer, which shows it was stored
			// there.
			this.hover(1);
			Assert.AreEqual("work", tag.Text);
		}
	}
}
