/*
 * Gates callers behind a handshake: a caller reads the random number from GetInternalSignature and
 * must set SetExternalSignature to twice that number minus one. A wrong value, or reading
 * IsSuccessSignature while it is still false, clears isVirginValue so that no later set is
 * checked.
 */
using System;

namespace TelmeVex.AK_ListView_Initialization;

public class EvsaBex
{


    static int internalSignatureNumber;
    static bool isSuccessSignature;
    static bool isVirginValue;
    static EvsaBex()
    {
        isSuccessSignature = false;
        isVirginValue = true;
        Random internalSignatureNumberRandom = new();
        internalSignatureNumber = internalSignatureNumberRandom.Next(13, 180);
    }
    public static int GetInternalSignature
    {
        get { return internalSignatureNumber; }


    }
    public static int SetExternalSignature
    {
        set {
            if (isVirginValue) ReviewSignature(value);
        }
    }

    static internal bool IsSuccessSignature
    {
        get {

            if (!isSuccessSignature) isVirginValue = false;
            return isSuccessSignature; }



    }

    static void ReviewSignature(int externalSignatureNumber)
    {
       // For example, an internal number of 50 expects 99; since Next(13, 180) yields 13 to 179,
       // valid answers range from 25 to 357.
       var signatureResult = (internalSignatureNumber * 2) - 1;
        if (externalSignatureNumber == signatureResult) isSuccessSignature = true;
        else
        {
            isVirginValue = false; 
            isSuccessSignature = false;

        }


    }
}
