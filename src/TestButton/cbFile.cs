/*
 * Writes debug lines to a fixed log file: init deletes any old log at startup, and each dump opens
 * the file, appends one line and closes it again.
 */
using System.Windows.Forms;

namespace ClipboardX
{
	/// <summary>
	/// Summary description for cbFile.
	/// </summary>
	public class cbFile
	{
		private static string fName = @"c:\cbx.txt";
		private static System.IO.FileInfo fout;

		public cbFile()
		{
		}

		public static void init()
		{
			fout = new System.IO.FileInfo(fName);
			if (fout.Exists)
				fout.Delete();
		}
		public static void dump(string sometext)
		{
			fout = new System.IO.FileInfo(fName);
			System.IO.StreamWriter sw = fout.AppendText();
			sw.WriteLine(sometext);
			sw.Close();
		}
	}
}
