/* Stand-in for the installed Zaltaza app (another vendor's desktop program): not the real app.
 * stubs/install-app places it under the app's full name, e.g. "Zaltaza Viewer". When started it
 * prints the link files that ZalraNia wrote for it, from $HOME/AppData/LocalLow/galviLia/<its file
 * name>/, then keeps running until it is ended, as the real app does. */
#include <libgen.h>
#include <limits.h>
#include <stdio.h>
#include <stdlib.h>
#include <unistd.h>

static void print_file(const char *folder, const char *fileName) {
    char path[PATH_MAX * 2];
    snprintf(path, sizeof(path), "%s/%s", folder, fileName);
    FILE *file = fopen(path, "r");
    if(file == NULL) {
        return;
    }
    printf("%s: ", fileName);
    int c;
    while((c = fgetc(file)) != EOF) {
        putchar(c);
    }
    putchar('\n');
    fclose(file);
}

int main(void) {
    char exePath[PATH_MAX] = "";
    if(readlink("/proc/self/exe", exePath, sizeof(exePath) - 1) < 0) {
        perror("readlink");
        return 1;
    }
    const char *home = getenv("HOME");
    char folder[PATH_MAX * 2];
    snprintf(folder, sizeof(folder), "%s/AppData/LocalLow/galviLia/%s", home ? home : "", basename(exePath));

    print_file(folder, "meeting-join.json");
    print_file(folder, "project-share.json");
    fflush(stdout);

    for(;;) {
        pause();
    }
}
