namespace TelmeVex.AK_ComputerSignature
{
    using System;

    /// <summary>
    /// Per-run handshake gate. It accepts only twice GetInternalSignature minus one. A wrong reply,
    /// or reading IsSuccessSignature first, locks it for the rest of the run.
    /// </summary>
    internal class EvsaBex
    {
        private static int internalSignatureNumber;
        private static bool isSuccessSignature;
        private static bool isVirginValue;

        static EvsaBex()
        {
            isSuccessSignature=false;
            isVirginValue=true;

            // Next(13, 180) yields 13 to 179, so the accepted reply is 25 to 357.
            var r=new Random();
            internalSignatureNumber=r.Next(13, 180);
        }//End Static ctor.

        internal static int GetInternalSignature
        {
            get { return internalSignatureNumber; }
        }//End internal static int GetInternalSignature.

        internal static int SetExternalSignature
        {
            set
            {
                // Once locked, later values are discarded unchecked.
                if(isVirginValue)
                    ReviewSignature(value);
            }
        }//End internal static int SetExternalSignature.

        internal static bool IsSuccessSignature
        {
            get 
            {
                // Reading the result before passing counts as a failure and closes the gate for
                // good.
                if(!isSuccessSignature)
                    isVirginValue=false;

                return isSuccessSignature;
            }//End getter.
        }//End internal static bool IsSuccessSignature.

        private static void ReviewSignature(int externalSignatureNumber)
        {
            // For example, an internal number of 13 accepts only 25.
            var signature=((internalSignatureNumber*2)-1);

            if(externalSignatureNumber==signature)
                isSuccessSignature=true;
            else
            {
                isVirginValue=false;
                isSuccessSignature=false;
            }
        }//End private void ReviewSignature
    }//End Class Library EvsaBex.
}//End namespace.
