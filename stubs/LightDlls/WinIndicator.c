/* Stand-in for WinIndicator.dll, the Windows driver of the Wintec indicator lamp that SelfCheckout.Devices's
 * WintecBeamDevice calls (_SetIndicatorLamp@12, _SetIndicatorBeep@12). Mono maps the DLL and its
 * decorated entry names here through SelfCheckout.Devices.dll.config. Writes each call as one line to
 * the file named by LIGHTDLLS_LOG (stderr when unset).
 * Built by lightdlls.targets: gcc -shared -fPIC -o libWinIndicator.so WinIndicator.c
 */
#include <stdio.h>
#include <stdlib.h>

static void log_line(const char *line)
{
	const char *name = getenv("LIGHTDLLS_LOG");
	FILE *fp = name ? fopen(name, "a") : stderr;
	if (!fp)
		return;
	fprintf(fp, "%s\n", line);
	if (fp != stderr)
		fclose(fp);
}

void SetIndicatorLamp(unsigned short red, unsigned short yellow, unsigned short green)
{
	char line[64];
	snprintf(line, sizeof line, "SetIndicatorLamp %u %u %u", red, yellow, green);
	log_line(line);
}

void SetIndicatorBeep(unsigned long long times, unsigned long long duration, unsigned long long interval)
{
	char line[96];
	snprintf(line, sizeof line, "SetIndicatorBeep %llu %llu %llu", times, duration, interval);
	log_line(line);
}
