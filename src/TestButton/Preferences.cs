/*
 * Holds the user's settings as public fields, fills them from a name=value file in the
 * application-data folder when constructed, and shows them in a fixed dialog for editing. The
 * constructor loads the file before building any control, and the controls are filled from the
 * fields only each time the window becomes visible, so the fields are what callers read. OK copies
 * the controls back into the fields and rewrites the whole file. Cancel and the close box only
 * hide the window, so the same instance and its fields live on.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace ClipboardX
{
	/// <summary>
	/// The user's preferences: loaded from the preferences file when created,
	/// edited in this window, saved to the file by OK.
	/// </summary>
	public class Preferences : System.Windows.Forms.Form
	{
		#region Preferences, with their defaults
		/// <summary>
		/// These public fields are both the settings and the file format: loadPrefs and savePrefs
		/// find them by reflection, so a renamed field loses its saved value and any new public
		/// field is saved and loaded without further code.
		/// </summary>
		public int r_no_of_buffers = 5;
		public bool r_clear_on_paste = false;
		public bool r_kbd_support = false;
		public bool r_dock_support = false;
		public bool r_start_minimized = false;
		/// <summary>
		/// Stored as the dock-edge combo's item index, so only 0 or 1 can be shown by the window.
		/// </summary>
		public int r_dock_edge = (int) Native.MY_RIGHT;
		#endregion

		#region Instance variables
		private System.Windows.Forms.NumericUpDown numericUpDown_Buffers;
		private System.Windows.Forms.CheckBox checkBox_ClearOnPaste;
		private System.Windows.Forms.CheckBox checkBox_KbdSupport;
		private System.Windows.Forms.CheckBox checkBox_DockSupport;
		private System.Windows.Forms.CheckBox checkBox_StartMinimized;
		private System.Windows.Forms.ComboBox comboBox_DockEdge;
		private System.Windows.Forms.Button button_OK;
		private System.Windows.Forms.Button button_Cancel;
		#endregion

		#region Constructors
		public Preferences()
		{
			// Runs before the controls exist, so loading only touches fields; the controls pick
			// the values up in Preferences_VisibleChanged.
			this.loadPrefs();

			this.numericUpDown_Buffers = new System.Windows.Forms.NumericUpDown();
			this.numericUpDown_Buffers.Minimum = 1;
			this.numericUpDown_Buffers.Maximum = 26;	// one letter a buffer
			this.addControl("Number of buffers", this.numericUpDown_Buffers, 0);
			this.checkBox_ClearOnPaste = this.addCheckBox("Clear on paste", 1);
			this.checkBox_KbdSupport = this.addCheckBox("Keyboard support", 2);
			this.checkBox_DockSupport = this.addCheckBox("Docking", 3);
			this.checkBox_StartMinimized = this.addCheckBox("Start minimized", 4);
			this.comboBox_DockEdge = new System.Windows.Forms.ComboBox();
			this.comboBox_DockEdge.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBox_DockEdge.Items.AddRange(new object[] {"Left", "Right"});	// Native.MY_LEFT, MY_RIGHT
			this.addControl("Dock edge", this.comboBox_DockEdge, 5);

			this.button_OK = new System.Windows.Forms.Button();
			this.button_OK.Text = "OK";
			this.button_OK.Location = new Point(60, 200);
			this.button_OK.Click += new EventHandler(this.button_OK_Click);
			this.button_Cancel = new System.Windows.Forms.Button();
			this.button_Cancel.Text = "Cancel";
			this.button_Cancel.Location = new Point(150, 200);
			this.button_Cancel.Click += new EventHandler(this.button_Cancel_Click);
			this.Controls.AddRange(new Control[] {this.button_OK, this.button_Cancel});

			this.AcceptButton = this.button_OK;
			this.CancelButton = this.button_Cancel;
			this.ClientSize = new Size(240, 235);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "ClipboardX Preferences";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Preferences_Closing);
			this.VisibleChanged += new EventHandler(this.Preferences_VisibleChanged);
		}

		private void addControl(string pText, Control pControl, int pRow)
		{
			Label label = new Label();
			label.Text = pText;
			// Rows are 30 pixels apart, and each label sits 3 pixels below its control. Row 5, the
			// dock edge, lands at y 160, above the buttons at 200.
			label.Location = new Point(10, 13 + 30 * pRow);
			label.Size = new Size(110, 20);
			pControl.Location = new Point(130, 10 + 30 * pRow);
			pControl.Size = new Size(100, 20);
			this.Controls.AddRange(new Control[] {label, pControl});
		}

		private CheckBox addCheckBox(string pText, int pRow)
		{
			CheckBox checkBox = new CheckBox();
			this.addControl(pText, checkBox, pRow);
			return checkBox;
		}
		#endregion

		#region Preferences file: a name=value line a preference
		private static string getFileName()
		{
			string folder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
			return Path.Combine(folder, "ClipboardX.prefs");
		}

		private void loadPrefs()
		{
			// With no file, every field keeps its default.
			if (!File.Exists(getFileName()))
				return;
			foreach (string line in File.ReadAllLines(getFileName()))
			{
				// A line splits on every '=', so a value holding '=' gives more than two parts and
				// is skipped. Blank lines and names matching no public field are skipped too,
				// because GetField returns null for them.
				string[] pair = line.Split('=');
				FieldInfo field = typeof(Preferences).GetField(pair[0]);
				// ChangeType reads back what savePrefs wrote, such as "True" for a bool or "4" for
				// an int. A value that won't convert throws out of the constructor.
				if (field != null && pair.Length == 2)
					field.SetValue(this, Convert.ChangeType(pair[1], field.FieldType));
			}
		}

		private void savePrefs()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(getFileName()));
			StreamWriter sw = new StreamWriter(getFileName());
			// DeclaredOnly keeps fields inherited from Form out. Only the preference fields are
			// written, each through ToString, so bools come out as True or False.
			foreach (FieldInfo field in typeof(Preferences).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
				sw.WriteLine(field.Name + "=" + field.GetValue(this));
			// The writer is buffered, so the file is complete only once it is closed here.
			sw.Close();
		}
		#endregion

		#region Behaviors
		// the window opens on the preferences as they stand: edits that were not saved are dropped
		private void Preferences_VisibleChanged(object sender, System.EventArgs e)
		{
			// Hide raises this event too; only showing the window should reset the controls.
			if (!this.Visible)
				return;
			// NumericUpDown rejects values outside 1 to 26, so a loaded value out of that range
			// throws here when the window opens.
			this.numericUpDown_Buffers.Value = this.r_no_of_buffers;
			this.checkBox_ClearOnPaste.Checked = this.r_clear_on_paste;
			this.checkBox_KbdSupport.Checked = this.r_kbd_support;
			this.checkBox_DockSupport.Checked = this.r_dock_support;
			this.checkBox_StartMinimized.Checked = this.r_start_minimized;
			this.comboBox_DockEdge.SelectedIndex = this.r_dock_edge;
		}

		private void button_OK_Click(object sender, System.EventArgs e)
		{
			this.r_no_of_buffers = (int) this.numericUpDown_Buffers.Value;
			this.r_clear_on_paste = this.checkBox_ClearOnPaste.Checked;
			this.r_kbd_support = this.checkBox_KbdSupport.Checked;
			this.r_dock_support = this.checkBox_DockSupport.Checked;
			this.r_start_minimized = this.checkBox_StartMinimized.Checked;
			this.r_dock_edge = this.comboBox_DockEdge.SelectedIndex;
			// The fields are set before saving, so the file and the fields match when the window
			// hides.
			this.savePrefs();
			this.Hide();
		}

		private void button_Cancel_Click(object sender, System.EventArgs e)
		{
			this.Hide();
		}

		// closing only hides the window, so that it opens again
		private void Preferences_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Cancelling keeps the form and its fields undisposed, so its owner can Show it again.
			e.Cancel = true;
			this.Hide();
		}
		#endregion
	}
}
