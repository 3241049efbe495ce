/*
 * Checks how CmlLibJsonContext resolves types. It returns contracts only for the types it was
 * built with, and each of those roots resolves to its own type. A converter placed in the options
 * takes precedence over the generated object contract. The tests also round-trip a string list
 * through both list contracts.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using CmlLib.Core.Files;
using CmlLib.Core.Internals;
using CmlLib.Core.Java;
using CmlLib.Core.Json;
using CmlLib.Core.ModLoaders.FabricMC;
using CmlLib.Core.ModLoaders.LiteLoader;
using CmlLib.Core.ModLoaders.QuiltMC;
using CmlLib.Core.ProcessBuilder;
using CmlLib.Core.Rules;
using CmlLib.Core.Version;
using CmlLib.Core.VersionMetadata;
using Xunit;

namespace CmlLib.Core.Tests;

public class ContextTests
{
    /// <summary>
    /// Reads and writes a LauncherOSRule as a bare string holding only its name, so arch and
    /// version are dropped.
    /// </summary>
    private sealed class OSNameConverter : JsonConverter<LauncherOSRule>
    {
        public override LauncherOSRule Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) => new() { Name = reader.GetString() };

        public override void Write(Utf8JsonWriter writer, LauncherOSRule value, JsonSerializerOptions options) => writer.WriteStringValue(value.Name);
    }

    /// <summary>
    /// Hands out OSNameConverter for LauncherOSRule only, to show that a factory in the options is
    /// honoured like a plain converter.
    /// </summary>
    private sealed class OSNameConverterFactory : JsonConverterFactory
    {
        public override bool CanConvert(Type typeToConvert) => typeToConvert == typeof(LauncherOSRule);

        public override JsonConverter CreateConverter(Type typeToConvert, JsonSerializerOptions options) => new OSNameConverter();
    }

    [Fact]
    public void ResolverServesItsTypesOnlyAndYieldsToAConverterFromTheOptions()
    {
        Assert.Equal(typeof(FabricLoader), CmlLibJsonContext.Default.GetTypeInfo(typeof(FabricLoader))!.Type);
        // Uri has no generated contract, so the context answers null rather than building one.
        Assert.Null(CmlLibJsonContext.Default.GetTypeInfo(typeof(Uri)));
        var resolverOptions = new JsonSerializerOptions { TypeInfoResolver = CmlLibJsonContext.Default };
        // With no options converter, the generated contract writes all three keys in declaration
        // order and keeps the nulls.
        Assert.Equal("""{"name":"linux","arch":null,"version":null}""", JsonSerializer.Serialize(new LauncherOSRule { Name = "linux" }, resolverOptions));

        foreach (JsonConverter converter in new JsonConverter[] { new OSNameConverter(), new OSNameConverterFactory() })
        {
            // Each pass builds a new context whose options hold only that pass's converter.
            var context = new CmlLibJsonContext(new JsonSerializerOptions { Converters = { converter } });
            var rule = JsonSerializer.Deserialize("""{"action":"allow","os":"osx"}""", context.LauncherRule)!;
            // The string "osx" reaches OSNameConverter in place of an os object, for both the
            // converter and the factory.
            Assert.Equal("osx", rule.OS!.Name);
            // Writing back keeps features as null and writes os as a plain string.
            Assert.Equal("""{"action":"allow","features":null,"os":"osx"}""", JsonSerializer.Serialize(rule, context.LauncherRule));
        }
    }

    [Fact]
    public void EveryRootResolvesToItsContract()
    {
        // The list includes the two converter classes themselves, which the context also describes
        // as plain objects.
        Type[] roots =
        [
            typeof(JsonVersionManifestModel), typeof(JsonVersionMetadataModel), typeof(FabricLoader), typeof(QuiltLoader),
            typeof(LiteLoaderVersion), typeof(LiteLoaderLibrary), typeof(IEnumerable<FabricLoader>), typeof(IReadOnlyCollection<FabricLoader>),
            typeof(IEnumerable<QuiltLoader>), typeof(IReadOnlyCollection<QuiltLoader>), typeof(IEnumerable<string>), typeof(IReadOnlyCollection<string>),
            typeof(JsonVersionDTO), typeof(AssetMetadata), typeof(MFileMetadata), typeof(JavaVersion), typeof(MLogFileMetadata), typeof(MLibrary),
            typeof(MArgument), typeof(Dictionary<string, MFileMetadata>), typeof(Dictionary<string, string>), typeof(LauncherRule),
            typeof(IEnumerable<LauncherRule>), typeof(IReadOnlyCollection<LauncherRule>), typeof(NumberToStringConverter), typeof(SafeDateTimeOffsetJsonConverter),
        ];

        foreach (Type root in roots)
            Assert.Equal(root, CmlLibJsonContext.Default.GetTypeInfo(root)?.Type);
        // The converters' contracts expose only HandleNull, which is false for both.
        Assert.Equal("""{"HandleNull":false}""", JsonSerializer.Serialize(new NumberToStringConverter(), CmlLibJsonContext.Default.NumberToStringConverter));
        Assert.Equal("""{"HandleNull":false}""", JsonSerializer.Serialize(new SafeDateTimeOffsetJsonConverter(), CmlLibJsonContext.Default.SafeDateTimeOffsetJsonConverter));
    }

    [Fact]
    public void StringListsReadAndWriteBack()
    {
        const string json = """["--username","${auth_player_name}"]""";

        // The ${auth_player_name} placeholder is read as literal text, not expanded.
        Assert.Equal(["--username", "${auth_player_name}"], JsonSerializer.Deserialize(json, CmlLibJsonContext.Default.IEnumerableString));
        // Read and written through the read-only collection contract, the list comes back as
        // identical compact JSON.
        Assert.Equal(json, JsonSerializer.Serialize(JsonSerializer.Deserialize(json, CmlLibJsonContext.Default.IReadOnlyCollectionString)!, CmlLibJsonContext.Default.IReadOnlyCollectionString));
    }
}
