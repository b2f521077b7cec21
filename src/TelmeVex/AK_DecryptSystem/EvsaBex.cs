namespace TelmeVex.AK_DecryptSystem
{
    using System;

    /// <summary>
    /// Per-run handshake gate. It accepts only twice GetInternalSignature minus one. A wrong reply,
    /// or an early read of IsSuccessSignature, locks it for the rest of the run.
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

            // The range is 13 to 179, because Next excludes 180, so replies fall between 25 and
            // 357.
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
                // After locking, nothing passed in is examined again.
                if(isVirginValue)
                    ReviewSignature(value);
            }
        }//End internal static int SetExternalSignature.

        internal static bool IsSuccessSignature
        {
            get 
            {
                // Reading before passing counts as failure and closes the gate permanently.
                if(!isSuccessSignature)
                    isVirginValue=false;

                return isSuccessSignature;
            }//End getter.
        }//End internal static bool IsSuccessSignature.

        private static void ReviewSignature(int externalSignatureNumber)
        {
            // For example, an internal number of 179 accepts only 357.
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
