/* Stand-in for the 360 game launcher's SDK, 360GameEngine.dll: only the entry points QH360SDK's [DllImport]s name,
 * with the signatures those declarations show. Built by Win32.targets into 360GameEngine.dll.so, which the .NET
 * loader finds for "360GameEngine.dll". No launcher runs here: init fails, so there is no interface, nobody is
 * signed in and there are no launch parameters; no pay window is shown and nothing is paid. */
#include <stdint.h>

int GameEngine_Init_f(const char *chGkey, int gType, intptr_t hWndGameHwnd)
{
    return 0;
}

void *GameEngine_GetInterface_f(void)
{
    return 0;
}

/* No parameters: the length is 0 and a given buffer gets an empty string. */
int IGetGameParam_f(void *ge, char *chParam, int iSize)
{
    if (chParam != 0 && iSize > 0)
    {
        chParam[0] = 0;
    }
    return 0;
}

int IGetGameParamByKey_f(void *ge, const char *chKey, char *chParam, int iSize)
{
    return IGetGameParam_f(ge, chParam, iSize);
}

int BShowIapPayWnd_f(void *ge, const char *chUserID, const char *chSkey, const char *chAmount)
{
    return 0;
}

int BShowMiniPayWnd_f(void *ge, const char *chUserID, const char *chSkey, const char *chAmount, const char *chRid,
    const char *chPid, const char *strExtscp, const char *strPayKey)
{
    return 0;
}

int BShowMiniPayWndSales_f(void *ge, const char *chUserID, const char *chSkey, const char *chAmount, const char *chRid,
    const char *chPid, const char *strExtscp, const char *strPayKey)
{
    return 0;
}

int BSetPayWndSize_f(void *ge, int w, int h)
{
    return 0;
}

/* Only an interface that init handed out can be released, and init hands out none. */
int GameEngine_Release_f(void *ge)
{
    return 0;
}
