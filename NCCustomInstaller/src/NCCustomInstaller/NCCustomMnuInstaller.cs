/*
 * Marked with RunInstaller so installer tooling runs it. On install, it finds the Sylarel folder
 * from the current user's registry, or stores a default of c:\Sylarel when that lookup throws. It
 * passes that path to NCMnuParser, which adds an entry to the menu file OnlineMap.MNU. On
 * uninstall, it repeats the same lookup and deletes that file.
 */
using System.Collections.Generic;
using System.Configuration.Install;
using System.ComponentModel;

namespace NCCustomInstaller
{
    [RunInstaller(true)]
    public class NCCustomMnuInstaller : Installer
    {

        public NCCustomMnuInstaller() : base() { }

        public override void Install(System.Collections.IDictionary stateSaver)
        {
            base.Install(stateSaver);
            // INSTALLDIR is joined directly to "Makrolar\\trigger.njv" below, so the value is
            // expected to end with a backslash.
            string installDir = Context.Parameters["INSTALLDIR"];

            string lastSylarelPath = "";
            Microsoft.Win32.RegistryKey oKey;
            try
            {
                // Any failure along this chain lands in the catch, such as a missing key or value
                // that yields a null reference.
                lastSylarelPath = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Sylarel").OpenSubKey("Sylarel").GetValue("LastSylarelPath").ToString();
            }catch{
                // The fallback creates or opens HKCU\Sylarel, stores the default path there and
                // reads it back, so lastSylarelPath is not left empty.
                oKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Sylarel");
                oKey.SetValue("LastSylarelPath","c:\\Sylarel");
                lastSylarelPath = oKey.GetValue("LastSylarelPath").ToString();
            }

            // The parser takes the parent folder of this path, so with the default "c:\Sylarel"
            // the menu file lands under "c:\MODUL\NCMACRO".
            Sylarel.WebLayers.NCMnuParser Appender = new Sylarel.WebLayers.NCMnuParser(lastSylarelPath);
            if (!Appender.NCError)
            {
                // Appends the line "Araçlar" followed by a tab-indented "OnlineMap
                // (<INSTALLDIR>Makrolar\trigger.njv) (icon.bmp)"; the boolean result is not
                // checked.
                Appender.AppendMnuFile("Araçlar", "OnlineMap", "icon.bmp", installDir + "Makrolar\\trigger.njv");
            }
            else
            {
                // Reached only when the parser could not build its menu path.
                Appender.CastError();
            }
        }

        public override void Uninstall(System.Collections.IDictionary savedState)
        {
            base.Uninstall(savedState);
            string installDir = Context.Parameters["INSTALLDIR"];

            string lastSylarelPath = "";
            Microsoft.Win32.RegistryKey oKey;
            try
            {
                // Same lookup and default as Install, so both resolve the same menu file.
                lastSylarelPath = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Sylarel").OpenSubKey("Sylarel").GetValue("LastSylarelPath").ToString();
            }
            catch
            {
                oKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Sylarel");
                oKey.SetValue("LastSylarelPath", "c:\\Sylarel");
                lastSylarelPath = oKey.GetValue("LastSylarelPath").ToString();
            }

            Sylarel.WebLayers.NCMnuParser Appender = new Sylarel.WebLayers.NCMnuParser(lastSylarelPath);
            if (!Appender.NCError)
            {
                // Removes the whole OnlineMap.MNU file, not only the lines Install appended.
                Appender.DeleteMnuFile();
            }
            else
            {
                // Tells the user, in Turkish, that the menu file could not be removed and must be
                // deleted by hand.
                System.Windows.Forms.MessageBox.Show("Menü dosyası kaldırılamadı. Menü dosyasını silmeniz gerekiyor.");
            }
        }
    }
}
