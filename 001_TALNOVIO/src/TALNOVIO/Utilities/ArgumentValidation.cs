/*
 * Static guards that throw ArgumentException for a null or empty string and ArgumentNullException
 * for a null reference, naming the parameter in the exception.
 */
namespace TALNOVIO.Utilities
{
    using System;

    public static class ArgumentValidation
    {
        public static void CheckForEmptyString(string parameter, string parameterName)
        {
            // Null is rejected here too, so callers need no separate null check.
            if (String.IsNullOrEmpty(parameter))
            {
                throw new ArgumentException(string.Format("{0} parameter cannot be an empty string.", parameterName), parameterName);
            }
        }

        public static void CheckForNullReference(object parameter, string parameterName)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException(string.Format("{0} cannot be an empty string.", parameterName), parameterName);
            }
        }
    }
}
