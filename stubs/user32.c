/* Stand-in for the Windows window manager (user32.dll) under Mono on Linux: not the real one.
 * Mono loads this libuser32.so for [DllImport("user32.dll")] through LD_LIBRARY_PATH.
 * SwitchToThisWindow only reports on standard error that a window was asked to come forward. */
#include <stdint.h>
#include <stdio.h>

void SwitchToThisWindow(void *hWnd, int fUnknown) {
    fprintf(stderr, "SwitchToThisWindow: bring window %ld forward\n", (long)(intptr_t)hWnd);
}
