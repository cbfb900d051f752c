/* Stand-in for the user32.dll functions that SplitPageOptionsDlg calls. Mono has no window
   manager calls of Windows; these do nothing, so bringing the dialog to the front is left to the
   window manager. Built by Stubs.csproj into libuser32.dll.so. */

int SetActiveWindow(void *handle)
{
    return 0;
}

int SetForegroundWindow(void *handle)
{
    return 0;
}
