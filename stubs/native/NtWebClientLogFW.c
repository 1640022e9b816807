/* Stand-in for the product's native log library NtWebClientLogFW.dll (see README): the log is
 * the file NtWebClientLog.log in the install folder that the store gives for the root key
 * (HKLM\<root key>, value InstallDir); each call appends a line.
 */
#include "store.h"

#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

static FILE *log_file;

int NtWebClientLog_Initialize(const wchar16 *rootkey)
{
    char *key = utf16_to_utf8(rootkey), *type = NULL, *dir = NULL;

    if (log_file != NULL)
        fclose(log_file);
    log_file = NULL;
    if (store_get(REG_LOCAL_MACHINE, key, "InstallDir", &type, &dir) == NT_SUCCESS) {
        char *path = malloc(strlen(dir) + sizeof "/NtWebClientLog.log");
        sprintf(path, "%s/NtWebClientLog.log", dir);
        for (char *p = path; *p; p++)
            if (*p == '\\')
                *p = '/';
        log_file = fopen(path, "a");
        free(path);
    }
    free(type);
    free(dir);
    free(key);
    return log_file != NULL;
}

void NtWebClientLog_Finalize(void)
{
    if (log_file != NULL)
        fclose(log_file);
    log_file = NULL;
}

static void write_line(const char *kind, int code, const wchar16 *msg, const wchar16 *fileName)
{
    char stamp[32], *m, *f;
    time_t now = time(NULL);
    if (log_file == NULL)
        return;
    m = utf16_to_utf8(msg);
    f = utf16_to_utf8(fileName);
    strftime(stamp, sizeof stamp, "%Y-%m-%d %H:%M:%S", localtime(&now));
    fprintf(log_file, "%s %s %d [%s] %s\n", stamp, kind, code, f ? f : "", m ? m : "");
    fflush(log_file);
    free(m);
    free(f);
}

void WebClientMsgLogW(int LogLvl, const wchar16 *Msg, const wchar16 *FileName, int LineNumber, void *RootObj)
{
    write_line("LOG", LogLvl, Msg, FileName);
}

void WebClientMsgErrW(int ErrMsgId, int ErrDetailCode, const wchar16 *Msg, const wchar16 *FileName,
                      int LineNumber, void *RootObj)
{
    write_line("ERR", ErrMsgId, Msg, FileName);
}
