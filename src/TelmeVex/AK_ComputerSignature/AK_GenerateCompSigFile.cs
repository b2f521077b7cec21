namespace TelmeVex.AK_ComputerSignature
{
    using System;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;

    internal class AK_GenerateCompSigFile
    {
        /// <summary>
        /// Answers the encrypt class's handshake before this class's members run.
        /// </summary>
        static AK_GenerateCompSigFile()
        {
            ElroRix.EvsaBex.SetExternalSignature=(ElroRix.EvsaBex.GetInternalSignature*2)-1;
        }

        /// <summary>
        /// Writes an encrypted three-line text of programSignature, publicDNA and random padding.
        /// An existing file is overwritten.
        /// </summary>
        internal static bool IsEncrypted_PrivateDNAFileSaved(string fullPath, string programSignature, string publicDNA, int numberOfRandomChar)
        {
            if(EvsaBex.IsSuccessSignature)
            {
                var driveRoot_ADMPFile=Directory.GetDirectoryRoot(fullPath);
                var path_ADMPFile=Path.GetDirectoryName(fullPath);
                    // Returns false when the drive root is absent. The parent folder is created if
                    // missing, outside the try, so failures there propagate to the caller.
                    if(!Directory.Exists(driveRoot_ADMPFile))
                       return false;

                    if(!Directory.Exists(path_ADMPFile))
                       Directory.CreateDirectory(path_ADMPFile);

                var text_DNAn=publicDNA;

                try
                {
                    string randomChar=Get_RandomChar(numberOfRandomChar);
                    string decriptText=string.Format("{0}\n{1}\n{2}",
                        programSignature,			text_DNAn,				randomChar);
                    string enc_ADMPFileText=ElroRix.JalmeLor.EncryptText(decriptText);

                    var sw=new StreamWriter(fullPath, false, Encoding.UTF8);
                        sw.Write(enc_ADMPFileText);
                    sw.Close();

                    return true;
                }
                catch
                {
                }
            }
            return false;
        }//End internal static bool IsEncrypted_PrivateDNAFileSaved.

        internal static bool IsEncrypted_CompSigFileSaved(string fullPath, string programSignature, int numberOfRandomChar)
        {
            if(EvsaBex.IsSuccessSignature)
            {
                var driveRoot_ACSFile=Directory.GetDirectoryRoot(fullPath);
                var path_ACSFile=Path.GetDirectoryName(fullPath);
                    if(!Directory.Exists(driveRoot_ACSFile))
                       return false;

                    if(!Directory.Exists(path_ACSFile))
                       Directory.CreateDirectory(path_ACSFile);

                string AKComputerSignature;
                if(AK_GetComputerSignatureText.IsFoundAK_ComputerSignature(out AKComputerSignature))
                {
                    try
                    {
                        string randomChar=Get_RandomChar(numberOfRandomChar);
                        string decriptText=string.Format("{0}\n{1}\n{2}",
                            programSignature, 	 AKComputerSignature,  randomChar);
                        string enc_ACSFileText=ElroRix.JalmeLor.EncryptText(decriptText);

                        var sw=new StreamWriter(fullPath, false, Encoding.UTF8);
                            sw.Write(enc_ACSFileText);
                        sw.Close();

                        return true;
                    }
                    catch
                    {
                    }//End try_catch.
                }
                else
                    MessageBox.Show("Error your System in Inadequate Permissions Mode");
            }
            return false;
        }//End internal static bool IsEncrypted_CompSigFileSaved.

        /// <summary>
        /// Next excludes 125, so characters run from 33 to 124. That keeps spaces and newlines out
        /// of the padding and preserves the three-line layout.
        /// </summary>
        private static string Get_RandomChar(int numberOfRandomChar)
        {
            var random=new Random();
            string randomChar="";
            for(int i=0; i<numberOfRandomChar; i++)
                randomChar+=(char)random.Next(33, 125);

            return randomChar;
        }//End private string Get_RandomChar.
    }//End internal class AK_GenerateCompSigFile.
}//End namespace.
