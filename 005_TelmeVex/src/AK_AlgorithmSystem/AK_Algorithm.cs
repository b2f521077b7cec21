namespace TelmeVex.AK_AlgorithmSystem
{
    using System.Security.Cryptography;

    /// <summary>
    /// Has no members.
    /// </summary>
    internal class AK_Algorithm
    {
    }//End internal class AK_Algorithm.
}//End namespace.
