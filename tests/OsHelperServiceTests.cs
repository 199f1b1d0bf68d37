/*
 * Checks that the helper launches nothing and returns false when the tool path is empty or names a
 * file that does not exist.
 */
using System.Diagnostics;
using SystemInterface.Diagnostics;
using SystemWrapper.Diagnostics;
using SystemWrapper.IO;
using UploadJobEngineWrapper.Internal;
using Xunit;

namespace UploadJobEngineWrapper.Tests
{
    public class OsHelperServiceTests
    {
        [Theory]
        [InlineData("")]
        [InlineData("missing/SupportPackageUploader.exe")]
        public void FireAndForget_EmptyOrMissingToolPath_ReturnsFalseWithoutStarting(string toolPath)
        {
            var process = new StartCountingProcess();
            var startInfo = new ProcessStartInfoWrap(new ProcessStartInfo { FileName = toolPath });

            // The counting fake shows that Start was never reached, not just that false came back.
            Assert.False(new OsHelperService(new FileWrap(), process).FireAndForget(startInfo));
            Assert.Equal(0, process.Starts);
        }

        /// <summary>
        /// Counts each call and reports success, so any call at all would show up in Starts.
        /// </summary>
        private class StartCountingProcess : IProcess
        {
            public int Starts { get; private set; }

            public IProcessStartInfo StartInfo { get; set; }

            public bool Start()
            {
                Starts++;
                return true;
            }
        }
    }
}
