/*
 * Stand-in for Windows' user32.dll, built as libuser32.so beside the search bar. It holds only the
 * calls that the bar makes. RegisterHotKey and UnregisterHotKey keep a table of registered hotkeys
 * and, where the display in DISPLAY opens, grab each key combination on its root window through a
 * connection of their own; a thread of the stand-in turns a press of a registered combination
 * into the WM_HOTKEY that Windows sends, posted as the ClientMessage that Mono's Windows Forms
 * reads as a posted message. With no display the table is all there is. ReleaseCapture and
 * SendMessage do nothing and succeed, since dragging a window is the window manager's work here.
 */
#include <stddef.h>
#include <poll.h>
#include <pthread.h>
#include <X11/Xlib.h>
#include <X11/keysym.h>

#define MAX_HOTKEYS 256
#define WM_HOTKEY 0x0312
#define MODIFIER_MASKS (Mod1Mask | ControlMask | ShiftMask)

static struct { void *hwnd; int id, modifiers, key; unsigned int keycode; } hotkeys[MAX_HOTKEYS];
static int hotkeyCount = 0;
static Display *display = NULL;
static int displayTried = 0;
static Atom postMessageAtom;

/* The keysym of a Windows key code that the bar can register: F1-F12, 0-9, A-Z, Back, arrows. */
static KeySym keySymOf(int key)
{
	if (key >= 0x70 && key <= 0x7B) return XK_F1 + (key - 0x70);
	if (key >= '0' && key <= '9') return XK_0 + (key - '0');
	if (key >= 'A' && key <= 'Z') return XK_a + (key - 'A');
	if (key == 0x08) return XK_BackSpace;
	if (key >= 0x25 && key <= 0x28) return XK_Left + (key - 0x25);
	return NoSymbol;
}

/* The X modifier mask of Windows' MOD_ALT (1), MOD_CONTROL (2) and MOD_SHIFT (4). */
static unsigned int maskOf(int modifiers)
{
	return (modifiers & 1 ? Mod1Mask : 0) | (modifiers & 2 ? ControlMask : 0)
		| (modifiers & 4 ? ShiftMask : 0);
}

static void postHotkey(Window window, int id)
{
	XEvent message = { 0 };
	message.xclient.type = ClientMessage;
	message.xclient.window = window;
	message.xclient.message_type = postMessageAtom;
	message.xclient.format = 32;
	message.xclient.data.l[0] = window;
	message.xclient.data.l[1] = WM_HOTKEY;
	message.xclient.data.l[2] = id;
	message.xclient.data.l[3] = 0;
	XSendEvent(display, window, False, NoEventMask, &message);
	XFlush(display);
}

/* Reads the stand-in's connection and posts WM_HOTKEY for each press of a registered combination. */
static void *readKeys(void *unused)
{
	struct pollfd connection = { ConnectionNumber(display), POLLIN, 0 };
	XEvent event;
	int i;
	for (;;)
	{
		poll(&connection, 1, 100);
		XLockDisplay(display);
		while (XPending(display))
		{
			XNextEvent(display, &event);
			if (event.type == KeyPress)
				for (i = 0; i < hotkeyCount; i++)
					if (hotkeys[i].keycode == event.xkey.keycode
						&& maskOf(hotkeys[i].modifiers) == (event.xkey.state & MODIFIER_MASKS))
						postHotkey((Window)hotkeys[i].hwnd, hotkeys[i].id);
		}
		XUnlockDisplay(display);
	}
	return NULL;
}

/* Opens the stand-in's connection and starts its reader on first use, then locks the connection. */
static void lockDisplay(void)
{
	pthread_t reader;
	if (!displayTried)
	{
		displayTried = 1;
		XInitThreads();
		display = XOpenDisplay(NULL);
		if (display)
		{
			postMessageAtom = XInternAtom(display, "_SWF_PostMessageAtom", False);
			pthread_create(&reader, NULL, readKeys, NULL);
			pthread_detach(reader);
		}
	}
	if (display)
		XLockDisplay(display);
}

static void unlockDisplay(void)
{
	if (display)
	{
		XFlush(display);
		XUnlockDisplay(display);
	}
}

/* Refuses a key combination that is already taken, by any window. */
int RegisterHotKey(void *hwnd, int id, int modifiers, int key)
{
	KeySym symbol = keySymOf(key);
	int i;
	for (i = 0; i < hotkeyCount; i++)
		if (hotkeys[i].modifiers == modifiers && hotkeys[i].key == key)
			return 0;
	if (hotkeyCount == MAX_HOTKEYS)
		return 0;
	lockDisplay();
	hotkeys[hotkeyCount].hwnd = hwnd;
	hotkeys[hotkeyCount].id = id;
	hotkeys[hotkeyCount].modifiers = modifiers;
	hotkeys[hotkeyCount].key = key;
	hotkeys[hotkeyCount].keycode = 0;
	if (display && symbol != NoSymbol)
	{
		hotkeys[hotkeyCount].keycode = XKeysymToKeycode(display, symbol);
		XGrabKey(display, hotkeys[hotkeyCount].keycode, maskOf(modifiers), DefaultRootWindow(display),
			False, GrabModeAsync, GrabModeAsync);
	}
	hotkeyCount++;
	unlockDisplay();
	return 1;
}

/* Refuses an id that this window has not registered. */
int UnregisterHotKey(void *hwnd, int id)
{
	int i;
	for (i = 0; i < hotkeyCount; i++)
		if (hotkeys[i].hwnd == hwnd && hotkeys[i].id == id)
		{
			lockDisplay();
			if (display && hotkeys[i].keycode)
				XUngrabKey(display, hotkeys[i].keycode, maskOf(hotkeys[i].modifiers),
					DefaultRootWindow(display));
			hotkeys[i] = hotkeys[--hotkeyCount];
			unlockDisplay();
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
