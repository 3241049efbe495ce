/*
 * Round-trips Fabric, Quilt and LiteLoader JSON through the context's contracts. The tests check
 * the parsed values and that the written text equals the input.
 */
using System.Linq;
using System.Text.Json;
using CmlLib.Core.Json;
using Xunit;

namespace CmlLib.Core.Tests;

public class ModLoaderTests
{
    [Fact]
    public void FabricLoadersReadAndWriteBackAloneAndAsAList()
    {
        // Keys appear in FabricLoader's declaration order, so the written text can equal this
        // input.
        const string stable = """{"separator":".","build":9,"maven":"net.fabricmc:fabric-loader:0.15.6","version":"0.15.6","stable":true}""";
        const string beta = """{"separator":".","build":10,"maven":"net.fabricmc:fabric-loader:0.16.0-beta.1","version":"0.16.0-beta.1","stable":false}""";

        // The list is read through the IReadOnlyCollection contract and written back with the same
        // one.
        var loaders = JsonSerializer.Deserialize($"[{stable},{beta}]", CmlLibJsonContext.Default.IReadOnlyCollectionFabricLoader)!;

        Assert.Equal([true, false], loaders.Select(l => l.Stable));
        // Build numbers arrive as JSON numbers and read as ints.
        Assert.Equal([9, 10], loaders.Select(l => l.Build));
        Assert.Equal($"[{stable},{beta}]", JsonSerializer.Serialize(loaders, CmlLibJsonContext.Default.IReadOnlyCollectionFabricLoader));
        // The last item serializes alone through the single FabricLoader contract and matches its
        // input.
        Assert.Equal(beta, JsonSerializer.Serialize(loaders.Last(), CmlLibJsonContext.Default.FabricLoader));
    }

    [Fact]
    public void QuiltLoadersReadAndWriteBack()
    {
        // Build 41 comes before 40 here, so the test checks that list order is kept, not sorted.
        const string json = """[{"separator":".","build":41,"maven":"org.quiltmc:quilt-loader:0.23.1","version":"0.23.1"},{"separator":".","build":40,"maven":"org.quiltmc:quilt-loader:0.23.0","version":"0.23.0"}]""";

        var loaders = JsonSerializer.Deserialize(json, CmlLibJsonContext.Default.IReadOnlyCollectionQuiltLoader)!;

        Assert.Equal(["0.23.1", "0.23.0"], loaders.Select(l => l.Version));
        Assert.Equal(json, JsonSerializer.Serialize(loaders, CmlLibJsonContext.Default.IReadOnlyCollectionQuiltLoader));
    }

    [Fact]
    public void LiteLoaderVersionWithTwoLibrariesReadsAndWritesBack()
    {
        // A JSON null url reads as null and is written back as null, not omitted.
        const string library = """{"name":"net.minecraft:launchwrapper:1.12","url":null}""";
        string json = $$"""{"version":"1.12.2","tweakClass":"com.mumfrey.liteloader.launch.LiteLoaderTweaker","libraries":[{{library}},{"name":"org.ow2.asm:asm-all:5.2","url":"https://example.invalid/maven/"}]}""";

        var version = JsonSerializer.Deserialize(json, CmlLibJsonContext.Default.LiteLoaderVersion)!;

        Assert.Equal("com.mumfrey.liteloader.launch.LiteLoaderTweaker", version.TweakClass);
        Assert.Equal([null, "https://example.invalid/maven/"], version.Libraries!.Select(l => l.Url));
        Assert.Equal(json, JsonSerializer.Serialize(version, CmlLibJsonContext.Default.LiteLoaderVersion));
        // The library on its own also reads through its own contract.
        Assert.Equal("net.minecraft:launchwrapper:1.12", JsonSerializer.Deserialize(library, CmlLibJsonContext.Default.LiteLoaderLibrary)!.Name);
    }
}
