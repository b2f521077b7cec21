/*
 * Runs a one-time handshake shared by the whole process. A random internal number is published, a
 * caller answers through SetExternalSignature, and IsSuccessSignature reports whether the answer
 * matched. NorviZaControl builds its player only after a match.
 */
using System;

namespace TelmeVex.NorviZa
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
            Random rand = new Random();
            // The upper bound of Next is exclusive, so the range is 13 to 179.
            internalSignatureNumber = rand.Next(13, 180);
        }
        


        public static int GetInternalSignature
        {
            get
            {
                return internalSignatureNumber;
            }
        }

        public static int SetExternalSignature
        {
            set {
                // Answers are ignored once a wrong answer or an unmatched read has cleared this
                // flag.
                if (isVirginValue)
                    ReviewSignature(value);
            }
        }

        internal static bool IsSuccessSignature
        {
            get
            {
                // A read made before a correct answer closes the handshake for good.
                if (!isSuccessSignature)
                    isVirginValue = false;
 

                return isSuccessSignature;
                
            }
        }

        private static void ReviewSignature(int externalSignatureNumber)
        {
            // For example, an internal number of 20 expects an answer of 39.
            int expectedSignatureValue = internalSignatureNumber * 2 - 1;
            if (externalSignatureNumber == expectedSignatureValue)
                isSuccessSignature = true;
            else
            {
                isVirginValue = false;
                isSuccessSignature = false;
            }
        }
        
    }
}
