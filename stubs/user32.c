/* Stand-in for the user32.dll window calls of clsDecryptor, built into libuser32.so:
   there is no console window to find or hide here. */
void *FindWindowEx (void *parent, void *child, const char *lpClassName, void *lpWindowName)
{
    return 0;
}

int GetWindowText (void *hWnd, char *lpString, int nMaxCount)
{
    return 0;
}

int ShowWindow (void *hWnd, int nCmdShow)
{
    return 0;
}
