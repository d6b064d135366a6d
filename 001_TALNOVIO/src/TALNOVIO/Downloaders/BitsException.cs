using System;
using System.Security.Permissions;
using SharpBits.Base;

namespace TALNOVIO.Downloaders
{
    /// <summary>
    /// Exception containing BITS error code
    /// </summary>
    [Serializable()]
    public class BitsException : Exception
    {
        #region Members
        /// <summary>
        /// BITS error state
        /// </summary>
        private BitsError m_bitsError;
        #endregion //Members

        #region Constructors
        /// <summary>
        /// Creates instance of BitsException.
        /// </summary>
        public BitsException() : base()
        {
        }
        /// <summary>
        /// Creates instance of BitsException.
        /// </summary>
        /// <param name="error">A class holding all pertinent bits error information.</param>
        internal BitsException(BitsError error) : this(error, null)
        {
        }
        /// <summary>
        /// Creates instance of BitsException.
        /// </summary>
        /// <param name="error">Bits error state.</param>
        /// <param name="message">Error message.</param>
        public BitsException(BitsError error, string message) : this(error, message, null)
        {
        }
        /// <summary>
        /// Creates instance of BitsException.
        /// </summary>
        /// <param name="error">Bits error state.</param>
        /// <param name="message">Error message.</param>
        /// <param name="innerException">Inner exception.</param>
        public BitsException(BitsError error, string message, Exception innerException) : base(message, innerException)
        {
            // Null is accepted here; Message then falls back to the message given to the base
            // class.
            this.m_bitsError = error;
        }
        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        protected BitsException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
        #endregion //Constructors

        #region Properties

        /// <summary>
        /// Gets bits error state
        /// </summary>
        public BitsError Error
        {
            get
            {
                // Set only by the constructor, so the error stays fixed for the lifetime of the
                // exception.
                return m_bitsError;
            }
        }
        /// <summary>
        /// Gets short error message or if it is not available description of the error
        /// </summary>
        public override string Message
        {
            get
            {
                // Instances made by the parameterless constructor carry no error, so they fall
                // back to the message held by the base exception.
                if (Error == null)
                {
                    return base.Message;
                }
                else
                {
                    // A non-null error always takes precedence, so any message passed to the
                    // constructor is hidden from callers reading Message; it remains on the base
                    // exception.
                    return Error.Description;
                }
            }
        }
        #endregion //Properties

        #region Methods
        /// <summary>
        /// Serializes data
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // Writes only the entries the base exception stores; this class adds none of its own.
            base.GetObjectData(info, context);
        }
        #endregion //Methods
    }
}
