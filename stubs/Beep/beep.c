/* Stand-in for kernel32.dll's Beep, the Windows PC-speaker call of SelfCheckout.Engine's PcSpeakerDriver. Mono maps
 * kernel32.dll here through CashRegister.Devices.dll.config. Sounds the tone for its length (the
 * call takes that long, as on Windows) and writes "Beep <frequency> <duration>" as one line to the
 * file named by BEEP_LOG (stderr when unset).
 * Built by CashRegister.Devices.csproj: gcc -shared -fPIC -o libbeep.so beep.c
 */
#include <stdio.h>
#include <stdlib.h>
#include <unistd.h>

int Beep(int frequency, int duration)
{
	const char *name = getenv("BEEP_LOG");
	FILE *fp = name ? fopen(name, "a") : stderr;
	if (fp) {
		fprintf(fp, "Beep %d %d\n", frequency, duration);
		if (fp != stderr)
			fclose(fp);
	}
	usleep(duration * 1000);
	return 1;
}
