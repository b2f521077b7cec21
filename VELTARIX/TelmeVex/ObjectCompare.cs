/*
 * Matches two object arrays by a named sub-property, comparing the string forms of its values
 * without regard to case. The constructor only stores the two types, the two instances and the two
 * property names. Elaborately_Compare then reads the array-valued property named mainPropertyName
 * from each instance. It reports matches and non-matches as index lists built with
 * ZalleRex.Append.
 */
namespace TelmeVex
{
    using System;
    using System.Reflection;
    public class ObjectCompare
    {
        private Type fristObjectType;
        private Type secondObjectType;
        private object fristInstance;
        private object secondInstance;
        private string mainPropertyName;
        private string supPropertyName;
        public ObjectCompare(Type fristObjectType, object fristInstance, Type secondObjectType, object secondInstance, string mainPropertyName, string supPropertyName)
        {
            this.fristObjectType = fristObjectType;
            this.fristInstance = fristInstance;
            this.secondObjectType = secondObjectType;
            this.secondInstance = secondInstance;
            this.mainPropertyName = mainPropertyName;
            this.supPropertyName = supPropertyName;
        }
        /// <summary>
        /// The outputs hold indexes, not objects. Share_FristInstance and Share_SecondInstance are
        /// parallel: each matched first index is paired with the first second index that matched
        /// it. The Different arrays list indexes with no match on the other side. Example: first
        /// {A, b} and second {B, c} give shares {1} and {0}, Different_FristInstance {0} and
        /// Different_SecondInstance {1}.
        /// </summary>
        public void Elaborately_Compare(out int[] Share_FristInstance, out int[] Share_SecondInstance, out int[] Different_FristInstance, out int[] Different_SecondInstance)
        {
            // All four outputs start as one shared empty array. Append always returns a new array,
            // so later appends separate them.
            Share_FristInstance = (Share_SecondInstance = (Different_FristInstance = (Different_SecondInstance = new int[0])));
            PropertyInfo property = this.fristObjectType.GetProperty(this.mainPropertyName);
            PropertyInfo property2 = this.secondObjectType.GetProperty(this.mainPropertyName);
            // Each property value must be castable to object[], or the cast throws.
            object[] array = (object[])property.GetValue(this.fristInstance, null);
            object[] MyObjectArray = (object[])property2.GetValue(this.secondInstance, null);
            for (int i = 0; i < array.Length; i++)
            {
                Type type = array[i].GetType();
                PropertyInfo property3 = type.GetProperty(this.supPropertyName);
                object value = property3.GetValue(array[i], null);
                if (MyObjectArray.Length == 0)
                {
                    Different_FristInstance = ZalleRex.Append(Different_FristInstance, i);
                }
                for (int j = 0; j < MyObjectArray.Length; j++)
                {
                    Type type2 = MyObjectArray[j].GetType();
                    PropertyInfo property4 = type2.GetProperty(this.supPropertyName);
                    object value2 = property4.GetValue(MyObjectArray[j], null);
                    // The ToString forms of the sub-property values are compared ignoring case. A
                    // null value makes this call throw.
                    if (string.Compare(value.ToString(), value2.ToString(), true) == 0)
                    {
                        Share_FristInstance = ZalleRex.Append(Share_FristInstance, i);
                        Share_SecondInstance = ZalleRex.Append(Share_SecondInstance, j);
                        break;
                    }
                    // This is reached only when no earlier j matched, because a match breaks out
                    // of the loop first.
                    if (j == MyObjectArray.Length - 1)
                    {
                        Different_FristInstance = ZalleRex.Append(Different_FristInstance, i);
                    }
                }
            }
            // The second pass repeats the search in the other direction. It records only unmatched
            // second indexes, because shared pairs were already collected.
            for (int k = 0; k < MyObjectArray.Length; k++)
            {
                Type type3 = MyObjectArray[k].GetType();
                PropertyInfo property5 = type3.GetProperty(this.supPropertyName);
                object value3 = property5.GetValue(MyObjectArray[k], null);
                if (array.Length == 0)
                {
                    Different_SecondInstance = ZalleRex.Append(Different_SecondInstance, k);
                }
                for (int l = 0; l < array.Length; l++)
                {
                    Type type4 = array[l].GetType();
                    PropertyInfo property6 = type4.GetProperty(this.supPropertyName);
                    object value4 = property6.GetValue(array[l], null);
                    if (string.Compare(value3.ToString(), value4.ToString(), true) == 0)
                    {
                        break;
                    }
                    if (l == array.Length - 1)
                    {
                        Different_SecondInstance = ZalleRex.Append(Different_SecondInstance, k);
                    }
                }
            }
        }
    }
}
