/*
 * LD_PRELOAD shim for running against the supply stand-in on a pseudo-terminal.
 * Mono's SerialPort sets the modem lines when it opens a port; a pty has none, so the kernel answers
 * ENOTTY to TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC and Open throws. This turns exactly that answer into
 * success (TIOCMGET reporting no lines); every other ioctl goes through unchanged.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    void *arg;
    int result;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    result = real_ioctl(fd, request, arg);
    if (result == -1 && errno == ENOTTY &&
        (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)) {
        if (request == TIOCMGET && arg)
            *(int *)arg = 0;
        return 0;
    }
    return result;
}
