/* Stand-in for the Windows shell's SHGetSpecialFolderPath (Shell32.dll): answers the user's
   Videos folder ($HOME/Videos, or the account's home where HOME is unset), made if missing as it
   always exists on Windows, written with '\' separators as the Windows shell writes a path. */
#include <stdio.h>
#include <stdlib.h>
#include <pwd.h>
#include <unistd.h>
#include <sys/stat.h>

#define CSIDL_MYVIDEO 0x000e
#define MAX_PATH 260

int SHGetSpecialFolderPath(void *hwndOwner, char *pszPath, int nFolder, int fCreate)
{
    char *p, *home = getenv("HOME");
    if (nFolder != CSIDL_MYVIDEO)
        return 0;
    snprintf(pszPath, MAX_PATH, "%s/Videos", home ? home : getpwuid(getuid())->pw_dir);
    mkdir(pszPath, 0755);
    for (p = pszPath; *p; p++)
        if (*p == '/')
            *p = '\\';
    return 1;
}
