/*
 * Checks which link the generator gives for the first package path: an archive link for a name
 * like the first case's, and a fixed downloads link otherwise.
 */
using System.Collections.Generic;
using SystemWrapper.IO;
using UploadJobEngineWrapper.Internal;
using Xunit;

namespace UploadJobEngineWrapper.Tests
{
    public class AloaLinkGeneratorTests
    {
        private const string Fallback = "https://support-archive.example/aloa/portal/index.php/supportpakete/downloads/";

        [Theory]
        [InlineData("/data/S1_20240101_0001_A.cars",
            "https://support-archive.example/aloa/portal/content2/REST/archive/support/s1_20240101_0001_a*")]
        [InlineData("/data/S1_20240101_0001.cars", Fallback)]
        [InlineData(" ", Fallback)]
        public void GenerateLink_FirstPackageName_GivesArchiveOrFallbackLink(string firstPackage, string expectedLink)
        {
            // The second entry stays the same in every case, so the test expects the first path
            // alone to decide the link.
            var supportPackageList = new List<string> { firstPackage, "/data/S1_20240101_0001_A_2.cars" };

            Assert.Equal(expectedLink, new AloaLinkGenerator(new PathWrap()).GenerateLink(supportPackageList));
        }
    }
}
