using System;
using TelmeVex;



namespace TelmeVex.RenreTor
{
	public class EvsaBex
	{
		private static int internalSignatureNumber;
		private static bool isSuccessSignature=false;
		private static bool isVirginValue = true;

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
				// Only the first value counts until a failure; after a mismatch every later value
				// is ignored for the life of the process.
				if(isVirginValue)
					ReviewSignature(value);
			}
		}

		internal static bool IsSuccessSignature
		{
			get
			{
				// Reading a failed result closes the check, so a later SetExternalSignature is
				// ignored even if it would have matched.
				if(!isSuccessSignature)
					isVirginValue=false;
				return isSuccessSignature;
			}
		}

		private static void ReviewSignature(int externalSignatureNumber)
		{
			int internalSignatureNumber1 = internalSignatureNumber * 2 -1;
			
			if (externalSignatureNumber == internalSignatureNumber1)
				isSuccessSignature = true;
			else
			{
				isVirginValue= false;
				isSuccessSignature = false;
			}

		}
		static EvsaBex()
		{
			isSuccessSignature = false;
			isVirginValue = true;			
			Random seedObject;
			seedObject = new Random();
			// Picks the seed in the range 13 to 179, so a matching external value is odd and lies
			// between 25 and 357; a seed of 40, for example, expects 79.
			internalSignatureNumber = seedObject.Next(13,180);			
		}

	}
}
