/* Stand-in for the C runtime msvcr120: the entries NativeModule calls (_encode_pointer, _decode_pointer, _cexit). */
#include <stdint.h>
#include <stdio.h>
#include <time.h>
#include <unistd.h>

static uintptr_t cookie;

/* Pointers are kept XORed with a per-process cookie, so a stored one is useless until decoded. */
__attribute__((constructor)) static void make_cookie(void)
{
	cookie = ((uintptr_t)getpid() << 20) ^ (uintptr_t)time(NULL) ^ (uintptr_t)&cookie;
}

void *_encode_pointer(void *pointer) { return (void *)((uintptr_t)pointer ^ cookie); }

void *_decode_pointer(void *pointer) { return (void *)((uintptr_t)pointer ^ cookie); }

/* Ends the C runtime's part of the process without ending it: this runtime only has its streams to flush. */
void _cexit(void) { fflush(NULL); }
