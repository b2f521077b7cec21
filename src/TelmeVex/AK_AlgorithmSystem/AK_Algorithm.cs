namespace TelmeVex.AK_AlgorithmSystem
{
    using System;
    using System.Security.Cryptography;
    using System.Text;

    /// <summary>
    /// The check value that JalmeLor appends to a text and both decrypters compare.
    /// </summary>
    internal class AK_Algorithm
    {
        /// <summary>
        /// '/' and the SHA-512 hash of the whole text in hexadecimal digits: the same for the same
        /// text, with no other '/' and only characters 33 to 126.
        /// </summary>
        internal static string Get_AlgorithmText(string text)
        {
            using(var sha=SHA512.Create())
                return "/"+BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(text))).Replace("-", "");
        }//End internal static string Get_AlgorithmText.
    }//End internal class AK_Algorithm.
}//End namespace.
