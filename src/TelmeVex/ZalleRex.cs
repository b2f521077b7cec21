namespace TelmeVex
{
    using System;

    /// <summary>
    /// Small array helpers that always build new arrays and never change their inputs. A null array
    /// argument throws NullReferenceException.
    /// </summary>
    public class ZalleRex
    {
        /// <summary>
        /// True if C equals any element. An empty Important always gives false.
        /// </summary>
        public static bool Compare(char C, char[] Important)
        {
            for(int i=0;i<Important.Length;i++)
                if(C == Important[i])
                    return true;

            return false;
        }//End public static bool Compare.

        /// <summary>
        /// Uses string ==, so the comparison is ordinal and case-sensitive. A null Text matches a
        /// null element.
        /// </summary>
        public static bool Compare(string Text, string[] Important)
        {
            for(int i=0;i<Important.Length;i++)
                if(Text == Important[i])
                    return true;

            return false;
        }//End public static bool Compare.

        /// <summary>
        /// True only when every element of C occurs somewhere in Important. Order and repeats do
        /// not matter, and an empty C gives true.
        /// </summary>
        public static bool Compare(char[] C, char[] Important)
        {
            var BoolC=new bool[C.Length];
            for(int i=0; i<BoolC.Length; i++)
                BoolC[i]=false;

            for(int i=0;i<C.Length;i++)
                foreach(char d in Important)
                    if(C[i] == d)
                        BoolC[i]=true;

            foreach(bool b in BoolC)
                if(!b)
                    return false;

            return true;
        }//End public static bool Compare.

        /// <summary>
        /// Same rule for strings: every entry of Text must appear in Important, and an empty Text
        /// gives true.
        /// </summary>
        public static bool Compare(string[] Text, string[] Important)
        {
            var BoolC=new bool[Text.Length];
            for(int i=0; i<BoolC.Length; i++)
                BoolC[i]=false;

            for(int i=0;i<Text.Length;i++)
                foreach(string d in Important)
                    if(Text[i] == d)
                        BoolC[i]=true;

            foreach(bool b in BoolC)
                if(!b)
                    return false;

            return true;
        }//End public static bool Compare.


        /// <summary>
        /// Overloads with the single value first put it in front. {b,c} with a gives {a,b,c}.
        /// </summary>
        public static char[] Append(char Mychar, char[] CharArray)
        {
            var CharArray2=new char[CharArray.Length + 1];

            CharArray2[0]=Mychar;
            for(int i=1;i<CharArray2.Length;i++)
                CharArray2[i]=CharArray[i - 1];

            return CharArray2;
        }//End public static char[] Append.

        public static string[] Append(string Mystring, string[] stringArray)
        {
            var stringArray2=new string[stringArray.Length + 1];

            stringArray2[0]=Mystring;
            for(int i=1;i<stringArray2.Length;i++)
                stringArray2[i]=stringArray[i - 1];

            return stringArray2;
        }//End public static string[] Append.

        public static int[] Append(int Myint, int[] intArray)
        {
            var intArray2=new int[intArray.Length + 1];

            intArray2[0]=Myint;
            for(int i=1;i<intArray2.Length;i++)
                intArray2[i]=intArray[i - 1];

            return intArray2;
        }//End public static int[] Append.

        public static Decimal[] Append(Decimal Mydecimal, Decimal[] decimalArray)
        {
            var decimalArray2=new decimal[decimalArray.Length + 1];

            decimalArray2[0]=Mydecimal;
            for(int i=1;i<decimalArray2.Length;i++)
                decimalArray2[i]=decimalArray[i - 1];

            return decimalArray2;
        }//End public static Decimal[] Append.

        public static bool[] Append(bool MyBoolean, bool[] BooleanArray)
        {
            var BooleanArray2=new bool[BooleanArray.Length + 1];

            BooleanArray2[0]=MyBoolean;
            for(int i=1;i<BooleanArray2.Length;i++)
                BooleanArray2[i]=BooleanArray[i - 1];

            return BooleanArray2;
        }//End public static bool[] Append.

        /// <summary>
        /// Overloads with the single value last put it at the end. {a,b} with c gives {a,b,c}.
        /// </summary>
        public static char[] Append(char[] charArray, char Mychar)
        {
            var charArray2=new char[charArray.Length + 1];

            for(int i=0; i<charArray2.Length - 1; i++)
                charArray2[i]=charArray[i];
            charArray2[charArray2.Length - 1]=Mychar;

            return charArray2;
        }//End public static char[] Append.

        public static string[] Append(string[] stringArray, string Mystring)
        {
            var stringArray2=new string[stringArray.Length + 1];

            for(int i=0; i<stringArray2.Length - 1; i++)
                stringArray2[i]=stringArray[i];
            stringArray2[stringArray2.Length - 1]=Mystring;

            return stringArray2;
        }//End public static string[] Append.

        public static int[] Append(int[] intArray, int Myint)
        {
            var intArray2=new int[intArray.Length + 1];

            for(int i=0; i<intArray2.Length - 1; i++)
                intArray2[i]=intArray[i];
            intArray2[intArray2.Length - 1]=Myint;

            return intArray2;
        }//End public static int[] Append.

        public static decimal[] Append(decimal[] decimalArray, decimal Mydecimal)
        {
            var decimalArray2=new decimal[decimalArray.Length + 1];

            for(int i=0; i<decimalArray2.Length - 1; i++)
                decimalArray2[i]=decimalArray[i];
            decimalArray2[decimalArray2.Length - 1]=Mydecimal;

            return decimalArray2;
        }//End public static decimal[] Append.

        public static bool[] Append(bool[] BooleanArray, bool MyBoolean)
        {
            var BooleanArray2=new bool[BooleanArray.Length + 1];

            for(int i=0; i<BooleanArray2.Length - 1; i++)
                BooleanArray2[i]=BooleanArray[i];
            BooleanArray2[BooleanArray2.Length - 1]=MyBoolean;

            return BooleanArray2;
        }//End public static bool[] Append


        /// <summary>
        /// Two-array overloads concatenate in argument order. Lengths 2 and 3 give 5, with the
        /// second array starting at index 2.
        /// </summary>
        public static char[] Append(char[] FristArray, char[] SecondArray)
        {
            int Count1=FristArray.Length, Count2=FristArray.Length + SecondArray.Length;
            var NewArray=new char[Count2];

            for(int i=0; i<Count1; i++)
                NewArray[i]=FristArray[i];

            for(int i=Count1; i<Count2; i++)
                NewArray[i]=SecondArray[i - Count1];

            return NewArray;
        }//End public static char[] Append.

        public static string[] Append(string[] FristArray, string[] SecondArray)
        {
            int Count1=FristArray.Length, Count2=FristArray.Length + SecondArray.Length;
            var NewArray=new string[Count2];

            for(int i=0; i<Count1; i++)
                NewArray[i]=FristArray[i];

            for(int i=Count1; i<Count2; i++)
                NewArray[i]=SecondArray[i - Count1];

            return NewArray;
        }//End public static string[] Append.

        public static int[] Append(int[] FristArray, int[] SecondArray)
        {
            int Count1=FristArray.Length, Count2=FristArray.Length + SecondArray.Length;
            var NewArray=new int[Count2];

            for(int i=0; i<Count1; i++)
                NewArray[i]=FristArray[i];

            for(int i=Count1; i<Count2; i++)
                NewArray[i]=SecondArray[i - Count1];

            return NewArray;
        }//End public static int[] Append.

        /// <summary>
        /// The second array's elements follow the first's.
        /// </summary>
        public static decimal[] Append(decimal[] FristArray, decimal[] SecondArray)
        {
            int Count1=FristArray.Length, Count2=FristArray.Length + SecondArray.Length;
            var NewArray=new decimal[Count2];

            for(int i=0; i<Count1; i++)
                NewArray[i]=FristArray[i];

            for(int i=Count1; i<Count2; i++)
                NewArray[i]=SecondArray[i - Count1];

            return NewArray;
        }//End public static Decimal[] Append.


        /// <summary>
        /// Three-array overloads use running offsets. Lengths 2, 1 and 3 place the parts at 0, 2
        /// and 3, for a total of 6.
        /// </summary>
        public static char[] Append(char[] FristArray, char[] SecondArray, char[] ThirdArray)
        {
            int Count1=FristArray.Length, Count2=FristArray.Length + SecondArray.Length,
                Count3=FristArray.Length + SecondArray.Length + ThirdArray.Length;
            var NewArray=new char[Count3];

            for(int i=0; i<Count1; i++)
                NewArray[i]=FristArray[i];

            for(int i=Count1; i<Count2; i++)
                NewArray[i]=SecondArray[i - Count1];

            for(int i=Count2; i<Count3; i++)
                NewArray[i]=ThirdArray[i - Count2];

            return NewArray;
        }//End public static char[] Append.

        public static string[] Append(string[] FristArray, string[] SecondArray, string[] ThirdArray)
        {
            int Count1=FristArray.Length, Count2=FristArray.Length + SecondArray.Length,
                Count3=FristArray.Length + SecondArray.Length + ThirdArray.Length;
            var NewArray=new string[Count3];

            for(int i=0; i<Count1; i++)
                NewArray[i]=FristArray[i];

            for(int i=Count1; i<Count2; i++)
                NewArray[i]=SecondArray[i - Count1];

            for(int i=Count2; i<Count3; i++)
                NewArray[i]=ThirdArray[i - Count2];

            return NewArray;
        }//End public static string[] Append.

        public static int[] Append(int[] FristArray, int[] SecondArray, int[] ThirdArray)
        {
            int Count1=FristArray.Length, Count2=FristArray.Length + SecondArray.Length,
                Count3=FristArray.Length + SecondArray.Length + ThirdArray.Length;
            var NewArray=new int[Count3];

            for(int i=0; i<Count1; i++)
                NewArray[i]=FristArray[i];

            for(int i=Count1; i<Count2; i++)
                NewArray[i]=SecondArray[i - Count1];

            for(int i=Count2; i<Count3; i++)
                NewArray[i]=ThirdArray[i - Count2];

            return NewArray;
        }//End public static int[] Append.

        public static decimal[] Append(decimal[] FristArray, decimal[] SecondArray, decimal[] ThirdArray)
        {
            int Count1=FristArray.Length, Count2=FristArray.Length + SecondArray.Length,
                Count3=FristArray.Length + SecondArray.Length + ThirdArray.Length;
            var NewArray=new decimal[Count3];

            for(int i=0; i<Count1; i++)
                NewArray[i]=FristArray[i];

            for(int i=Count1; i<Count2; i++)
                NewArray[i]=SecondArray[i - Count1];

            for(int i=Count2; i<Count3; i++)
                NewArray[i]=ThirdArray[i - Count2];

            return NewArray;
        }//End public static Decimal[] Append.

        /// <summary>
        /// Four-array overloads extend the same offsets. Count3 is where the fourth array starts.
        /// </summary>
        public static char[] Append(char[] FristArray, char[] SecondArray, char[] ThirdArray, char[] FourthArray)
        {
            int Count1=FristArray.Length, Count2=FristArray.Length + SecondArray.Length,
                Count3=FristArray.Length + SecondArray.Length + ThirdArray.Length,
                Count4=FristArray.Length + SecondArray.Length + ThirdArray.Length + FourthArray.Length;
            var NewArray=new char[Count4];

            for(int i=0; i<Count1; i++)
                NewArray[i]=FristArray[i];

            for(int i=Count1; i<Count2; i++)
                NewArray[i]=SecondArray[i - Count1];

            for(int i=Count2; i<Count3; i++)
                NewArray[i]=ThirdArray[i - Count2];

            for(int i=Count3; i<Count4; i++)
                NewArray[i]=FourthArray[i - Count3];

            return NewArray;
        }//End public static char[] Append.

        public static string[] Append(string[] FristArray, string[] SecondArray, string[] ThirdArray, string[] FourthArray)
        {
            int Count1=FristArray.Length, Count2=FristArray.Length + SecondArray.Length,
                Count3=FristArray.Length + SecondArray.Length + ThirdArray.Length,
                Count4=FristArray.Length + SecondArray.Length + ThirdArray.Length + FourthArray.Length;
            var NewArray=new string[Count4];

            for(int i=0; i<Count1; i++)
                NewArray[i]=FristArray[i];

            for(int i=Count1; i<Count2; i++)
                NewArray[i]=SecondArray[i - Count1];

            for(int i=Count2; i<Count3; i++)
                NewArray[i]=ThirdArray[i - Count2];

            for(int i=Count3; i<Count4; i++)
                NewArray[i]=FourthArray[i - Count3];

            return NewArray;
        }//End public static string[] Append.

        public static int[] Append(int[] FristArray, int[] SecondArray, int[] ThirdArray, int[] FourthArray)
        {
            int Count1=FristArray.Length, Count2=FristArray.Length + SecondArray.Length,
                Count3=FristArray.Length + SecondArray.Length + ThirdArray.Length,
                Count4=FristArray.Length + SecondArray.Length + ThirdArray.Length + FourthArray.Length;
            var NewArray=new int[Count4];

            for(int i=0; i<Count1; i++)
                NewArray[i]=FristArray[i];

            for(int i=Count1; i<Count2; i++)
                NewArray[i]=SecondArray[i - Count1];

            for(int i=Count2; i<Count3; i++)
                NewArray[i]=ThirdArray[i - Count2];

            for(int i=Count3; i<Count4; i++)
                NewArray[i]=FourthArray[i - Count3];

            return NewArray;
        }//End public static int[] Append.

        public static decimal[] Append(decimal[] FristArray, decimal[] SecondArray, decimal[] ThirdArray, decimal[] FourthArray)
        {
            int Count1=FristArray.Length, Count2=FristArray.Length + SecondArray.Length,
                Count3=FristArray.Length + SecondArray.Length + ThirdArray.Length,
                Count4=FristArray.Length + SecondArray.Length + ThirdArray.Length + FourthArray.Length;
            var NewArray=new decimal[Count4];

            for(int i=0; i<Count1; i++)
                NewArray[i]=FristArray[i];

            for(int i=Count1; i<Count2; i++)
                NewArray[i]=SecondArray[i - Count1];

            for(int i=Count2; i<Count3; i++)
                NewArray[i]=ThirdArray[i - Count2];

            for(int i=Count3; i<Count4; i++)
                NewArray[i]=FourthArray[i - Count3];

            return NewArray;
        }//End public static Decimal[] Append.


        /// <summary>
        /// Drops every element of AllArray that equals any entry of RemoveThisArray, including all
        /// duplicates. Survivors keep their order.
        /// </summary>
        public static string[] Remove(string[] AllArray, string[] RemoveThisArray)
        {
            var Send=new string[0];
            foreach(string Check in AllArray)
            {
                if(Compare(Check, RemoveThisArray))
                    continue;

                // Each kept element reallocates the result, so the cost grows with the square of
                // the kept count.
                Send=Append(Send, Check);
            }//End foreach(string Check in AllArray).
            return Send;
        }//End public static string[] Remove.

        /// <summary>
        /// Char version of the same filter. An empty RemoveThisArray returns a copy of AllArray.
        /// </summary>
        public static char[] Remove(char[] AllArray, char[] RemoveThisArray)
        {
            var Send=new char[0];
            foreach(char Check in AllArray)
            {
                if(Compare(Check, RemoveThisArray))
                    continue;

                Send=Append(Send, Check);
            }
            return Send;
        }//End public static char[] Remove.

        /// <summary>
        /// Joins the strings with no separator. Null entries add nothing, and an empty array gives
        /// an empty string.
        /// </summary>
        public static string ConvertToString(string[] StringArray)
        {
            string Send="";
            for(int i=0; i<StringArray.Length; i++)
                Send+=StringArray[i];

            return Send;
        }//End public static string ConvertToString.
    }//End public class ZalleRex.
}//End namespace.
