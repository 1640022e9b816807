/* Stand-in helper shared by the NtWebClientComFW and NtWebClientLogFW stand-ins (see README):
 * the Windows registry over Mono's registry store, so that Microsoft.Win32.Registry and these
 * libraries see one store. A hive is a folder (REG_LOCAL_MACHINE: $MONO_REGISTRY_PATH/LocalMachine,
 * REG_CURRENT_USER: $HOME/.mono/registry/CurrentUser); each part of a key path, lowercased, is a
 * folder below it, with the key's values in its values.xml:
 *   <values><value name="N" type="string">text</value></values>   (type="int" for a DWORD)
 */
#ifndef STORE_H
#define STORE_H

#include <stddef.h>
#include <stdint.h>

#define STORE_API __attribute__((visibility("hidden")))

typedef uint16_t wchar16;               /* UTF-16 text, as CharSet.Unicode passes it */

#define NT_SUCCESS 0
#define NT_FAILED (-1)
#define REG_CURRENT_USER 0
#define REG_LOCAL_MACHINE 1

/* UTF-16 to a malloc'd UTF-8 string (NULL gives NULL). */
STORE_API char *utf16_to_utf8(const wchar16 *text);
/* UTF-8 into a UTF-16 buffer of `capacity` units, the closing NUL included. */
STORE_API void utf8_to_utf16(const char *text, wchar16 *out, size_t capacity);

/* Value `name` of `key` (parts separated by '\'): NT_SUCCESS with its type and text, both
 * malloc'd, or NT_FAILED where the key or the value is absent. */
STORE_API int store_get(int hive, const char *key, const char *name, char **type, char **text);
/* Sets the value, making the key where it is absent. */
STORE_API int store_set(int hive, const char *key, const char *name, const char *type, const char *text);
/* Deletes the value: NT_FAILED where it is absent. */
STORE_API int store_delete(int hive, const char *key, const char *name);
/* Whether the key holds values. */
STORE_API int store_has_key(int hive, const char *key);

#endif
