/*
 * Round-trips a version JSON through CmlLibJsonContext, then reads each embedded piece with its
 * own type info, so both the whole document and its parts are covered. The JSON is assembled from
 * constant fragments so the same text can be compared whole and also fed to the part readers. A
 * second test checks that log metadata writes its file object, or an explicit null when no file is
 * set.
 */
using System.Linq;
using System.Text.Json;
using CmlLib.Core.Json;
using Xunit;

namespace CmlLib.Core.Tests;

public class VersionJsonTests
{
    [Fact]
    public void VersionJsonReadsAndWritesBackAndItsPartsReadAlone()
    {
        const string assetIndex = """{"id":"12","sha1":"a1b2","size":414000,"totalSize":620000000,"url":"https://example.invalid/12.json"}""";
        const string downloads = """{"client":{"id":null,"name":null,"path":null,"sha1":"c3d4","checksums":null,"size":24000000,"url":"https://example.invalid/client.jar"},"server":{"id":null,"name":null,"path":null,"sha1":"e5f6","checksums":null,"size":49000000,"url":"https://example.invalid/server.jar"}}""";
        const string natives = """{"linux":"natives-linux","windows":"natives-windows"}""";
        // The library fragment embeds the natives map verbatim, so the natives read at the end
        // checks the same text that sits inside the version.
        const string library = """{"name":"org.lwjgl:lwjgl:3.3.2","natives":""" + natives + ""","rules":[{"action":"allow","features":null,"os":{"name":"linux","arch":null,"version":null}}]}""";
        const string json = """{"id":"1.20.4-custom","inheritsFrom":"1.20.4","type":"release","mainClass":"net.minecraft.client.main.Main","assetIndex":""" + assetIndex
            + ""","javaVersion":{"component":"java-runtime-gamma","majorVersion":17},"downloads":""" + downloads
            + ""","libraries":[""" + library + """,{"name":"com.google.guava:guava:32.1.2-jre","natives":null,"rules":null}]}""";

        var version = JsonSerializer.Deserialize(json, CmlLibJsonContext.Default.JsonVersionDTO)!;

        Assert.Equal("1.20.4-custom 1.20.4 release net.minecraft.client.main.Main", $"{version.Id} {version.InheritsFrom} {version.Type} {version.MainClass}");
        Assert.Equal(620000000, version.AssetIndex!.TotalSize);
        // The major version arrives as the number 17 but is read as the string "17", so the
        // expected output below swaps the number for a quoted string before comparing.
        Assert.Equal("17", version.JavaVersion!.MajorVersion);
        // The keys are compared as a sequence, so they must keep the input order: client, then
        // server.
        Assert.Equal(["client", "server"], version.Downloads!.Keys);
        Assert.Equal(49000000, version.Downloads["server"].Size);
        var libraries = version.Libraries!.ToArray();
        Assert.Equal("natives-windows", libraries[0].Natives!["windows"]);
        Assert.Equal("linux", libraries[0].Rules!.Single().OS!.Name);
        Assert.Null(libraries[1].Natives);
        Assert.Null(libraries[1].Rules);
        Assert.Equal(json.Replace("\"majorVersion\":17", "\"majorVersion\":\"17\""), JsonSerializer.Serialize(version, CmlLibJsonContext.Default.JsonVersionDTO));

        Assert.Equal("a1b2", JsonSerializer.Deserialize(assetIndex, CmlLibJsonContext.Default.AssetMetadata)!.Sha1);
        Assert.Equal("org.lwjgl:lwjgl:3.3.2", JsonSerializer.Deserialize(library, CmlLibJsonContext.Default.MLibrary)!.Name);
        Assert.Equal("c3d4", JsonSerializer.Deserialize(downloads, CmlLibJsonContext.Default.DictionaryStringMFileMetadata)!["client"].Sha1);
        Assert.Equal("natives-linux", JsonSerializer.Deserialize(natives, CmlLibJsonContext.Default.DictionaryStringString)!["linux"]);
    }

    [Fact]
    public void LogFileMetadataWritesItsFileOrNull()
    {
        // The JSON key "file" maps to the LogFile property, and checksums is kept as an ordered
        // list of strings.
        const string withFile = """{"file":{"id":"client-1.12.xml","name":null,"path":null,"sha1":"bd65","checksums":["bd65","ef01"],"size":888,"url":"https://example.invalid/client-1.12.xml"},"argument":"-Dlog4j.configurationFile=${path}","type":"log4j2-xml"}""";
        const string withoutFile = """{"file":null,"argument":"-Dlog4j.configurationFile=${path}","type":"log4j2-xml"}""";

        var log = JsonSerializer.Deserialize(withFile, CmlLibJsonContext.Default.MLogFileMetadata)!;

        Assert.Equal(["bd65", "ef01"], log.LogFile!.Checksums);
        Assert.Equal(888, log.LogFile.Size);
        Assert.Equal(withFile, JsonSerializer.Serialize(log, CmlLibJsonContext.Default.MLogFileMetadata));
        log = JsonSerializer.Deserialize(withoutFile, CmlLibJsonContext.Default.MLogFileMetadata)!;
        Assert.Null(log.LogFile);
        Assert.Equal(withoutFile, JsonSerializer.Serialize(log, CmlLibJsonContext.Default.MLogFileMetadata));
    }
}
