using System;

namespace TelmeVex.PellaFen
{
    public class EvsaBex
    {
        private static int internalSignatureNumber;
        private static bool isSuccessSignature;
        private static bool isVirginValue;

        static EvsaBex()
        {
            isSuccessSignature = false;
            isVirginValue = true;

            Random r = new Random();

            // Generate the numbers Signature from 13 to 179 include [13,179]
            internalSignatureNumber = r.Next(13, 180);
        }

        #region Properties

        public static int GetInternalSignature // get property
        {
            get
            {
                return internalSignatureNumber;
            }
        }

        /// <summary>
        /// Only the first write counts. A wrong value, or reading IsSuccessSignature while it is
        /// false, clears isVirginValue, and later writes are then ignored. After a success, a later
        /// wrong write resets the result to false.
        /// </summary>
        public static int SetExternalSignature // set property
        {
            set
            {
                if (isVirginValue)
                    ReviewSignature(value);
            }
        }

        internal static bool IsSuccessSignature // get property
        {
            get
            {
                if (!isSuccessSignature)
                    isVirginValue = false;

                return isSuccessSignature;
            }
        }

        #endregion

        #region Methods

        private static void ReviewSignature(int externalSignatureNumber)
        {
            // The expected value is 2n-1, e.g. 13 gives 25 and 179 gives 357.
            int reverseExternalSignatureNumber = internalSignatureNumber * 2 - 1;

            if (externalSignatureNumber == reverseExternalSignatureNumber)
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
