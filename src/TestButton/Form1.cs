using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Resources;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Win32;

using System.Text;


namespace ClipboardX 
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public partial class Form1 : System.Windows.Forms.Form
	{
		// Resource Management
		public static ResourceManager resxManager = null;
		public static Assembly thisAssembly = null;

		// Preferences
		public Preferences prefs;

		// ClipboardX
		public ClipboardX clipboardX;

		// ToolTip
		public ToolTip tooltip;

		//globals
		public  int MAX_CLIPBUTTONS;
		private static int CLIPBUTTON_WIDTH = 41;		
		private static int CLIPBUTTON_HEIGHT = 24;
		public  static int EXTRA_SPACE_X = 6;
		public  static int EXTRA_SPACE_Y = 5;
		public  static int BUTTON_OFFSET_FROM_TOP = 108;

		private const int WM_COPYDATA = 0x004A;

		/// <summary>
		/// Indexed by buffer number, matching the ClipboardX slots.
		/// </summary>
		private ClipButton[] _buttons;
		
		public static IntPtr nextClbdVwr = new IntPtr(0);


		// Members for controlling position
		private Point mouse_offset;
		private Control[] ctrlArray;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem menuItem_Preferences;
		private System.Windows.Forms.MenuItem menuItem_ClearAll;
		private System.Windows.Forms.MenuItem menuItem_Minimize;
		
		private System.Windows.Forms.MenuItem menuItem_Divider;
		private System.Windows.Forms.MenuItem menuItem_Docking;
		private System.Windows.Forms.MenuItem menuItem_Exit;
		private System.Windows.Forms.ContextMenu notifyIconMenu;
		private System.Windows.Forms.NotifyIcon cbNotifyIcon;
		private System.Windows.Forms.PictureBox pictureBox1;

		// Required designer variable.
		private System.ComponentModel.IContainer components = null;


		// AppBar members
		private bool			bAppbarRegistered = false;
		private Timer			appbarTimer = new Timer();
		public uint				appbarEdge = Native.ABE_RIGHT;
		private Native.RECT		setPOS;

		#region Initialization, la la land
		
		public Form1()
		{			
			// special initialzation before InitializeComponent()
			InitializePreferences();

			InitializeComponent();
			// Reads the resource manager and prefs, so it must run after InitializePreferences.
			InitializeNotifyIcon();

			// ToolTip eyecandy
			tooltip = new ToolTip();

			// premium feature sets
			setupPremiumFeatures();
			// Deferred to Shown so that Application.Run showing the form does not undo the
			// minimize.
			if (prefs.r_start_minimized)
				this.Shown += new EventHandler(this.menuItem_Minimize_Click);
		}
		private void setupPremiumFeatures()
		{
			// Reading Handle here creates the window handle that the hook and the appbar are
			// given.
			if (prefs.r_kbd_support)
				setupHooks(this.Handle);
			// When starting minimized, docking is left to showMe.
			if (prefs.r_dock_support && !prefs.r_start_minimized)
				initDocking();
		}

		private void initDocking()
		{
			// Maps the preference index through ABE_EDGE: 0 left, 1 right, 2 top, 3 bottom. Any
			// other value throws.
			appbarEdge = Native.ABE_EDGE[prefs.r_dock_edge];
			initAppBar(this.Handle);
			if (bAppbarRegistered)
			{
                // One-shot timer: the window moves on the next tick after setupAppBar queries the
                // position, and the tick handler stops the timer.
                appbarTimer.Interval = 1;
				appbarTimer.Tick += new EventHandler(this.TimerEventProcessor);
                setupAppBar(this.Handle);
			}
		}
		private void InitializeNotifyIcon()
		{
			cbNotifyIcon = new NotifyIcon();
			Icon iconToUse = (Icon) resxManager.GetObject("Icon");
			cbNotifyIcon.Icon = new Icon(iconToUse,iconToUse.Width,iconToUse.Height);
			cbNotifyIcon.Text = resxManager.GetString("Title");
			cbNotifyIcon.Visible = false;

			MenuItem[] scMenuItems = 
				{
					new MenuItem("Show ClipboardX...", new EventHandler(welcomeNow)),
					new MenuItem("Preferences", new EventHandler(showPreferences)),
					new MenuItem("-"),
					new MenuItem("Exit", new EventHandler(byeNow))
				};
			scMenuItems[0].DefaultItem = true;
			notifyIconMenu = new ContextMenu(scMenuItems);
			cbNotifyIcon.ContextMenu = notifyIconMenu;

			cbNotifyIcon.DoubleClick += new EventHandler(this.cbNotifyIcon_DoubleClick);

			if (prefs.r_start_minimized)
				cbNotifyIcon.Visible = true;
		}

		private void InitializePreferences()
		{
			// start debugging
			cbFile.init();
			// setup resource manager first, we need it for translated "handlers"
			setResourceManager();
			
			// create user preferences handler and load prefs from file
			prefs = new Preferences();
			
			// derive # of buttons
			this.MAX_CLIPBUTTONS = prefs.r_no_of_buffers;
			clipboardX = new ClipboardX(MAX_CLIPBUTTONS);
		}

		private static void setResourceManager()
		{
			thisAssembly = Assembly.GetExecutingAssembly();
			resxManager = new ResourceManager("ClipboardX.ClipboardX", thisAssembly);
		}
		#endregion

		#region Drag Behavior
		//Implement the MouseDown event handler. Record where the bar was
		//grabbed, as the offset MouseMove keeps from its top left hand corner.
		private void Form1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Stored negated so that adding it to the mouse position gives the form's top-left
			// corner. A grab at (10,4) with the mouse at (500,300) places the form at (490,296).
			this.mouse_offset = new Point(-e.X, -e.Y);
		}

		//Implement the MouseMove event handler. Show the ideal place for 
		//the control if it were docked.
		private void Form1_MouseMove (object sender, System.Windows.Forms.MouseEventArgs e) 
		{
			if (Native.bAppDocked)
				return;	// don't move if the app is docked

			//Test whether the left mouse button is down
			if (e.Button == MouseButtons.Left) 
			{
				Point moveTo = Control.MousePosition;
				// Snaps against the first screen's working area. Within one form width of its left
				// edge the form snaps left, and within two widths of the right edge it snaps
				// right. With width 50 and a right edge of 1920, any X above 1820 puts the form at
				// 1870.
				Rectangle workingArea = Screen.AllScreens[0].WorkingArea;
				//Offset the Location by the difference in the Mouse Location
				//and the where the top left hand corner the Form
				moveTo.Offset (mouse_offset.X, mouse_offset.Y);
				//If the New Point is within close to "docking position"
				//Snap it back to the left edge
				if (moveTo.X - workingArea.Left < this.Width)
					this.Location = new Point(workingArea.Left, moveTo.Y);

					//Else if the New Point is half way through the form
					//on the right side of the screen, then snap it back to 
					//the right edge of the screen.
				else if (moveTo.X > (workingArea.Right-(2*this.Width)))
					this.Location = new Point (workingArea.Right-this.Width, moveTo.Y);

					//Else, just move it back to the New Point 
				else 
					this.Location = moveTo;
			}
		}


		#endregion

		#region Behaviors

		private void Form1_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			uninstallHooks();
			unregisterAppBar(this.Handle);
		}

		private void menuItem_Preferences_Click(object sender, System.EventArgs e)
		{
			prefs.Show();
		}

		private void menuItem_Minimize_Click(object sender, System.EventArgs e)
		{
			this.cbNotifyIcon.Visible = true;
			this.WindowState = FormWindowState.Minimized;
			this.tooltip.Hide();
			this.hideMe();
		}
		private void menuItem_ClearAll_Click(object sender, System.EventArgs e)
		{
			this.clipboardX.clearAll();
			for (int i=0;i<MAX_CLIPBUTTONS;i++)
			{
				this._buttons[i].BackColor  = ClipButton.emptyColor;
				this._buttons[i].ForeColor  = ClipButton.fullColor;
			}
		}

		private void menuItem_Docking_Click(object sender, System.EventArgs e)
		{
			// Toggles on the shared docked flag and stores the choice in prefs, which showMe and
			// hideMe read.
			if (Native.bAppDocked == true)
			{
				prefs.r_dock_support = false;
				unregisterAppBar(this.Handle);
				this.menuItem_Docking.Text = "Dock";
			}
			else
			{
				prefs.r_dock_support = true;
				initDocking();
				this.menuItem_Docking.Text = "Undock";
			}
		}

		private void byeNow(object Sender, System.EventArgs e)
		{
			this.cbNotifyIcon.Visible = false;
			uninstallHooks();
			unregisterAppBar(this.Handle);
			this.Close();
		}

		private void showPreferences(object Sender, System.EventArgs e)
		{
			this.prefs.Show();
		}
		private void welcomeNow(object Sender, System.EventArgs e)
		{
			this.cbNotifyIcon.Visible = false;
			this.showMe();
			this.WindowState = FormWindowState.Normal;
			this.Activate();
			
		}

		private void cbNotifyIcon_DoubleClick(object Sender, System.EventArgs e)
		{
			this.showMe();
		}
		private void showMe()
		{
			Native.SetWindowPos(this.Handle, (IntPtr) Native.HWND_TOPMOST, 0, 0, 0, 0, Native.SWP_SHOWWINDOW);
			this.WindowState = FormWindowState.Normal;
			cbNotifyIcon.Visible = false;
            if (prefs.r_dock_support == true)
			{
				initAppBar(this.Handle);
				if (bAppbarRegistered)	 // if the appBar is created, then .....
				{
                    setupAppBar (this.Handle);
				}
			}
		}
		private void hideMe()
		{
			// Hiding leaves the appbar, and showMe registers it again.
			Native.SetWindowPos(this.Handle, (IntPtr) 0, 0, 0, 0, 0, Native.SWP_HIDEWINDOW);
			if (prefs.r_dock_support == true)
			{
				unregisterAppBar(this.Handle);
			}
		}

		#endregion

		#region Call out to underlying unmanaged DLL : Installation and UN-Installation of SYSTEM HOOKS
		private void setupHooks(IntPtr pApp)
		{
			if (prefs.r_kbd_support == true)
				Native.installhook(pApp);
		}

		private void uninstallHooks()
		{
			if (prefs.r_kbd_support == true)
				Native.UnHook();
		}

		#endregion

		#region redefine WndProc to receive Posted (async) Messages from DLL
		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			switch (m.Msg)
			{
				case WM_COPYDATA:
					// Sent by the keyboard hook DLL. The first payload byte is a buffer letter,
					// 'A' for buffer 0.
					Native.COPYDATASTRUCT copyData = (Native.COPYDATASTRUCT) Marshal.PtrToStructure(m.LParam, typeof(Native.COPYDATASTRUCT));
					if (copyData.cbData > 0)
					{
						char Ccode = (char) Marshal.ReadByte(copyData.lpData);
						int iCode = Ccode - 65;
						cbFile.dump("Received Data from DLL: " + Ccode + " - " + iCode.ToString());
						// Letters past the last button go to the first empty buffer. The -1
						// returned when all buffers are full is ignored.
						if (iCode >= MAX_CLIPBUTTONS)
							iCode = this.clipboardX.getNextFreeBuffer();
						if (iCode >= 0)
							this._buttons[iCode].clickME();
					}
					break;
			}
			// Every message, WM_COPYDATA included, still reaches the base handler.
			base.WndProc(ref m);
		}

		#endregion

		#region AppBar (Docking) Member Behaviors
		// intializes an Access Bar at initial undocked state (=> Hide), registered for possible Docking
		private void initAppBar(IntPtr pApp)
		{
			bAppbarRegistered = Native.RegisterAccessBar(pApp, this.appbarEdge, true);
		}

		private void setupAppBar(IntPtr pApp)
		{
			if (bAppbarRegistered)   // if the appBar is created, then .....
			{
				Rectangle workingArea = Screen.AllScreens[0].WorkingArea;

				// For top and bottom edges, setPOS keeps its previous value.
				if (this.appbarEdge == Native.ABE_LEFT)
				{
					setPOS.left = 0;
					setPOS.top = 0;
					setPOS.right = this.Width;
					setPOS.bottom = this.Height;
				}
				else if (this.appbarEdge == Native.ABE_RIGHT)
				{
					setPOS.left = workingArea.Right - this.Width;
					setPOS.top = 0;
					setPOS.right = workingArea.Right;
					setPOS.bottom = this.Height;
				}

				Native.APPBARDATA abd = new Native.APPBARDATA();
				abd.hWnd = this.Handle;
				// The shell requires cbSize to be set to the marshalled size of the struct.
				abd.cbSize = (uint) Marshal.SizeOf(abd);

				// if docking on Right or left, setupAppBar(sides)...
				Native.AppBarQuerySetPos(this.appbarEdge, ref setPOS, ref abd);
				// Set before the move happens, and it stops Form1_MouseMove from dragging the
				// form.
				Native.bAppDocked = true;
				appbarTimer.Start();
			}			
		}

		private void unregisterAppBar(IntPtr pApp)
		{
			Native.RegisterAccessBar(pApp, Native.ABE_RIGHT, false);
			Native.bAppDocked = false;
		}

		private void TimerEventProcessor(Object myObject, EventArgs myEventArgs) 
		{
			this.appbarTimer.Stop();

			// set form on the access bar
			Native.MoveWindow(this.Handle, setPOS.left, setPOS.top, (setPOS.right-setPOS.left), (setPOS.bottom-setPOS.top), true);
		}
		#endregion

		#region other static junk .......
		static private string getWindowText(IntPtr hndl)
		{
			// Titles longer than 255 characters come back truncated.
			StringBuilder buf = new StringBuilder(256);
			Native.GetWindowText(hndl,buf,256);
			return (buf.ToString());
		}


		public static string getForegroundWindow()
		{
			IntPtr hndl = Native.GetForegroundWindow();
			return getWindowText(hndl);
		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new Form1());
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// These also run from Form1_Closing and byeNow, so they can run more than once per
			// exit.
			uninstallHooks();
			unregisterAppBar(this.Handle);
			base.Dispose( disposing );
		}
	}
}
