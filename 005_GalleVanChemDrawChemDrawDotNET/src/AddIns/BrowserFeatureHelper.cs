using Microsoft.Win32;
using System;
using System.Security.AccessControl;

namespace GalleVan.ChemDraw.ChemDrawDotNET.AddIns
{
    // FEATURE_BROWSER_EMULATION – makes WebBrowser emulate newest Internet Explorer standards
    // FEATURE_GPU_RENDERING – use GPU to render web pages
    // FEATURE_BLOCK_SETCAPTURE_XDOMAIN – disabled
    // FEATURE_CROSS_DOMAIN_REDIRECT_MITIGATION - resource consumption fix from IE9+
    class BrowserFeatureHelper
    {
        // Sets registry feature control keys that ChemDraw can use when displaying web pages.
        internal static void SetBrowserFeatureControlForModule(string fileName)
        {
            // GetBrowserEmulationMode runs before any key is written, so if it throws, none of the
            // four values are set.
            SetBrowserFeatureControlKey("FEATURE_BROWSER_EMULATION", fileName, GetBrowserEmulationMode());
            SetBrowserFeatureControlKey("FEATURE_GPU_RENDERING", fileName, 1);
            SetBrowserFeatureControlKey("FEATURE_BLOCK_SETCAPTURE_XDOMAIN", fileName, 0);
            SetBrowserFeatureControlKey("FEATURE_CROSS_DOMAIN_REDIRECT_MITIGATION", fileName, 0);
        }

        private static void SetBrowserFeatureControlKey(string feature, string appName, uint value)
        {
            // This is under HKEY_CURRENT_USER, so no administrator rights are needed. The key is
            // created when absent.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(
                @"Software\Microsoft\Internet Explorer\Main\FeatureControl\" + feature,
                RegistryKeyPermissionCheck.ReadWriteSubTree))
            {
                // The value name is the executable's file name, which is how the browser control
                // finds the settings for its host process.
                key.SetValue(appName, value, RegistryValueKind.DWord);
            }
        }

        // The value that is used to set FEATURE_BROWSER_EMULATION will emulate different 
        // versions of IE in the ChemDraw WebBox and Browser Window.
        // As we don't use a lot of HTML and JS features that are difficult 
        // to implement, it should be safe to emulate IE11 (0x2AF9) rather than
        // 0x2AF9 + 1.
        private static uint GetBrowserEmulationMode()
        {
            // This is not a fallback: TryParse below sets it to 0 when parsing fails.
            int browserVersion = 11;

            // get IE version
            using (RegistryKey ieKey = Registry.LocalMachine.OpenSubKey(
                @"SOFTWARE\Microsoft\Internet Explorer",
                RegistryKeyPermissionCheck.ReadSubTree,
                RegistryRights.QueryValues))
            {
                // svcVersion is read first because newer IE versions keep a 9.x value under
                // Version.
                object ieVal = ieKey.GetValue("svcVersion");
                if (null == ieVal)
                {
                    ieVal = ieKey.GetValue("Version");
                    // When neither value is present, the exception propagates out of
                    // SetBrowserFeatureControlForModule.
                    if (null == ieVal)
                        throw new Exception("Cannot detect the version of IE");
                }
                // Example: "11.0.9600.17416" gives 11.
                int.TryParse(ieVal.ToString().Split('.')[0], out browserVersion); // split is paranoia, since version type values are 4 bytes. 
            }

            // Versions 7 to 10 map to version × 1000. 11, anything higher, and the 0 from a failed
            // parse keep 11001.
            uint regVal = 11001;  // See https://docs.microsoft.com/en-us/previous-versions/windows/internet-explorer/ie-developer/general-info/ee330730(v=vs.85)#the-internet-explorer-11-document-modes
            switch (browserVersion)
            {
                case 7:
                    regVal = 7000;
                    break;
                case 8:
                    regVal = 8000;
                    break;
                case 9:
                    regVal = 9000;
                    break;
                case 10:
                    regVal = 10000;
                    break;
            }
            return regVal;
        }
    }
}
