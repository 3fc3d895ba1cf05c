/*
 * Holds a fixed number of clipboard buffers. Each buffer is a snapshot of the system clipboard,
 * with all its formats, the name of its first format and an editable tag. The array size is set
 * once in the constructor and buffers are addressed by index, so every per-buffer method expects 0
 * to maxButtons-1. A null slot means empty: getters then return null or a default, and clearing
 * just nulls the slot.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace ClipboardX
{
	/// <summary>
	/// Summary description for ClipboardX.
	/// </summary>
	public class ClipboardX
	{
		#region Clipboardboard List class
		/// <summary>
		/// Internal storage class
		/// Encapsulates a clipboardfull of items
		/// </summary>
		internal class clipObject
		{
			/// <summary>
			/// Only FULL is ever assigned; an empty buffer is a null slot, which getBufferState
			/// reports as EMPTY (0).
			/// </summary>
			internal enum BufferStateEnum
			{
				EMPTY = 0,
				FULL = 1
			}
			internal string iTag;
			internal DataObject iData;
			internal string iType;
			internal BufferStateEnum bufferState;
			private int ID;
			
			
			internal clipObject(int pID, DataObject pData, string pType)
			{
				ID = pID;
				iTag = "[Double Click to change Tag]";
				bufferState = BufferStateEnum.FULL;
				iData = pData;
				iType = pType;
			}
			
			/// <summary>
			/// Takes the first present format in the order RTF, DIB, HTML, plain text, so RTF and
			/// HTML previews are raw markup; anything else gets a label with the stored type name.
			/// </summary>
			internal string getPreviewText()
			{
				string sPreview;
				if (iData.GetDataPresent(DataFormats.Rtf))
				{
					sPreview = (string) iData.GetData(DataFormats.Rtf);
				}
				else if (iData.GetDataPresent(DataFormats.Dib))
				{
					sPreview = "DeviceIndependent Bitmap";
				}
				else if (iData.GetDataPresent(DataFormats.Html))
				{
					sPreview = (string) iData.GetData(DataFormats.Html);
				}
				else if (iData.GetDataPresent(DataFormats.Text))
				{
					sPreview = (string) iData.GetData(DataFormats.Text);
				}
				else
				{
					sPreview = "!Non-Text Data! (Class: " + iType + ")" ;
				}
				return sPreview;
			}

		}

		#endregion

		// Instance variables
		private clipObject[] iCBoards;
		private int maxButtons;

		//Constructor
		public ClipboardX(int pmaxButtons)
		{
			maxButtons = pmaxButtons;
			iCBoards = new clipObject[maxButtons];
		}
		
		
		// Services
		public int getNextFreeBuffer()
		{
			// Returns the lowest null slot, or -1 when all are full; e.g. with slots 0 and 1
			// filled and 2 empty it returns 2.
			int nextFreeBufferIndex;
			for (nextFreeBufferIndex=0; nextFreeBufferIndex < maxButtons; nextFreeBufferIndex++)
			{
				if (iCBoards[nextFreeBufferIndex] == null)
				{
					return nextFreeBufferIndex;
				}
			}
			// no free buffers
			return -1;
		}
		// stores a new item on the clipboard
		public void setClipBoard(int iClipID)
		{
			IDataObject iData = Clipboard.GetDataObject();
			// an empty clipboard leaves the buffer empty
			if (iData == null || iData.GetFormats().Length == 0)
				return;
			// The first format seeds the copy and becomes the buffer's type; the loop below starts
			// at 1 so it adds the remaining formats without repeating it, logging each one.
			string iType = iData.GetFormats()[0];
			string[] iTypes = iData.GetFormats();

			DataObject dat = new DataObject(iType,iData.GetData(iType));
			cbFile.dump("***********************************************");
			cbFile.dump("Application: \"" + Form1.getForegroundWindow() + "\" storing data on ClipboardX:");
			for (int i=1;i<iTypes.Length;i++)
			{
				cbFile.dump("Format #" + i + ": " + iTypes[i]);
				dat.SetData(iTypes[i],iData.GetData(iTypes[i]));
			}
			cbFile.dump("***********************************************");

			// clone a new items clipboard into our container
			this.iCBoards[iClipID] = new clipObject(iClipID, dat, iType);
		}

		/// <summary>
		/// Returns the stored object itself, so a caller shares the buffer's data rather than
		/// getting a copy.
		/// </summary>
		public DataObject getClipBoard(int iClipID)
		{
			if (iCBoards[iClipID] == null)
				return null;
			else
				return this.iCBoards[iClipID].iData;
		}

		public string getClipType(int iClipID)
		{
			if (iCBoards[iClipID] == null)
				return null;
			else
				return this.iCBoards[iClipID].iType;
		}

		public string[] getAllClipTypes(int iClipID)
		{
			if (iCBoards[iClipID] == null)
				return null;
			else
				return this.iCBoards[iClipID].iData.GetFormats();
		}

		public string getPreviewText(int iClipID)
		{
			if (iCBoards[iClipID] == null)
				return "No Data";
			else
				return iCBoards[iClipID].getPreviewText();
		}

		public int getBufferState(int iClipID)
		{
			if (iCBoards[iClipID] == null)
				return (int) clipObject.BufferStateEnum.EMPTY;
			return (int) iCBoards[iClipID].bufferState;
		}

		public string getTagText(int iClipID)
		{
			if (iCBoards[iClipID] == null)
				return null;
			else
				return this.iCBoards[iClipID].iTag;
		}
		/// <summary>
		/// A tag for an empty slot is dropped without error.
		/// </summary>
		public void setTagText(int iClipID, string tagText)
		{
			if (iCBoards[iClipID] != null)
				iCBoards[iClipID].iTag = tagText;
		}
		public void clearClipBoard(int iClipID)
		{
			// Clearing only nulls the slot; the next setClipBoard for this index fills it again.
			this.iCBoards[iClipID] = null;
		}

		public void clearAll()
		{
			for (int i=0; i < maxButtons; i++)
				iCBoards[i] = null;
		}
	}
}
