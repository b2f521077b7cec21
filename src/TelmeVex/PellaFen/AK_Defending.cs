/*
 * Registers a program and checks its registration using a permission file in the executable's
 * folder and one under a floppy path. The constructor must run first: it fixes the executable
 * folder and the two file sizes. Is_ProgramRegistred only reads the file beside the executable and
 * pulls a count from it. AK_Registration copies a valid floppy permission file to the executable
 * folder; failing that, it checks the floppy with Is_MationSuccess and writes a permission file to
 * the floppy before writing the local one.
 */
namespace TelmeVex.PellaFen
{
    public class AK_Defending
    {
        string programSignature;
        string compPermiFile;
        string floppyPath;
        string exePath;
        int computerFileSize;
        int floppyFileSize;

        public AK_Defending(string programSignature,string compPermiFile,string floppyPath)
        {
            // Each external signature is set to twice its internal value minus one, so an internal
            // value of 4 gives 7.
            AK_ComputerSignature.EvsaBex.SetExternalSignature = AK_ComputerSignature.EvsaBex.GetInternalSignature * 2 - 1;
            AK_CheckSignatureFiles.EvsaBex.SetExternalSignature = AK_CheckSignatureFiles.EvsaBex.GetInternalSignature * 2 - 1;
            this.programSignature=programSignature;
            this.compPermiFile=compPermiFile;
            this.floppyPath=floppyPath;
            // The directory has no trailing separator, so every later path adds "\\" before the
            // file name.
            exePath = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
            // These sizes are passed to IsEncrypted_CompSigFileSaved: 1000 for the floppy copy and
            // 1400 for the copy in the executable folder.
            floppyFileSize =1000;
            computerFileSize = 1400;
        }
        public bool Is_ProgramRegistred(ref int AK_LegalCount)
        {
            // The caller gets 15 when registration fails and when the count can't be read.
            AK_LegalCount = 15;
            if (EvsaBex.IsSuccessSignature)
            {
                string programSignatureWithLegalCount;
                if (AK_ComputerSignature.AK_CheckCompSigFile.Is_PermitionSuccessful(exePath+"\\"+compPermiFile, programSignature, out programSignatureWithLegalCount)==true)
                {

                    // The text after the first '~' is the count, so "X~30" yields 30; any later
                    // fields are ignored.
                    string[] arrStr= programSignatureWithLegalCount.Split('~');
                    if(arrStr.Length>1)
                    {
                        try
                        {
                            // A non-numeric or overflowing count is swallowed, which leaves 15
                            // while the method still returns true.
                            AK_LegalCount =int.Parse(arrStr[1]);
                        }
                        catch
                        {
                            
                        }                        
                    }
                    return true;
                }
                else return false;
            }
            else return false;

        }
        internal bool AK_Registration()
        {            
            if (EvsaBex.IsSuccessSignature)
            {                
                try
                {
                    string programSignatureWithLegalCount;
                    // A floppy that already holds a valid permission file skips the
                    // Is_MationSuccess check.
                    if (AK_ComputerSignature.AK_CheckCompSigFile.Is_PermitionSuccessful(floppyPath + "\\" + compPermiFile, programSignature,out  programSignatureWithLegalCount) == true)
                    {
                        if (Is_DelAndGenerateCompSigFileInExePath(programSignatureWithLegalCount)==false)
                            return false;
                    }
                    else
                        if (AK_CheckSignatureFiles.EvsaBexFiles.Is_MationSuccess(floppyPath, programSignature, out programSignatureWithLegalCount) == true)
                        {

                            // The floppy copy is saved before the local one, so a write-protected
                            // disk stops registration here.
                            if (AK_ComputerSignature.AK_GenerateCompSigFile.IsEncrypted_CompSigFileSaved(floppyPath + "\\" + compPermiFile, programSignatureWithLegalCount, floppyFileSize) == true)
                            {
                                if (Is_DelAndGenerateCompSigFileInExePath(programSignatureWithLegalCount) == false)
                                    return false;
                            }
                            else
                            {
                                System.Windows.Forms.MessageBox.Show("The media is write protected", "protected A:\\ Drive");
                                return false;
                            }

                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show("Please insert ' Genuine ' Floppy Disk into Drive A:\\", "Insert Genuine Disk", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                            return false;
                        }
                    return true;
                }
                catch
                {
                    // Any exception in these steps ends here, including one from GetFiles when the
                    // floppy path is missing.
                    System.Windows.Forms.MessageBox.Show("System Error", "System Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    return false;
                }

            }
            else return false;
        }
        bool Is_DelAndGenerateCompSigFileInExePath(string programSignatureWithLegalCount)
        {
            // Every *.AkE file is cleared to Normal attributes first so that read-only files can
            // be deleted. A failed delete only shows a message, and the loop continues.
            string[] floppyFiles = System.IO.Directory.GetFiles(floppyPath, "*.AkE");
            foreach (string floppyFile in floppyFiles)
            {
                try
                {
                    System.IO.FileInfo FI = new System.IO.FileInfo(floppyFile);
                    FI.Attributes = System.IO.FileAttributes.Normal;
                    FI.Delete();
                }
                catch
                {
                    System.Windows.Forms.MessageBox.Show("The media is write protected", "protected A:\\ Drive");
                }

            }
            // The result depends only on this save, even if some floppy deletes failed.
            if (AK_ComputerSignature.AK_GenerateCompSigFile.IsEncrypted_CompSigFileSaved(exePath+"\\"+compPermiFile, programSignatureWithLegalCount, computerFileSize) == true)
                return true;
            else
            {
                System.Windows.Forms.MessageBox.Show("please Restart you computer and register again", "System Error");
                return false;
            }

        }
        public void AK_ShowDemoForm()
        {
            // The form gets this instance. Application.Run starts a message loop on the current
            // thread and blocks until the form closes.
            AK_RegistryForm.Registry AK_REG = new AK_RegistryForm.Registry(this);

            System.Windows.Forms.Application.Run(AK_REG);
        }
    }
}
