/* Stand-in for USB_PAT_Tower.dll, the Windows driver of the USB signal tower (Patlite) that
 * SelfCheckout.Drivers.Beams's UsbPatTower calls. Mono maps the DLL here through SelfCheckout.Drivers.Beams.dll.config.
 * Keeps the open/closed session the real library keeps and writes each call as one line to the file
 * named by LIGHTDLLS_LOG (stderr when unset); light and reset calls on a closed session fail with
 * ERR_CONNECTION (-3) as the device would.
 * Built by lightdlls.targets: gcc -shared -fPIC -o libUSB_PAT_Tower.so USB_PAT_Tower.c
 */
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>

#define SUCCESS 0
#define ERR_CONNECTION -3

static int opened;

static void log_call(const char *fmt, ...)
{
	const char *name = getenv("LIGHTDLLS_LOG");
	FILE *fp = name ? fopen(name, "a") : stderr;
	va_list ap;
	if (!fp)
		return;
	va_start(ap, fmt);
	vfprintf(fp, fmt, ap);
	va_end(ap);
	fputc('\n', fp);
	if (fp != stderr)
		fclose(fp);
}

int UPT_Open(void) { opened = 1; log_call("UPT_Open"); return SUCCESS; }

void UPT_Close(void) { opened = 0; log_call("UPT_Close"); }

int UPT_SetLight(unsigned char color, unsigned char pattern)
{
	if (!opened) return ERR_CONNECTION;
	log_call("UPT_SetLight %d %d", color, pattern);
	return SUCCESS;
}

int UPT_SetTower(unsigned char red, unsigned char yellow, unsigned char green, unsigned char blue, unsigned char clear)
{
	if (!opened) return ERR_CONNECTION;
	log_call("UPT_SetTower %d %d %d %d %d", red, yellow, green, blue, clear);
	return SUCCESS;
}

int UPT_SetBuz(unsigned char pattern, unsigned char limit)
{
	if (!opened) return ERR_CONNECTION;
	log_call("UPT_SetBuz %d %d", pattern, limit);
	return SUCCESS;
}

int UPT_SetBuzEx(unsigned char pattern, unsigned char limit, unsigned char pitch1, unsigned char pitch2)
{
	if (!opened) return ERR_CONNECTION;
	log_call("UPT_SetBuzEx %d %d %d %d", pattern, limit, pitch1, pitch2);
	return SUCCESS;
}

int UPT_Reset(void)
{
	if (!opened) return ERR_CONNECTION;
	log_call("UPT_Reset");
	return SUCCESS;
}

unsigned short UPT_GetFirmVer(void) { return 0x0123; }

unsigned short UPT_GetDllVer(void) { return 0x0100; }
