/* Stand-in for coredll, the Windows CE system library, for running under Mono: only the five
   functions that MiniText and Zentevo.WindowsCE call. Strings arrive as UTF-8. */
#include <stdio.h>
#include <stdlib.h>

#define CSIDL_PERSONAL 0x05

static int currentCursor;

void *FindWindow(const char *className, const char *windowName)
{
    return NULL;
}

int SetForegroundWindow(void *window)
{
    return window != NULL;
}

int LoadCursor(int instanceHandle, int cursorId)
{
    return cursorId;
}

int SetCursor(int cursorHandle)
{
    int previous = currentCursor;
    currentCursor = cursorHandle;
    return previous;
}

/* Resolves only the Personal folder, to the home directory with a trailing '/'. */
int SHGetSpecialFolderPath(void *owner, char *path, int folder, int create)
{
    const char *home = getenv("HOME");
    if (folder != CSIDL_PERSONAL || home == NULL)
    {
        return 0;
    }

    return snprintf(path, 255, "%s/", home) < 255;
}
