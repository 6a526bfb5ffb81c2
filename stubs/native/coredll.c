/* Stand-in for the phone's coredll.dll (a device library, not rebuilt here).
 * SetCursor sets the screen cursor; the stand-in phone has none, so it returns 0,
 * the "no previous cursor" handle. */
void *SetCursor(void *hCursor)
{
    (void)hCursor;
    return 0;
}
