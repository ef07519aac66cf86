/* Stand-in for szssc.dll, the Shenzhen social security card reader library (ReadCar). The reader
   is szssc.txt beside this library: while the file is there the reader is connected, and its
   first line is the card in the reader (empty: no card). */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdio.h>
#include <string.h>

typedef struct { unsigned char SSCID[70]; } TSSCInfo;

static FILE *open_reader(void)
{
    Dl_info info;
    char path[4096];
    if (!dladdr((void *)open_reader, &info)) return NULL;
    snprintf(path, sizeof path - 16, "%s", info.dli_fname);
    char *slash = strrchr(path, '/');
    strcpy(slash ? slash + 1 : path, "szssc.txt");
    return fopen(path, "r");
}

/* The port of the reader (i, or 1 when i is 0), -1 when no reader is connected. */
int IniPort(int i)
{
    FILE *f = open_reader();
    if (!f) return -1;
    fclose(f);
    return i ? i : 1;
}

/* The card's id, 0-terminated in the 70 bytes; -1 when there is no reader or no card. */
int rdInfo_SSCID(TSSCInfo *info)
{
    char line[256] = "";
    FILE *f = open_reader();
    if (!f) return -1;
    if (!fgets(line, sizeof line, f)) line[0] = 0;
    fclose(f);
    line[strcspn(line, "\r\n")] = 0;
    if (!line[0]) return -1;
    memset(info->SSCID, 0, sizeof info->SSCID);
    strncpy((char *)info->SSCID, line, sizeof info->SSCID - 1);
    return 0;
}
