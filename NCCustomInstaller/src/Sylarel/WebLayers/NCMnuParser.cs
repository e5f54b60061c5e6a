/*
 * Maintains a plain-text menu file, OnlineMap.MNU, under MODUL\NCMACRO in the parent folder of the
 * path given to the constructor. The constructor builds that path once and sets an error flag;
 * callers check the flag before using the other methods, which do not check it themselves. Each
 * entry is a title line followed by a tab-indented line of command, macro and icon. AppendMnuFile
 * adds an entry, RemoveFromMnuFile filters matching lines out through a temporary file, and
 * DeleteMnuFile removes the file entirely.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;

namespace Sylarel.WebLayers
{
    public class NCMnuParser
    {
        string _sylarelDirectory;
        string _sylarelMnuPath;
        /// <summary>
        /// Starts true, so the flag clears only once the constructor has built the menu path
        /// without throwing.
        /// </summary>
        bool _sylarelError = true;

        public NCMnuParser(string sylarelDirectory)
        {
            try
            {
                // A path FileInfo rejects throws here, and the catch turns that into the error
                // flag.
                FileInfo info = new FileInfo(sylarelDirectory);
                _sylarelDirectory = info.DirectoryName;
                
                _sylarelMnuPath = _sylarelDirectory + "\\MODUL\\NCMACRO\\OnlineMap.MNU";
                _sylarelError = false;
            }
            catch
            {
                _sylarelError = true;
            }
        }

        public bool NCError
        {
            get { return _sylarelError; }
        }

        public bool AppendMnuFile(string title, string command, string icon, string macro){
             //Title
             //	Command (Macro) (Icon)
                try
                {
                    // An empty file is created first so the read below always has a file to open.
                    if (!File.Exists(_sylarelMnuPath))
                    {
                        StreamWriter sw = File.CreateText(_sylarelMnuPath);
                        sw.Close();
                    }
                    string content = File.ReadAllText(_sylarelMnuPath, Encoding.GetEncoding(1254));
                    // This is a plain substring search over the whole file: if the title appears
                    // anywhere, even inside another entry, nothing is appended and the method
                    // still returns true.
                    if (content.IndexOf(title) < 0)
                    {
                        // The file was created above if it was missing, so this branch is the one
                        // normally taken.
                        if (File.Exists(_sylarelMnuPath))
                        {
                            string lineformat = "\t{0} ({1}) ({2})";
                            // Both lines are written as Windows-1254 (Turkish), the encoding
                            // ReadAllText above reads with.
                            File.AppendAllText(_sylarelMnuPath, Environment.NewLine + title, Encoding.GetEncoding(1254));
                            File.AppendAllText(_sylarelMnuPath, Environment.NewLine + string.Format(lineformat, command, macro, icon), Encoding.GetEncoding(1254));
                            return true;
                        }
                        else
                        {
                            CastError();
                            return false;
                        }
                    }
                    else return true;
                }
                catch
                {
                    // Any I/O or encoding failure shows the message and returns false instead of
                    // throwing.
                    CastError();
                    return false;
                }
        }

        public void CastError(){
            MessageBox.Show("Menü oluşturulamadı. Dosya Yok. Modül makrosu projeye elle eklenmelidir.");
        }

        public void RemoveFromMnuFile(string title, string command, string icon, string macro) 
        { //Title
          //	Command (Macro) (Icon)

            string lineformat = "\t{0} ({1}) ({2})";
            // Lines are matched exactly, so the command line must be rebuilt with the same tab and
            // argument order (command, macro, icon) that AppendMnuFile used.
            string[] lines = { title, string.Format(lineformat, command, macro, icon) };

            List<string> lineslist = new List<string>(lines);

            string tempFile = Path.GetTempFileName();

            // Read and written as Windows-1254, the encoding AppendMnuFile writes.
            using (var sr = new StreamReader(_sylarelMnuPath, Encoding.GetEncoding(1254)))
            using (var sw = new StreamWriter(File.OpenWrite(tempFile), Encoding.GetEncoding(1254)))
            {

                for (int i = 0; !sr.EndOfStream; i++)
                {
                    string currentLine = sr.ReadLine();

                    // Every line equal to either string is dropped, including repeats that belong
                    // to other entries with the same text.
                    if (!lineslist.Contains(currentLine)) sw.WriteLine(currentLine);
                }
            }


            // Replaces the menu file with the filtered copy by deleting the original and moving
            // the temporary file to its path.
            if (File.Exists(tempFile))
            {
                File.Delete(_sylarelMnuPath);
                File.Move(tempFile, _sylarelMnuPath);
            }

        }

        public void DeleteMnuFile()
        {

            // Deletes the whole file, including any entries added by other callers.
            File.Delete(_sylarelMnuPath);
        }

        }
}
