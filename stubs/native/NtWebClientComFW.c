/* Stand-in for the product's native library NtWebClientComFW.dll (see README): only the
 * functions the library calls. The registry functions work on Mono's registry store (store.h).
 * The installer's information is read from the store: WinInfo under <root key>\WinInfo (the root
 * key given to NtWebClientCom_Initialize), PrnInfo and CutInfo under <given key>\PrnInfo and
 * \CutInfo, log levels under HKLM\SOFTWARE\NtWebClientComFW\LogLevel. The serial check refuses
 * every key. Output buffers get no more than the capacity the library's callers set.
 */
#include "store.h"

#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define BUF_UNITS 256           /* AbComConst.REG_MAX_KEY_SIZE and RES_MAX_SIZE */
#define KEY_DIGITS 32           /* AbComConst.CODE_MAX_KEY_SIZE - 1 */
#define IV_DIGITS 16            /* AbComConst.CODE_MAX_IV_SIZE - 1 */
#define LOG_LEVEL_KEY "SOFTWARE\\NtWebClientComFW\\LogLevel"

static char *root_key;

void NtWebClientCom_Initialize(const wchar16 *rootkey)
{
    free(root_key);
    root_key = utf16_to_utf8(rootkey);
}

void NtWebClientCom_Finalize(void)
{
    free(root_key);
    root_key = NULL;
}

/* Reads a value of one of the given types (separated by '|'). */
static int get_value(int id, const wchar16 *subkey, const wchar16 *key, const char *types, char **text)
{
    char *k = utf16_to_utf8(subkey), *n = utf16_to_utf8(key), *type = NULL;
    int ret = store_get(id, k, n, &type, text);
    if (ret == NT_SUCCESS && strstr(types, type) == NULL) {
        free(*text);
        ret = NT_FAILED;
    }
    free(type);
    free(k);
    free(n);
    return ret;
}

static int set_value(int id, const wchar16 *subkey, const wchar16 *key, const char *type, const char *text)
{
    char *k = utf16_to_utf8(subkey), *n = utf16_to_utf8(key);
    int ret = store_set(id, k, n, type, text);
    free(k);
    free(n);
    return ret;
}

int GetSzEntry(int id, const wchar16 *subkey, const wchar16 *key, wchar16 *value)
{
    char *text;
    int ret = get_value(id, subkey, key, "string|expand", &text);
    if (ret == NT_SUCCESS) {
        utf8_to_utf16(text, value, BUF_UNITS);
        free(text);
    }
    return ret;
}

int GetDWordEntry(int id, const wchar16 *subkey, const wchar16 *key, uint32_t *value)
{
    char *text;
    int ret = get_value(id, subkey, key, "int", &text);
    if (ret == NT_SUCCESS) {
        *value = (uint32_t)strtol(text, NULL, 10);
        free(text);
    }
    return ret;
}

int SetSzEntry(int id, const wchar16 *subkey, const wchar16 *key, const wchar16 *value)
{
    char *text = utf16_to_utf8(value);
    int ret = set_value(id, subkey, key, "string", text);
    free(text);
    return ret;
}

int SetDWordEntry(int id, const wchar16 *subkey, const wchar16 *key, uint32_t value)
{
    char text[16];
    sprintf(text, "%d", (int32_t)value);     /* Mono keeps a DWORD as a signed int */
    return set_value(id, subkey, key, "int", text);
}

int IsExistEntry(int id, const wchar16 *subkey, const wchar16 *key)
{
    char *k = utf16_to_utf8(subkey), *n = utf16_to_utf8(key), *type = NULL, *text = NULL;
    int found = store_get(id, k, n, &type, &text) == NT_SUCCESS;
    free(type);
    free(text);
    free(k);
    free(n);
    return found;
}

int DelEntry(int id, const wchar16 *subkey, const wchar16 *key)
{
    char *k = utf16_to_utf8(subkey), *n = utf16_to_utf8(key);
    int ret = store_delete(id, k, n);
    free(k);
    free(n);
    return ret;
}

int GetLogLevel(const wchar16 *moduleName)
{
    char *n = utf16_to_utf8(moduleName), *type = NULL, *text = NULL;
    int level = 1;
    if (store_get(REG_LOCAL_MACHINE, LOG_LEVEL_KEY, n, &type, &text) == NT_SUCCESS && strcmp(type, "int") == 0)
        level = atoi(text);
    free(type);
    free(text);
    free(n);
    return level;
}

/* The values `names` of <key>\<leaf> into `out`; a missing value gives an empty text. */
static int read_info(const char *key, const char *leaf, const char *const *names, wchar16 **out, int count)
{
    char *info;
    int ret = NT_FAILED;
    if (key == NULL)
        return NT_FAILED;
    info = malloc(strlen(key) + strlen(leaf) + 2);
    sprintf(info, "%s\\%s", key, leaf);
    if (store_has_key(REG_LOCAL_MACHINE, info)) {
        for (int i = 0; i < count; i++) {
            char *type = NULL, *text = NULL;
            out[i][0] = 0;
            if (store_get(REG_LOCAL_MACHINE, info, names[i], &type, &text) == NT_SUCCESS)
                utf8_to_utf16(text, out[i], BUF_UNITS);
            free(type);
            free(text);
        }
        ret = NT_SUCCESS;
    }
    free(info);
    return ret;
}

int IsWinInfo(int key1, int key2)
{
    char *info;
    int ret;
    if (root_key == NULL)
        return NT_FAILED;
    info = malloc(strlen(root_key) + sizeof "\\WinInfo");
    sprintf(info, "%s\\WinInfo", root_key);
    ret = store_has_key(REG_LOCAL_MACHINE, info) ? NT_SUCCESS : NT_FAILED;
    free(info);
    return ret;
}

int GetWinInfo(int key1, int key2, wchar16 *valStatus, wchar16 *valTimeLimit, wchar16 *valProNo,
               wchar16 *valRipVer, wchar16 *valDate, wchar16 *valSerial, wchar16 *valPcId,
               wchar16 *valCancel, wchar16 *valLocale, wchar16 *valLastRun, wchar16 *valFormatVer)
{
    static const char *const names[] = { "Status", "TimeLimit", "ProNo", "RipVer", "Date", "Serial",
                                         "PcId", "Cancel", "Locale", "LastRun", "FormatVer" };
    wchar16 *out[] = { valStatus, valTimeLimit, valProNo, valRipVer, valDate, valSerial, valPcId,
                       valCancel, valLocale, valLastRun, valFormatVer };
    return read_info(root_key, "WinInfo", names, out, 11);
}

int GetPrnInfo(int key1, int key2, const wchar16 *key, wchar16 *valProNo, wchar16 *valRipVer,
               wchar16 *valDate, wchar16 *valSerial, wchar16 *valPcId, wchar16 *valCancel,
               wchar16 *valLocale, wchar16 *valFormatVer)
{
    static const char *const names[] = { "ProNo", "RipVer", "Date", "Serial", "PcId", "Cancel",
                                         "Locale", "FormatVer" };
    wchar16 *out[] = { valProNo, valRipVer, valDate, valSerial, valPcId, valCancel, valLocale, valFormatVer };
    char *k = utf16_to_utf8(key);
    int ret = read_info(k, "PrnInfo", names, out, 8);
    free(k);
    return ret;
}

int GetCutInfo(int key1, int key2, const wchar16 *folderRip, wchar16 *valCancel, wchar16 *valFormatVer)
{
    static const char *const names[] = { "Cancel", "FormatVer" };
    wchar16 *out[] = { valCancel, valFormatVer };
    char *k = utf16_to_utf8(folderRip);
    int ret = read_info(k, "CutInfo", names, out, 2);
    free(k);
    return ret;
}

static uint64_t fnv(uint64_t h, const void *data, size_t size)
{
    const unsigned char *p = data;
    while (size--) {
        h ^= *p++;
        h *= 0x100000001b3ULL;
    }
    return h;
}

static uint64_t fnv_text(uint64_t h, const wchar16 *text)
{
    size_t n = 0;
    while (text[n])
        n++;
    return fnv(h, text, (n + 1) * sizeof(wchar16));
}

static void hex_digits(uint64_t h, wchar16 *out, int digits)
{
    static const char hex[] = "0123456789abcdef";
    for (int i = 0; i < digits; i++) {
        h = fnv(h, &i, sizeof i);
        out[i] = (wchar16)hex[h >> 60];
    }
    out[digits] = 0;
}

/* The key and IV texts, derived from all the inputs (another flag or seed gives another key). */
int GetCodeInfo(int key1, int key2, int flg, const wchar16 *codeKeyIn, const wchar16 *codeIVIn,
                wchar16 *codeKeyOut, wchar16 *codeIVOut)
{
    int numbers[] = { key1, key2, flg };
    uint64_t h;
    if (codeKeyIn == NULL || codeIVIn == NULL || codeKeyIn[0] == 0 || codeIVIn[0] == 0)
        return NT_FAILED;
    h = fnv(0xcbf29ce484222325ULL, numbers, sizeof numbers);
    h = fnv_text(fnv_text(h, codeKeyIn), codeIVIn);
    hex_digits(h ^ 'K', codeKeyOut, KEY_DIGITS);
    hex_digits(h ^ 'I', codeIVOut, IV_DIGITS);
    return NT_SUCCESS;
}

/* The licence's serial check: the stand-in refuses every key. */
int CheckSerialkey(const wchar16 *serialKey, int *result)
{
    *result = 0;
    return NT_FAILED;
}
