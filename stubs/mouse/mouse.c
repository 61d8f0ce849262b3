/*
 * Stand-in for Windows' user32.dll mouse_event, which the program calls in pointer mode to
 * click at the cursor. It presses and releases the mouse buttons on the X display named by
 * DISPLAY through the XTest extension. Only the left button flags are handled, the ones the
 * program passes (6 = left down | left up); as with the Windows call, dx and dy only matter
 * with the move flag, which the program does not use (it moves the cursor itself).
 * Mapped by the program's ObraTix.Tools.FastrakApiTestApplication.exe.config.
 */
#include <stdint.h>
#include <X11/Xlib.h>
#include <X11/extensions/XTest.h>

#define MOUSEEVENTF_LEFTDOWN 0x0002
#define MOUSEEVENTF_LEFTUP 0x0004

static Display *display;

void mouse_event(unsigned int flags, unsigned int dx, unsigned int dy, unsigned int data, uintptr_t extra)
{
	(void)dx; (void)dy; (void)data; (void)extra;
	if (display == NULL && (display = XOpenDisplay(NULL)) == NULL)
		return;
	if (flags & MOUSEEVENTF_LEFTDOWN)
		XTestFakeButtonEvent(display, 1, True, CurrentTime);
	if (flags & MOUSEEVENTF_LEFTUP)
		XTestFakeButtonEvent(display, 1, False, CurrentTime);
	XFlush(display);
}
