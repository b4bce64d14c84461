/*
 * Stand-in for Windows' user32.dll, built as libuser32.so beside the search bar. It holds only the
 * calls that the bar makes: RegisterHotKey and UnregisterHotKey keep a table of registered hotkeys
 * (the keys themselves reach the bar as WM_HOTKEY messages from whoever plays the part of Windows);
 * ReleaseCapture and SendMessage do nothing and succeed, since dragging a window is the window
 * manager's work here.
 */
#include <stddef.h>

#define MAX_HOTKEYS 256

static struct { void *hwnd; int id, modifiers, key; } hotkeys[MAX_HOTKEYS];
static int hotkeyCount = 0;

/* Refuses a key combination that is already taken, by any window. */
int RegisterHotKey(void *hwnd, int id, int modifiers, int key)
{
	int i;
	for (i = 0; i < hotkeyCount; i++)
		if (hotkeys[i].modifiers == modifiers && hotkeys[i].key == key)
			return 0;
	if (hotkeyCount == MAX_HOTKEYS)
		return 0;
	hotkeys[hotkeyCount].hwnd = hwnd;
	hotkeys[hotkeyCount].id = id;
	hotkeys[hotkeyCount].modifiers = modifiers;
	hotkeys[hotkeyCount].key = key;
	hotkeyCount++;
	return 1;
}

/* Refuses an id that this window has not registered. */
int UnregisterHotKey(void *hwnd, int id)
{
	int i;
	for (i = 0; i < hotkeyCount; i++)
		if (hotkeys[i].hwnd == hwnd && hotkeys[i].id == id)
		{
			hotkeys[i] = hotkeys[--hotkeyCount];
			return 1;
		}
	return 0;
}

int ReleaseCapture(void)
{
	return 1;
}

int SendMessage(void *hwnd, int msg, int wParam, int lParam)
{
	return 0;
}
