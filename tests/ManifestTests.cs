/*
 * Reads a whole manifest and checks its latest ids, version order and release times, then writes
 * it back.
 */
using System;
using System.Linq;
using System.Text.Json;
using CmlLib.Core.Json;
using Xunit;

namespace CmlLib.Core.Tests;

public class ManifestTests
{
    [Fact]
    public void ManifestReadsAndWritesBack()
    {
        const string release = """{"id":"24w03a","type":"snapshot","url":"https://example.invalid/24w03a.json","releaseTime":"2024-01-17T14:22:19+00:00"}""";
        // "not a date" fails to parse and must not stop the read.
        const string alpha = """{"id":"a1.0.4","type":"old_alpha","url":"https://example.invalid/a1.0.4.json","releaseTime":"not a date"}""";
        string json = $$"""{"latest":{"release":"1.20.4","snapshot":"24w03a"},"versions":[{{release}},{{alpha}}]}""";

        var manifest = JsonSerializer.Deserialize(json, CmlLibJsonContext.Default.JsonVersionManifestModel)!;

        Assert.Equal("1.20.4", manifest.Latest!.Release);
        Assert.Equal("24w03a", manifest.Latest.Snapshot);
        var versions = manifest.Versions.ToArray();
        Assert.Equal(["24w03a", "a1.0.4"], versions.Select(v => v.Id));
        Assert.Equal(new DateTimeOffset(2024, 1, 17, 14, 22, 19, TimeSpan.Zero), versions[0].ReleaseTime);
        Assert.Equal(default, versions[1].ReleaseTime);
        // Only the bad date changes on output, written as the default timestamp. Keys, order and
        // all other values match the input.
        Assert.Equal(json.Replace("not a date", "0001-01-01T00:00:00+00:00"), JsonSerializer.Serialize(manifest, CmlLibJsonContext.Default.JsonVersionManifestModel));
        // A single entry written alone matches its input text exactly.
        Assert.Equal(release, JsonSerializer.Serialize(versions[0], CmlLibJsonContext.Default.JsonVersionMetadataModel));
    }
}
