namespace TelmeVex.AK_CheckSignatureFiles
{
    using System;

    /// <summary>
    /// Per-run handshake gate. The expected reply is twice GetInternalSignature minus one. A wrong
    /// reply, or reading IsSuccessSignature before a correct one, locks the gate for the rest of
    /// the run.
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

            // Next excludes 180, so the number is 13 to 179 and the reply is 25 to 357.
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
                // After locking, every value is ignored, including a correct one.
                if(isVirginValue)
                    ReviewSignature(value);
            }
        }//End internal static int SetExternalSignature.

        internal static bool IsSuccessSignature
        {
            get 
            {
                // A read before passing also counts as a failure and closes the gate.
                if(!isSuccessSignature)
                    isVirginValue=false;

                return isSuccessSignature;
            }//End getter.
        }//End internal static bool IsSuccessSignature.

        private static void ReviewSignature(int externalSignatureNumber)
        {
            // For example, an internal number of 100 accepts only 199.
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
