/*
 * Gathers the Win32 and helper-DLL entry points and constants the form uses for hotkeys, window
 * placement, foreground-window lookup, clipboard chaining, a system keyboard hook and docking as
 * an application bar. The structs mirror native layouts and are passed by reference or read from
 * message pointers with Marshal. bAppDocked is process-wide state: Form1's setupAppBar sets it,
 * unregisterAppBar clears it, and the drag handler will not move the form while it is set.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Text;

namespace ClipboardX
{
	/// <summary>
	/// Summary description for Native.
	/// </summary>
	public class Native
	{
		#region DLL declarations for Hotkeys
		#region Hotkeys
		/// <summary>
		/// Flags, so modifiers combine by OR, e.g. Control | Shift is 6.
		/// </summary>
		[Flags]
		public enum KeyModifiers
		{
			None = 0,
			Alt = 1,
			Control = 2,
			Shift = 4,
			Windows = 8
		}

		[DllImport("user32.dll")]
		public static extern bool RegisterHotKey(IntPtr hWnd, int id, KeyModifiers fsModifiers, Keys vk);

		[DllImport("user32.dll")]
		public static extern bool UnregisterHotKey(IntPtr hWnd, int id);

		[DllImport("kernel32")]
		public static extern IntPtr GlobalAddAtom(string lpString);

		[DllImport("kernel32")]
		public static extern IntPtr GlobalDeleteAtom(IntPtr nAtom);
		#region position form
		[DllImport("User32")]
		public static extern int SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, uint uFlags);
		#endregion

		#endregion
		#endregion

		#region DLL declarations for handling focus etc
		[DllImport("user32.dll")]
		public static extern IntPtr GetForegroundWindow();

		[DllImport("user32.dll")]
		public static extern bool SetForegroundWindow(IntPtr hWnd);

		[DllImport("user32.dll")]
		public static extern int GetWindowText(IntPtr hWnd, StringBuilder text, int count);

		[DllImport("user32.dll")]
		public static extern IntPtr DefWindowProc(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);
		#endregion

		#region DLL dcelarations for ClipboardViewer
		public static uint WM_CUT = 0x0300;
		public static uint WM_COPY = 0x0301;
		public static uint WM_PASTE = 0x0302;

		//DLL
		[DllImport("user32.dll")]
		public static extern IntPtr SetClipboardViewer(IntPtr hWnd);
		[DllImport("user32.dll")]
		public static extern bool    ChangeClipboardChain(IntPtr hWnd, IntPtr hRemoveWnd);
		#endregion

		#region DLL declarations for System hook install/deinstall

		/// <summary>
		/// Form1 passes its own window handle here when keyboard support is on and calls UnHook on
		/// close; its WndProc reads WM_COPYDATA messages whose first data byte names a buffer.
		/// </summary>
		[DllImport("KeyboardHook.dll", CallingConvention=CallingConvention.StdCall)]
		public static extern bool installhook (IntPtr hWnd);

		[DllImport("KeyboardHook.dll", CallingConvention=CallingConvention.StdCall)]
		public static extern bool UnHook ();
		#endregion

		#region DLL declaractions for handling AppBar behavior
		public static uint ABE_LEFT = 0 ;
		public static uint ABE_TOP = 1;
		public static uint ABE_RIGHT = 2;
		public static uint ABE_BOTTOM=3;
		/// <summary>
		/// Maps the preference index to an edge code in the order left, right, top, bottom, which
		/// differs from the ABE values; e.g. index 1 gives ABE_RIGHT, 2.
		/// </summary>
		public static uint[] ABE_EDGE = {ABE_LEFT, ABE_RIGHT, ABE_TOP, ABE_BOTTOM};

		public static uint MY_LEFT = 0;
		public static uint MY_RIGHT = 1;
		public static uint MY_TOP = 2;
		public static uint MY_BOTTOM = 3;

		public static bool bAppDocked = false;

		/// <summary>
		/// cbSize has to hold the struct's marshalled size before the struct is passed on, as
		/// setupAppBar sets it.
		/// </summary>
		public struct APPBARDATA
		{
			public uint cbSize;
			public IntPtr hWnd;
			public uint uCallbackMessage;
			public uint uEdge;
			public RECT rc;
			public int lParam;
		}
		/// <summary>
		/// Holds edges, not a size: Form1 takes right minus left as the width and bottom minus top
		/// as the height for MoveWindow.
		/// </summary>
		public struct RECT
		{
			public int left;
			public int top;
			public int right;
			public int bottom;
		}
		/// <summary>
		/// Form1 passes true to register the window on an edge and keeps the result, and passes
		/// false from unregisterAppBar.
		/// </summary>
		[DllImport("Appbar.dll", CallingConvention=CallingConvention.StdCall)]
		public static extern bool RegisterAccessBar
			( IntPtr hwndAccessBar, uint uiEdge, bool fRegister
			);

		[DllImport("Appbar.dll", CallingConvention=CallingConvention.StdCall)]
		public static extern bool ActivateAccessBar
			( IntPtr hwndAccessBar
			);


		/// <summary>
		/// lprc is passed by reference, so the rectangle can come back changed; Form1 later moves
		/// the window to whatever setPOS then holds.
		/// </summary>
		[DllImport("Appbar.dll", CallingConvention=CallingConvention.StdCall)]
		public static extern void AppBarQuerySetPos 
			( uint uEdge, ref RECT lprc, ref APPBARDATA pabd
			);

		[DllImport("Appbar.dll", CallingConvention=CallingConvention.StdCall)]
		public static extern void AppBarMove 
			( ref APPBARDATA pabd
			);

		[DllImport("user32")]
		public static extern bool MoveWindow(IntPtr hWnd, int x, int y, int nWidth, int nHeight, bool bRepaint);

		#endregion DLL declaractions for handling AppBarbehavior


		#region DLL declarations for Hwnd WndProc Handling
		/// <summary>
		/// Form1 reads only the first byte at lpData, and only when cbData is positive; subtracting
		/// 65 turns 'A' into buffer 0 and 'C' into 2.
		/// </summary>
		public struct COPYDATASTRUCT
		{
			public int dwData;
			public int cbData;
			public IntPtr lpData;
		}
		/// <summary>
		/// Cast to IntPtr as SetWindowPos's insert-after handle, placing the window in the topmost
		/// band.
		/// </summary>
		public static int HWND_TOPMOST = -1;
		public static uint SWP_HIDEWINDOW = 0x0080;
		public static uint SWP_SHOWWINDOW = 0x0040;
		#endregion
	}
}
