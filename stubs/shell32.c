/* Stand-in for the Windows shell (shell32.dll) under Mono on Linux: not the real shell.
 * Mono loads this libshell32.so for [DllImport("shell32.dll")] through LD_LIBRARY_PATH.
 * SHGetKnownFolderPath knows only FOLDERID_LocalAppDataLow, the user's LocalLow folder,
 * which it places at $HOME/AppData/LocalLow. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct {
    uint32_t Data1;
    uint16_t Data2;
    uint16_t Data3;
    uint8_t Data4[8];
} GUID;

static const GUID FOLDERID_LocalAppDataLow = { 0xA520A1A4, 0x1780, 0x4FF6, { 0xBD, 0x18, 0x16, 0x73, 0x43, 0xC5, 0xAF, 0x16 } };

#define S_OK 0
#define E_INVALIDARG ((int32_t)0x80070057)

/* The path is a malloc'd UTF-8 string: Mono's Marshal.FreeCoTaskMem frees it with free(). */
int32_t SHGetKnownFolderPath(const GUID *rfid, uint32_t dwFlags, void *hToken, char **ppszPath) {
    const char *home = getenv("HOME");
    *ppszPath = NULL;
    if(home == NULL || memcmp(rfid, &FOLDERID_LocalAppDataLow, sizeof(GUID)) != 0) {
        return E_INVALIDARG;
    }
    size_t size = strlen(home) + sizeof("/AppData/LocalLow");
    *ppszPath = malloc(size);
    snprintf(*ppszPath, size, "%s/AppData/LocalLow", home);
    return S_OK;
}
