/* Stand-in for the live-display renderer (LiveDisplay32.dll), which on the real machine draws the
   board's live video into a window: it accepts the calls and draws nothing. */

int LDStartLiveDisplay(void *pLDParameters)
{
    return 0;
}

int LDStopLiveDisplay(void *hWnd)
{
    return 0;
}
