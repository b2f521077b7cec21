/*
 * Static helpers over plain arrays: membership and subset tests, prepending and appending single
 * items, concatenating two to four arrays, filtering out values or one index, and joining strings.
 * Arrays are never resized in place. Every Append, Remove and RemoveIndex returns a newly
 * allocated array and leaves its inputs unchanged, so callers must keep the returned array. Remove
 * and RemoveIndex are built on the single-item Compare and the tail Append overloads, growing
 * their result one element at a time. A null array argument fails at its Length access with
 * NullReferenceException.
 */
namespace TelmeVex
{
    public class ZalleRex
    {
        /// <summary>
        /// Linear search that returns true at the first element equal to C and false after scanning
        /// all of Important. An empty Important gives false.
        /// </summary>
        public static bool Compare(char C, char[] Important)
        {
            for (int i = 0; i < Important.Length; i++)
            {
                if (C == Important[i])
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// The same scan for strings uses ==, which compares contents ordinally and
        /// case-sensitively, so "a" does not match "A". A null Text matches a null entry.
        /// </summary>
        public static bool Compare(string Text, string[] Important)
        {
            for (int i = 0; i < Important.Length; i++)
            {
                if (Text == Important[i])
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Integer version of the membership scan. For example, 3 in {1, 3} returns true at index
        /// 1.
        /// </summary>
        public static bool Compare(int Number, int[] Important)
        {
            for (int i = 0; i < Important.Length; i++)
            {
                if (Number == Important[i])
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Subset test that returns true only when every character of C occurs somewhere in
        /// Important. result[j] records whether C[j] was found. The inner loop keeps scanning after
        /// a hit, so repeats in Important do no harm. An empty C leaves result empty and returns
        /// true. Example: C = {a, b} and Important = {b, c} give result {false, true}, so the
        /// method returns false.
        /// </summary>
        public static bool Compare(char[] C, char[] Important)
        {
            bool[] result = new bool[C.Length];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = false;
            }
            for (int j = 0; j < C.Length; j++)
            {
                foreach (char c in Important)
                {
                    if (C[j] == c)
                    {
                        result[j] = true;
                    }
                }
            }
            // Any character left unmatched makes the answer false.
            foreach (bool b in result)
            {
                if (!b)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// String version of the subset test, using == per element. Duplicates in Text may share
        /// one entry in Important, so {x, x} against {x} returns true.
        /// </summary>
        public static bool Compare(string[] Text, string[] Important)
        {
            bool[] result = new bool[Text.Length];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = false;
            }
            for (int j = 0; j < Text.Length; j++)
            {
                foreach (string Text2 in Important)
                {
                    if (Text[j] == Text2)
                    {
                        result[j] = true;
                    }
                }
            }
            foreach (bool b in result)
            {
                if (!b)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Prepend: builds an array one element longer, puts MyObject at index 0 and shifts the old
        /// elements up by one. For example, 9 and {1, 2} give {9, 1, 2}. The loop runs Length - 1
        /// times, which is exactly the old array's length.
        /// </summary>
        public static object[] Append(object MyObject, object[] MyObjectArray)
        {
            object[] result = new object[MyObjectArray.Length + 1];
            result[0] = MyObject;
            for (int i = 0; i < result.Length - 1; i++)
            {
                result[i + 1] = MyObjectArray[i];
            }
            return result;
        }
        /// <summary>
        /// Same prepend pattern, with the index offset on the source side instead: for i from 1,
        /// result[i] takes CharArray[i - 1].
        /// </summary>
        public static char[] Append(char Mychar, char[] CharArray)
        {
            char[] result = new char[CharArray.Length + 1];
            result[0] = Mychar;
            for (int i = 1; i < result.Length; i++)
            {
                result[i] = CharArray[i - 1];
            }
            return result;
        }
        /// <summary>
        /// The string, int, decimal and bool prepends repeat this layout. An empty input array
        /// yields a one-element array holding just the new value.
        /// </summary>
        public static string[] Append(string Mystring, string[] stringArray)
        {
            string[] result = new string[stringArray.Length + 1];
            result[0] = Mystring;
            for (int i = 1; i < result.Length; i++)
            {
                result[i] = stringArray[i - 1];
            }
            return result;
        }
        public static int[] Append(int Myint, int[] intArray)
        {
            int[] result = new int[intArray.Length + 1];
            result[0] = Myint;
            for (int i = 1; i < result.Length; i++)
            {
                result[i] = intArray[i - 1];
            }
            return result;
        }
        public static decimal[] Append(decimal Mydecimal, decimal[] decimalArray)
        {
            decimal[] result = new decimal[decimalArray.Length + 1];
            result[0] = Mydecimal;
            for (int i = 1; i < result.Length; i++)
            {
                result[i] = decimalArray[i - 1];
            }
            return result;
        }
        public static bool[] Append(bool MyBoolean, bool[] BooleanArray)
        {
            bool[] result = new bool[BooleanArray.Length + 1];
            result[0] = MyBoolean;
            for (int i = 1; i < result.Length; i++)
            {
                result[i] = BooleanArray[i - 1];
            }
            return result;
        }
        /// <summary>
        /// Appends at the end: copies the old elements to the same indexes and stores MyObject in
        /// the last slot. For example, {1, 2} and 9 give {1, 2, 9}. Calls of the form Append(array,
        /// item) in ObjectCompare and Remove resolve to these tail overloads because the array
        /// comes first.
        /// </summary>
        public static object[] Append(object[] MyObjectArray, object MyObject)
        {
            object[] result = new object[MyObjectArray.Length + 1];
            for (int i = 0; i < result.Length - 1; i++)
            {
                result[i] = MyObjectArray[i];
            }
            result[result.Length - 1] = MyObject;
            return result;
        }
        /// <summary>
        /// The char, string, int, decimal and bool tail appends each allocate and copy the whole
        /// array. Appending n items one at a time therefore copies about n*(n-1)/2 elements in
        /// total.
        /// </summary>
        public static char[] Append(char[] charArray, char Mychar)
        {
            char[] result = new char[charArray.Length + 1];
            for (int i = 0; i < result.Length - 1; i++)
            {
                result[i] = charArray[i];
            }
            result[result.Length - 1] = Mychar;
            return result;
        }
        public static string[] Append(string[] stringArray, string Mystring)
        {
            string[] result = new string[stringArray.Length + 1];
            for (int i = 0; i < result.Length - 1; i++)
            {
                result[i] = stringArray[i];
            }
            result[result.Length - 1] = Mystring;
            return result;
        }
        public static int[] Append(int[] intArray, int Myint)
        {
            int[] result = new int[intArray.Length + 1];
            for (int i = 0; i < result.Length - 1; i++)
            {
                result[i] = intArray[i];
            }
            result[result.Length - 1] = Myint;
            return result;
        }
        public static decimal[] Append(decimal[] decimalArray, decimal Mydecimal)
        {
            decimal[] result = new decimal[decimalArray.Length + 1];
            for (int i = 0; i < result.Length - 1; i++)
            {
                result[i] = decimalArray[i];
            }
            result[result.Length - 1] = Mydecimal;
            return result;
        }
        public static bool[] Append(bool[] BooleanArray, bool MyBoolean)
        {
            bool[] result = new bool[BooleanArray.Length + 1];
            for (int i = 0; i < result.Length - 1; i++)
            {
                result[i] = BooleanArray[i];
            }
            result[result.Length - 1] = MyBoolean;
            return result;
        }
        /// <summary>
        /// Concatenates two arrays. num is where SecondArray starts and num2 is the total length.
        /// Example: {a, b} and {c} give num = 2 and num2 = 3, so the second loop writes array[2] =
        /// SecondArray[0]. Either array may be empty.
        /// </summary>
        public static char[] Append(char[] FristArray, char[] SecondArray)
        {
            int num = FristArray.Length;
            int num2 = FristArray.Length + SecondArray.Length;
            char[] array = new char[num2];
            for (int i = 0; i < num; i++)
            {
                array[i] = FristArray[i];
            }
            // j runs over the destination slots after the first array, so j - num maps back to
            // SecondArray indexes starting at 0.
            for (int j = num; j < num2; j++)
            {
                array[j] = SecondArray[j - num];
            }
            return array;
        }
        /// <summary>
        /// Same two-array layout for strings; null elements are copied as null.
        /// </summary>
        public static string[] Append(string[] FristArray, string[] SecondArray)
        {
            int num = FristArray.Length;
            int num2 = FristArray.Length + SecondArray.Length;
            string[] array = new string[num2];
            for (int i = 0; i < num; i++)
            {
                array[i] = FristArray[i];
            }
            for (int j = num; j < num2; j++)
            {
                array[j] = SecondArray[j - num];
            }
            return array;
        }
        public static int[] Append(int[] FristArray, int[] SecondArray)
        {
            int num = FristArray.Length;
            int num2 = FristArray.Length + SecondArray.Length;
            int[] array = new int[num2];
            for (int i = 0; i < num; i++)
            {
                array[i] = FristArray[i];
            }
            for (int j = num; j < num2; j++)
            {
                array[j] = SecondArray[j - num];
            }
            return array;
        }
        public static decimal[] Append(decimal[] FristArray, decimal[] SecondArray)
        {
            int num = FristArray.Length;
            int num2 = FristArray.Length + SecondArray.Length;
            decimal[] array = new decimal[num2];
            for (int i = 0; i < num; i++)
            {
                array[i] = FristArray[i];
            }
            for (int j = num; j < num2; j++)
            {
                array[j] = SecondArray[j - num];
            }
            return array;
        }
        /// <summary>
        /// Three-way concatenation. num and num2 are the running offsets where the second and third
        /// arrays begin, and num3 is the total. Example: lengths 2, 0 and 3 give num = 2, num2 = 2
        /// and num3 = 5. The empty middle loop does nothing, and the third array fills slots 2 to
        /// 4.
        /// </summary>
        public static char[] Append(char[] FristArray, char[] SecondArray, char[] ThirdArray)
        {
            int num = FristArray.Length;
            int num2 = FristArray.Length + SecondArray.Length;
            int num3 = FristArray.Length + SecondArray.Length + ThirdArray.Length;
            char[] array = new char[num3];
            for (int i = 0; i < num; i++)
            {
                array[i] = FristArray[i];
            }
            for (int j = num; j < num2; j++)
            {
                array[j] = SecondArray[j - num];
            }
            for (int k = num2; k < num3; k++)
            {
                array[k] = ThirdArray[k - num2];
            }
            return array;
        }
        /// <summary>
        /// The string, int and decimal versions repeat the same three-offset copy.
        /// </summary>
        public static string[] Append(string[] FristArray, string[] SecondArray, string[] ThirdArray)
        {
            int num = FristArray.Length;
            int num2 = FristArray.Length + SecondArray.Length;
            int num3 = FristArray.Length + SecondArray.Length + ThirdArray.Length;
            string[] array = new string[num3];
            for (int i = 0; i < num; i++)
            {
                array[i] = FristArray[i];
            }
            for (int j = num; j < num2; j++)
            {
                array[j] = SecondArray[j - num];
            }
            for (int k = num2; k < num3; k++)
            {
                array[k] = ThirdArray[k - num2];
            }
            return array;
        }
        public static int[] Append(int[] FristArray, int[] SecondArray, int[] ThirdArray)
        {
            int num = FristArray.Length;
            int num2 = FristArray.Length + SecondArray.Length;
            int num3 = FristArray.Length + SecondArray.Length + ThirdArray.Length;
            int[] array = new int[num3];
            for (int i = 0; i < num; i++)
            {
                array[i] = FristArray[i];
            }
            for (int j = num; j < num2; j++)
            {
                array[j] = SecondArray[j - num];
            }
            for (int k = num2; k < num3; k++)
            {
                array[k] = ThirdArray[k - num2];
            }
            return array;
        }
        public static decimal[] Append(decimal[] FristArray, decimal[] SecondArray, decimal[] ThirdArray)
        {
            int num = FristArray.Length;
            int num2 = FristArray.Length + SecondArray.Length;
            int num3 = FristArray.Length + SecondArray.Length + ThirdArray.Length;
            decimal[] array = new decimal[num3];
            for (int i = 0; i < num; i++)
            {
                array[i] = FristArray[i];
            }
            for (int j = num; j < num2; j++)
            {
                array[j] = SecondArray[j - num];
            }
            for (int k = num2; k < num3; k++)
            {
                array[k] = ThirdArray[k - num2];
            }
            return array;
        }
        /// <summary>
        /// Four-way concatenation extends the same scheme with a further offset num3 and a total
        /// num4. Each loop subtracts its block's start offset to index its source array. Example:
        /// lengths 1, 2, 1 and 1 give offsets 1, 3 and 4 and a total of 5.
        /// </summary>
        public static char[] Append(char[] FristArray, char[] SecondArray, char[] ThirdArray, char[] FourthArray)
        {
            int num = FristArray.Length;
            int num2 = FristArray.Length + SecondArray.Length;
            int num3 = FristArray.Length + SecondArray.Length + ThirdArray.Length;
            int num4 = FristArray.Length + SecondArray.Length + ThirdArray.Length + FourthArray.Length;
            char[] array = new char[num4];
            for (int i = 0; i < num; i++)
            {
                array[i] = FristArray[i];
            }
            for (int j = num; j < num2; j++)
            {
                array[j] = SecondArray[j - num];
            }
            for (int k = num2; k < num3; k++)
            {
                array[k] = ThirdArray[k - num2];
            }
            for (int l = num3; l < num4; l++)
            {
                array[l] = FourthArray[l - num3];
            }
            return array;
        }
        public static string[] Append(string[] FristArray, string[] SecondArray, string[] ThirdArray, string[] FourthArray)
        {
            int num = FristArray.Length;
            int num2 = FristArray.Length + SecondArray.Length;
            int num3 = FristArray.Length + SecondArray.Length + ThirdArray.Length;
            int num4 = FristArray.Length + SecondArray.Length + ThirdArray.Length + FourthArray.Length;
            string[] array = new string[num4];
            for (int i = 0; i < num; i++)
            {
                array[i] = FristArray[i];
            }
            for (int j = num; j < num2; j++)
            {
                array[j] = SecondArray[j - num];
            }
            for (int k = num2; k < num3; k++)
            {
                array[k] = ThirdArray[k - num2];
            }
            for (int l = num3; l < num4; l++)
            {
                array[l] = FourthArray[l - num3];
            }
            return array;
        }
        public static int[] Append(int[] FristArray, int[] SecondArray, int[] ThirdArray, int[] FourthArray)
        {
            int num = FristArray.Length;
            int num2 = FristArray.Length + SecondArray.Length;
            int num3 = FristArray.Length + SecondArray.Length + ThirdArray.Length;
            int num4 = FristArray.Length + SecondArray.Length + ThirdArray.Length + FourthArray.Length;
            int[] array = new int[num4];
            for (int i = 0; i < num; i++)
            {
                array[i] = FristArray[i];
            }
            for (int j = num; j < num2; j++)
            {
                array[j] = SecondArray[j - num];
            }
            for (int k = num2; k < num3; k++)
            {
                array[k] = ThirdArray[k - num2];
            }
            for (int l = num3; l < num4; l++)
            {
                array[l] = FourthArray[l - num3];
            }
            return array;
        }
        /// <summary>
        /// Decimal four-way version. Bool has only the single-item prepend and append overloads,
        /// not concatenation.
        /// </summary>
        public static decimal[] Append(decimal[] FristArray, decimal[] SecondArray, decimal[] ThirdArray, decimal[] FourthArray)
        {
            int num = FristArray.Length;
            int num2 = FristArray.Length + SecondArray.Length;
            int num3 = FristArray.Length + SecondArray.Length + ThirdArray.Length;
            int num4 = FristArray.Length + SecondArray.Length + ThirdArray.Length + FourthArray.Length;
            decimal[] array = new decimal[num4];
            for (int i = 0; i < num; i++)
            {
                array[i] = FristArray[i];
            }
            for (int j = num; j < num2; j++)
            {
                array[j] = SecondArray[j - num];
            }
            for (int k = num2; k < num3; k++)
            {
                array[k] = ThirdArray[k - num2];
            }
            for (int l = num3; l < num4; l++)
            {
                array[l] = FourthArray[l - num3];
            }
            return array;
        }
        /// <summary>
        /// Filters AllArray, keeping in original order each element not found in RemoveThisArray by
        /// the ordinal == test. Every occurrence of a listed value is dropped, so {a, b, a, c}
        /// minus {a} gives {b, c}. An empty RemoveThisArray returns a copy of AllArray.
        /// </summary>
        public static string[] Remove(string[] AllArray, string[] RemoveThisArray)
        {
            string[] array = new string[0];
            foreach (string CurrentElement in AllArray)
            {
                if (!ZalleRex.Compare(CurrentElement, RemoveThisArray))
                {
                    array = ZalleRex.Append(array, CurrentElement);
                }
            }
            return array;
        }
        /// <summary>
        /// Char version of the same filter. For example, removing {' '} from the characters of "a
        /// b" leaves {a, b}.
        /// </summary>
        public static char[] Remove(char[] AllArray, char[] RemoveThisArray)
        {
            char[] array = new char[0];
            foreach (char CurrentElement in AllArray)
            {
                if (!ZalleRex.Compare(CurrentElement, RemoveThisArray))
                {
                    array = ZalleRex.Append(array, CurrentElement);
                }
            }
            return array;
        }
        /// <summary>
        /// Copies every element except the one at MyIndex. A negative or out-of-range index matches
        /// no position, so the result is a full copy. Example: {x, y, z} with index 1 gives {x, z}.
        /// </summary>
        public static string[] RemoveIndex(string[] MyArray, int MyIndex)
        {
            string[] array = new string[0];
            for (int i = 0; i < MyArray.Length; i++)
            {
                if (MyIndex != i)
                {
                    array = ZalleRex.Append(array, MyArray[i]);
                }
            }
            return array;
        }
        /// <summary>
        /// Char version of the index removal, with the same behaviour for an out-of-range index.
        /// </summary>
        public static char[] RemoveIndex(char[] MyArray, int MyIndex)
        {
            char[] array = new char[0];
            for (int i = 0; i < MyArray.Length; i++)
            {
                if (MyIndex != i)
                {
                    array = ZalleRex.Append(array, MyArray[i]);
                }
            }
            return array;
        }
        /// <summary>
        /// Joins the strings in order with no separator, so {ab, c} gives abc. An empty array
        /// returns an empty string. Null elements add nothing, because string concatenation treats
        /// null as empty.
        /// </summary>
        public static string ConvertToString(string[] StringArray)
        {
            string text = "";
            for (int i = 0; i < StringArray.Length; i++)
            {
                text += StringArray[i];
            }
            return text;
        }
    }
}
