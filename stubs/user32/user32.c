/* Stand-in for the Windows window functions (user32.dll) that GarvoFen calls; these machines have
   no Windows windows. Built to libuser32.so, which Mono loads for "user32.dll". Finds return 0
   (no window), the others do nothing. */
#include <stdint.h>

typedef void *HANDLE;

HANDLE FindWindow(const char *className, const char *windowName) { return 0; }
HANDLE FindWindowEx(HANDLE parent, HANDLE childAfter, const char *className, const char *windowName) { return 0; }
HANDLE GetWindowLongA(HANDLE window, int index) { return 0; }
HANDLE SetParent(HANDLE child, HANDLE newParent) { return 0; }
int ReleaseCapture(void) { return 1; }
HANDLE SendMessage(HANDLE window, int message, HANDLE wParam, HANDLE lParam) { return 0; }
unsigned int RegisterWindowMessage(const char *name) { return 0; }
HANDLE SetWindowsHookEx(int hookType, void *procedure, HANDLE module, int threadId) { return 0; }
int UnhookWindowsHookEx(HANDLE hook) { return 1; }
int CallNextHookEx(int hook, int code, HANDLE wParam, HANDLE lParam) { return 0; }
HANDLE GetWindowThreadProcessId(HANDLE window) { return 0; }
