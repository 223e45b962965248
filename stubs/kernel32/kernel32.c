/* Stand-in for the Toolhelp functions of Windows' kernel32 that ProcessParent calls
 * (CreateToolhelp32Snapshot, Process32First, Process32Next, and CloseHandle for the snapshot). Built as libkernel32.so beside
 * BeltaVio.exe, where Mono finds "kernel32". The snapshot walks /proc and fills PROCESSENTRY32 as
 * ProcessParent marshals it: dwSize, th32ProcessID, th32ParentProcessID and szExeFile, whose
 * buffer is what dwSize leaves after the fixed fields (UTF-16 when it holds 520 characters). */
#include <ctype.h>
#include <dirent.h>
#include <stddef.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct {
    uint32_t dwSize;
    uint32_t cntUsage;
    uint32_t th32ProcessID;
    uintptr_t th32DefaultHeapID;
    uint32_t th32ModuleID;
    uint32_t cntThreads;
    uint32_t th32ParentProcessID;
    int32_t pcPriClassBase;
    uint32_t dwFlags;
    char szExeFile[];
} PROCESSENTRY32;

typedef struct {
    size_t count, next;
    uint32_t pid[65536], ppid[65536];
    char name[65536][16];
} Snapshot;

void *CreateToolhelp32Snapshot(uint32_t flags, uint32_t pid)
{
    Snapshot *s = calloc(1, sizeof(Snapshot));
    DIR *proc = opendir("/proc");
    struct dirent *entry;
    if (!s || !proc) {
        free(s);
        return (void *)-1; /* INVALID_HANDLE_VALUE */
    }
    while ((entry = readdir(proc)) && s->count < 65536) {
        char path[300], line[512];
        FILE *f;
        if (!isdigit((unsigned char)entry->d_name[0]))
            continue;
        snprintf(path, sizeof path, "/proc/%s/stat", entry->d_name);
        if (!(f = fopen(path, "r")))
            continue;
        if (fgets(line, sizeof line, f)) {
            char *open = strchr(line, '('), *close = strrchr(line, ')');
            unsigned ppid;
            if (open && close && sscanf(close + 2, "%*c %u", &ppid) == 1) {
                size_t len = (size_t)(close - open - 1) < 15 ? (size_t)(close - open - 1) : 15;
                memcpy(s->name[s->count], open + 1, len);
                s->pid[s->count] = (uint32_t)atoi(entry->d_name);
                s->ppid[s->count] = ppid;
                s->count++;
            }
        }
        fclose(f);
    }
    closedir(proc);
    return s;
}

static int fill(Snapshot *s, PROCESSENTRY32 *pe)
{
    size_t room, i;
    if (!s || s == (void *)-1 || !pe || s->next >= s->count || pe->dwSize < offsetof(PROCESSENTRY32, szExeFile))
        return 0;
    room = pe->dwSize - offsetof(PROCESSENTRY32, szExeFile);
    pe->th32ProcessID = s->pid[s->next];
    pe->th32ParentProcessID = s->ppid[s->next];
    memset(pe->szExeFile, 0, room);
    for (i = 0; s->name[s->next][i] && i < 15; i++) {
        if (room >= 1040)
            pe->szExeFile[2 * i] = s->name[s->next][i];
        else if (i + 1 < room)
            pe->szExeFile[i] = s->name[s->next][i];
    }
    s->next++;
    return 1;
}

int Process32First(void *snapshot, PROCESSENTRY32 *pe)
{
    if (snapshot && snapshot != (void *)-1)
        ((Snapshot *)snapshot)->next = 0;
    return fill(snapshot, pe);
}

int Process32Next(void *snapshot, PROCESSENTRY32 *pe)
{
    return fill(snapshot, pe);
}

int CloseHandle(void *snapshot)
{
    if (!snapshot || snapshot == (void *)-1)
        return 0;
    free(snapshot);
    return 1;
}
