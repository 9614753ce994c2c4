/*
 * Stand-in for the Windows user32 and shell32 calls the program makes, which Mono on Linux
 * does not have. Mapped in with dllmap (the .dll.config files), so that the calls return
 * success instead of throwing. Windows are Mono's own here, so nothing is flashed, shown or
 * animated; ShellExecute prints what it was asked to open.
 */
#include <stdio.h>

int FlashWindow(void *hwnd, int invert) { return 1; }

int ShowWindow(void *hwnd, int cmdShow) { return 1; }

int AnimateWindow(void *hwnd, int time, int flags) { return 1; }

long ShellExecute(void *hwnd, const char *operation, const char *file, const char *parameters,
                  const char *directory, int showCmd)
{
    printf("ShellExecute %s %s\n", operation, file);
    fflush(stdout);
    return 42; /* above 32: success */
}
