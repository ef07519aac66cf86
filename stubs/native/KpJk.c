/* Stand-in for KpJk.dll, the library of the BoSi receipt terminal (001 FpClass/BoSi/FpInterface).
 * The terminal is the data file KpJk.txt beside this library, written by the tester: one line
 * "<receipt type loaded> <next receipt number>", e.g. "2000416 00000001". PConnect answers 1
 * while the file is there, else 0. PZrPj takes the receipt text, checks its type against the
 * one loaded, adds up its 金额= fields and answers in vRes with the receipt number, the payer and
 * the total; the next number is written back. Only the entry points the program calls. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static char path[4096];
static int connected;

static const char *data_file(void)
{
    Dl_info info;
    if (!path[0] && dladdr((void *)data_file, &info) && info.dli_fname) {
        char *slash;
        strncpy(path, info.dli_fname, sizeof path - 16);
        slash = strrchr(path, '/');
        strcpy(slash ? slash + 1 : path, "KpJk.txt");
    }
    return path;
}

int PConnect(void)
{
    FILE *f = fopen(data_file(), "r");
    if (!f) return 0;
    fclose(f);
    connected = 1;
    return 1;
}

int PDisConnect(void)
{
    connected = 0;
    return 1;
}

int PZrPj(const char *ZrTxt, int isPrt, const char *PjLx, const char *Bz, char *vRes)
{
    static const char head[] = "<&票据>", payerKey[] = "缴款人或缴款单位=", amountKey[] = "金额=";
    char type[64] = "", no[64] = "", payer[128] = "";
    const char *p;
    double total = 0;
    int items = 0;
    size_t n;
    FILE *f;

    if (!connected) { strcpy(vRes, "开票终端未连接"); return 0; }
    f = fopen(data_file(), "r");
    if (!f || fscanf(f, "%63s %63s", type, no) != 2) {
        if (f) fclose(f);
        strcpy(vRes, "开票终端没有票据");
        return 0;
    }
    fclose(f);
    if (strcmp(type, PjLx) != 0) {
        snprintf(vRes, 200, "票据类型%.20s与终端票据%s不符", PjLx, type);
        return 0;
    }
    if (strncmp(ZrTxt, head, strlen(head)) != 0) { strcpy(vRes, "票据内容格式错误"); return 0; }
    if ((p = strstr(ZrTxt, payerKey)) != NULL) {
        p += strlen(payerKey);
        n = strcspn(p, "<\t\r\n");
        if (n >= sizeof payer) n = sizeof payer - 1;
        memcpy(payer, p, n);
    }
    for (p = strstr(ZrTxt, amountKey); p; p = strstr(p, amountKey)) {
        p += strlen(amountKey);
        total += atof(p);
        items++;
    }
    f = fopen(data_file(), "w");
    if (f) {
        fprintf(f, "%s %0*ld\n", type, (int)strlen(no), atol(no) + 1);
        fclose(f);
    }
    snprintf(vRes, 400, "开票成功 票据号:%s 缴款人:%s 项目:%d 金额:%.2f", no, payer, items, total);
    return 1;
}
