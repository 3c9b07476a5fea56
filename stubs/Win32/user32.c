/* Stand-in for Windows' user32.dll: only the entry points Win32APIUtil's [DllImport]s name, with the signatures
 * those declarations show. Built by Win32.targets into user32.dll.so and User32.so, which the .NET loader finds for
 * "user32.dll" and "User32". It answers as Windows would with this game's one window and no other program: the
 * window is found by EnumWindows and belongs to this process's main thread, keeps the title, position, size, style
 * and parent it is given, is always the foreground window; the screen is 1920 x 1080; a message box shows nothing
 * and returns OK; no other window exists, so FindWindowEx finds no launcher and SendMessage reaches nobody. */
#include <stdint.h>
#include <string.h>
#include <unistd.h>

#define GAME_WINDOW ((intptr_t)0x10010)
#define WS_VISIBLE 0x10000000
#define WS_OVERLAPPEDWINDOW 0x00CF0000

typedef struct
{
    int32_t Left;
    int32_t Top;
    int32_t Right;
    int32_t Bottom;
} RECT;

typedef int (*WNDENUMPROC)(intptr_t hwnd, uint32_t lParam);

static char title[1024];
static RECT windowRect = { 0, 0, 1280, 720 };
static intptr_t parentWindow = 0;
static int disabled = 0;
/* GetWindowLong's values by -nIndex; GWL_STYLE (-16) starts as a visible overlapped window. */
static int32_t windowLongs[32] = { [16] = WS_OVERLAPPEDWINDOW | WS_VISIBLE };

static int IsGameWindow(intptr_t hWnd)
{
    return hWnd == GAME_WINDOW;
}

static int32_t *WindowLong(int nIndex)
{
    return nIndex < 0 && nIndex > -32 ? &windowLongs[-nIndex] : NULL;
}

int ShowWindow(intptr_t hwnd, int nCmdShow)
{
    if (!IsGameWindow(hwnd))
    {
        return 0;
    }
    int wasVisible = (windowLongs[16] & WS_VISIBLE) != 0;
    /* SW_HIDE (0) hides; every other command shows. */
    windowLongs[16] = nCmdShow == 0 ? windowLongs[16] & ~WS_VISIBLE : windowLongs[16] | WS_VISIBLE;
    return wasVisible;
}

int MoveWindow(intptr_t hWnd, int x, int y, int nWidth, int nHeight, int bRepaint)
{
    if (!IsGameWindow(hWnd))
    {
        return 0;
    }
    windowRect = (RECT){ x, y, x + nWidth, y + nHeight };
    return 1;
}

/* SWP_NOSIZE (1) keeps the size, SWP_NOMOVE (2) the position; the z-order of one window changes nothing. */
int SetWindowPos(intptr_t hwnd, intptr_t hwndlnsertAfter, int X, int Y, int cx, int cy, uint32_t flags)
{
    if (!IsGameWindow(hwnd))
    {
        return 0;
    }
    int width = (flags & 1) ? windowRect.Right - windowRect.Left : cx;
    int height = (flags & 1) ? windowRect.Bottom - windowRect.Top : cy;
    return (flags & 2) ? MoveWindow(hwnd, windowRect.Left, windowRect.Top, width, height, 1) : MoveWindow(hwnd, X, Y, width, height, 1);
}

int GetWindowRect(intptr_t hWnd, RECT *rect)
{
    if (!IsGameWindow(hWnd))
    {
        return 0;
    }
    *rect = windowRect;
    return 1;
}

int UpdateWindow(intptr_t hWnd)
{
    return IsGameWindow(hWnd);
}

intptr_t SetForegroundWindow(intptr_t hwnd)
{
    return IsGameWindow(hwnd);
}

intptr_t GetForegroundWindow(void)
{
    return GAME_WINDOW;
}

/* Returns the window that had the focus before: the game window, the only one there is. */
intptr_t SetFocus(intptr_t hWnd)
{
    return IsGameWindow(hWnd) ? GAME_WINDOW : 0;
}

/* Returns nonzero when the window was disabled before. */
int EnableWindow(intptr_t hWnd, int bEnable)
{
    if (!IsGameWindow(hWnd))
    {
        return 0;
    }
    int wasDisabled = disabled;
    disabled = !bEnable;
    return wasDisabled;
}

/* The title comes in UTF-16 (CharSet.Unicode) and is kept in UTF-8, the form GetWindowText hands back. */
intptr_t SetWindowTextW(intptr_t hWnd, const uint16_t *text)
{
    if (!IsGameWindow(hWnd))
    {
        return 0;
    }
    size_t length = 0;
    for (; text != NULL && *text != 0 && length + 4 < sizeof(title); text++)
    {
        uint32_t c = *text;
        if (c >= 0xD800 && c < 0xDC00 && text[1] >= 0xDC00 && text[1] < 0xE000)
        {
            c = 0x10000 + ((c - 0xD800) << 10) + (*++text - 0xDC00);
        }
        if (c < 0x80)
        {
            title[length++] = (char)c;
        }
        else
        {
            int more = c < 0x800 ? 1 : c < 0x10000 ? 2 : 3;
            title[length++] = (char)(((0xFF << (7 - more)) & 0xFF) | (c >> (6 * more)));
            for (int i = more - 1; i >= 0; i--)
            {
                title[length++] = (char)(0x80 | ((c >> (6 * i)) & 0x3F));
            }
        }
    }
    title[length] = 0;
    return 1;
}

/* Copies at most nMaxCount - 1 bytes of the title, never part of a character, and returns how many. */
int GetWindowText(intptr_t hWnd, char *lpString, int nMaxCount)
{
    if (!IsGameWindow(hWnd) || lpString == NULL || nMaxCount <= 0)
    {
        return 0;
    }
    int length = (int)strlen(title);
    if (length > nMaxCount - 1)
    {
        length = nMaxCount - 1;
        while (length > 0 && (title[length] & 0xC0) == 0x80)
        {
            length--;
        }
    }
    memcpy(lpString, title, (size_t)length);
    lpString[length] = 0;
    return length;
}

/* The input of one thread is all there is to share. */
uint32_t AttachThreadInput(uint32_t thread, uint32_t attachToThread, int attach)
{
    return 1;
}

/* Shows nothing and answers IDOK (1). */
int MessageBox(intptr_t handle, const char *message, const char *title, int type)
{
    return 1;
}

/* Only the game window exists, so a message to a launcher reaches nobody. */
int SendMessage(intptr_t hWnd, int wMsg, intptr_t wParam, void *lParam)
{
    return 0;
}

/* Among top-level windows only the game window can match: with no class asked and its title or none. */
intptr_t FindWindowEx(intptr_t hWndParent, intptr_t hWndChildAfter, const char *lpszClass, const char *lpszWindow)
{
    int matches = hWndParent == 0 && hWndChildAfter == 0 && lpszClass == NULL && (lpszWindow == NULL || strcmp(lpszWindow, title) == 0);
    return matches ? GAME_WINDOW : 0;
}

/* SM_CXSCREEN (0) and SM_CYSCREEN (1); other metrics are 0. */
int GetSystemMetrics(int nIndex)
{
    return nIndex == 0 ? 1920 : nIndex == 1 ? 1080 : 0;
}

/* Stops at the first FALSE from the callback and then returns FALSE, leaving the last error as the callback set it. */
int EnumWindows(WNDENUMPROC lpEnumFunc, uint32_t lParam)
{
    return lpEnumFunc(GAME_WINDOW, lParam) ? 1 : 0;
}

intptr_t GetParent(intptr_t hWnd)
{
    return IsGameWindow(hWnd) ? parentWindow : 0;
}

intptr_t SetParent(intptr_t hWndChild, intptr_t hWndParent)
{
    if (!IsGameWindow(hWndChild))
    {
        return 0;
    }
    intptr_t previous = parentWindow;
    parentWindow = hWndParent;
    return previous;
}

int SetWindowLong(intptr_t hWnd, int nIndex, int dwNewLong)
{
    int32_t *value = IsGameWindow(hWnd) ? WindowLong(nIndex) : NULL;
    if (value == NULL)
    {
        return 0;
    }
    int32_t previous = *value;
    *value = dwNewLong;
    return previous;
}

int GetWindowLong(intptr_t hWnd, int nIndex)
{
    int32_t *value = IsGameWindow(hWnd) ? WindowLong(nIndex) : NULL;
    return value == NULL ? 0 : *value;
}

/* The window belongs to this process's main thread, whose id on Linux is the process id. */
uint32_t GetWindowThreadProcessId(intptr_t hWnd, uint32_t *lpdwProcessId)
{
    if (!IsGameWindow(hWnd))
    {
        return 0;
    }
    *lpdwProcessId = (uint32_t)getpid();
    return (uint32_t)getpid();
}
