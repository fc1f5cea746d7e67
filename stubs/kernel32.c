/* Stand-in for Windows' kernel32 on Linux: the two INI calls that IniFile imports,
   GetPrivateProfileString and WritePrivateProfileString, done with GLib's key files.
   Mono passes the strings as UTF-8; values are taken raw, not escaped. */
#include <glib.h>

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *retVal, int size, const char *filePath)
{
    GKeyFile *ini = g_key_file_new();
    gchar *val = NULL;
    if (g_key_file_load_from_file(ini, filePath, G_KEY_FILE_NONE, NULL))
        val = g_key_file_get_value(ini, section, key, NULL);
    int len = g_strlcpy(retVal, val ? val : def, size);
    g_free(val);
    g_key_file_free(ini);
    return len < size ? len : size - 1;
}

long WritePrivateProfileString(const char *section, const char *key, const char *val,
                               const char *filePath)
{
    GKeyFile *ini = g_key_file_new();
    gboolean ok = g_key_file_load_from_file(ini, filePath, G_KEY_FILE_KEEP_COMMENTS, NULL)
                  || !g_file_test(filePath, G_FILE_TEST_EXISTS);
    if (ok)
    {
        g_key_file_set_value(ini, section, key, val);
        ok = g_key_file_save_to_file(ini, filePath, NULL);
    }
    g_key_file_free(ini);
    return ok;
}
