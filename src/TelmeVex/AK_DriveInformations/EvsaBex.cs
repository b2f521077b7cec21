namespace TelmeVex.AK_DriveInformations
{
    using System;

    /// <summary>
    /// Per-run handshake gate. A caller must set SetExternalSignature to twice GetInternalSignature
    /// minus one before anything reads IsSuccessSignature. A wrong value, or a read while not yet
    /// passed, locks the gate shut for the rest of the run.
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

            // Next excludes its upper bound, so the number is 13 to 179, and the expected reply is
            // 25 to 357.
            var r = new Random();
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
                // Once locked, later values are ignored, so a correct value cannot recover the
                // gate.
                if(isVirginValue)
                    ReviewSignature(value);
            }
        }//End internal static int SetExternalSignature.

        internal static bool IsSuccessSignature
        {
            get 
            {
                // Reading before a correct reply counts as a failure and closes the gate
                // permanently.
                if(!isSuccessSignature)
                    isVirginValue=false;

                return isSuccessSignature;
            }//End getter.
        }//End internal static bool IsSuccessSignature.

        private static void ReviewSignature(int externalSignatureNumber)
        {
            // For example, with an internal number of 40 the only accepted value is 79.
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
