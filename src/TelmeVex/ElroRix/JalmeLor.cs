using System;
using TelmeVex.AK_AlgorithmSystem;

namespace TelmeVex.ElroRix
{
    class JalmeLor
    {
        /// <summary>
        /// Returns null unless the signature check passed and every char is 33-127 or whitespace.
        /// The check text is appended before reordering so decryption can verify it.
        /// </summary>
        internal static string EncryptText(string text)
        {
            if (EvsaBex.IsSuccessSignature && IsCharactersEnglish(text))
            {
                text += AK_Algorithm.Get_AlgorithmText(text);

                FirstTask(ref text);
                LastTask(ref text);

                return text;
            }

            else
                return null;
        }

        /// <summary>
        /// An empty string passes.
        /// </summary>
        private static bool IsCharactersEnglish(string T)
        {
            for (int i = 0; i < T.Length; i++)
            {
                bool blnFound = false;

                for (int j = 33; j <= 127; j++)
                {
                    if (T[i] == j || T[i] == '\n' || T[i] == '\r' || T[i] == '\t' || T[i] == ' ')
                    {
                        blnFound = true;
                        break;
                    }
                }

                if (blnFound == false)
                    return false;
            }

            return true;
        }

        private static void FirstTask(ref string S)
        {
            // Odd lengths get a trailing space so the halves match. AK_Decrypt leaves it in the
            // check segment and trims it.
            if (S.Length % 2 != 0)
                S += ' ';

            int middlePoint = S.Length / 2;

            // sorting the text in reverse order
            string reverseSTR = "";

            for (int i = S.Length - 1; i >= 0; i--)
                reverseSTR += S[i];

            string lastRes = "";

            // The output interleaves the two halves of the reversed text: rev[0], rev[mid],
            // rev[1], rev[mid+1], and so on.
            for (int i = 0; i < middlePoint; i++)
            {
                lastRes += reverseSTR[i];
                lastRes += reverseSTR[i + middlePoint];
            }

            S = lastRes;
        }

        private static void LastTask(ref string T)
        {
            int Rand;
            Get_RandomEncryptionSystem(out Rand);

            string ChangedT = "";

            string str;
            int i;

            string s = T;

            for (i = 0; i < s.Length; i++)
            {
                str = s[i].ToString();
                // Subtracting a key of 1618 or more goes below zero. The (char) cast wraps it, and
                // decryption undoes this by adding the key.
                ChangedT += (char)(str[0] - Rand);
            }

            str = Convert.ToString(Rand);

            // The key always has four digits starting with 1, so only the last three are appended
            // and decryption adds 1000 back.
            for (i = 1; i < str.Length; i++)
                ChangedT += (char)(str[i] - 1713);

            T = ChangedT;
        }

        private static void Get_RandomEncryptionSystem(out int Rand)
        {
            int MIN, MAX;

            Language.English(out MIN, out MAX);
            Language.CalculateRandom(MIN, MAX, out Rand);

        }

        private class Language
        {
            internal static void English(out int MIN, out int MAX)
            {
                int MAXDiff = -1792;
                int MINDiff = -1491;
                int MIN2 = 33;
                int MAX2 = 127;

                int n1 = MINDiff - MAX2;
                int n2 = MAXDiff - MIN2;

                // Here n1 = -1618 and n2 = -1825, so MIN = 1599 and MAX = 1848.
                MIN = (n1 * -1) - 19;
                MAX = (n2 * -1) + 23;
            }

            private static void Arabic(out int MIN, out int MAX)
            {
                int MAXDiff = -1792;
                int MINDiff = -1491;
                int MIN2 = 125;
                int MAX2 = 173;

                int n1 = MINDiff - MAX2;
                int n2 = MAXDiff - MIN2;

                MIN = (n1 * -1) - 19;
                MAX = (n2 * -1) + 23;
            }

            internal static void CalculateRandom(int MIN, int MAX, out int Rand)
            {
                Rand = 0;
                Random r = new Random();

                // Draws fall in [0, MAX] and are retried until they land in [MIN, MAX].
                while (true)
                {
                    double Max = r.NextDouble() * MAX;
                    Max = Math.Round(Max);
                    if (Max >= MIN && Max <= MAX)
                    {
                        // Values 1599-1704 become 1618-1723 and values 1705-1848 become 1682-1825,
                        // so Rand always lies in 1618-1825.
                        if (Max <= 1704)
                        {
                            Rand = Convert.ToInt32(Max + (double)19);
                            break;
                        }

                        Rand = Convert.ToInt32(Max - (double)23);
                        break;
                    }
                }
            }
        }
    }
}
