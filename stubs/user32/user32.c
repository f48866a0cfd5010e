/* Stand-in for the Windows user32.dll calls the program makes (Mono loads libuser32.so for
 * "user32.dll"). There are no Win32 windows here: GetWindowRect knows no window and answers
 * false, the title-bar drag message does nothing, and releasing the mouse capture succeeds. */

typedef struct { int left, top, right, bottom; } RECT;

int GetWindowRect(void *window, RECT *rect) { (void)window; (void)rect; return 0; }

int SendMessage(void *window, int message, int wParam, int lParam) { (void)window; (void)message; (void)wParam; (void)lParam; return 0; }

int ReleaseCapture(void) { return 1; }
