/*
 * Exercises the engine end to end: link generation, background uploads through the uploader
 * shipped beside the test binaries, and start-up failures from absent or incomplete configs in
 * throwaway folders. Every test runs inside InFolder, which switches the working directory and
 * then restores it. Upload tests find their results by comparing the job files in the uploader
 * folder before and after a call, and by counting lines in the uploader's log.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using SupportPackagesShared.DataTypes;
using Xunit;

// The engine reads its config from the working directory, which some tests change.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace UploadJobEngineWrapper.Tests
{
    /// <summary>
    ///     Runs both jobs through the engine as a host creates it, with the shipped config.
    /// </summary>
    public class UploadJobEngineTests
    {
        private static readonly string UploaderFolder = Path.Combine(AppContext.BaseDirectory, "SupportPackageUploader");
        /// <summary>
        /// The tests expect the uploader to add one line here for each start, ending with the
        /// folder it started in.
        /// </summary>
        private static readonly string UploaderLog = Path.Combine(UploaderFolder, "SupportPackageUploader.log");

        private static readonly IReadOnlyList<SupportPackageFile> TwoPackages = new List<SupportPackageFile>
        {
            new SupportPackageFile("/data/S1_20240101_0001_A_1.cars"),
            new SupportPackageFile("/data/S1_20240101_0001_A_2.cars")
        };

        [Fact]
        public void GetAloaLink_TwoPackages_ReturnsLinkToTheirArchive()
        {
            InFolder(AppContext.BaseDirectory, () =>
            {
                Assert.Equal("https://support-archive.example/aloa/portal/content2/REST/archive/support/s1_20240101_0001_a*",
                    new UploadJobEngine().GetAloaLink(TwoPackages));
            });
        }

        [Fact]
        public void UploadInBackground_CalledTwice_WritesAJobFileAndStartsTheUploaderEachTime()
        {
            InFolder(AppContext.BaseDirectory, () =>
            {
                var engine = new UploadJobEngine();
                for (var upload = 0; upload < 2; upload++)
                {
                    // Job files from earlier runs may remain, so only the file that is new after
                    // the call is checked.
                    var jobFilesBefore = Directory.GetFiles(UploaderFolder, "UploadJob_*");
                    var startsBefore = LoggedStarts();

                    Assert.True(engine.UploadInBackground(TwoPackages));

                    // Each call must add exactly one job file, holding the package paths one per
                    // line in list order.
                    var jobFile = Assert.Single(Directory.GetFiles(UploaderFolder, "UploadJob_*").Except(jobFilesBefore));
                    Assert.Equal(TwoPackages.Select(package => package.FullPath), File.ReadAllLines(jobFile));
                    // The uploader runs in the background and may log after the call returns, so
                    // the test waits for the extra line instead of reading the log at once.
                    WaitFor(() => LoggedStarts().Length == startsBefore.Length + 1);
                    Assert.EndsWith("started in " + UploaderFolder, LoggedStarts().Last());
                }
            });
        }

        [Fact]
        public void UploadInBackground_EmptyList_ReturnsFalseAndWritesNoJobFile()
        {
            InFolder(AppContext.BaseDirectory, () =>
            {
                var jobFilesBefore = Directory.GetFiles(UploaderFolder, "UploadJob_*");

                Assert.False(new UploadJobEngine().UploadInBackground(new List<SupportPackageFile>()));

                Assert.Equal(jobFilesBefore, Directory.GetFiles(UploaderFolder, "UploadJob_*"));
            });
        }

        [Fact]
        public void UploadInBackground_MissingUploader_ReturnsFalseAfterWritingTheJobFile()
        {
            // The tool path names no file in the new folder, while the template and the target
            // folder let the job file be written there first.
            const string config = "<configuration><appSettings>" +
                                  "<add key=\"SupportPackageUploaderToolPath\" value=\"missing/SupportPackageUploader.exe\" />" +
                                  "<add key=\"UploadJobCarsFileNameTemplate\" value=\"UploadJob_{0:fffffff}.txt\" />" +
                                  "<add key=\"UploadJobTargetFolder\" value=\".\" />" +
                                  "</appSettings></configuration>";
            InNewFolder(config, folder =>
            {
                Assert.False(new UploadJobEngine().UploadInBackground(TwoPackages));

                Assert.Single(Directory.GetFiles(folder, "UploadJob_*"));
            });
        }

        /// <summary>
        /// The null case writes no config file at all; the other config has the tool path but none
        /// of the other keys.
        /// </summary>
        [Theory]
        [InlineData(null)]
        [InlineData("<configuration><appSettings><add key=\"SupportPackageUploaderToolPath\" value=\"x\" /></appSettings></configuration>")]
        public void Constructor_NoConfigOrMissingKey_ThrowsStartUpException(string config)
        {
            InNewFolder(config, folder =>
            {
                Assert.Throws<StartUpException>(() => new UploadJobEngine());
            });
        }

        private static string[] LoggedStarts()
        {
            // A log that does not exist yet counts as zero starts.
            return File.Exists(UploaderLog) ? File.ReadAllLines(UploaderLog) : new string[0];
        }

        private static void WaitFor(Func<bool> condition)
        {
            var stopwatch = Stopwatch.StartNew();
            // Polls every 50 ms for up to 10 s; the final assert checks again, so a timeout fails
            // the test.
            while (!condition() && stopwatch.Elapsed < TimeSpan.FromSeconds(10))
            {
                Thread.Sleep(50);
            }

            Assert.True(condition());
        }

        /// <summary>
        ///     Runs the test in a new folder as working directory, with the given config written into it.
        /// </summary>
        private static void InNewFolder(string config, Action<string> test)
        {
            var folder = Directory.CreateTempSubdirectory().FullName;
            if (config != null)
            {
                // Named by the .NET rule for an assembly's config file: the assembly's file name
                // plus .config.
                File.WriteAllText(Path.Combine(folder, "UploadJobEngineWrapper.dll.config"), config);
            }

            try
            {
                InFolder(folder, () => test(folder));
            }
            finally
            {
                // Removed with its contents even when the test fails, taking any job files written
                // there.
                Directory.Delete(folder, true);
            }
        }

        private static void InFolder(string folder, Action test)
        {
            // Kept so that the finally block can restore it; otherwise a failing test would leave
            // later tests in the wrong folder.
            var workingDirectory = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(folder);
            try
            {
                test();
            }
            finally
            {
                Directory.SetCurrentDirectory(workingDirectory);
            }
        }
    }
}
