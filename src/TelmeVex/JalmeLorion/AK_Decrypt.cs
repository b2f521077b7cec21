using System;
namespace TelmeVex.JalmeLorion
{
    internal class AK_Decrypt
    {
        /// <summary>
        /// Returns null for null input, input under 191 characters, or text that fails any check.
        /// The last three characters carry a shift; the rest is shifted back, unshuffled and
        /// checked.
        /// </summary>
        internal static string DecryptText(string EncryptedText)
        {
            if (EncryptedText != null)
            {
                int waysOfEncrypt = 191;
                if (EncryptedText.Length >= waysOfEncrypt && IsFoundJapanChar(EncryptedText))
                {
                    UnLastTask(ref EncryptedText);
                    UnFirstTask(ref EncryptedText);
                    string SourceText;
                    if (IsAlgorithmsCorresponding(EncryptedText, out SourceText))
                        return SourceText;
                }
            }
            return null;
        }
       static bool IsFoundJapanChar(string T)
        {
            // Adding 1713 to a char in this range wraps past 0xFFFF. 0xF97F becomes '0' and 0xF988
            // becomes '9', so the three trailing characters spell a number from 000 to 999.
            int m_charStart = 0xF97F;
            int m_charEnd = 0xF988;
            string myNo = "";
            for (int c = T.Length - 3; c < T.Length; c++)
            {
                bool IsFound = false;
                char myChar = T[c];
                for (int item = m_charStart; item <= m_charEnd; item++)
                    if (myChar == item)
                    {
                        char myC = (char)(myChar + 1713);
                        myNo += myC;
                        IsFound = true;
                        break;
                    }
                if (!IsFound)
                    return false;
            }
            int AK_injection = int.Parse(myNo);
            AK_injection += 1000;
            // With 1000 added, the shift is 1000 to 1999. Every other character must be printable
            // ASCII, space, tab, CR or LF, moved down by that shift.
            int x = 33 - AK_injection;
            int y = 127 - AK_injection;
            for (int y1 = 0; y1 < T.Length - 3; y1++)
            {
                bool IsFound = false;
                for (int x1 = x; x1 <= y; x1++)
                    if (T[y1] == (char)x1 || T[y1] == (char)(32 - AK_injection) || T[y1] == (char)(13 - AK_injection) || T[y1] == (char)(10 - AK_injection) || T[y1] == (char)(10 - AK_injection) || T[y1] == (char)(9 - AK_injection))
                    {
                        IsFound = true;
                        break;
                    }
                if (!IsFound)
                    return false;
            }
            return true;
        }
       static void UnLastTask(ref string EncryptedText)
        {
            string no = "";
            for (int c = EncryptedText.Length - 3; c < EncryptedText.Length; c++)
                no += (char)(EncryptedText[c] + 1713);
            int myNo = int.Parse(no);
            myNo = 1000 + myNo;
            string WithAlog = "";
            for (int h = 0; h < EncryptedText.Length - 3; h++)
                WithAlog += (char)(EncryptedText[h] + myNo);
            EncryptedText = WithAlog;
        }
        /// <summary>
        /// Puts even-index characters first, then odd-index ones, then reverses the result:
        /// "abcdef" gives "acebdf", then "fdbeca".
        /// </summary>
        static void UnFirstTask(ref string EncryptedText)
        {
            string withALog = "";
            for (int q = 0; q < EncryptedText.Length; q += 2)
                withALog += EncryptedText[q];
            for (int q = 1; q < EncryptedText.Length; q += 2)
                withALog += EncryptedText[q];
            string SourceText = "";
            for (int q = withALog.Length-1; q >=0; q--)
                SourceText += withALog[q];
            EncryptedText = SourceText;
        }
        /// <summary>
        /// The text after the last '/' is a check value and the text before it is the result, so
        /// "data/xyz" gives "data" checked against "/xyz". With no '/', the whole text is treated
        /// as the check and the result is empty.
        /// </summary>
        static bool IsAlgorithmsCorresponding(string EncryptedText, out string SourceText)
        {
            string[] E = EncryptedText.Split('/');
            string E_1_AK = E[E.Length - 1];
            E_1_AK = "/" + E_1_AK;
            int E1Length = E_1_AK.Length;
            E_1_AK = E_1_AK.Trim();
            string Text_2 = "";
            for (int i = 0; i < EncryptedText.Length - E1Length; i++)
                Text_2 += EncryptedText[i];
            string AKDataText = AK_AlgorithmSystem.AK_Algorithm.Get_AlgorithmText(Text_2);
            AKDataText = AKDataText.Trim();
            if (E_1_AK == AKDataText)
            {
                SourceText = Text_2;
                return true;
            }
            SourceText = null;
            return false;
        }
    }
}
