/*
 * Carries several exceptions as one, exposing all of them while passing only the first to the base
 * exception as its inner exception. Message and ToString both append the text of every inner
 * exception, each followed by a newline.
 */
using System;
using System.Text;

namespace TALNOVIO.Patcher
{
    public class MultipleExceptionsException : PatcherLibException
    {
        private Exception[] m_innerExceptions;
        
        public Exception[] InnerExceptions
        {
            get
            {
                return m_innerExceptions;
            }
        }
        
        public MultipleExceptionsException(Exception[] innerExceptions) :
            this(null, innerExceptions)
        {
        }

        /// <summary>
        /// With a null or empty array the base inner exception is null; otherwise it is element
        /// zero, so three failures expose the first as InnerException.
        /// </summary>
        public MultipleExceptionsException(String message, Exception[] innerExceptions) :
            base(message, innerExceptions != null && innerExceptions.Length > 0 ? innerExceptions[0] : null)
        {
            m_innerExceptions = innerExceptions;
        }

        public override string ToString()
        {
            return base.ToString() + " Inner Exceptions: " + AllInnerExceptionsToString();
        }

        public override String Message
        {
            get
            {
                // Builds the text afresh on each read, so with two inner exceptions the result
                // ends with both of their messages on separate lines.
                return base.Message + " Inner Messages: " + AllInnerExceptionsMessages();
            }
        }

        public string AllInnerExceptionsToString()
        {
            StringBuilder b = new StringBuilder();
            if (m_innerExceptions != null)
            {
                foreach (Exception e in m_innerExceptions)
                {
                    b.Append(e.ToString() + "\n");
                }
            }
            return b.ToString();
        }

        public string AllInnerExceptionsMessages()
        {
            StringBuilder b = new StringBuilder();
            if (m_innerExceptions != null)
            {
                foreach (Exception e in m_innerExceptions)
                {
                    b.Append(e.Message + "\n");
                }
            }
            return b.ToString();
        }
    }
}
