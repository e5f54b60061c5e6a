/*
 * Tests the menu installer against a throwaway CAD folder in the temp directory. The constructor
 * creates MODUL/NCMACRO there and points a current-user registry value at an executable path
 * inside it, which is how the installer and NCMnuParser find OnlineMap.MNU. One test installs
 * twice and then uninstalls, and the other seeds a menu file and removes one entry from it.
 */
using System.Collections;
using System.Configuration.Install;
using System.IO;
using System.Text;
using Microsoft.Win32;
using NCCustomInstaller;
using Sylarel.WebLayers;
using Xunit;

namespace Tests
{
    public class InstallerTests
    {
        private readonly string cadFolder;
        private readonly string menuFile;

        public InstallerTests()
        {
            // The CAD's folder, holding MODUL/NCMACRO, named through the registry value the installer reads.
            cadFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(cadFolder, "MODUL", "NCMACRO"));
            menuFile = Path.Combine(cadFolder, "MODUL", "NCMACRO", "OnlineMap.MNU");
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey("Sylarel\\Sylarel"))
            {
                key.SetValue("LastSylarelPath", Path.Combine(cadFolder, "Sylarel.exe"));
            }
        }

        private static NCCustomMnuInstaller CreateInstaller()
        {
            NCCustomMnuInstaller installer = new NCCustomMnuInstaller();
            // INSTALLDIR reappears in the expected menu line below, with Makrolar\trigger.njv
            // appended.
            installer.Context = new InstallContext(null, new string[] { "INSTALLDIR=c:\\onlinemap\\" });
            return installer;
        }

        [Fact]
        public void InstallAddsTheEntryOnceAndUninstallDeletesTheMenu()
        {
            // The file is read back with Windows code page 1254 (Turkish), and the line breaks
            // follow Environment.NewLine so the comparison holds on either newline convention.
            string expected = "\r\nAraçlar\r\n\tOnlineMap (c:\\onlinemap\\Makrolar\\trigger.njv) (icon.bmp)".Replace("\r\n", System.Environment.NewLine);

            CreateInstaller().Install(new Hashtable());
            // The second Install must not add a duplicate, because the expected text holds the
            // OnlineMap entry only once.
            CreateInstaller().Install(new Hashtable());

            Assert.Equal(expected, File.ReadAllText(menuFile, Encoding.GetEncoding(1254)));

            CreateInstaller().Uninstall(new Hashtable());

            // After Uninstall the menu file itself must be gone, not just emptied.
            Assert.False(File.Exists(menuFile));
        }

        [Fact]
        public void RemoveFromMnuFileKeepsTheOtherLines()
        {
            File.WriteAllLines(menuFile, new string[] { "Dosya", "\tAc (ac.njv) (ac.bmp)", "Araclar", "\tOnlineMap (m.njv) (icon.bmp)", "Son" });

            // Removal matches on heading, name, icon and macro path, and the expected result drops
            // both the Araclar heading and its single entry while the lines around them stay.
            new NCMnuParser(Path.Combine(cadFolder, "Sylarel.exe")).RemoveFromMnuFile("Araclar", "OnlineMap", "icon.bmp", "m.njv");

            Assert.Equal(new string[] { "Dosya", "\tAc (ac.njv) (ac.bmp)", "Son" }, File.ReadAllLines(menuFile));
        }
    }
}
