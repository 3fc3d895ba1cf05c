/*
 * A borderless, always-on-top window that previews one buffer at a time: the caller sets a letter,
 * preview text or image, and tag, places the window, and shows or hides it. The tag box is
 * read-only until a double click. Enter then passes the typed text, with the buffer index
 * registered by setTagCallbackFunction, through the callback and locks the box again. While a tag
 * is being edited, hideTip leaves the window open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ClipboardX
{
	/// <summary>
	/// The preview window beside the bar: a buffer's letter, its preview text
	/// or image, and its tag, which a double click lets the user change.
	/// </summary>
	public class ToolTip : System.Windows.Forms.Form
	{
		// hands a new tag to the buffer it belongs to
		public delegate void setTagTextHandler(int iClip, string tagText);

		#region Instance variables
		private System.Windows.Forms.Label label_Letter;
		private System.Windows.Forms.Label label_Text;
		private System.Windows.Forms.PictureBox pictureBox_Image;
		private System.Windows.Forms.TextBox textBox_Tag;
		/// <summary>
		/// Index of the buffer whose tag is shown, passed back unchanged to tagCallback.
		/// </summary>
		private int iClip;
		private setTagTextHandler tagCallback;
		#endregion

		#region Constructors
		public ToolTip()
		{
			this.label_Letter = new System.Windows.Forms.Label();
			this.label_Letter.Font = new Font(this.Font, FontStyle.Bold);
			this.label_Letter.Location = new Point(4, 4);
			this.label_Letter.Size = new Size(232, 18);

			this.label_Text = new System.Windows.Forms.Label();
			this.label_Text.Location = new Point(4, 24);
			this.label_Text.Size = new Size(232, 60);

			this.pictureBox_Image = new System.Windows.Forms.PictureBox();
			this.pictureBox_Image.Location = new Point(4, 86);
			this.pictureBox_Image.Size = new Size(232, 80);
			// Zoom fits the image inside the 232 by 80 box and keeps its aspect ratio.
			this.pictureBox_Image.SizeMode = PictureBoxSizeMode.Zoom;

			this.textBox_Tag = new System.Windows.Forms.TextBox();
			this.textBox_Tag.Location = new Point(4, 170);
			this.textBox_Tag.Size = new Size(232, 20);
			this.textBox_Tag.ReadOnly = true;
			this.textBox_Tag.DoubleClick += new EventHandler(this.textBox_Tag_DoubleClick);
			this.textBox_Tag.KeyDown += new KeyEventHandler(this.textBox_Tag_KeyDown);

			this.Controls.AddRange(new Control[] {this.label_Letter, this.label_Text, this.pictureBox_Image, this.textBox_Tag});
			this.BackColor = SystemColors.Info;
			this.ClientSize = new Size(240, 194);
			this.FormBorderStyle = FormBorderStyle.None;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.Manual;
			this.TopMost = true;
		}
		#endregion

		#region Services
		/// <summary>
		/// Leaves the picture box untouched, so an image set earlier stays until setImageToolTip
		/// replaces it. In the same way, setImageToolTip leaves the text label as it was.
		/// </summary>
		public void setToolTip(string text, char letter)
		{
			this.label_Letter.Text = letter.ToString();
			this.label_Text.Text = text;
		}

		public void setImageToolTip(Image image, char letter)
		{
			this.label_Letter.Text = letter.ToString();
			this.pictureBox_Image.Image = image;
		}

		public void setToolTag(string tag)
		{
			this.textBox_Tag.Text = tag;
			// Relocking here drops any unfinished edit when another buffer's tag is loaded.
			this.textBox_Tag.ReadOnly = true;
		}

		public void setTagCallbackFunction(int iClip, setTagTextHandler callback)
		{
			this.iClip = iClip;
			this.tagCallback = callback;
		}

		public void setToolTipPosition(Point pPoint)
		{
			this.Location = pPoint;
		}

		public void showTip()
		{
			this.Show();
		}

		// a tag being typed keeps the window open
		public void hideTip()
		{
			if (this.textBox_Tag.ReadOnly)
				this.Hide();
		}
		#endregion

		#region Behaviors
		private void textBox_Tag_DoubleClick(object sender, System.EventArgs e)
		{
			this.textBox_Tag.ReadOnly = false;
		}

		private void textBox_Tag_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Enter in a read-only box does nothing, so only an edit opened by a double click is
			// handed on. The callback must have been registered before that.
			if (e.KeyCode == Keys.Enter && !this.textBox_Tag.ReadOnly)
			{
				this.tagCallback(this.iClip, this.textBox_Tag.Text);
				this.textBox_Tag.ReadOnly = true;
			}
		}
		#endregion
	}
}
