using System;
using System.Text;

namespace TALNOVIO.Patcher
{
	/// <summary>
    /// NCPatcherLibrary Exception base class
	/// </summary>
    public class PatcherLibException : Exception
	{
        /// <summary>
        /// Default constructor - same as base class
        /// </summary>
        public PatcherLibException()
            : base() { }
        /// <summary>
        /// Constructor for a message 
        /// </summary>
        /// <param name="message">Short user friendly message explaining the error</param>
        public PatcherLibException(string message)
            : base(message) { }
        /// <summary>
        /// Constructor used when catching an exception and throwing a more user friendly one - typical use case
        /// </summary>
        /// <param name="message">User friendly message</param>
        /// <param name="innerException">Original exception being caught.  Type doesn't matter.</param>
        public PatcherLibException(string message, Exception innerException)
            : base(message, innerException) { }
        /// <summary>
        /// Serialization constructor if needed
        /// </summary>
        /// <param name="info">Serialization info about the properties being loaded</param>
        /// <param name="context">Serialization context - what situation are we serializing this in?</param>
        protected PatcherLibException(System.Runtime.Serialization.SerializationInfo info,
                        System.Runtime.Serialization.StreamingContext context)
            : base(info, context) { }
	}

    /// <summary>
    /// Exception thrown if the application requirements are not met or determined to be present on the system.
    /// </summary>
    public class ApplcationRequirementsNotMetException : PatcherLibException
    {
        /// <summary>
        /// Default constructor, same as base class.
        /// </summary>
        public ApplcationRequirementsNotMetException()
            : base() { }
        /// <summary>
        /// Message constructor, same as base class
        /// </summary>
        /// <param name="message">User friendly message about this error.</param>
        public ApplcationRequirementsNotMetException(string message)
            : base(message) { }
        /// <summary>
        /// Constructor used typically when catching one exception and throwing this one.
        /// </summary>
        /// <param name="message">User friendly message</param>
        /// <param name="innerException">Original/inner exception. Type doesn't matter.</param>
        public ApplcationRequirementsNotMetException(string message, Exception innerException)
            : base(message, innerException) { }
    }

    /// <summary>
    /// PatcherlibException that is suitable for showing to the user - it contains an error id that
    /// maps to a localized string for the user.  Therefore it should never include sensitive
    /// information in its message (default message is non-localized, english, so it will just be seen by
    /// us in logs and exceptions in non-release builds)
    /// </summary>
    [Serializable]
    public class UserFriendlyException : PatcherLibException
    {
        /// <summary>
        /// The ErrorId corresponding to the message this exception should display.
        /// </summary>
        protected ErrorTypeId m_errorId;
        /// <summary>
        /// The ErrorTypeId corresponding to the message this exception should display.
        /// </summary>
        public ErrorTypeId ErrorId { get { return m_errorId; } }

        /// <summary>
        /// Message property returns a SHORT user friendly (localized) message what went wrong, not including
        /// call stacks, sql, etc. Thus exceptions are generally not prefixed with "an error occurred", and
        /// suffixed with a generic description of what went wrong.
        /// </summary>
        public override string Message
        {
            get
            {
                // This is the message given to the constructor. The English text stays available
                // for logs through the resource call.
                string originalMessage = base.Message;
                // The numeric id, the enum name and the English constructor message are all handed
                // to the resource lookup. That lookup decides the user-visible text, so callers
                // never receive base.Message unchanged. The string is rebuilt on every access.
                string message = Resources.SR.UserFriendlyExceptionMessage((int)m_errorId, m_errorId.ToString(), originalMessage);
                return message;
            }
        }
        /// <summary>
        /// Returns a user friendly error message AND all of the inner exceptions concatenated together (recursive).
        /// </summary>
        public string DetailedMessage
        {
            get
            {
                // Includes this exception's own message at indent 3, adds 3 per level, and leaves
                // out the immediate inner exceptions of every UserFriendlyException in the chain.
                return GetAllInnerExceptionMessages(true, 3, 3, true);
            }
        }

        /// <summary>
        /// Constructor - very standard
        /// </summary>
        /// <param name="exceptionId">ID that determines the user friendly message that the user will see</param>
        /// <param name="message">Message to log/accompany the user friendly error</param>
        public UserFriendlyException(ErrorTypeId exceptionId, string message)
            : this(exceptionId, message, null) {  }

        /// <summary>
        /// Constructor - very standard/typical
        /// </summary>
        /// <param name="exceptionId">ID that determines the user friendly message that the user will see</param>
        /// <param name="message">Message to log/accompany the user friendly error</param>
        /// <param name="innerException">Exception that caused this exception to be thrown</param>
        public UserFriendlyException(ErrorTypeId exceptionId, string message, Exception innerException)
            : base(message, innerException)
        {
            // The id is kept separately from the message because Message and DetailedMessage
            // derive the displayed text from it.
            m_errorId = exceptionId;
        }
        /// <summary>
        /// Deserialization constructor - used when serializing this exception - all properties as saved in the ISerializable.GetObjectData will be restored.
        /// </summary>
        /// <param name="info">Property info</param>
        /// <param name="context">The context of the serialization</param>
        protected UserFriendlyException(System.Runtime.Serialization.SerializationInfo info,
                        System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
		{
			// The key "m_errorId" must match the one written in GetObjectData. Renaming either one
			// breaks deserialization of previously serialized instances.
			m_errorId = (ErrorTypeId)info.GetValue("m_errorId", typeof(ErrorTypeId));
		}
		/// <summary>
		/// When serializing, this method puts the object values in the serialization information
		/// </summary>
		/// <param name="info">Data information to add this object's properties to</param>
		/// <param name="context">The context of the serialization</param>
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			// This is the same key that the deserialization constructor reads back.
			info.AddValue("m_errorId", m_errorId, typeof(ErrorTypeId));
            // The base call stores the standard Exception data, such as the message and inner
            // exception, so both survive a round trip along with the error id.
            base.GetObjectData(info, context);
        }
        /// <summary>
        /// Traverses inner exceptions and gets all relevant messages as long as the exceptions are UserFriendlyExceptions.  (If they're
        /// not, you lose the detail after that exception as they're not printable).
        /// </summary>
        /// <param name="includeThisMessage">If true, the exception's own message will be included at the top level - otherwise it's skipped.</param>
        /// <param name="startingIndentLevel">If you include this message, this is the indent level for it - good for nesting diagnostic calls.</param>
        /// <param name="indentAmountPerLevel">Indent amount for each sub message, given current indent level for each.</param>
        /// <param name="skipImmediateInnerExceptionsOfUFEs">Caller wants to skip the immediate inner exceptions of UserFriendlyExceptions, since that's often exception handling overkill...</param>
        /// <returns>Concatenated list of all the inner messages, with newlines for each and indentations.</returns>
        protected string GetAllInnerExceptionMessages(bool includeThisMessage, int startingIndentLevel, int indentAmountPerLevel, bool skipImmediateInnerExceptionsOfUFEs)
        {
            // Delegates to the static overload with this instance as the top of the chain.
            return GetAllInnerExceptionMessages(this, includeThisMessage, startingIndentLevel, indentAmountPerLevel, skipImmediateInnerExceptionsOfUFEs);
        }

        /// <summary>
        /// Actual implementation of the above, but static to allow reuse with other types
        /// </summary>
        protected static string GetAllInnerExceptionMessages(UserFriendlyException exception, bool includeTopLevelMessage, int startingIndentLevel, int indentAmountPerLevel, bool skipImmediateInnerExceptionsOfUFEs)
        {
            StringBuilder sb = new StringBuilder();
            int indentLevel = startingIndentLevel;
            Exception currException = exception;

            if (!includeTopLevelMessage)
            {
                // Without the top-level message, listing starts at the immediate inner exception
                // in both branches. The skip flag only affects levels further down.
                if (skipImmediateInnerExceptionsOfUFEs)
                {
                    // This check also covers a null exception argument, which returns "" instead
                    // of being dereferenced.
                    if (currException != null && currException.InnerException != null)
                    {
                        currException = currException.InnerException;
                    }
                    else
                    {
                        // There is nothing below the top level to list.
                        return "";
                    }
                }
                else
                {
                    currException = exception.InnerException;
                }
            }
            while (currException != null)
            {
                // For a UserFriendlyException, Message is the localized override, so the listing
                // shows user-facing text rather than the raw constructor message. Each entry ends
                // with "\n".
                sb.Append(Utilities.StringUtilities.Indent(currException.Message, indentLevel) + "\n");
                // Each printed message indents one step deeper than the one before. With
                // DetailedMessage's start of 3 and step of 3, successive lines are indented 3, 6,
                // 9 and so on.
                indentLevel += indentAmountPerLevel;

                if (skipImmediateInnerExceptionsOfUFEs)
                {
                    if (currException is UserFriendlyException)
                    {
                        if (currException.InnerException != null)
                        {
                            // Skip one level below a UserFriendlyException. Its immediate inner
                            // exception is never printed, and the walk resumes at that exception's
                            // own inner exception, or ends if there is none. For a chain UFE →
                            // IOException → UFE, only the two UFE messages appear.
                            currException = currException.InnerException.InnerException;
                        }
                        else
                        {
                            // A UserFriendlyException with no inner exception ends the walk.
                            break;
                        }
                    }
                    else
                    {
                        // A non-UserFriendlyException has no skipping below it, so every exception
                        // under it is listed until the chain reaches another
                        // UserFriendlyException.
                        currException = currException.InnerException;
                    }
                }
                else
                {
                    currException = currException.InnerException;
                }

            }
            // Returns "" when nothing was printed, for example when only the top level was
            // requested to be excluded and it has no inner exception.
            return sb.ToString();
        }
    }
    /// <summary>
    /// Exception throw when patch application failed on the client machine.
    /// </summary>
    public class PatchApplicationException : PatcherLibException
    {
        /// <summary>
        /// Default constructor; same as base class
        /// </summary>
        public PatchApplicationException()
            : base() { }
        /// <summary>
        /// Constructor with a message; same as base class
        /// </summary>
        /// <param name="message">Typically a user friendly error message</param>
        public PatchApplicationException(string message)
            : base(message) { }
        /// <summary>
        /// Constructor used typically when catching one exception and throwing this one.
        /// </summary>
        /// <param name="message">User friendly message</param>
        /// <param name="innerException">Original/inner exception. Type doesn't matter.</param>
        public PatchApplicationException(string message, Exception innerException)
            : base(message, innerException) { }
    }
    /// <summary>
    /// Exception thrown if there's an issue on the server in setting up the patches - typically this would mean the administrator has misconfigured the Patcher engine XML file.
    /// </summary>
    public class PatchServerException : PatcherLibException
    {
        /// <summary>
        /// Default contructor - same as base class
        /// </summary>
        public PatchServerException()
            : base() { }
        /// <summary>
        /// Constructor that takes a message - same as base class
        /// </summary>
        /// <param name="message">User friendly message</param>
        public PatchServerException(string message)
            : base(message) { }
        /// <summary>
        /// Constructor used typically when catching one exception and throwing this one.
        /// </summary>
        /// <param name="message">User friendly message</param>
        /// <param name="innerException">Original/inner exception. Type doesn't matter.</param>
        public PatchServerException(string message, Exception innerException)
            : base(message, innerException) { }
    }
}
