/* Stand-in for the native half of GardeTix.IInk (the ink engine's C++ runtime), built into libiink.so.
   Memory comes from mmap below 2 GiB, each block with its length in the 8 bytes before it.
   StringImpl: references at +0, UTF-8 length at +4, the text at +8 (ended by 0).
   Stream buffer: start of the read area at +4, read position at +8 (32-bit addresses), mode flags at +60. */
#define _GNU_SOURCE
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/mman.h>
#include <unistd.h>

#define LOW ((uintptr_t)0x10000000)
#define HIGH ((uintptr_t)0x80000000)

static uintptr_t next_block = LOW;

void *new(unsigned n)
{
	size_t len = ((size_t)n + 8 + getpagesize() - 1) & ~(size_t)(getpagesize() - 1);
	for (uintptr_t tries = 0; tries < (HIGH - LOW) / len; tries++) {
		uintptr_t at = __atomic_fetch_add(&next_block, len, __ATOMIC_RELAXED);
		if (at + len > HIGH) {
			__atomic_store_n(&next_block, LOW, __ATOMIC_RELAXED);
			continue;
		}
		char *p = mmap((void *)at, len, PROT_READ | PROT_WRITE, MAP_PRIVATE | MAP_ANONYMOUS | MAP_FIXED_NOREPLACE, -1, 0);
		if (p == MAP_FAILED)
			continue;
		if ((uintptr_t)p != at) {
			munmap(p, len);
			continue;
		}
		*(size_t *)p = len;
		return p + 8;
	}
	return NULL;
}

void delete(void *p, unsigned n)
{
	if (p)
		munmap((char *)p - 8, *(size_t *)((char *)p - 8));
}

void DeleteArray(void *p)
{
	delete(p, 0);
}

void _invalid_parameter_noinfo_noreturn(void)
{
	abort();
}

void *EncodePointer(void *p)
{
	return (void *)((uintptr_t)p ^ (uintptr_t)0x5a5a5a5a);
}

void *DecodePointer(void *p)
{
	return EncodePointer(p);
}

void *CreateStringImpl(const char *s, unsigned n)
{
	char *impl = new(n + 9);
	*(int *)impl = 1;
	*(int *)(impl + 4) = n;
	memcpy(impl + 8, s, n);
	impl[8 + n] = 0;
	return impl;
}

void *CreateStringImplW(const uint16_t *s, unsigned n)
{
	char *u = malloc(n * 3 + 1), *o = u;
	for (unsigned i = 0; i < n; i++) {
		unsigned c = s[i];
		if (c >= 0xd800 && c < 0xdc00 && i + 1 < n && s[i + 1] >= 0xdc00 && s[i + 1] < 0xe000)
			c = 0x10000 + ((c - 0xd800) << 10) + (s[++i] - 0xdc00);
		if (c < 0x80) {
			*o++ = c;
		} else if (c < 0x800) {
			*o++ = 0xc0 | c >> 6;
			*o++ = 0x80 | (c & 0x3f);
		} else if (c < 0x10000) {
			*o++ = 0xe0 | c >> 12;
			*o++ = 0x80 | (c >> 6 & 0x3f);
			*o++ = 0x80 | (c & 0x3f);
		} else {
			*o++ = 0xf0 | c >> 18;
			*o++ = 0x80 | (c >> 12 & 0x3f);
			*o++ = 0x80 | (c >> 6 & 0x3f);
			*o++ = 0x80 | (c & 0x3f);
		}
	}
	void *impl = CreateStringImpl(u, o - u);
	free(u);
	return impl;
}

char *StreamBufferGetBegin(char *b)
{
	return (char *)(intptr_t)*(int *)(b + 4);
}

char *StreamBufferGetPointer(char *b)
{
	return (char *)(intptr_t)*(int *)(b + 8);
}

void StreamBufferBumpGet(char *b, int n)
{
	*(int *)(b + 8) += n;
}

void DestroyIos(void *ios)
{
}

void _cexit(void)
{
	fflush(NULL);
}
