namespace TelmeVex.AK_ComputerSignature
{
    using System.IO;
    using System.Text;

    internal class AK_CheckCompSigFile
    {
        /// <summary>
        /// Answers the decrypt class's handshake before this class's members run.
        /// </summary>
        static AK_CheckCompSigFile()
        {
            AK_DecryptSystem.EvsaBex.SetExternalSignature=(AK_DecryptSystem.EvsaBex.GetInternalSignature*2) - 1;
        }

        /// <summary>
        /// Passes when the first line's part before "~" equals programSignature and the second line
        /// equals the current processor text. Reading or decryption failures, or too few lines, end
        /// in false.
        /// </summary>
        internal static bool Is_PermitionSuccessful(string fullPath, string programSignature, out string programSignatureWithLegalCount)
        {
            programSignatureWithLegalCount=programSignature;

            if(EvsaBex.IsSuccessSignature)
            {
                string all_file_text, decodeText;
                if(File.Exists(fullPath))
                {
                    try
                    {
                        var sr=new StreamReader(fullPath, Encoding.UTF8);
                            all_file_text=sr.ReadToEnd();
                        sr.Close();
                    }
                    catch
                    {
                        return false;
                    }
                }
                else
                    return false;

                try
                {
                    decodeText=AK_DecryptSystem.AK_Decrypt.DecryptText(all_file_text);

                    var splitedAllText=decodeText.Split('\n');
                    var programCod=splitedAllText[0].Split('~');
                    string decodeAK_ComputerSignature;

                    if(programCod[0]==programSignature)
                    {
                        if(AK_GetComputerSignatureText.IsFoundAK_ComputerSignature(out decodeAK_ComputerSignature))
                        {
                            if(splitedAllText[1]==decodeAK_ComputerSignature)
                            {
                                // The caller gets the full first line only when a "~" suffix
                                // exists. Otherwise it keeps the plain signature.
                                if(programCod.Length>1)
                                    programSignatureWithLegalCount=splitedAllText[0];
                                return true;
                            }
                        }
                    }//End if(programCod[0]==programSignature).
                }
                catch
                {
                }//End try_catch.
            }
            return false;
        }//End internal static bool Is_PermitionSuccessful.
    }//End internal class AK_CheckCompSigFile.
}//End namespace.
