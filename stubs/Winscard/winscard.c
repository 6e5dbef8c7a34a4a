/* Stand-in for winscard.dll, the Windows smart-card (PC/SC) API that SelfCheckout.Engine's NfcDriver calls, with one
 * contactless reader. Mono maps winscard.dll here through SelfCheckout.Engine.External.dll.config.
 * The reader is named by WINSCARD_READER (default "Stand-in NFC Reader 0"; empty: no reader). A card lies
 * on it while the file named by WINSCARD_CARD exists; its lines "UID=<hex>" and "ATR=<hex>" give the card.
 * The card answers GET DATA (FF CA 00 00) with its UID and 90 00, any other command with 6A 81.
 * As in the real API, context and card handles are pointer-sized: the addresses of two objects in this library
 * (above 4 GB in a 64-bit process), and a call given any other handle answers SCARD_E_INVALID_HANDLE.
 * Built by SelfCheckout.Engine.External.csproj: gcc -shared -fPIC -o libwinscard.so winscard.c
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <unistd.h>

#define SCARD_S_SUCCESS 0x00000000u
#define SCARD_E_CANCELLED 0x80100002u
#define SCARD_E_INVALID_HANDLE 0x80100003u
#define SCARD_E_INSUFFICIENT_BUFFER 0x80100008u
#define SCARD_E_UNKNOWN_READER 0x80100009u
#define SCARD_E_TIMEOUT 0x8010000Au
#define SCARD_E_NO_SMARTCARD 0x8010000Cu
#define SCARD_E_NO_READERS_AVAILABLE 0x8010002Eu
#define SCARD_W_REMOVED_CARD 0x80100069u

#define SCARD_STATE_CHANGED 0x0002
#define SCARD_STATE_EMPTY 0x0010
#define SCARD_STATE_PRESENT 0x0020

/* The records as NfcDriver's Pinvoke.cs lays them out. */
typedef struct {
	const char *reader;
	void *user_data;
	int32_t current_state;
	int32_t event_state;
	uint32_t atr_length;
	uint8_t atr[36];
} reader_state;

typedef struct {
	int32_t protocol;
	int32_t length;
} io_request;

typedef struct {
	int present;
	uint8_t uid[16];
	size_t uid_length;
	uint8_t atr[36];
	size_t atr_length;
} card;

static volatile int cancelled;

/* Their addresses are the one context and the one card handle that this library issues. */
static char context_object, card_object;
#define CONTEXT ((intptr_t)&context_object)
#define CARD_HANDLE ((intptr_t)&card_object)

static const char *reader_name(void)
{
	const char *name = getenv("WINSCARD_READER");
	return name ? name : "Stand-in NFC Reader 0";
}

static size_t parse_hex(const char *text, uint8_t *out, size_t max)
{
	size_t n = 0;
	unsigned int byte;
	while (n < max && sscanf(text, "%2x", &byte) == 1) {
		out[n++] = (uint8_t)byte;
		text += 2;
	}
	return n;
}

static card read_card(void)
{
	card c = {0};
	char line[256];
	const char *name = getenv("WINSCARD_CARD");
	FILE *fp = name ? fopen(name, "r") : NULL;
	if (!fp)
		return c;
	c.present = 1;
	while (fgets(line, sizeof line, fp)) {
		if (!strncmp(line, "UID=", 4))
			c.uid_length = parse_hex(line + 4, c.uid, sizeof c.uid);
		else if (!strncmp(line, "ATR=", 4))
			c.atr_length = parse_hex(line + 4, c.atr, sizeof c.atr);
	}
	fclose(fp);
	return c;
}

static long long now_ms(void)
{
	struct timespec ts;
	clock_gettime(CLOCK_MONOTONIC, &ts);
	return ts.tv_sec * 1000LL + ts.tv_nsec / 1000000;
}

uint32_t SCardEstablishContext(int32_t scope, int32_t reserved1, int32_t reserved2, intptr_t *context)
{
	*context = CONTEXT;
	return SCARD_S_SUCCESS;
}

uint32_t SCardReleaseContext(intptr_t context)
{
	if (context != CONTEXT)
		return SCARD_E_INVALID_HANDLE;
	return SCARD_S_SUCCESS;
}

uint32_t SCardCancel(intptr_t context)
{
	if (context != CONTEXT)
		return SCARD_E_INVALID_HANDLE;
	cancelled = 1;
	return SCARD_S_SUCCESS;
}

uint32_t SCardListReadersA(intptr_t context, const char *groups, char *readers, int32_t *length)
{
	const char *name = reader_name();
	int32_t needed = (int32_t)strlen(name) + 2;
	if (context != CONTEXT)
		return SCARD_E_INVALID_HANDLE;
	if (!*name)
		return SCARD_E_NO_READERS_AVAILABLE;
	if (readers) {
		if (*length < needed)
			return SCARD_E_INSUFFICIENT_BUFFER;
		memcpy(readers, name, needed - 1);
		readers[needed - 1] = 0;
	}
	*length = needed;
	return SCARD_S_SUCCESS;
}

/* Reports the reader's state at once when the caller knows none (current state 0), else waits until
 * the card comes or goes, the timeout runs out or SCardCancel is called. */
uint32_t SCardGetStatusChange(intptr_t context, int32_t timeout, reader_state *states, int32_t count)
{
	long long end = now_ms() + (uint32_t)timeout;
	if (context != CONTEXT)
		return SCARD_E_INVALID_HANDLE;
	cancelled = 0;
	for (;;) {
		card c = read_card();
		int32_t state = c.present ? SCARD_STATE_PRESENT : SCARD_STATE_EMPTY;
		int i;
		if (states[0].current_state == 0 || (states[0].current_state & SCARD_STATE_PRESENT) != (state & SCARD_STATE_PRESENT)) {
			for (i = 0; i < count; i++) {
				states[i].event_state = state | SCARD_STATE_CHANGED;
				states[i].atr_length = (uint32_t)c.atr_length;
				memcpy(states[i].atr, c.atr, c.atr_length);
			}
			return SCARD_S_SUCCESS;
		}
		if (cancelled)
			return SCARD_E_CANCELLED;
		if (timeout != -1 && now_ms() >= end)
			return SCARD_E_TIMEOUT;
		usleep(20000);
	}
}

uint32_t SCardConnect(intptr_t context, const char *reader, int32_t share_mode, int32_t protocols, intptr_t *card_handle, int32_t *active_protocol)
{
	if (context != CONTEXT)
		return SCARD_E_INVALID_HANDLE;
	if (strcmp(reader, reader_name()))
		return SCARD_E_UNKNOWN_READER;
	if (!read_card().present)
		return SCARD_E_NO_SMARTCARD;
	*card_handle = CARD_HANDLE;
	*active_protocol = 2; /* T1 */
	return SCARD_S_SUCCESS;
}

uint32_t SCardDisconnect(intptr_t card_handle, int32_t disposition)
{
	if (card_handle != CARD_HANDLE)
		return SCARD_E_INVALID_HANDLE;
	return SCARD_S_SUCCESS;
}

uint32_t SCardTransmit(intptr_t card_handle, const io_request *send_request, const uint8_t *send, int32_t send_length,
	io_request *receive_request, uint8_t *receive, int32_t *receive_length)
{
	card c = read_card();
	size_t n = 0;
	if (card_handle != CARD_HANDLE)
		return SCARD_E_INVALID_HANDLE;
	if (!c.present)
		return SCARD_W_REMOVED_CARD;
	if (send_length >= 4 && send[0] == 0xFF && send[1] == 0xCA && send[2] == 0x00 && send[3] == 0x00) {
		if ((size_t)*receive_length < c.uid_length + 2)
			return SCARD_E_INSUFFICIENT_BUFFER;
		memcpy(receive, c.uid, c.uid_length);
		n = c.uid_length;
		receive[n++] = 0x90;
		receive[n++] = 0x00;
	} else {
		receive[n++] = 0x6A;
		receive[n++] = 0x81;
	}
	*receive_length = (int32_t)n;
	return SCARD_S_SUCCESS;
}
