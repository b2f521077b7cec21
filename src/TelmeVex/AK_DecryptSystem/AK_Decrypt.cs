using System;
using TelmeVex.AK_AlgorithmSystem;

namespace TelmeVex.AK_DecryptSystem
{
    class AK_Decrypt
    {
        /// <summary>
        /// Reverses JalmeLor.EncryptText. Returns null if the signature check has not passed, the
        /// input is null or shorter than 191 chars, or the trailing check text does not match.
        /// </summary>
        internal static string DecryptText(string EncryptedText)
        {
            if (EncryptedText != null && EvsaBex.IsSuccessSignature)
            {
                int MinLength = 63 + 128;

                if (EncryptedText.Length >= MinLength && IsFoundJapanChar(EncryptedText))
                {
                    // The steps run in reverse of encryption: the shift applied last is removed
                    // first, then the reordering is undone.
                    UnLastTask(ref EncryptedText);
                    UnFirstTask(ref EncryptedText);

                    string SourceText;
                    if (IsAlgorithmsCorresponding(EncryptedText, out SourceText))
                        return SourceText;
                }
            }

            return null;
        }

        private static bool IsFoundJapanChar(string T)
        {
            int Rand;

            string strRand = "";
            bool blnFounded;
            char ch;
            int i, n, n2 = -1665, n3 = -1656;

            // The last three chars carry the shift key. Each must fall in the ten-value window, or
            // the text is rejected before int.Parse sees it.
            for (i = T.Length - 3; i < T.Length; i++)
            {
                blnFounded = false;
                ch = T[i];

                for (n = n2; n <= n3; n++)
                {
                    if (ch == (char)n)
                    {
                        char a = (char)(ch + 1713);
                        strRand += a;

                        blnFounded = true;
                        break;
                    }
                }

                if (blnFounded == false)
                    return false;
            }

            Rand = int.Parse(strRand);
            // The key is stored without its leading digit, so 1000 is added back; e.g. a trailing
            // "750" gives 1750.
            Rand += 1000;

            int n4 = 33 - Rand;
            int n5 = 127 - Rand;

            // Every other char must be an allowed plain char shifted down by the key. The char
            // casts wrap the same way they did during encryption.
            for (int k = 0; k < T.Length - 3; k++)
            {
                bool blnf = false;

                for (int l = n4; l <= n5; l++)
                {
                    if (T[k] == (char)l || T[k] == (char)(32 - Rand) || T[k] == (char)(13 - Rand) || T[k] == (char)(10 - Rand) || T[k] == (char)(10 - Rand) || T[k] == (char)(9 - Rand))
                    {
                        blnf = true;
                        break;
                    }
                }

                if (blnf == false)
                    return false;
            }

            return true;
        }

        private static void UnLastTask(ref string EncryptedText)
        {
            string SrtRand = "";

            for (int i = EncryptedText.Length - 3; i < EncryptedText.Length; i++)
                SrtRand += (char)(EncryptedText[i] + 1713);

            int Rand = int.Parse(SrtRand);
            Rand += 1000;

            string ChangedT = "";

            // Adding the key undoes the subtraction. The (char) cast keeps 16 bits, so values that
            // wrapped come back to the original.
            for (int i = 0; i < EncryptedText.Length - 3; i++)
                ChangedT += (char)(EncryptedText[i] + Rand);

            EncryptedText = ChangedT;
        }

        private static void UnFirstTask(ref string EncryptedText)
        {
            string res = "";

            // Even positions hold the first half of the reversed text and odd positions the
            // second. Reversing the joined halves restores the padded text.
            for (int i = 0; i < EncryptedText.Length; i += 2)
                res += EncryptedText[i];

            for (int i = 1; i < EncryptedText.Length; i += 2)
                res += EncryptedText[i];

            // sorting the text in reverse order
            string reverseSTR = "";

            for (int i = res.Length - 1; i >= 0; i--)
                reverseSTR += res[i];

            EncryptedText = reverseSTR;
        }

        private static bool IsAlgorithmsCorresponding(string EncryptedText, out string SourceText)
        {
            #region NumberAlgorithm

            // The check text is everything from the last '/'. Diff counts any padding space, so
            // FirstText excludes it, and Trim drops that space before comparing. With no '/',
            // FirstText is empty.
            string[] NumberSplit = EncryptedText.Split(new char[] { '/' });
            string NumberAlgorithm = NumberSplit[NumberSplit.Length - 1];
            NumberAlgorithm = '/' + NumberAlgorithm;

            int Diff = NumberAlgorithm.Length;
            NumberAlgorithm = NumberAlgorithm.Trim();

            #endregion

            #region SourceText

            string FirstText = "";

            for (int i = 0; i < EncryptedText.Length - Diff; i++)
                FirstText += EncryptedText[i];

            #endregion

            #region CalculatedNumberAlgorithm

            string CalculatedNumberAlgorithm = AK_Algorithm.Get_AlgorithmText(FirstText);
            CalculatedNumberAlgorithm = CalculatedNumberAlgorithm.Trim();

            #endregion

            if (NumberAlgorithm == CalculatedNumberAlgorithm)
            {
                SourceText = FirstText;
                return true;
            }
            else
            {
                SourceText = null;
                return false;
            }
        }
    }
}
