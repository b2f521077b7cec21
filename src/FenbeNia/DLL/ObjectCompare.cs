/*
 * Matches the items of two object-array properties against each other by one property of each
 * item, using reflection. The constructor stores two objects, their types and two property names.
 * Elaborately_Compare reads the property named by mainPropertyName from each object as an array of
 * items. It compares every item's supPropertyName value with the items on the other side, as text
 * and ignoring case. It returns four index arrays built with ZalleRex.Append: the matched and the
 * unmatched positions in each array.
 */
using FenbeNia.DLL;
using System;

namespace FenbeNia.DLL
{
    public class ObjectCompare
    {
        #region Properties
        /// <summary>
        /// The two type fields, not GetType on the instances, are what the main property is looked
        /// up on, so each type must expose a public property named mainPropertyName.
        /// </summary>
        private Type fristObjectType;
        private Type secondObjectType;
        private object fristInstance;
        private object secondInstance;
        private string mainPropertyName;
        private string supPropertyName;
        #endregion

        public ObjectCompare(Type fristObjectType, object fristInstance, Type secondObjectType,
          object secondInstance, string mainPropertyName, string supPropertyName)
        {
            this.fristObjectType = fristObjectType;
            this.fristInstance = fristInstance;
            this.secondObjectType = secondObjectType;
            this.secondInstance = secondInstance;
            this.mainPropertyName = mainPropertyName;
            this.supPropertyName = supPropertyName;

        }

        /// <summary>
        /// Example: first items with values "A","b" and second items "B","c" give
        /// Share_FristInstance {1}, Share_SecondInstance {0}, Different_FristInstance {0} and
        /// Different_SecondInstance {1}. Share_FristInstance and both Different arrays are in
        /// ascending order. Share_SecondInstance[k] is the second-array index paired with
        /// Share_FristInstance[k].
        /// </summary>
        public void Elaborately_Compare(out int[] Share_FristInstance, out int[] Share_SecondInstance,
         out int[] Different_FristInstance, out int[] Different_SecondInstance)
        {

            // All four outputs start as one shared empty array, which works because Append always
            // builds and returns a new array instead of writing into the one it is given.
            Share_FristInstance = Share_SecondInstance = Different_FristInstance = Different_SecondInstance = new int[0];

            System.Reflection.PropertyInfo FristMainPropertyInfo = fristObjectType.GetProperty(mainPropertyName);
            System.Reflection.PropertyInfo SecondMainPropertyInfo = secondObjectType.GetProperty(mainPropertyName);

            // The cast needs the main property's value to be an array of a reference type; through
            // array covariance a string[] also passes, but an int[] or a List throws
            // InvalidCastException.
            object[] FristMainPropertyCBK_VALUE
             = (object[])FristMainPropertyInfo.GetValue(fristInstance, null);
            object[] SecondMainPropertyCBK_VALUE
             = (object[])SecondMainPropertyInfo.GetValue(secondInstance, null);

            for (int i = 0; i < FristMainPropertyCBK_VALUE.Length; i++)
            {
                Type Frist_Type = FristMainPropertyCBK_VALUE[i].GetType();
                // Each item's own runtime type is queried, so the items in one array may differ in
                // type as long as each has a property named supPropertyName.
                System.Reflection.PropertyInfo FristPropertyInfo = Frist_Type.GetProperty(supPropertyName);
                object FristValue = FristPropertyInfo.GetValue(FristMainPropertyCBK_VALUE[i], null);
                // With an empty second array the inner loop never runs, so the item is recorded as
                // unmatched here instead.
                if (SecondMainPropertyCBK_VALUE.Length == 0)
                    Different_FristInstance = ZalleRex.Append(Different_FristInstance, i);
                // An item counts as unmatched only when the loop reaches the last j without a
                // match; a match breaks out before that check can fire.
                for (int j = 0; j < SecondMainPropertyCBK_VALUE.Length; j++)
                {
                    Type Second_Type = SecondMainPropertyCBK_VALUE[j].GetType();
                    System.Reflection.PropertyInfo SecondPropertyInfo = Second_Type.GetProperty(supPropertyName);
                    object SecondValue = SecondPropertyInfo.GetValue(SecondMainPropertyCBK_VALUE[j], null);
                    // Values are compared by their ToString text with case ignored, so the integer
                    // 5 matches the string "5", and "abc" matches "ABC".
                    if (string.Compare(FristValue.ToString(), SecondValue.ToString(), true) == 0)
                    {
                        // Only the first match counts, because the break ends the search. Each
                        // first index therefore appears at most once, but one second index can be
                        // paired with several first items.
                        Share_FristInstance = ZalleRex.Append(Share_FristInstance, i);
                        Share_SecondInstance = ZalleRex.Append(Share_SecondInstance, j);
                        break;
                    }
                    else
                        if (j == SecondMainPropertyCBK_VALUE.Length - 1)
                            Different_FristInstance = ZalleRex.Append(Different_FristInstance, i);
                }
            }

            // This reverse pass searches from the second array's side only to collect its
            // unmatched indexes; the pairs were already recorded by the first pass.
            for (int i = 0; i < SecondMainPropertyCBK_VALUE.Length; i++)
            {
                Type Second_Type = SecondMainPropertyCBK_VALUE[i].GetType();
                System.Reflection.PropertyInfo SecondPropertyInfo = Second_Type.GetProperty(supPropertyName);
                object SecondValue = SecondPropertyInfo.GetValue(SecondMainPropertyCBK_VALUE[i], null);
                if (FristMainPropertyCBK_VALUE.Length == 0)
                    Different_SecondInstance = ZalleRex.Append(Different_SecondInstance, i);
                for (int j = 0; j < FristMainPropertyCBK_VALUE.Length; j++)
                {
                    Type Frist_Type = FristMainPropertyCBK_VALUE[j].GetType();
                    System.Reflection.PropertyInfo FristPropertyInfo = Frist_Type.GetProperty(supPropertyName);
                    object FristValue = FristPropertyInfo.GetValue(FristMainPropertyCBK_VALUE[j], null);
                    if (string.Compare(SecondValue.ToString(), FristValue.ToString(), true) == 0)
                    {
                        break;
                    }
                    else
                        if (j == FristMainPropertyCBK_VALUE.Length - 1)
                            Different_SecondInstance = ZalleRex.Append(Different_SecondInstance, i);
                }
            }

        }
    }
}
