/*
 * Helpers that bounds-check an index against an array, test for a null or empty array, and copy at
 * most a given number of leading elements into a new array.
 */
namespace TALNOVIO.Utilities
{
    using System;

    public static class ArrayUtilities
    {
        public const int INVALID_INDEX = Int32.MaxValue;

        public static bool IsValidIndex(int index, Array array)
        {
            return array != null && index >= 0 && index < array.Length;
        }

        public static object[] ClipLength(object[] array, long targetLength)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }

            object[] ret;

            // A shorter array is copied whole; for example, 3 elements with targetLength 5 give 3
            // elements, while 5 elements with targetLength 3 keep the first 3.
            if (array.LongLength < targetLength)
            {
                ret = new object[array.LongLength];
                array.CopyTo(ret, 0);
            }
            else
            {
                ret = new object[targetLength];
                
                for (long count = 0; count < targetLength; ++count)
                {
                    ret[count] = array[count];
                }
            }

            return ret;
        }

        public static bool IsNullOrEmpty(Array array)
        {
            return array == null || array.Length == 0;
        }
    }
}
