/*
 * Stand-in part for the TTR instrument's serial line: loaded with LD_PRELOAD into the program's
 * mono process. The instrument stand-in sits on a pseudo terminal, which has no modem lines, so
 * Mono's SerialPort fails to set DTR and RTS on it. A failing TIOCMGET, TIOCMSET, TIOCMBIS or
 * TIOCMBIC ioctl is made to succeed here; every other call passes through.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdarg.h>
#include <stddef.h>
#include <sys/ioctl.h>

int ioctl(int iFd, unsigned long ulRequest, ...)
{
    static int (*pfnIoctl)(int, unsigned long, void *) = NULL;
    va_list vaArgs;
    void *pvArg;
    int iReturn;

    va_start(vaArgs, ulRequest);
    pvArg = va_arg(vaArgs, void *);
    va_end(vaArgs);

    if (pfnIoctl == NULL)
        pfnIoctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");

    iReturn = pfnIoctl(iFd, ulRequest, pvArg);
    if (iReturn < 0 && (ulRequest == TIOCMGET || ulRequest == TIOCMSET ||
                        ulRequest == TIOCMBIS || ulRequest == TIOCMBIC))
    {
        // a pty has no modem lines: all of them read as low
        if (ulRequest == TIOCMGET)
            *(int *)pvArg = 0;
        iReturn = 0;
    }
    return iReturn;
}
