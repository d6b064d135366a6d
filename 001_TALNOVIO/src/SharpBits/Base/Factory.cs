using System;

namespace SharpBits.Base
{
    public class Factory
    {
        /// <summary>
        /// Manager classes are tried newest first, and the first one that constructs is returned. A
        /// null result means none could be created.
        /// </summary>
        public static object CreateBackgroundCopyManager()
        {
            Object returnValue = null;

            if ((returnValue = BackgroundCopyManagerFor<BackgroundCopyManager3_0>()) != null)
                return returnValue;

            if ((returnValue = BackgroundCopyManagerFor<BackgroundCopyManager2_5>()) != null)
                return returnValue;

            if ((returnValue = BackgroundCopyManagerFor<BackgroundCopyManager2_0>()) != null)
                return returnValue;

            if ((returnValue = BackgroundCopyManagerFor<BackgroundCopyManager1_5>()) != null)
                return returnValue;

            if ((returnValue = BackgroundCopyManagerFor<BackgroundCopyManager1_0>()) != null)
                return returnValue;

            return returnValue;

        }

        /// <summary>
        /// Any exception from construction becomes null, and DebuggerHidden keeps the debugger from
        /// stopping here for each version that fails.
        /// </summary>
        [System.Diagnostics.DebuggerHidden]
        private static object BackgroundCopyManagerFor<TObject>() where TObject:new()
        {
            try
            {
                TObject returnValue;
                // default(TObject) is non-null only for value types, which are returned without
                // construction. Reference types reach new TObject().
                if (default(TObject) != null)
                {
                    TObject tempReturnValue = default(TObject);
                    returnValue = tempReturnValue;
                }
                else
                {
                    returnValue = new TObject();
                }
                return returnValue;

            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
