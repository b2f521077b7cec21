/*
 * Holds a process-wide gate that ControlEffect checks before doing any work. A random internal
 * number is made once per process, and a caller must read it and set back the number derived from
 * it. One wrong attempt, or any read of the gate before a correct one, closes it for the rest of
 * the process.
 */
using System;


namespace TelmeVex.CalneTia
{
    public class EvsaBex
    {
        #region Variables and constructors
        static private int internalSignatureNumber;
        static private bool isSuccessSignature = false;
        static private bool isVirginValue=true;

        //constructors
        static EvsaBex()
        {
            Random r = new Random();
            // Next's upper bound is exclusive, so the number lies between 13 and 179.
            internalSignatureNumber = r.Next(13, 180);
        }
     
        #endregion

        #region Properties and Methods

        public static int GetInternalSignature
        {
            get
            {
                return internalSignatureNumber;
            }
        }
        public static int SetExternalSignature
        {
            set
            {
                // Once isVirginValue is false, further sets are ignored, so success cannot follow
                // a failure.
                if (isVirginValue)
                    ReviewSignature(value);
            }
        }

        internal static bool IsSuccessSignature
        {
            get
            {
                // Reading before success closes further attempts; for example, constructing a
                // ControlEffect before setting the signature leaves the gate shut.
                if (isSuccessSignature == false) isVirginValue = false;
                return isSuccessSignature;
            }
        }

        static private void ReviewSignature(int externalSignatureNumber)
        {
            // For example, an internal number of 50 expects 99.
            int realSignatureNumber = (internalSignatureNumber * 2) - 1;
            if (externalSignatureNumber == realSignatureNumber)
                isSuccessSignature = true;
            else
            {
                isVirginValue = false;
                isSuccessSignature = false;
            }
        }
	
        #endregion
    }
}
