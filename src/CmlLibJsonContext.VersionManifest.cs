/*
 * Supplies System.Text.Json metadata for the version manifest, its version entries and the
 * latest-version pair, so that values are got and set through delegates instead of reflection.
 * Each public property asks Options for its type info on first use and caches the cast result in a
 * backing field. A Create_ method builds that info for one options instance. It yields to a
 * converter the options provide, or else describes the object by its parameterless constructor, a
 * property initializer and a serialize handler. The property initializers map each CLR property to
 * its lowercase JSON name and give the release time SafeDateTimeOffsetJsonConverter.
 */
using System;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using CmlLib.Core.Internals;
using CmlLib.Core.VersionMetadata;

namespace CmlLib.Core.Json;

public partial class CmlLibJsonContext
{
    /// <summary>
    /// The first read fills _JsonVersionManifestModel through Options.GetTypeInfo, and later reads
    /// return that same instance. The cast holds because the info for a type T is a
    /// JsonTypeInfo&lt;T&gt;.
    /// </summary>
    public JsonTypeInfo<JsonVersionManifestModel> JsonVersionManifestModel => _JsonVersionManifestModel ??= (JsonTypeInfo<JsonVersionManifestModel>)Options.GetTypeInfo(typeof(JsonVersionManifestModel));
    private JsonTypeInfo<JsonVersionManifestModel> Create_JsonVersionManifestModel(JsonSerializerOptions options)
    {
        // When TryGetTypeInfoForRuntimeCustomConverter succeeds, the info it returns is used as
        // is, and none of the object description below is built.
        if (!TryGetTypeInfoForRuntimeCustomConverter<JsonVersionManifestModel>(options, out JsonTypeInfo<JsonVersionManifestModel> jsonTypeInfo))
        {
            // No parameterized constructor is given, so reading creates the object with new
            // JsonVersionManifestModel() and then sets each property. The property metadata comes
            // from the initializer delegate rather than being built here.
            JsonObjectInfoValues<JsonVersionManifestModel> objectInfo = new()
            {
                ObjectCreator = static () => new JsonVersionManifestModel(),
                ObjectWithParameterizedConstructorCreator = null,
                PropertyMetadataInitializer = _ => JsonVersionManifestModelPropInit(options),
                ConstructorParameterMetadataInitializer = null,
                ConstructorAttributeProviderFactory = static () => typeof(JsonVersionManifestModel).GetConstructor(BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic, null, System.Array.Empty<System.Type>(), null),
                SerializeHandler = JsonVersionManifestModelSerializeHandler,
            };
            // CreateObjectInfo joins the options and this description into one contract.
            jsonTypeInfo = JsonMetadataServices.CreateObjectInfo(options, objectInfo);
            jsonTypeInfo.NumberHandling = default;
        }
        // This is set on both branches, so info taken from an options converter is also marked as
        // coming from this context.
        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }

    /// <summary>
    /// Builds the four property contracts of a version entry in the order id, type, url,
    /// releaseTime. ManifestTests sees an entry written back in this same order.
    /// </summary>
    private static JsonPropertyInfo[] JsonVersionMetadataModelPropInit(JsonSerializerOptions options)
    {
        JsonPropertyInfo[] properties = new JsonPropertyInfo[4];
        // PropertyName names the CLR property, while JsonPropertyName "id" is the key matched on
        // reading and written on output. A null Converter leaves string handling to the options.
        JsonPropertyInfoValues<string> info0 = new()
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(JsonVersionMetadataModel),
            Converter = null,
            Getter = static (obj) => ((JsonVersionMetadataModel)obj).Id,
            Setter = static (obj, value) => ((JsonVersionMetadataModel)obj).Id = value,
            IgnoreCondition = default,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = default,
            PropertyName = "Id",
            JsonPropertyName = "id",
            AttributeProviderFactory = static () => typeof(JsonVersionMetadataModel).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic, null, typeof(string), System.Array.Empty<System.Type>(), null),
        };
        properties[0] = JsonMetadataServices.CreatePropertyInfo<string>(options, info0);
        JsonPropertyInfoValues<string> info1 = new()
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(JsonVersionMetadataModel),
            Converter = null,
            Getter = static (obj) => ((JsonVersionMetadataModel)obj).Type,
            Setter = static (obj, value) => ((JsonVersionMetadataModel)obj).Type = value,
            IgnoreCondition = default,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = default,
            PropertyName = "Type",
            JsonPropertyName = "type",
            AttributeProviderFactory = static () => typeof(JsonVersionMetadataModel).GetProperty("Type", BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic, null, typeof(string), System.Array.Empty<System.Type>(), null),
        };
        properties[1] = JsonMetadataServices.CreatePropertyInfo<string>(options, info1);
        JsonPropertyInfoValues<string> info2 = new()
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(JsonVersionMetadataModel),
            Converter = null,
            Getter = static (obj) => ((JsonVersionMetadataModel)obj).Url,
            Setter = static (obj, value) => ((JsonVersionMetadataModel)obj).Url = value,
            IgnoreCondition = default,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = default,
            PropertyName = "Url",
            JsonPropertyName = "url",
            AttributeProviderFactory = static () => typeof(JsonVersionMetadataModel).GetProperty("Url", BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic, null, typeof(string), System.Array.Empty<System.Type>(), null),
        };
        properties[2] = JsonMetadataServices.CreatePropertyInfo<string>(options, info2);
        // Unlike the three string properties, the release time carries its own
        // SafeDateTimeOffsetJsonConverter, matching the attribute on ReleaseTime. Text such as
        // "not a date" therefore reads as the default value instead of failing the whole manifest.
        JsonPropertyInfoValues<DateTimeOffset> info3 = new()
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(JsonVersionMetadataModel),
            Converter = new SafeDateTimeOffsetJsonConverter(),
            Getter = static (obj) => ((JsonVersionMetadataModel)obj).ReleaseTime,
            Setter = static (obj, value) => ((JsonVersionMetadataModel)obj).ReleaseTime = value,
            IgnoreCondition = default,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = default,
            PropertyName = "ReleaseTime",
            JsonPropertyName = "releaseTime",
            AttributeProviderFactory = static () => typeof(JsonVersionMetadataModel).GetProperty("ReleaseTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic, null, typeof(DateTimeOffset), System.Array.Empty<System.Type>(), null),
        };
        properties[3] = JsonMetadataServices.CreatePropertyInfo<DateTimeOffset>(options, info3);
        return properties;
    }

    /// <summary>
    /// Cached the same way as JsonVersionManifestModel above: one Options lookup, then the stored
    /// instance.
    /// </summary>
    public JsonTypeInfo<LatestVersion> LatestVersion => _LatestVersion ??= (JsonTypeInfo<LatestVersion>)Options.GetTypeInfo(typeof(LatestVersion));
    private JsonTypeInfo<LatestVersion> Create_LatestVersion(JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<LatestVersion>(options, out JsonTypeInfo<LatestVersion> jsonTypeInfo))
        {
            JsonObjectInfoValues<LatestVersion> objectInfo = new()
            {
                ObjectCreator = static () => new LatestVersion(),
                ObjectWithParameterizedConstructorCreator = null,
                PropertyMetadataInitializer = _ => LatestVersionPropInit(options),
                ConstructorParameterMetadataInitializer = null,
                ConstructorAttributeProviderFactory = static () => typeof(LatestVersion).GetConstructor(BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic, null, System.Array.Empty<System.Type>(), null),
                SerializeHandler = LatestVersionSerializeHandler,
            };
            jsonTypeInfo = JsonMetadataServices.CreateObjectInfo(options, objectInfo);
            jsonTypeInfo.NumberHandling = default;
        }
        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }

    /// <summary>
    /// Two contracts, release then snapshot, both plain strings with no converter of their own. A
    /// key absent from the JSON leaves its property null.
    /// </summary>
    private static JsonPropertyInfo[] LatestVersionPropInit(JsonSerializerOptions options)
    {
        JsonPropertyInfo[] properties = new JsonPropertyInfo[2];
        JsonPropertyInfoValues<string> info0 = new()
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(LatestVersion),
            Converter = null,
            Getter = static (obj) => ((LatestVersion)obj).Release,
            Setter = static (obj, value) => ((LatestVersion)obj).Release = value,
            IgnoreCondition = default,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = default,
            PropertyName = "Release",
            JsonPropertyName = "release",
            AttributeProviderFactory = static () => typeof(LatestVersion).GetProperty("Release", BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic, null, typeof(string), System.Array.Empty<System.Type>(), null),
        };
        properties[0] = JsonMetadataServices.CreatePropertyInfo<string>(options, info0);
        JsonPropertyInfoValues<string> info1 = new()
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(LatestVersion),
            Converter = null,
            Getter = static (obj) => ((LatestVersion)obj).Snapshot,
            Setter = static (obj, value) => ((LatestVersion)obj).Snapshot = value,
            IgnoreCondition = default,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = default,
            PropertyName = "Snapshot",
            JsonPropertyName = "snapshot",
            AttributeProviderFactory = static () => typeof(LatestVersion).GetProperty("Snapshot", BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic, null, typeof(string), System.Array.Empty<System.Type>(), null),
        };
        properties[1] = JsonMetadataServices.CreatePropertyInfo<string>(options, info1);
        return properties;
    }

    /// <summary>
    /// Writes a LatestVersion directly with the writer. A null value becomes the JSON literal null;
    /// otherwise the output is an object with the keys named by PropName_release and
    /// PropName_snapshot.
    /// </summary>
    private void LatestVersionSerializeHandler(Utf8JsonWriter writer, LatestVersion? value)
    {
        if (value == null)
        {
            writer.WriteNullValue();
            return;
        }

        writer.WriteStartObject();
        // WriteString with a null value writes null for that key rather than skipping it, so both
        // keys always appear. Release comes first, as in the manifest test's expected text.
        writer.WriteString(PropName_release, value.Release);
        writer.WriteString(PropName_snapshot, value.Snapshot);
        writer.WriteEndObject();
    }
}
