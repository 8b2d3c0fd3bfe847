/*
 * Stand-in for Windows' user32 where the OS is not Windows: the two calls that drag a borderless
 * window (ReleaseCapture, PostMessage) do nothing and return success, so the menus still open.
 * Built with gcc into libuser32.so beside FireHoseGUI.exe, where Mono finds it for DllImport "user32".
 */
int ReleaseCapture(void)
{
    return 1;
}

int PostMessage(int hWnd, int msg, int wParam, int lParam)
{
    return 1;
}
