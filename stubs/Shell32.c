/* Stand-in for the Windows shell's SHGetSpecialFolderPath (Shell32.dll): answers the user's
   Videos folder ($HOME/Videos), made if missing as it always exists on Windows, written with '\'
   separators as the Windows shell writes a path. */
#include <stdio.h>
#include <stdlib.h>
#include <sys/stat.h>

#define CSIDL_MYVIDEO 0x000e
#define MAX_PATH 260

int SHGetSpecialFolderPath(void *hwndOwner, char *pszPath, int nFolder, int fCreate)
{
    char *p;
    if (nFolder != CSIDL_MYVIDEO)
        return 0;
    snprintf(pszPath, MAX_PATH, "%s/Videos", getenv("HOME"));
    mkdir(pszPath, 0755);
    for (p = pszPath; *p; p++)
        if (*p == '/')
            *p = '\\';
    return 1;
}
