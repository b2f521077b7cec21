namespace TelmeVex.JalmeLorion
{
    /// <summary>
    /// Has no state or members, and its constructor does nothing.
    /// </summary>
    internal class AK_Algorithm
    {
        public AK_Algorithm()
        { 
        }
    }
}
