/*
 * Stand-in for the Windows DLLs that Native.cs imports, for running ClipboardX under Mono:
 * user32 (window position, foreground window), KeyboardHook.dll (the system keyboard hook
 * that posts WM_COPYDATA to the bar) and Appbar.dll (the shell's app bar).
 * Only the members the program calls; each reports success and changes nothing.
 * App.config maps the DLL names onto the library built from this file.
 */

/* user32 */
int SetWindowPos(void *hWnd, void *hWndInsertAfter, int x, int y, int cx, int cy, unsigned int uFlags)
{
	return 1;
}

void *GetForegroundWindow(void)
{
	return 0;
}

int GetWindowText(void *hWnd, char *text, int count)
{
	if (count > 0)
		text[0] = 0;
	return 0;
}

int MoveWindow(void *hWnd, int x, int y, int nWidth, int nHeight, int bRepaint)
{
	return 1;
}

/* KeyboardHook.dll */
int installhook(void *hWnd)
{
	return 1;
}

int UnHook(void)
{
	return 1;
}

/* Appbar.dll */
int RegisterAccessBar(void *hwndAccessBar, unsigned int uiEdge, int fRegister)
{
	return 1;
}

void AppBarQuerySetPos(unsigned int uEdge, void *lprc, void *pabd)
{
}
