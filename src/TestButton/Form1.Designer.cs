namespace ClipboardX
{
	partial class Form1
	{
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support: builds the bar after
		/// InitializePreferences has set MAX_CLIPBUTTONS.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.menuItem_Preferences = new System.Windows.Forms.MenuItem();
			this.menuItem_ClearAll = new System.Windows.Forms.MenuItem();
			this.menuItem_Minimize = new System.Windows.Forms.MenuItem();
			this.menuItem_Divider = new System.Windows.Forms.MenuItem();
			this.menuItem_Docking = new System.Windows.Forms.MenuItem();
			this.menuItem_Exit = new System.Windows.Forms.MenuItem();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this._buttons = new ClipButton[this.MAX_CLIPBUTTONS];
			this.SuspendLayout();
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuItem_Preferences,
				this.menuItem_ClearAll,
				this.menuItem_Minimize,
				this.menuItem_Divider,
				this.menuItem_Docking,
				this.menuItem_Exit});
			// 
			// menuItem_Preferences
			// 
			this.menuItem_Preferences.Index = 0;
			this.menuItem_Preferences.Text = "Preferences";
			this.menuItem_Preferences.Click += new System.EventHandler(this.menuItem_Preferences_Click);
			// 
			// menuItem_ClearAll
			// 
			this.menuItem_ClearAll.Index = 1;
			this.menuItem_ClearAll.Text = "Clear All";
			this.menuItem_ClearAll.Click += new System.EventHandler(this.menuItem_ClearAll_Click);
			// 
			// menuItem_Minimize
			// 
			this.menuItem_Minimize.Index = 2;
			this.menuItem_Minimize.Text = "Minimize";
			this.menuItem_Minimize.Click += new System.EventHandler(this.menuItem_Minimize_Click);
			// 
			// menuItem_Divider
			// 
			this.menuItem_Divider.Index = 3;
			this.menuItem_Divider.Text = "-";
			// 
			// menuItem_Docking
			// 
			this.menuItem_Docking.Index = 4;
			this.menuItem_Docking.Text = (this.prefs.r_dock_support ? "Undock" : "Dock");
			this.menuItem_Docking.Click += new System.EventHandler(this.menuItem_Docking_Click);
			// 
			// menuItem_Exit
			// 
			this.menuItem_Exit.Index = 5;
			this.menuItem_Exit.Text = "Exit";
			this.menuItem_Exit.Click += new System.EventHandler(this.byeNow);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(CLIPBUTTON_WIDTH + 2 * EXTRA_SPACE_X, BUTTON_OFFSET_FROM_TOP);
			this.pictureBox1.TabStop = false;
			this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseDown);
			this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseMove);
			// 
			// _buttons: one column of lettered buffers A, B, C...
			// 
			for (int i = 0; i < this.MAX_CLIPBUTTONS; i++)
			{
				this._buttons[i] = new ClipButton(this, "clipButton" + i,
					new System.Drawing.Point(EXTRA_SPACE_X, BUTTON_OFFSET_FROM_TOP + i * (CLIPBUTTON_HEIGHT + EXTRA_SPACE_Y)),
					new System.Drawing.Size(CLIPBUTTON_WIDTH, CLIPBUTTON_HEIGHT),
					((char)('A' + i)).ToString(), i, i);
			}
			// 
			// Form1
			// 
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.ClientSize = new System.Drawing.Size(CLIPBUTTON_WIDTH + 2 * EXTRA_SPACE_X,
				BUTTON_OFFSET_FROM_TOP + this.MAX_CLIPBUTTONS * (CLIPBUTTON_HEIGHT + EXTRA_SPACE_Y));
			this.Controls.Add(this.pictureBox1);
			this.Controls.AddRange(this._buttons);
			this.ContextMenu = this.contextMenu1;
			this.Name = "Form1";
			this.Text = "ClipboardX";
			this.TopMost = true;
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseDown);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseMove);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Form1_Closing);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
