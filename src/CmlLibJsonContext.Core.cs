/*
 * Ties the context together: the shared default options, the constructors, and the resolver that
 * maps each supported type to its Create_ method. The serializer asks Options for a type's
 * metadata, and the options call IJsonTypeInfoResolver.GetTypeInfo here. The chosen Create_ method
 * then builds the JsonTypeInfo, unless a converter registered in the options claims the type
 * first. Property names are pre-encoded for the write handlers, and each nullable field caches the
 * type info behind one public property, shared with the rest of the class.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;
using CmlLib.Core.Files;
using CmlLib.Core.Internals;
using CmlLib.Core.Java;
using CmlLib.Core.ModLoaders.FabricMC;
using CmlLib.Core.ModLoaders.LiteLoader;
using CmlLib.Core.ModLoaders.QuiltMC;
using CmlLib.Core.ProcessBuilder;
using CmlLib.Core.Rules;
using CmlLib.Core.Version;
using CmlLib.Core.VersionMetadata;

namespace CmlLib.Core.Json;

public partial class CmlLibJsonContext
{
    /// <summary>
    /// One instance serves both as GeneratedSerializerOptions and as the template for Default. The
    /// serializer compares a context's options against GeneratedSerializerOptions when deciding
    /// whether the fast-path write handlers may be used.
    /// </summary>
    private static readonly JsonSerializerOptions s_defaultOptions = new();

    /// <summary>
    /// Built on a copy of s_defaultOptions, so binding Default to its own options leaves the shared
    /// instance unbound; the two only share settings.
    /// </summary>
    public static CmlLibJsonContext Default { get; } = new(new JsonSerializerOptions(s_defaultOptions));

    protected override JsonSerializerOptions? GeneratedSerializerOptions { get; } = s_defaultOptions;

    /// <summary>
    /// Passes no options, so the base context supplies an options instance of its own for this
    /// context.
    /// </summary>
    public CmlLibJsonContext() : base(null)
    {
    }

    /// <summary>
    /// Binds the given options to this context; they become its Options.
    /// </summary>
    public CmlLibJsonContext(JsonSerializerOptions options) : base(options)
    {
    }

    /// <summary>
    /// Returns null for a type that nothing in the options can resolve, where the typed properties
    /// would throw instead. Repeat calls are answered from the options' own cache.
    /// </summary>
    public override JsonTypeInfo? GetTypeInfo(Type type)
    {
        Options.TryGetTypeInfo(type, out JsonTypeInfo? typeInfo);
        return typeInfo;
    }

    /// <summary>
    /// Called by the options during resolution. Types must match exactly, so List&lt;string&gt;
    /// does not match the IEnumerable&lt;string&gt; entry and a derived class does not match its
    /// base. Each call builds a fresh JsonTypeInfo, leaving caching to the options and the backing
    /// fields.
    /// </summary>
    JsonTypeInfo? IJsonTypeInfoResolver.GetTypeInfo(Type type, JsonSerializerOptions options)
    {
        // These are plain equality checks, so their order only affects how many run before a
        // match.
        if (type == typeof(string)) return Create_String(options);
        if (type == typeof(int)) return Create_Int32(options);
        if (type == typeof(long)) return Create_Int64(options);
        if (type == typeof(bool)) return Create_Boolean(options);
        if (type == typeof(DateTimeOffset)) return Create_DateTimeOffset(options);
        if (type == typeof(JsonVersionManifestModel)) return Create_JsonVersionManifestModel(options);
        if (type == typeof(JsonVersionMetadataModel)) return Create_JsonVersionMetadataModel(options);
        if (type == typeof(LatestVersion)) return Create_LatestVersion(options);
        if (type == typeof(JsonVersionDTO)) return Create_JsonVersionDTO(options);
        if (type == typeof(AssetMetadata)) return Create_AssetMetadata(options);
        if (type == typeof(MFileMetadata)) return Create_MFileMetadata(options);
        if (type == typeof(MLogFileMetadata)) return Create_MLogFileMetadata(options);
        if (type == typeof(JavaVersion)) return Create_JavaVersion(options);
        if (type == typeof(MLibrary)) return Create_MLibrary(options);
        if (type == typeof(MArgument)) return Create_MArgument(options);
        if (type == typeof(LauncherRule)) return Create_LauncherRule(options);
        if (type == typeof(LauncherOSRule)) return Create_LauncherOSRule(options);
        if (type == typeof(FabricLoader)) return Create_FabricLoader(options);
        if (type == typeof(QuiltLoader)) return Create_QuiltLoader(options);
        if (type == typeof(LiteLoaderVersion)) return Create_LiteLoaderVersion(options);
        if (type == typeof(LiteLoaderLibrary)) return Create_LiteLoaderLibrary(options);
        if (type == typeof(NumberToStringConverter)) return Create_NumberToStringConverter(options);
        if (type == typeof(SafeDateTimeOffsetJsonConverter)) return Create_SafeDateTimeOffsetJsonConverter(options);
        if (type == typeof(IEnumerable<string>)) return Create_IEnumerableString(options);
        if (type == typeof(IReadOnlyCollection<string>)) return Create_IReadOnlyCollectionString(options);
        if (type == typeof(IEnumerable<LauncherRule>)) return Create_IEnumerableLauncherRule(options);
        if (type == typeof(IReadOnlyCollection<LauncherRule>)) return Create_IReadOnlyCollectionLauncherRule(options);
        if (type == typeof(IEnumerable<FabricLoader>)) return Create_IEnumerableFabricLoader(options);
        if (type == typeof(IReadOnlyCollection<FabricLoader>)) return Create_IReadOnlyCollectionFabricLoader(options);
        if (type == typeof(IEnumerable<QuiltLoader>)) return Create_IEnumerableQuiltLoader(options);
        if (type == typeof(IReadOnlyCollection<QuiltLoader>)) return Create_IReadOnlyCollectionQuiltLoader(options);
        if (type == typeof(IEnumerable<JsonVersionMetadataModel>)) return Create_IEnumerableJsonVersionMetadataModel(options);
        if (type == typeof(IEnumerable<LiteLoaderLibrary>)) return Create_IEnumerableLiteLoaderLibrary(options);
        if (type == typeof(IEnumerable<MLibrary>)) return Create_IEnumerableMLibrary(options);
        if (type == typeof(Dictionary<string, MFileMetadata>)) return Create_DictionaryStringMFileMetadata(options);
        if (type == typeof(Dictionary<string, string>)) return Create_DictionaryStringString(options);
        if (type == typeof(Dictionary<string, bool>)) return Create_DictionaryStringBoolean(options);
        // Null tells the options this context has no metadata for the type.
        return null;
    }

    /// <summary>
    /// Scans options.Converters in list order and takes the first converter whose CanConvert
    /// accepts T; a factory is asked for its concrete converter for T. The result is value
    /// metadata, so that converter reads and writes T as a whole, with no property or element
    /// metadata. With no match it returns false and the caller builds its own description.
    /// </summary>
    private static bool TryGetTypeInfoForRuntimeCustomConverter<T>(JsonSerializerOptions options, out JsonTypeInfo<T> jsonTypeInfo)
    {
        foreach (JsonConverter converter in options.Converters)
        {
            if (converter.CanConvert(typeof(T)))
            {
                JsonConverter? typeConverter = converter is JsonConverterFactory factory ? factory.CreateConverter(typeof(T), options) : converter;
                jsonTypeInfo = JsonMetadataServices.CreateValueInfo<T>(options, typeConverter!);
                return true;
            }
        }

        // The null value is never used, because every caller overwrites it when false comes back.
        jsonTypeInfo = null!;
        return false;
    }

    /// <summary>
    /// These names are encoded once, when the class is first used, so the write handlers can emit
    /// them without escaping them each time. The text is used verbatim and case-sensitively, so
    /// "Values" and "Rules" keep their capitals.
    /// </summary>
    private static readonly JsonEncodedText PropName_Values = JsonEncodedText.Encode("Values");
    private static readonly JsonEncodedText PropName_Rules = JsonEncodedText.Encode("Rules");
    private static readonly JsonEncodedText PropName_name = JsonEncodedText.Encode("name");
    private static readonly JsonEncodedText PropName_arch = JsonEncodedText.Encode("arch");
    private static readonly JsonEncodedText PropName_version = JsonEncodedText.Encode("version");
    private static readonly JsonEncodedText PropName_action = JsonEncodedText.Encode("action");
    private static readonly JsonEncodedText PropName_features = JsonEncodedText.Encode("features");
    private static readonly JsonEncodedText PropName_os = JsonEncodedText.Encode("os");
    private static readonly JsonEncodedText PropName_id = JsonEncodedText.Encode("id");
    private static readonly JsonEncodedText PropName_path = JsonEncodedText.Encode("path");
    private static readonly JsonEncodedText PropName_sha1 = JsonEncodedText.Encode("sha1");
    private static readonly JsonEncodedText PropName_checksums = JsonEncodedText.Encode("checksums");
    private static readonly JsonEncodedText PropName_size = JsonEncodedText.Encode("size");
    private static readonly JsonEncodedText PropName_url = JsonEncodedText.Encode("url");
    private static readonly JsonEncodedText PropName_file = JsonEncodedText.Encode("file");
    private static readonly JsonEncodedText PropName_argument = JsonEncodedText.Encode("argument");
    private static readonly JsonEncodedText PropName_type = JsonEncodedText.Encode("type");
    private static readonly JsonEncodedText PropName_separator = JsonEncodedText.Encode("separator");
    private static readonly JsonEncodedText PropName_build = JsonEncodedText.Encode("build");
    private static readonly JsonEncodedText PropName_maven = JsonEncodedText.Encode("maven");
    private static readonly JsonEncodedText PropName_stable = JsonEncodedText.Encode("stable");
    private static readonly JsonEncodedText PropName_latest = JsonEncodedText.Encode("latest");
    private static readonly JsonEncodedText PropName_versions = JsonEncodedText.Encode("versions");
    private static readonly JsonEncodedText PropName_release = JsonEncodedText.Encode("release");
    private static readonly JsonEncodedText PropName_snapshot = JsonEncodedText.Encode("snapshot");
    private static readonly JsonEncodedText PropName_inheritsFrom = JsonEncodedText.Encode("inheritsFrom");
    private static readonly JsonEncodedText PropName_mainClass = JsonEncodedText.Encode("mainClass");
    private static readonly JsonEncodedText PropName_assetIndex = JsonEncodedText.Encode("assetIndex");
    private static readonly JsonEncodedText PropName_javaVersion = JsonEncodedText.Encode("javaVersion");
    private static readonly JsonEncodedText PropName_downloads = JsonEncodedText.Encode("downloads");
    private static readonly JsonEncodedText PropName_libraries = JsonEncodedText.Encode("libraries");
    private static readonly JsonEncodedText PropName_tweakClass = JsonEncodedText.Encode("tweakClass");
    private static readonly JsonEncodedText PropName_HandleNull = JsonEncodedText.Encode("HandleNull");

    /// <summary>
    /// Backing fields for the public type info properties; each stays null until its property is
    /// first read, then holds the info obtained from Options.
    /// </summary>
    private JsonTypeInfo<string>? _String;
    private JsonTypeInfo<int>? _Int32;
    private JsonTypeInfo<long>? _Int64;
    private JsonTypeInfo<bool>? _Boolean;
    private JsonTypeInfo<DateTimeOffset>? _DateTimeOffset;
    private JsonTypeInfo<JsonVersionManifestModel>? _JsonVersionManifestModel;
    private JsonTypeInfo<JsonVersionMetadataModel>? _JsonVersionMetadataModel;
    private JsonTypeInfo<LatestVersion>? _LatestVersion;
    private JsonTypeInfo<JsonVersionDTO>? _JsonVersionDTO;
    private JsonTypeInfo<AssetMetadata>? _AssetMetadata;
    private JsonTypeInfo<MFileMetadata>? _MFileMetadata;
    private JsonTypeInfo<MLogFileMetadata>? _MLogFileMetadata;
    private JsonTypeInfo<JavaVersion>? _JavaVersion;
    private JsonTypeInfo<MLibrary>? _MLibrary;
    private JsonTypeInfo<MArgument>? _MArgument;
    private JsonTypeInfo<LauncherRule>? _LauncherRule;
    private JsonTypeInfo<LauncherOSRule>? _LauncherOSRule;
    private JsonTypeInfo<FabricLoader>? _FabricLoader;
    private JsonTypeInfo<QuiltLoader>? _QuiltLoader;
    private JsonTypeInfo<LiteLoaderVersion>? _LiteLoaderVersion;
    private JsonTypeInfo<LiteLoaderLibrary>? _LiteLoaderLibrary;
    private JsonTypeInfo<NumberToStringConverter>? _NumberToStringConverter;
    private JsonTypeInfo<SafeDateTimeOffsetJsonConverter>? _SafeDateTimeOffsetJsonConverter;
    private JsonTypeInfo<IEnumerable<string>>? _IEnumerableString;
    private JsonTypeInfo<IReadOnlyCollection<string>>? _IReadOnlyCollectionString;
    private JsonTypeInfo<IEnumerable<LauncherRule>>? _IEnumerableLauncherRule;
    private JsonTypeInfo<IReadOnlyCollection<LauncherRule>>? _IReadOnlyCollectionLauncherRule;
    private JsonTypeInfo<IEnumerable<FabricLoader>>? _IEnumerableFabricLoader;
    private JsonTypeInfo<IReadOnlyCollection<FabricLoader>>? _IReadOnlyCollectionFabricLoader;
    private JsonTypeInfo<IEnumerable<QuiltLoader>>? _IEnumerableQuiltLoader;
    private JsonTypeInfo<IReadOnlyCollection<QuiltLoader>>? _IReadOnlyCollectionQuiltLoader;
    private JsonTypeInfo<IEnumerable<JsonVersionMetadataModel>>? _IEnumerableJsonVersionMetadataModel;
    private JsonTypeInfo<IEnumerable<LiteLoaderLibrary>>? _IEnumerableLiteLoaderLibrary;
    private JsonTypeInfo<IEnumerable<MLibrary>>? _IEnumerableMLibrary;
    private JsonTypeInfo<Dictionary<string, MFileMetadata>>? _DictionaryStringMFileMetadata;
    private JsonTypeInfo<Dictionary<string, string>>? _DictionaryStringString;
    private JsonTypeInfo<Dictionary<string, bool>>? _DictionaryStringBoolean;
}
