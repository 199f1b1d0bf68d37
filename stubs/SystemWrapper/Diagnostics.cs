// Stand-in for the outside SystemInterface and SystemWrapper libraries: only the members that
// src/ calls, handing on to System.Diagnostics.
using System;
using System.Diagnostics;

namespace SystemInterface.Diagnostics
{
    /// <summary>
    ///     Wraps System.Diagnostics.ProcessStartInfo.
    /// </summary>
    public interface IProcessStartInfo
    {
        /// <summary>
        ///     Gets the application to start.
        /// </summary>
        string FileName { get; }

        /// <summary>
        ///     Gets the working directory of the process to start.
        /// </summary>
        string WorkingDirectory { get; }

        /// <summary>
        ///     Gets the command-line arguments of the process to start.
        /// </summary>
        string Arguments { get; }

        /// <summary>
        ///     Gets the wrapped ProcessStartInfo.
        /// </summary>
        ProcessStartInfo ProcessStartInfoInstance { get; }
    }

    /// <summary>
    ///     Wraps System.Diagnostics.Process.
    /// </summary>
    public interface IProcess
    {
        /// <summary>
        ///     Gets or sets the start information of the process.
        /// </summary>
        IProcessStartInfo StartInfo { get; set; }

        /// <summary>
        ///     Starts the process given by StartInfo.
        /// </summary>
        /// <returns>True, if a process was started.</returns>
        bool Start();
    }
}

namespace SystemWrapper.Diagnostics
{
    /// <summary>
    ///     Hands on to the given System.Diagnostics.ProcessStartInfo.
    /// </summary>
    public class ProcessStartInfoWrap : SystemInterface.Diagnostics.IProcessStartInfo
    {
        public ProcessStartInfoWrap(ProcessStartInfo startInfo)
        {
            ProcessStartInfoInstance = startInfo ?? throw new ArgumentNullException(nameof(startInfo));
        }

        /// <inheritdoc />
        public string FileName => ProcessStartInfoInstance.FileName;

        /// <inheritdoc />
        public string WorkingDirectory => ProcessStartInfoInstance.WorkingDirectory;

        /// <inheritdoc />
        public string Arguments => ProcessStartInfoInstance.Arguments;

        /// <inheritdoc />
        public ProcessStartInfo ProcessStartInfoInstance { get; }
    }

    /// <summary>
    ///     Starts a fresh System.Diagnostics.Process on every Start, since a started process takes no
    ///     new StartInfo.
    /// </summary>
    public class ProcessWrap : SystemInterface.Diagnostics.IProcess
    {
        /// <inheritdoc />
        public SystemInterface.Diagnostics.IProcessStartInfo StartInfo { get; set; }

        /// <inheritdoc />
        public bool Start()
        {
            using (var process = new Process { StartInfo = StartInfo.ProcessStartInfoInstance })
            {
                return process.Start();
            }
        }
    }
}
