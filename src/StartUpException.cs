using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace UploadJobEngineWrapper
{
    /// <summary>
    ///     This class provides custom exception information which called during module initialization.
    /// </summary>
    /// <seealso cref="Exception" />
    [Serializable]
    [ExcludeFromCodeCoverage]
    public class StartUpException : Exception
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="StartUpException" /> class.
        /// </summary>
        public StartUpException()
        { }

        /// <summary>
        ///     Initializes a new instance of the <see cref="StartUpException" /> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public StartUpException(string message) : base(message)
        { }

        /// <summary>
        ///     Initializes a new instance of the <see cref="StartUpException" /> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="innerException">The inner exception.</param>
        public StartUpException(string message, Exception innerException) : base(message, innerException)
        { }

        /// <summary>
        ///     Initializes a new instance of the <see cref="StartUpException" /> class.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The streaming context.</param>
        protected StartUpException(SerializationInfo info, StreamingContext context) : base(info, context)
        { }
    }
}
