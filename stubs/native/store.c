/* Stand-in helper: the registry over Mono's registry store (see store.h and README). */
#include "store.h"

#include <ctype.h>
#include <errno.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

typedef struct {
    char *name;     /* unescaped */
    char *type;
    char *text;     /* as written in the file (escaped) */
} entry;

typedef struct {
    entry *items;
    size_t count;
} entries;

char *utf16_to_utf8(const wchar16 *text)
{
    size_t n = 0, o = 0;
    char *out;
    if (text == NULL)
        return NULL;
    while (text[n])
        n++;
    out = malloc(n * 3 + 1);
    for (size_t i = 0; i < n; i++) {
        uint32_t c = text[i];
        if (c >= 0xD800 && c < 0xDC00 && text[i + 1] >= 0xDC00 && text[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (text[++i] - 0xDC00);
        if (c < 0x80) {
            out[o++] = (char)c;
        } else if (c < 0x800) {
            out[o++] = (char)(0xC0 | (c >> 6));
            out[o++] = (char)(0x80 | (c & 0x3F));
        } else if (c < 0x10000) {
            out[o++] = (char)(0xE0 | (c >> 12));
            out[o++] = (char)(0x80 | ((c >> 6) & 0x3F));
            out[o++] = (char)(0x80 | (c & 0x3F));
        } else {
            out[o++] = (char)(0xF0 | (c >> 18));
            out[o++] = (char)(0x80 | ((c >> 12) & 0x3F));
            out[o++] = (char)(0x80 | ((c >> 6) & 0x3F));
            out[o++] = (char)(0x80 | (c & 0x3F));
        }
    }
    out[o] = '\0';
    return out;
}

void utf8_to_utf16(const char *text, wchar16 *out, size_t capacity)
{
    const unsigned char *p = (const unsigned char *)text;
    size_t o = 0;
    while (*p) {
        uint32_t c = *p++;
        int more = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
        if (more)
            c &= 0x3F >> more;
        while (more-- && (*p & 0xC0) == 0x80)
            c = (c << 6) | (*p++ & 0x3F);
        if (c >= 0x10000) {
            if (o + 2 >= capacity)
                break;
            out[o++] = (wchar16)(0xD800 + ((c - 0x10000) >> 10));
            out[o++] = (wchar16)(0xDC00 + ((c - 0x10000) & 0x3FF));
        } else {
            if (o + 1 >= capacity)
                break;
            out[o++] = (wchar16)c;
        }
    }
    out[o] = 0;
}

/* The key's folder, made where `make` is set; NULL where the hive has no place. */
static char *key_dir(int hive, const char *key, int make)
{
    const char *base = getenv(hive == REG_LOCAL_MACHINE ? "MONO_REGISTRY_PATH" : "HOME");
    const char *leaf = hive == REG_LOCAL_MACHINE ? "/LocalMachine" : "/.mono/registry/CurrentUser";
    char *dir;
    size_t len;

    if (hive == REG_LOCAL_MACHINE && base == NULL)
        base = "/etc/mono/registry";             /* Mono's own machine store */
    if (base == NULL || key == NULL)
        return NULL;
    dir = malloc(strlen(base) + strlen(leaf) + strlen(key) + 2);
    sprintf(dir, "%s%s", base, leaf);
    if (make)
        for (char *s = dir + 1; ; s++)
            if (*s == '/' || *s == '\0') {
                char c = *s;
                *s = '\0';
                mkdir(dir, 0755);
                *s = c;
                if (c == '\0')
                    break;
            }
    len = strlen(dir);
    for (const char *p = key; *p; ) {
        while (*p == '\\' || *p == '/')
            p++;
        if (*p == '\0')
            break;
        dir[len++] = '/';
        while (*p && *p != '\\' && *p != '/')
            dir[len++] = (char)tolower((unsigned char)*p++);
        dir[len] = '\0';
        if (make && mkdir(dir, 0755) != 0 && errno != EEXIST)
            break;
    }
    dir[len] = '\0';
    return dir;
}

static char *values_file(int hive, const char *key, int make)
{
    char *dir = key_dir(hive, key, make), *path;
    if (dir == NULL)
        return NULL;
    path = malloc(strlen(dir) + sizeof "/values.xml");
    sprintf(path, "%s/values.xml", dir);
    free(dir);
    return path;
}

static char *dup_range(const char *from, const char *to)
{
    char *s = malloc((size_t)(to - from) + 1);
    memcpy(s, from, (size_t)(to - from));
    s[to - from] = '\0';
    return s;
}

static char *unescape(const char *s)
{
    static const char *const names[] = { "&amp;", "&lt;", "&gt;", "&quot;", "&apos;" };
    static const char chars[] = "&<>\"'";
    char *out = malloc(strlen(s) + 1), *o = out;
    while (*s) {
        int i;
        for (i = 0; i < 5 && strncmp(s, names[i], strlen(names[i])) != 0; i++)
            ;
        if (i < 5) {
            *o++ = chars[i];
            s += strlen(names[i]);
        } else {
            *o++ = *s++;
        }
    }
    *o = '\0';
    return out;
}

static char *escape(const char *s)
{
    char *out = malloc(strlen(s) * 6 + 1), *o = out;
    for (; *s; s++) {
        switch (*s) {
        case '&': o += sprintf(o, "&amp;"); break;
        case '<': o += sprintf(o, "&lt;"); break;
        case '>': o += sprintf(o, "&gt;"); break;
        case '"': o += sprintf(o, "&quot;"); break;
        case '\'': o += sprintf(o, "&apos;"); break;
        default: *o++ = *s;
        }
    }
    *o = '\0';
    return out;
}

/* The text of attribute `attr` in the start tag [tag, end), escaped; NULL where absent. */
static char *attribute(const char *tag, const char *end, const char *attr)
{
    size_t n = strlen(attr);
    for (const char *p = tag; p + n + 2 < end; p++)
        if (isspace((unsigned char)p[-1]) && strncmp(p, attr, n) == 0 && p[n] == '=' && p[n + 1] == '"') {
            const char *close = memchr(p + n + 2, '"', (size_t)(end - (p + n + 2)));
            return close ? dup_range(p + n + 2, close) : NULL;
        }
    return NULL;
}

static void free_entries(entries *list)
{
    for (size_t i = 0; i < list->count; i++) {
        free(list->items[i].name);
        free(list->items[i].type);
        free(list->items[i].text);
    }
    free(list->items);
    list->items = NULL;
    list->count = 0;
}

/* Reads the key's values; 0 where the key has no values file. */
static int load(const char *path, entries *list)
{
    FILE *f = path ? fopen(path, "rb") : NULL;
    char *xml;
    long size;
    const char *p;

    list->items = NULL;
    list->count = 0;
    if (f == NULL)
        return 0;
    fseek(f, 0, SEEK_END);
    size = ftell(f);
    rewind(f);
    xml = malloc((size_t)size + 1);
    xml[fread(xml, 1, (size_t)size, f)] = '\0';
    fclose(f);

    for (p = strstr(xml, "<value"); p != NULL; p = strstr(p, "<value")) {
        const char *tag = p + 6, *end = strchr(tag, '>');
        char *name;
        entry e;
        if (end == NULL)
            break;
        if (!isspace((unsigned char)*tag)) {     /* <values> */
            p = end;
            continue;
        }
        name = attribute(tag, end, "name");
        e.type = attribute(tag, end, "type");
        if (end[-1] == '/') {
            e.text = strdup("");
            p = end + 1;
        } else {
            const char *close = strstr(end + 1, "</value>");
            if (close == NULL) {
                free(name);
                free(e.type);
                break;
            }
            e.text = dup_range(end + 1, close);
            p = close + 8;
        }
        if (name == NULL || e.type == NULL) {
            free(name);
            free(e.type);
            free(e.text);
            continue;
        }
        e.name = unescape(name);
        free(name);
        list->items = realloc(list->items, (list->count + 1) * sizeof(entry));
        list->items[list->count++] = e;
    }
    free(xml);
    return 1;
}

static int save(const char *path, const entries *list)
{
    FILE *f = fopen(path, "wb");
    if (f == NULL)
        return NT_FAILED;
    fputs("<values>\n", f);
    for (size_t i = 0; i < list->count; i++) {
        char *name = escape(list->items[i].name);
        fprintf(f, "<value name=\"%s\"\ntype=\"%s\">%s</value>\n", name, list->items[i].type, list->items[i].text);
        free(name);
    }
    fputs("</values>\n", f);
    return fclose(f) == 0 ? NT_SUCCESS : NT_FAILED;
}

static long find(const entries *list, const char *name)
{
    for (size_t i = 0; i < list->count; i++)
        if (strcmp(list->items[i].name, name) == 0)
            return (long)i;
    return -1;
}

int store_get(int hive, const char *key, const char *name, char **type, char **text)
{
    char *path = values_file(hive, key, 0);
    entries list;
    long i;
    int ret = NT_FAILED;

    if (name != NULL && load(path, &list)) {
        if ((i = find(&list, name)) >= 0) {
            *type = strdup(list.items[i].type);
            *text = unescape(list.items[i].text);
            ret = NT_SUCCESS;
        }
        free_entries(&list);
    }
    free(path);
    return ret;
}

int store_set(int hive, const char *key, const char *name, const char *type, const char *text)
{
    char *path = values_file(hive, key, 1);
    entries list;
    long i;
    int ret;

    if (path == NULL || name == NULL || text == NULL) {
        free(path);
        return NT_FAILED;
    }
    load(path, &list);
    if ((i = find(&list, name)) < 0) {
        list.items = realloc(list.items, (list.count + 1) * sizeof(entry));
        i = (long)list.count++;
        list.items[i].name = strdup(name);
    } else {
        free(list.items[i].type);
        free(list.items[i].text);
    }
    list.items[i].type = strdup(type);
    list.items[i].text = escape(text);
    ret = save(path, &list);
    free_entries(&list);
    free(path);
    return ret;
}

int store_delete(int hive, const char *key, const char *name)
{
    char *path = values_file(hive, key, 0);
    entries list;
    long i;
    int ret = NT_FAILED;

    if (name != NULL && load(path, &list)) {
        if ((i = find(&list, name)) >= 0) {
            free(list.items[i].name);
            free(list.items[i].type);
            free(list.items[i].text);
            list.items[i] = list.items[--list.count];
            ret = save(path, &list);
        }
        free_entries(&list);
    }
    free(path);
    return ret;
}

int store_has_key(int hive, const char *key)
{
    char *path = values_file(hive, key, 0);
    struct stat st;
    int has = path != NULL && stat(path, &st) == 0;
    free(path);
    return has;
}
