/* Stand-in for the Windows API under Mono: a desktop with no display scaling and no native child
 * windows. src/App.config maps gdi32.dll, kernel32.dll and user32.dll here with Mono dllmap lines;
 * the build compiles this file with gcc into libwin32.so beside Bot.exe. It exports each function
 * that the program imports from those three dlls. */
#include <stdint.h>

#define LOGICAL_SCREEN_HEIGHT 10
#define PHYSICAL_SCREEN_HEIGHT 117
#define ES_CONTINUOUS 0x80000000u

static uint32_t execution_state = ES_CONTINUOUS;

/* gdi32 */
int GetDeviceCaps(void *hdc, int index)
{
    if (index == LOGICAL_SCREEN_HEIGHT || index == PHYSICAL_SCREEN_HEIGHT)
        return 1080;
    return 0;
}

/* kernel32: keeps the requested state while ES_CONTINUOUS is set, returns the previous one */
uint32_t SetThreadExecutionState(uint32_t flags)
{
    uint32_t previous = execution_state;
    if (flags & ES_CONTINUOUS)
        execution_state = flags;
    return previous;
}

/* user32: there is no native window, so every call fails or finds nothing */
intptr_t SendMessage(void *window, int message, intptr_t wparam, void *lparam) { return 0; }
int IsWindowVisible(void *window) { return 0; }
int GetWindowRect(void *window, void *rect) { return 0; }
int GetClientRect(void *window, void *rect) { return 0; }
int InvalidateRect(void *window, void *rect, int erase) { return 0; }
int ValidateRect(void *window, void *rect) { return 0; }
void *GetWindow(void *window, int command) { return 0; }
int GetClassName(void *window, void *name, int size) { return 0; }
void *GetWindowDC(void *window) { return 0; }
int ReleaseDC(void *window, void *dc) { return 0; }
