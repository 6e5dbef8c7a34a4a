/* Stand-in for a real serial port's modem lines, so that Mono's SerialPort can open a pseudo-terminal
 * (a socat pty pair standing in for a serial device). LD_PRELOAD library: Mono's SerialPort.Open sets
 * RTS/DTR through ioctl(TIOCMGET/TIOCMSET/...), which a pty refuses (ENOTTY); here those calls succeed.
 * TIOCMGET reports DTR and RTS, plus CD, CTS, DSR and RI when the file named by PTYSHIM_LINES holds
 * those words (a test changes the file to move the lines). Every other ioctl goes to libc unchanged.
 * Built by serialpty.targets: gcc -shared -fPIC -o libserialpty.so serialpty.c -ldl
 * Run: LD_PRELOAD=/abs/path/libserialpty.so [PTYSHIM_LINES=lines.txt] mono Program.exe
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/ioctl.h>

static int (*real_ioctl)(int, unsigned long, ...);

static int lines(void)
{
	const char *name = getenv("PTYSHIM_LINES");
	char text[64] = {0};
	int mask = 0;
	FILE *fp;
	if (!name || !(fp = fopen(name, "r")))
		return 0;
	fread(text, 1, sizeof text - 1, fp);
	fclose(fp);
	if (strstr(text, "CD")) mask |= TIOCM_CD;
	if (strstr(text, "CTS")) mask |= TIOCM_CTS;
	if (strstr(text, "DSR")) mask |= TIOCM_DSR;
	if (strstr(text, "RI")) mask |= TIOCM_RI;
	return mask;
}

int ioctl(int fd, unsigned long req, ...)
{
	va_list ap;
	va_start(ap, req);
	void *arg = va_arg(ap, void *);
	va_end(ap);
	if (!real_ioctl)
		real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
	int rc = real_ioctl(fd, req, arg);
	if (rc == -1 && (errno == ENOTTY || errno == EINVAL)) {
		if (req == TIOCMGET) {
			*(int *)arg = lines() | TIOCM_DTR | TIOCM_RTS;
			return 0;
		}
		if (req == TIOCMSET || req == TIOCMBIS || req == TIOCMBIC)
			return 0;
	}
	return rc;
}
