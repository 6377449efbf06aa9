/*
 * Checks that the built executable starts on the Trip window by finding the startup URI in its
 * user-string heap and the compiled window in its generated resources.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection.Metadata;
using System.Reflection.Metadata.Ecma335;
using System.Reflection.PortableExecutable;
using System.Resources;
using Xunit;

namespace TripTester.Tests
{
    /// <summary>
    /// Reads the built program without loading WPF, which runs on Windows only.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void StartOpensTripWindow()
        {
            // Walks four directories up from the test output to the Debug net48 build, so that
            // build must exist or File.OpenRead throws.
            string path = Path.Combine(AppContext.BaseDirectory, "../../../../src/bin/Debug/net48/TripTester.exe");
            using (var pe = new PEReader(File.OpenRead(path)))
            {
                MetadataReader metadata = pe.GetMetadataReader();
                var strings = new List<string>();
                // Starts at offset 1 because the user-string heap begins with an empty entry, and
                // stops when GetNextHandle returns a nil handle past the heap's end.
                for (UserStringHandle h = MetadataTokens.UserStringHandle(1); !h.IsNil; h = metadata.GetNextHandle(h))
                {
                    strings.Add(metadata.GetUserString(h));
                }
                // App's StartupUri
                Assert.Contains("Trip.xaml", strings);

                ManifestResource resource = metadata.ManifestResources.Select(metadata.GetManifestResource)
                    .Single(r => metadata.GetString(r.Name) == "TripTester.g.resources");
                // Resource offsets count from the CLI header's resources directory, and each
                // resource begins with a four-byte length that is read first.
                BlobReader data = pe.GetSectionData(pe.PEHeaders.CorHeader.ResourcesDirectory.RelativeVirtualAddress + (int)resource.Offset).GetReader();
                using (var reader = new ResourceReader(new MemoryStream(data.ReadBytes(data.ReadInt32()))))
                {
                    // the compiled Trip window
                    Assert.Contains("trip.baml", reader.Cast<DictionaryEntry>().Select(e => (string)e.Key));
                }
            }
        }
    }
}
