/*
 * Stand-in for the modem-control lines (DTR, RTS, CTS, ...) of a real serial port, for the
 * pseudo-terminal link of stubs/serial-link.sh. Mono's SerialPort.Open sets DTR and RTS, and a
 * pseudo-terminal has no such lines, so the ioctl fails and Open throws "Inappropriate ioctl for
 * device". Preloaded into the program (LD_PRELOAD), this makes TIOCMGET, TIOCMSET, TIOCMBIS and
 * TIOCMBIC succeed on a pseudo-terminal, reporting no line raised; every other call is passed on.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <sys/stat.h>
#include <sys/sysmacros.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list args;
    void *arg;
    struct stat st;
    int result;

    va_start(args, request);
    arg = va_arg(args, void *);
    va_end(args);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...)) dlsym(RTLD_NEXT, "ioctl");
    result = real_ioctl(fd, request, arg);
    if (result == -1 && (errno == ENOTTY || errno == EINVAL)
        && (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)
        && fstat(fd, &st) == 0 && S_ISCHR(st.st_mode) && major(st.st_rdev) >= 136 && major(st.st_rdev) <= 143) {
        if (request == TIOCMGET)
            *(int *) arg = 0;
        return 0;
    }
    return result;
}
