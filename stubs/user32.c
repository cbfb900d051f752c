/* Stand-in for the user32.dll functions that SplitPageOptionsDlg declares. Mono has no window
   manager calls of Windows; these do nothing, so bringing the dialog to the front is left to the
   window manager. Built by Stubs.csproj into libuser32.dll.so. */
#include <stddef.h>

int GetWindowText(void *hWnd, void *text, int count)
{
    return 0;
}

int SetActiveWindow(void *handle)
{
    return 0;
}

int SetForegroundWindow(void *handle)
{
    return 0;
}

void *SetParent(void *hChild, void *hParent)
{
    return NULL;
}
