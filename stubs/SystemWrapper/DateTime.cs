// Stand-in for the outside SystemInterface and SystemWrapper libraries: only the members that
// src/ calls, handing on to System.DateTime.
using System;

namespace SystemInterface
{
    /// <summary>
    ///     Wraps a DateTime value, so that the current time can be handed in.
    /// </summary>
    public interface IDateTime
    {
        /// <summary>
        ///     Gets the current local time, wrapped.
        /// </summary>
        IDateTime Now { get; }

        /// <summary>
        ///     Gets the wrapped DateTime value.
        /// </summary>
        DateTime DateTimeInstance { get; }
    }
}

namespace SystemWrapper
{
    /// <summary>
    ///     Wraps System.DateTime.
    /// </summary>
    public class DateTimeWrap : SystemInterface.IDateTime
    {
        public DateTimeWrap()
        {
        }

        private DateTimeWrap(DateTime dateTime)
        {
            DateTimeInstance = dateTime;
        }

        /// <inheritdoc />
        public SystemInterface.IDateTime Now => new DateTimeWrap(DateTime.Now);

        /// <inheritdoc />
        public DateTime DateTimeInstance { get; }
    }
}
