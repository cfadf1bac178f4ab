/* Stand-in for Windows' kernel32: the entries NativeModule imports and calls (LoadLibraryA, GetProcAddress).
   The module keeps library handles and entry addresses in an int, which a 64-bit pointer does not fit, so
   both are handed out as small 1-based indexes into tables kept here; 0 means not found. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdio.h>
#include <string.h>

static void *libraries[64], *entries[4096];
static int library_count, entry_count;

static int index_of(void **table, int *count, int capacity, void *value)
{
	for (int i = 0; i < *count; i++)
		if (table[i] == value)
			return i + 1;
	if (*count == capacity)
		return 0;
	table[(*count)++] = value;
	return *count;
}

/* A bare name is looked for in the folder this library was loaded from, where the build puts the others. */
void *LoadLibraryA(const char *name)
{
	char path[4096];
	Dl_info self;
	if (!strchr(name, '/') && dladdr((void *)LoadLibraryA, &self) && strrchr(self.dli_fname, '/')) {
		snprintf(path, sizeof path, "%.*s/%s", (int)(strrchr(self.dli_fname, '/') - self.dli_fname), self.dli_fname, name);
		name = path;
	}
	void *library = dlopen(name, RTLD_NOW);
	return library ? (void *)(long)index_of(libraries, &library_count, 64, library) : NULL;
}

int GetProcAddress(int library, const char *name)
{
	if (library < 1 || library > library_count)
		return 0;
	void *entry = dlsym(libraries[library - 1], name);
	return entry ? index_of(entries, &entry_count, 4096, entry) : 0;
}
