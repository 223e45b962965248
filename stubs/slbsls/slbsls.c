/* Stand-in for Fennovik's FlexNet vendor daemon slbsls, which cannot be had here. A native program,
 * so that its process is named "slbsls" (the tool finds the daemon by that name).
 *   slbsls "<debug log>" "<license files joined by ';', or a folder>"
 * lmgrd starts it as its child; it writes one "HH:MM:SS (slbsls) ..." line per feature with its
 * count to the debug log, and ends soon after its parent lmgrd is gone. */
#include <dirent.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <time.h>
#include <unistd.h>

static FILE *logfile;

static void logline(const char *text)
{
    time_t now = time(NULL);
    char stamp[16];
    strftime(stamp, sizeof stamp, "%H:%M:%S", localtime(&now));
    if (logfile) {
        fprintf(logfile, "%s (slbsls) %s\n", stamp, text);
        fflush(logfile);
    }
}

static void features(const char *path)
{
    char line[4096], name[256], version[64], expiry[64], word[32], text[1024];
    int count;
    FILE *f = fopen(path, "r");
    if (!f)
        return;
    while (fgets(line, sizeof line, f)) {
        if (sscanf(line, " %31s %255s %*s %63s %63s %d", word, name, version, expiry, &count) == 5
            && (!strcasecmp(word, "FEATURE") || !strcasecmp(word, "INCREMENT"))) {
            snprintf(text, sizeof text, "FEATURE %s version %s: %d license(s), expiry %s", name, version, count, expiry);
            logline(text);
        }
    }
    fclose(f);
}

int main(int argc, char **argv)
{
    char *spec = argc > 2 ? strdup(argv[2]) : strdup(""), *entry, hostname[256] = "", text[512];
    pid_t parent = getppid();
    logfile = argc > 1 ? fopen(argv[1], "a") : NULL;
    gethostname(hostname, sizeof hostname - 1);
    snprintf(text, sizeof text, "Server started on %s", hostname);
    logline(text);
    for (entry = strtok(spec, ";"); entry; entry = strtok(NULL, ";")) {
        DIR *dir = opendir(entry);
        struct dirent *file;
        if (!dir) {
            features(entry);
            continue;
        }
        while ((file = readdir(dir))) {
            size_t len = strlen(file->d_name);
            char path[4096];
            if (len > 4 && !strcasecmp(file->d_name + len - 4, ".lic")) {
                snprintf(path, sizeof path, "%s/%s", entry, file->d_name);
                features(path);
            }
        }
        closedir(dir);
    }
    while (getppid() == parent)
        usleep(500000);
    logline("lmgrd is gone, exiting");
    return 0;
}
