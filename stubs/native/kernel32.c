/*
 * Stand-in for kernel32.dll on Linux (Mono): LoadLibraryExA and GetProcAddress, the two calls
 * PointSymbolParserApi (SeldeVik.Components) makes to load the native symbol parser, done with dlopen / dlsym.
 * Mono sends them here through SeldeVik.Components.dll.config; a handle of 0 means failure,
 * as on Windows.
 */
#include <dlfcn.h>
#include <stdint.h>

/* The flags (LOAD_WITH_ALTERED_SEARCH_PATH: look for the library's own dependencies beside it)
 * have no dlopen equivalent; a library that needs that carries an $ORIGIN run path. hFile is
 * reserved and always 0. */
void *LoadLibraryExA(const char *fileName, void *hFile, uint32_t flags)
{
	return dlopen(fileName, RTLD_NOW | RTLD_LOCAL);
}

void *GetProcAddress(void *module, const char *procName)
{
	return dlsym(module, procName);
}
