using System.IO;
using TelmeVex.JalmeLorion;
using System.Diagnostics;
using System.Windows.Forms;
namespace TelmeVex.AK_AntiCrack
{
    /// <summary>
    /// Checks the running executable against four values stored in an encrypted record.
    /// </summary>
    internal class AKAntiCrack
    {
        /// <summary>
        /// The record is opened by a relative name, so it is looked up in the current working
        /// directory. Returns false if the file is missing, cannot be decrypted or any value
        /// differs.
        /// </summary>
        internal bool AK_DNA_IsNoCrack()
        {
            string fileName = "AK_DNA.AKD";
            string IN;
            string ON;
            long L;
            string specificByte;
            if (IsGetLines(fileName, out IN, out ON, out L, out specificByte))
                if (AK_DNA(IN, ON, L, specificByte))
                    return true;
            return false;
        }
        /// <summary>
        /// The decrypted text needs at least four '\n'-separated lines: internal name, original
        /// file name, file length and a byte value. Lines past the fourth are ignored. A null from
        /// DecryptText makes Split throw, and the outer catch turns that into false.
        /// </summary>
        bool IsGetLines(string path, out string iN, out string oN, out long l, out string specificByte)
        {
            iN = "";
            oN = "";
            l = 0;
            specificByte = "";
            string encryptedText;
            if (!IsAccessToTextFromFile(path, out encryptedText))
                return false;
            try
            {
                string currentText = AK_Decrypt.DecryptText(encryptedText);
                string[] lines = currentText.Split('\n');
                if (lines.Length < 4)
                    return false;
                iN = lines[0];
                oN = lines[1];
                try
                {
                    // long.Parse accepts trailing white space, so a '\r' left by CRLF line ends
                    // does not fail here.
                    l = long.Parse(lines[2]);
                }
                catch
                {
                    return false;
                }
                specificByte = lines[3];
            }
            catch
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Reads the whole file as UTF-8. Any I/O error gives false with an empty string.
        /// </summary>
        static bool IsAccessToTextFromFile(string realFile, out string realFileLines)
        {
            realFileLines = "";
            try
            {
                StreamReader reader = new StreamReader(realFile, System.Text.Encoding.UTF8);
                realFileLines = reader.ReadToEnd();
                reader.Close();
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// All four values must match. Names and the byte text are compared ignoring case; the
        /// length is compared exactly.
        /// </summary>
        bool AK_DNA(string IN, string ON, long L, string SpecificByte)
        {
            Process myProc = Process.GetCurrentProcess();
            string myFileVersionInfo_InternalName = "";
            // Reading MainModule can throw. It is tried four times with a fresh Process object
            // before the method gives up.
            try
            {
                myFileVersionInfo_InternalName = myProc.MainModule.FileVersionInfo.InternalName;
            }
            catch
            {
                try
                {
                    myProc = Process.GetCurrentProcess();
                    myFileVersionInfo_InternalName = myProc.MainModule.FileVersionInfo.InternalName;
                }
                catch
                {
                    try
                    {
                        myProc = Process.GetCurrentProcess();
                        myFileVersionInfo_InternalName = myProc.MainModule.FileVersionInfo.InternalName;
                    }
                    catch
                    {
                        try
                        {
                            myProc = Process.GetCurrentProcess();
                            myFileVersionInfo_InternalName = myProc.MainModule.FileVersionInfo.InternalName;
                        }
                        catch
                        {
                            // Application.Exit does not stop this method, so false is still
                            // returned to the caller.
                            MessageBox.Show("You should use this application through administrator account.  Please try to open the program again");
                            try { Application.Exit(); }
                            catch { }
                            return false;
                        }
                    }
                }
            }
            string myFileVersionInfo_OriginalFilename = "";
            try
            {
               myFileVersionInfo_OriginalFilename = myProc.MainModule.FileVersionInfo.OriginalFilename;
            }
            catch
            {
                MessageBox.Show("You should use this application through administrator account.  Please try to open the program again");
                try { Application.Exit(); }
                catch { }
                return false;
            }
            string myFileName;
            long myFileLength = 0;
            try
            {
                myFileName = myProc.MainModule.FileName;
                FileInfo fi = new FileInfo(myFileName);
                myFileLength = fi.Length;
            }
            catch
            {
                MessageBox.Show("You should use this application through administrator account.  Please try to open the program again");
                try { Application.Exit(); }
                catch { }
                return false;
            }
            string myFileLastByteVaule = string.Empty;
            try
            {
                FileStream fs = new FileStream(myFileName, FileMode.Open, FileAccess.Read);
                BinaryReader br = new BinaryReader(fs);
                br.BaseStream.Position = 396;
                // The byte at offset 396 becomes its decimal text; a byte of 0x4D gives "77".
                // SpecificByte must hold text in that form.
                myFileLastByteVaule = br.ReadByte().ToString();
                br.Close();
                fs.Close();
            }
            catch
            {
                // Unlike the steps above, a failure here returns false without showing a message.
                return false;
            }
            if (string.Compare(myFileVersionInfo_InternalName, IN, true) != 0)
                return false;
            else
                if (string.Compare(myFileVersionInfo_OriginalFilename, ON, true) != 0)
                    return false;
                else
                    if (myFileLength != L)
                        return false;
                    else
                        if (string.Compare(myFileLastByteVaule, SpecificByte, true) != 0)
                            return false;
            return true;
        }
    }
}
