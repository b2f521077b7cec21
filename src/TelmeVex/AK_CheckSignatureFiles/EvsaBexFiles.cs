namespace TelmeVex.AK_CheckSignatureFiles
{
    using System.IO;
    using System.Text;

    internal class EvsaBexFiles
    {
        /// <summary>
        /// Answers the handshake of the decrypt and drive-information classes before this class's
        /// members run.
        /// </summary>
        static EvsaBexFiles()
        {
            AK_DecryptSystem.EvsaBex.SetExternalSignature=(AK_DecryptSystem.EvsaBex.GetInternalSignature*2)-1;
            AK_DriveInformations.EvsaBex.SetExternalSignature=(AK_DriveInformations.EvsaBex.GetInternalSignature*2)-1;
        }

        internal static bool Is_MationSuccess(string path, string programSignature, out string ProgramSignatureWithLegalCount)
        {
            ProgramSignatureWithLegalCount=programSignature;

            string realFile;
            string[] ruseFiles;
            string realFileLines;
            // The gate is read first, so a closed gate stops the search before any file is
            // touched.
            if(EvsaBex.IsSuccessSignature
                    && IsFoundRealFile(path, out realFile, out ruseFiles) && IsAccessToTextFromFile(realFile, out realFileLines))
            {
                string spo_cod=AK_DecryptSystem.AK_Decrypt.DecryptText(realFileLines);

                var lines=spo_cod.Split('\n');
                if(lines.Length<3)
                {
                    return false;
                }//End if(lines.Length<3).

                var programCods=lines[0].Split('~');
                if(programCods[0]==programSignature)
                {
                    // path[0] is taken as the drive letter, so path must begin with one.
                    var aki_info=new AK_DriveInformations.AK_DriveInfo(path[0]);
                    if(lines[1]==aki_info.VolumeSerialNumber)
                    {
                        string ruseFilesText;
                        if (AK_RuseFilesInfo.IsFound_RuseFilesSignature(ruseFiles, out ruseFilesText))
                        {
                            if (lines[2] == ruseFilesText)
                            {
                                // On success the caller gets the whole first line, including any
                                // "~" suffix.
                                ProgramSignatureWithLegalCount=lines[0];
                                return true;
                            }
                        }
                    }
                }//End if(programCods[0]==programSignature).
            }
            return false;
        }//End internal static bool Is_MationSuccess.

        /// <summary>
        /// Among the *.AkE files, the real one has a digit 4 to 9 at name index 2 and a digit 0 to
        /// 5 at index 12. All others are decoys. If several qualify, the last one listed wins.
        /// </summary>
        private static bool IsFoundRealFile(string filesPath, out string realFile, out string[] ruseFiles)
        {
            realFile="";
            ruseFiles=new string[0];
            string[] files;
            try
            {
                files=Directory.GetFiles(filesPath,"*.AkE");
            }
            catch
            {
                return false;
            }//End try_catch.

            bool isFoundRealFile=false;
                foreach(string value in files)
                {
                    string fileName;
                    int f_R;
                    int l_R;
                    try
                    {
                        fileName=Path.GetFileName(value);
                        f_R=int.Parse(fileName[2].ToString());
                        l_R=int.Parse(fileName[12].ToString());
                        if(f_R>=4&&f_R<=9&&l_R>=0&&l_R<=5)
                        {
                            realFile=value;
                             isFoundRealFile=true;
                        }
                        else
                            ruseFiles=ZalleRex.Append(ruseFiles,value);
                    }
                    catch
                    {
                        // A name shorter than 13 characters or a non-digit at either position ends
                        // the whole search with false.
                        return false;
                    }//End try_catch.
                }//End foreach(string value in files).

            if(isFoundRealFile)
                return true;
            else
                return false;
        }//End private static bool IsFoundRealFile

        private static bool IsAccessToTextFromFile(string realFile, out string realFileLines)
        {
            realFileLines="";
            try
            {
                // Reads the whole file as UTF-8 text.
                var sr=new StreamReader(realFile, Encoding.UTF8);
                    realFileLines=sr.ReadToEnd();
                sr.Close();
                return true;
            }
            catch
            {
                return false;
            }//End try_catch.
        }//End private static bool IsAccessToTextFromFile.
    }//End internal class EvsaBexFiles.
}//End namespace.
