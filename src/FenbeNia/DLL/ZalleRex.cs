/*
 * Array helpers that work by copying: membership tests, appending and concatenation, removal by
 * value or by index, and joining strings. Every Append overload allocates a new array of the exact
 * size and copies into it, so callers must keep the returned array, and the arrays passed in keep
 * their contents. Remove and RemoveIndex build their result one element at a time with the
 * end-appending Append. Remove also tests membership with the single-value Compare, so the growing
 * result is copied again for each kept element.
 */
namespace FenbeNia.DLL
{
    /// <summary>
    /// Only static methods and no fields, so no call depends on any earlier call.
    /// </summary>
    public class ZalleRex
    {
        /// <summary>
        /// Linear search with ==, stopping at the first hit; an empty Important array always gives
        /// false.
        /// </summary>
        public static bool Compare(char C, char[] Important)
        {
            for (int i = 0; i < Important.Length; i++)
                if (C == Important[i])
                    return true;
            return false;
        }

        /// <summary>
        /// String == compares contents with ordinal, case-sensitive rules, so "a" does not match
        /// "A", and a null Text matches a null entry.
        /// </summary>
        public static bool Compare(string Text, string[] Important)
        {
            for (int i = 0; i < Important.Length; i++)
                if (Text == Important[i])
                    return true;
            return false;
        }

        public static bool Compare(int Number, int[] Important)
        {
            for (int i = 0; i < Important.Length; i++)
                if (Number == Important[i])
                    return true;
            return false;
        }

        /// <summary>
        /// True when every character of C occurs somewhere in Important, which is treated as a set:
        /// {'a','a'} against {'a'} is true, and {'a','b'} against {'a'} is false. An empty C gives
        /// true, because no flag is left false.
        /// </summary>
        public static bool Compare(char[] C, char[] Important)
        {
            // One flag per position of C records whether any match was found for that position.
            bool[] IfIsThere = new bool[C.Length];
            for (int i = 0; i < IfIsThere.Length; i++)
                IfIsThere[i] = false;
            // The inner loop keeps scanning after a hit; a flag can only move from false to true,
            // so repeated matches do no harm.
            for (int i = 0; i < C.Length; i++)
                foreach (char c in Important)
                    if (C[i] == c)
                        IfIsThere[i] = true;
            // The result is the AND of all the flags, ending at the first false one.
            bool IsThereAll = true;
            foreach (bool Is in IfIsThere)
                if (!Is)
                {
                    IsThereAll = false;
                    break;
                }

            return IsThereAll;
        }

        /// <summary>
        /// Same rule as the char[] overload, using string ==: {"x","y"} against {"y","x","z"} is
        /// true, and {"x","w"} is false.
        /// </summary>
        public static bool Compare(string[] Text, string[] Important)
        {
            bool[] IfIsThere = new bool[Text.Length];
            for (int i = 0; i < IfIsThere.Length; i++)
                IfIsThere[i] = false;
            for (int i = 0; i < Text.Length; i++)
                foreach (string s in Important)
                    if (Text[i] == s)
                        IfIsThere[i] = true;
            bool IsThereAll = true;
            foreach (bool Is in IfIsThere)
                if (!Is)
                {
                    IsThereAll = false;
                    break;
                }

            return IsThereAll;
        }

        /// <summary>
        /// Prepend overload: the new item goes to index 0 and the old items move up by one. The
        /// argument order, with the item first, is what selects these overloads over the
        /// end-appending ones further down.
        /// </summary>
        public static object[] Append(object MyObject, object[] MyObjectArray)
        {
            object[] NewA = new object[MyObjectArray.Length + 1];
            NewA[0] = MyObject;
            // The bound NewA.Length - 1 equals the old length, so each old item is read exactly
            // once and written one place higher.
            for (int i = 0; i < NewA.Length - 1; i++)
                NewA[i + 1] = MyObjectArray[i];
            return NewA;
        }

        /// <summary>
        /// Prepend for chars, for example 'x' and {'a','b'} give {'x','a','b'}; the loop here runs
        /// over the new indexes 1..Length-1 and reads each from the index one lower.
        /// </summary>
        public static char[] Append(char Mychar, char[] CharArray)
        {
            char[] NewA = new char[CharArray.Length + 1];
            NewA[0] = Mychar;
            for (int i = 1; i < NewA.Length; i++)
                NewA[i] = CharArray[i - 1];
            return NewA;
        }

        /// <summary>
        /// Same prepend shape for strings; a null string is stored as is at index 0.
        /// </summary>
        public static string[] Append(string Mystring, string[] stringArray)
        {
            string[] NewA = new string[stringArray.Length + 1];
            NewA[0] = Mystring;
            for (int i = 1; i < NewA.Length; i++)
                NewA[i] = stringArray[i - 1];
            return NewA;
        }

        /// <summary>
        /// Prepend for ints: 7 and {1,2} give {7,1,2}; an empty array gives {7}.
        /// </summary>
        public static int[] Append(int Myint, int[] intArray)
        {
            int[] NewA = new int[intArray.Length + 1];
            NewA[0] = Myint;
            for (int i = 1; i < NewA.Length; i++)
                NewA[i] = intArray[i - 1];
            return NewA;
        }

        /// <summary>
        /// Prepend for decimals, following the same index shift as the int overload.
        /// </summary>
        public static decimal[] Append(decimal Mydecimal, decimal[] decimalArray)
        {
            decimal[] NewA = new decimal[decimalArray.Length + 1];
            NewA[0] = Mydecimal;
            for (int i = 1; i < NewA.Length; i++)
                NewA[i] = decimalArray[i - 1];
            return NewA;
        }

        /// <summary>
        /// Prepend for bools, following the same index shift as the int overload.
        /// </summary>
        public static bool[] Append(bool MyBoolean, bool[] BooleanArray)
        {
            bool[] NewA = new bool[BooleanArray.Length + 1];
            NewA[0] = MyBoolean;
            for (int i = 1; i < NewA.Length; i++)
                NewA[i] = BooleanArray[i - 1];
            return NewA;
        }

        /// <summary>
        /// End-append overload: old items keep their indexes and the new item lands at the old
        /// length, so {1,2} and 7 give {1,2,7}.
        /// </summary>
        public static object[] Append(object[] MyObjectArray, object MyObject)
        {
            object[] NewA = new object[MyObjectArray.Length + 1];
            for (int i = 0; i < NewA.Length - 1; i++)
                NewA[i] = MyObjectArray[i];
            NewA[NewA.Length - 1] = MyObject;
            return NewA;
        }

        /// <summary>
        /// End-append for chars, used by Remove and RemoveIndex to grow their results in the
        /// original order.
        /// </summary>
        public static char[] Append(char[] charArray, char Mychar)
        {
            char[] NewA = new char[charArray.Length + 1];
            for (int i = 0; i < NewA.Length - 1; i++)
                NewA[i] = charArray[i];
            NewA[NewA.Length - 1] = Mychar;
            return NewA;
        }

        /// <summary>
        /// End-append for strings, used by Remove and RemoveIndex; every call copies the whole
        /// array so far.
        /// </summary>
        public static string[] Append(string[] stringArray, string Mystring)
        {
            string[] NewA = new string[stringArray.Length + 1];
            for (int i = 0; i < NewA.Length - 1; i++)
                NewA[i] = stringArray[i];
            NewA[NewA.Length - 1] = Mystring;
            return NewA;
        }

        /// <summary>
        /// End-append for ints. ObjectCompare records each index through this overload, so each
        /// recorded index copies the array built so far.
        /// </summary>
        public static int[] Append(int[] intArray, int Myint)
        {
            int[] NewA = new int[intArray.Length + 1];
            for (int i = 0; i < NewA.Length - 1; i++)
                NewA[i] = intArray[i];
            NewA[NewA.Length - 1] = Myint;
            return NewA;
        }

        /// <summary>
        /// End-append for decimals, following the same copy-then-place steps as the int overload.
        /// </summary>
        public static decimal[] Append(decimal[] decimalArray, decimal Mydecimal)
        {
            decimal[] NewA = new decimal[decimalArray.Length + 1];
            for (int i = 0; i < NewA.Length - 1; i++)
                NewA[i] = decimalArray[i];
            NewA[NewA.Length - 1] = Mydecimal;
            return NewA;
        }

        /// <summary>
        /// End-append for bools, following the same copy-then-place steps as the int overload.
        /// </summary>
        public static bool[] Append(bool[] BooleanArray, bool MyBoolean)
        {
            bool[] NewA = new bool[BooleanArray.Length + 1];
            for (int i = 0; i < NewA.Length - 1; i++)
                NewA[i] = BooleanArray[i];
            NewA[NewA.Length - 1] = MyBoolean;
            return NewA;
        }

        /// <summary>
        /// Concatenation: Aa is where the second array starts and Ab is the total length. Lengths 2
        /// and 3 give Aa=2 and Ab=5, and SecondArray[i - Aa] maps positions 2..4 back to 0..2.
        /// </summary>
        public static char[] Append(char[] FristArray, char[] SecondArray)
        {
            int Aa = FristArray.Length;
            int Ab = FristArray.Length + SecondArray.Length;
            char[] A = new char[Ab];
            for (int i = 0; i < Aa; i++)
                A[i] = FristArray[i];
            for (int i = Aa; i < Ab; i++)
                A[i] = SecondArray[i - Aa];
            return A;
        }

        /// <summary>
        /// String concatenation with the same offsets, so {"a"} and {"b","c"} give {"a","b","c"}.
        /// </summary>
        public static string[] Append(string[] FristArray, string[] SecondArray)
        {
            int Aa = FristArray.Length;
            int Ab = FristArray.Length + SecondArray.Length;
            string[] A = new string[Ab];
            for (int i = 0; i < Aa; i++)
                A[i] = FristArray[i];
            for (int i = Aa; i < Ab; i++)
                A[i] = SecondArray[i - Aa];
            return A;
        }

        /// <summary>
        /// Int concatenation with the same offsets; an empty first array gives a copy of the
        /// second.
        /// </summary>
        public static int[] Append(int[] FristArray, int[] SecondArray)
        {
            int Aa = FristArray.Length;
            int Ab = FristArray.Length + SecondArray.Length;
            int[] A = new int[Ab];
            for (int i = 0; i < Aa; i++)
                A[i] = FristArray[i];
            for (int i = Aa; i < Ab; i++)
                A[i] = SecondArray[i - Aa];
            return A;
        }

        /// <summary>
        /// The second array's values follow the first's, so {1.5m} and {2m} give {1.5m, 2m}.
        /// </summary>
        public static decimal[] Append(decimal[] FristArray, decimal[] SecondArray)
        {
            int Aa = FristArray.Length;
            int Ab = FristArray.Length + SecondArray.Length;
            decimal[] A = new decimal[Ab];
            for (int i = 0; i < Aa; i++)
                A[i] = FristArray[i];
            for (int i = Aa; i < Ab; i++)
                A[i] = SecondArray[i - Aa];
            return A;
        }

        /// <summary>
        /// Ab and Ac are running totals that mark where the second and third parts begin. Lengths
        /// 1, 2 and 3 give Aa=1, Ab=3 and Ac=6, so ThirdArray fills positions 3..5 through i - Ab.
        /// </summary>
        public static char[] Append(char[] FristArray, char[] SecondArray, char[] ThirdArray)
        {
            int Aa = FristArray.Length;
            int Ab = FristArray.Length + SecondArray.Length;
            int Ac = FristArray.Length + SecondArray.Length + ThirdArray.Length;
            char[] A = new char[Ac];
            for (int i = 0; i < Aa; i++)
                A[i] = FristArray[i];
            for (int i = Aa; i < Ab; i++)
                A[i] = SecondArray[i - Aa];
            for (int i = Ab; i < Ac; i++)
                A[i] = ThirdArray[i - Ab];
            return A;
        }

        /// <summary>
        /// Same three-part layout for strings, so {"a"}, {} and {"b"} give {"a","b"}.
        /// </summary>
        public static string[] Append(string[] FristArray, string[] SecondArray, string[] ThirdArray)
        {
            int Aa = FristArray.Length;
            int Ab = FristArray.Length + SecondArray.Length;
            int Ac = FristArray.Length + SecondArray.Length + ThirdArray.Length;
            string[] A = new string[Ac];
            for (int i = 0; i < Aa; i++)
                A[i] = FristArray[i];
            for (int i = Aa; i < Ab; i++)
                A[i] = SecondArray[i - Aa];
            for (int i = Ab; i < Ac; i++)
                A[i] = ThirdArray[i - Ab];
            return A;
        }

        /// <summary>
        /// Same three-part layout for ints: an empty middle array makes Aa equal Ab, so its loop
        /// never runs.
        /// </summary>
        public static int[] Append(int[] FristArray, int[] SecondArray, int[] ThirdArray)
        {
            int Aa = FristArray.Length;
            int Ab = FristArray.Length + SecondArray.Length;
            int Ac = FristArray.Length + SecondArray.Length + ThirdArray.Length;
            int[] A = new int[Ac];
            for (int i = 0; i < Aa; i++)
                A[i] = FristArray[i];
            for (int i = Aa; i < Ab; i++)
                A[i] = SecondArray[i - Aa];
            for (int i = Ab; i < Ac; i++)
                A[i] = ThirdArray[i - Ab];
            return A;
        }

        /// <summary>
        /// Same three-part layout for decimals, with the parts kept in argument order.
        /// </summary>
        public static decimal[] Append(decimal[] FristArray, decimal[] SecondArray, decimal[] ThirdArray)
        {
            int Aa = FristArray.Length;
            int Ab = FristArray.Length + SecondArray.Length;
            int Ac = FristArray.Length + SecondArray.Length + ThirdArray.Length;
            decimal[] A = new decimal[Ac];
            for (int i = 0; i < Aa; i++)
                A[i] = FristArray[i];
            for (int i = Aa; i < Ab; i++)
                A[i] = SecondArray[i - Aa];
            for (int i = Ab; i < Ac; i++)
                A[i] = ThirdArray[i - Ab];
            return A;
        }

        /// <summary>
        /// Four parts with running totals Aa..Ad. Lengths 2, 0, 1 and 3 give Aa=2, Ab=2, Ac=3 and
        /// Ad=6; the empty second part leaves two bounds equal, so its loop is skipped.
        /// </summary>
        public static char[] Append(char[] FristArray, char[] SecondArray, char[] ThirdArray, char[] FourthArray)
        {
            int Aa = FristArray.Length;
            int Ab = FristArray.Length + SecondArray.Length;
            int Ac = FristArray.Length + SecondArray.Length + ThirdArray.Length;
            int Ad = FristArray.Length + SecondArray.Length + ThirdArray.Length + FourthArray.Length;
            char[] A = new char[Ad];
            for (int i = 0; i < Aa; i++)
                A[i] = FristArray[i];
            for (int i = Aa; i < Ab; i++)
                A[i] = SecondArray[i - Aa];
            for (int i = Ab; i < Ac; i++)
                A[i] = ThirdArray[i - Ab];
            for (int i = Ac; i < Ad; i++)
                A[i] = FourthArray[i - Ac];
            return A;
        }

        /// <summary>
        /// Four-part string concatenation, with parts kept in argument order.
        /// </summary>
        public static string[] Append(string[] FristArray, string[] SecondArray, string[] ThirdArray, string[] FourthArray)
        {
            int Aa = FristArray.Length;
            int Ab = FristArray.Length + SecondArray.Length;
            int Ac = FristArray.Length + SecondArray.Length + ThirdArray.Length;
            int Ad = FristArray.Length + SecondArray.Length + ThirdArray.Length + FourthArray.Length;
            string[] A = new string[Ad];
            for (int i = 0; i < Aa; i++)
                A[i] = FristArray[i];
            for (int i = Aa; i < Ab; i++)
                A[i] = SecondArray[i - Aa];
            for (int i = Ab; i < Ac; i++)
                A[i] = ThirdArray[i - Ab];
            for (int i = Ac; i < Ad; i++)
                A[i] = FourthArray[i - Ac];
            return A;
        }

        /// <summary>
        /// Four-part int concatenation, using the same running totals as the char overload.
        /// </summary>
        public static int[] Append(int[] FristArray, int[] SecondArray, int[] ThirdArray, int[] FourthArray)
        {
            int Aa = FristArray.Length;
            int Ab = FristArray.Length + SecondArray.Length;
            int Ac = FristArray.Length + SecondArray.Length + ThirdArray.Length;
            int Ad = FristArray.Length + SecondArray.Length + ThirdArray.Length + FourthArray.Length;
            int[] A = new int[Ad];
            for (int i = 0; i < Aa; i++)
                A[i] = FristArray[i];
            for (int i = Aa; i < Ab; i++)
                A[i] = SecondArray[i - Aa];
            for (int i = Ab; i < Ac; i++)
                A[i] = ThirdArray[i - Ab];
            for (int i = Ac; i < Ad; i++)
                A[i] = FourthArray[i - Ac];
            return A;
        }

        /// <summary>
        /// Four-part decimal concatenation, using the same running totals as the char overload.
        /// </summary>
        public static decimal[] Append(decimal[] FristArray, decimal[] SecondArray, decimal[] ThirdArray, decimal[] FourthArray)
        {
            int Aa = FristArray.Length;
            int Ab = FristArray.Length + SecondArray.Length;
            int Ac = FristArray.Length + SecondArray.Length + ThirdArray.Length;
            int Ad = FristArray.Length + SecondArray.Length + ThirdArray.Length + FourthArray.Length;
            decimal[] A = new decimal[Ad];
            for (int i = 0; i < Aa; i++)
                A[i] = FristArray[i];
            for (int i = Aa; i < Ab; i++)
                A[i] = SecondArray[i - Aa];
            for (int i = Ab; i < Ac; i++)
                A[i] = ThirdArray[i - Ab];
            for (int i = Ac; i < Ad; i++)
                A[i] = FourthArray[i - Ac];
            return A;
        }

        /// <summary>
        /// Keeps, in their original order, the elements of AllArray that are not listed in
        /// RemoveThisArray, and drops every occurrence of a listed value. {"a","b","a","c"} minus
        /// {"a"} gives {"b","c"}. Each kept element costs a full copy of the result so far.
        /// </summary>
        public static string[] Remove(string[] AllArray, string[] RemoveThisArray)
        {
            string[] NewA = new string[0];
            foreach (string s in AllArray)
                if (!Compare(s, RemoveThisArray))
                    NewA = Append(NewA, s);
            return NewA;
        }

        /// <summary>
        /// Char version of the same filter: removing {' '} from the characters of "a b" gives
        /// {'a','b'}; an empty RemoveThisArray returns a copy of AllArray.
        /// </summary>
        public static char[] Remove(char[] AllArray, char[] RemoveThisArray)
        {
            char[] NewA = new char[0];
            foreach (char s in AllArray)
                if (!Compare(s, RemoveThisArray))
                    NewA = Append(NewA, s);
            return NewA;
        }

        /// <summary>
        /// Copies every element except the one at MyIndex, so {"a","b","c"} with 1 gives {"a","c"}.
        /// An index outside 0..Length-1 removes nothing and returns a full copy instead of
        /// throwing.
        /// </summary>
        public static string[] RemoveIndex(string[] MyArray, int MyIndex)
        {
            string[] NewA = new string[0];
            for (int i = 0; i < MyArray.Length; i++)
                if (MyIndex != i)
                    NewA = Append(NewA, MyArray[i]);
            return NewA;
        }

        /// <summary>
        /// Char version: {'x','y'} with 0 gives {'y'}, and a negative index returns a full copy.
        /// </summary>
        public static char[] RemoveIndex(char[] MyArray, int MyIndex)
        {
            char[] NewA = new char[0];
            for (int i = 0; i < MyArray.Length; i++)
                if (MyIndex != i)
                    NewA = Append(NewA, MyArray[i]);
            return NewA;
        }

        /// <summary>
        /// Joins the strings with no separator: an empty array gives "", and {"ab","c"} gives
        /// "abc". A null element adds nothing, because string concatenation treats null as empty.
        /// </summary>
        public static string ConvertToString(string[] StringArray){
            // Each += builds a new string from the text so far plus the next element.
            string Result = "";
            for (int i = 0; i < StringArray.Length; i++)
                Result += StringArray[i];
            return Result;
        }

    }
}
