/*
 * Each button stands for one numbered buffer in the ClipboardX store held by the main form, and
 * its colors show the buffer's state: the empty scheme means nothing is stored and the swapped
 * scheme means data is held. Clicking an empty button captures the system clipboard into that
 * buffer, and clicking a full one writes the buffer back to the system clipboard. Hovering fills
 * the form's tooltip with the buffer's preview, tag and image. Leaving starts a five-second timer
 * whose tick hides the tooltip again. The form's keyboard message handler reaches the same click
 * path through clickME.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ClipboardX
{
	/// <summary>
	/// Summary description for ClipButton.
	/// </summary>
	public class ClipButton : System.Windows.Forms.Button
	{
		#region Condition colors, e.g. empty, full
		/// <summary>
		/// Back color while the buffer is empty; a full buffer swaps back and fore colors, so
		/// button_Click compares BackColor with these two values to choose its action.
		/// </summary>
		public static Color emptyColor = Color.FromArgb(0,57,90);
		public static Color fullColor = Color.FromArgb(222,222,222);
		#endregion

		#region Instance variables
		private int iClip;
		private Form1 f1;
		/// <summary>
		/// Static, so one timer serves every button; each constructor replaces it with a new one,
		/// and the last one assigned is the timer that MouseEnter and MouseLeave stop and start.
		/// </summary>
		private static Timer timer;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem menuItem_Clear;
		private System.Windows.Forms.MenuItem menuItem_Save;
		#endregion

		#region Constructors
		public ClipButton()
		{
		}
		public ClipButton(Form1 pF1, string pName, Point pPoint, Size pSize, string pText, int pTabIndex, int pClip)
		{
			// assign the parent and clip
			this.f1 = pF1;
			this.Name = pName;
			this.Location = pPoint;
			this.Size = pSize;
			this.TabIndex = pTabIndex;
			this.Text = pText;
			this.BackColor = emptyColor;
			this.ForeColor = fullColor;
			// Index of this button's buffer in ClipboardX, also turned into the tooltip's letter,
			// e.g. 2 gives 'C'.
			this.iClip = pClip;

			// create the context menu
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.menuItem_Clear = new System.Windows.Forms.MenuItem();
			this.menuItem_Save = new System.Windows.Forms.MenuItem();
			this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {this.menuItem_Clear, menuItem_Save});
		
			this.menuItem_Clear.Index = 0;
			this.menuItem_Clear.Text = "Clear Buffer";
			this.menuItem_Clear.Enabled = true;
			this.menuItem_Clear.Click += new System.EventHandler(this.menuItem_Clear_Click);
		
			this.menuItem_Save.Index = 1;
			this.menuItem_Save.Text = "Save to disk";
			this.menuItem_Save.Enabled = false;
			this.ContextMenu = contextMenu1;

			this.Click += new EventHandler(this.button_Click);
			this.MouseEnter += new EventHandler(this.button_MouseEnter);
			this.MouseLeave += new EventHandler(this.button_MouseLeave);
			timer = new System.Windows.Forms.Timer();
			timer.Stop(); 
			timer.Tick += new EventHandler(this.TimerEventProcessor);
			timer.Interval = 5000;
		}

		#endregion

		#region Services
		/// <summary>
		/// Runs the click logic without a mouse; Form1's WndProc calls this when a keyboard code
		/// selects this buffer.
		/// </summary>
		public void clickME()
		{
			this.button_Click(this,EventArgs.Empty);
		}
		#endregion
		#region Behaviors

		private void menuItem_Clear_Click(object sender, System.EventArgs e)
		{
			f1.clipboardX.clearClipBoard(this.iClip);
			this.BackColor = ClipButton.emptyColor;
			this.ForeColor = ClipButton.fullColor;
		}
		private void button_Click(object sender, System.EventArgs e)
		{
			// Empty buffer: capture the system clipboard, but switch colors only if something was
			// stored, since setClipBoard leaves the slot null when the clipboard has no formats.
			if (this.BackColor == emptyColor)
			{
				f1.clipboardX.setClipBoard(this.iClip);
				if (f1.clipboardX.getClipBoard(this.iClip) != null)
				{
					this.BackColor = ClipButton.fullColor;
					this.ForeColor = ClipButton.emptyColor;
				}
			}
			else if (this.BackColor == fullColor)
			{
				DataObject iData = f1.clipboardX.getClipBoard(this.iClip);
				try
				{
					// The true argument asks Windows to keep the data on the clipboard after this
					// application exits.
					Clipboard.SetDataObject(iData, true);
					// clear the buffer if desired
					if (f1.prefs.r_clear_on_paste)
					{
						f1.clipboardX.clearClipBoard(this.iClip);
						this.BackColor = ClipButton.emptyColor;
						this.ForeColor = ClipButton.fullColor;
					}
				}
				catch (System.Runtime.InteropServices.ExternalException eException)
				{
					// A failed transfer is reported in the tooltip under this buffer's letter, and
					// the buffer and its colors stay as they were.
					f1.tooltip.setToolTip("Error: Data could not be transferred to system clipboard: " +  eException.ToString(), (char)('A' + this.iClip));
					f1.tooltip.Show();

				}
			}
		}

		private void button_MouseEnter(object sender, System.EventArgs e)
		{
			timer.Stop();
			string sTipMsg = f1.clipboardX.getPreviewText(this.iClip);
			string tagText = f1.clipboardX.getTagText(this.iClip);
			// Lets the tooltip write an edited tag back into this buffer through
			// ClipboardX.setTagText.
			ToolTip.setTagTextHandler callback = new ToolTip.setTagTextHandler(f1.clipboardX.setTagText);
			f1.tooltip.setTagCallbackFunction(iClip, callback);
			f1.tooltip.setToolTag(tagText);
			// Places the tooltip beside the bar, level with this button: to the left of the form
			// when docked right, at screen x 0 when docked left.
			if (f1.appbarEdge == Native.ABE_RIGHT)
				f1.tooltip.setToolTipPosition(new Point(f1.Left-f1.tooltip.Width, f1.Top+this.Top));
			else if (f1.appbarEdge == Native.ABE_LEFT)
				f1.tooltip.setToolTipPosition(new Point(0, f1.Top+this.Top));
		
			DataObject iData = f1.clipboardX.getClipBoard(this.iClip);
			if (iData != null)
			{
				// Only Bitmap data gets an image preview; other formats pass no image, and an
				// empty buffer makes no image call at all.
				if (iData.GetDataPresent(DataFormats.Bitmap))
				{
					Image bImage = (Image) iData.GetData(DataFormats.Bitmap);
					f1.tooltip.setImageToolTip(bImage, (char)('A' + this.iClip));
				}
				else if (iData.GetDataPresent(DataFormats.Dib))
				{
					Image bImage = (Image) iData.GetData(DataFormats.Bitmap);
					f1.tooltip.setImageToolTip(bImage, (char)('A' + this.iClip));
				}
				else if (iData.GetDataPresent(DataFormats.MetafilePict))
				{
					f1.tooltip.setImageToolTip(null, (char)('A' + this.iClip));

				}
				else
				{
					f1.tooltip.setImageToolTip(null, (char)('A' + this.iClip));
				}				
			}
			f1.tooltip.setToolTip(sTipMsg, (char)('A' + this.iClip));
			if (! f1.tooltip.Visible)
			{
				f1.tooltip.showTip();
			}
		}

		
		
		private void button_MouseLeave(object sender, System.EventArgs e)
		{
			// Hiding waits five seconds, and entering any button stops the timer first, so moving
			// between buttons keeps the tooltip open.
			timer.Start();
		}

		private void TimerEventProcessor(object sender, System.EventArgs e) 
		{
			// Ticks from any other timer are ignored; stopping first makes each leave hide the
			// tooltip only once.
			if(sender == timer) 
			{
				timer.Stop();
				if (f1.tooltip.Visible)
				{
					f1.tooltip.hideTip();
				}
			}
		}

		#endregion
	}
}
