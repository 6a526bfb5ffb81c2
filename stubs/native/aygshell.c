/* Stand-in for the phone's aygshell.dll (a device library, not rebuilt here).
 * SHOnPluginDataChange asks the home screen to reload the plugin with the given clsid;
 * there is no home screen on the stand-in phone, so it only says so and returns 0 (S_OK). */
#include <stdio.h>

int SHOnPluginDataChange(const void *pclsidPlugin)
{
    (void)pclsidPlugin;
    fprintf(stderr, "aygshell: SHOnPluginDataChange\n");
    return 0;
}
