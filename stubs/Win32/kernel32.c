/* Stand-in for Windows' kernel32.dll: only the entry points Win32APIUtil's [DllImport]s name, with the
 * signatures those declarations show. Built by Win32.targets into kernel32.dll.so, which the .NET loader finds for
 * "kernel32.dll". Modules are loaded with the dynamic linker, ids are this process's and thread's, the last error is
 * errno (what the runtime reads for Marshal.GetLastWin32Error), and an event is a fresh handle. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdint.h>
#include <unistd.h>

void *GetModuleHandle(const char *lpLibFileName)
{
    return dlopen(lpLibFileName, RTLD_NOW | RTLD_NOLOAD);
}

void *LoadLibrary(const char *lpLibFileName)
{
    return dlopen(lpLibFileName, RTLD_NOW);
}

void *LoadLibraryEx(const char *lpLibFileName, void *hModule, uint32_t dwFlags)
{
    return dlopen(lpLibFileName, RTLD_NOW);
}

void *GetProcAddress(void *hModule, const char *lpProcName)
{
    return hModule == NULL ? NULL : dlsym(hModule, lpProcName);
}

uint32_t GetCurrentProcessId(void)
{
    return (uint32_t)getpid();
}

uint32_t GetCurrentThreadId(void)
{
    return (uint32_t)gettid();
}

void SetLastError(uint32_t dwErrCode)
{
    errno = (int)dwErrCode;
}

/* Each call gives a new handle; nothing here waits on or signals it. */
intptr_t CreateEvent(void *lpEventAttributes, int bManualReset, int bInitialState, const char *lpName)
{
    static intptr_t lastHandle = 0x100;
    return lastHandle += 4;
}
