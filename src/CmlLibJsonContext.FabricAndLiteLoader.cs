/*
 * Supplies System.Text.Json metadata for three mod-loader data types, using typed lambdas for
 * member access instead of discovering members through reflection. FabricLoader gets property
 * descriptors and a direct writer. LiteLoaderLibrary and LiteLoaderVersion each get a cached
 * type-info property and a Create_ method. Each Create_ method either keeps a converter-based type
 * info or assembles object info from three pieces: a parameterless constructor, a property
 * initializer and a serialize handler. The property initializer runs only when property metadata
 * is requested. The serialize handler writes fields straight to a Utf8JsonWriter in a fixed order.
 */
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;
using CmlLib.Core.Version;
using CmlLib.Core.Files;
using CmlLib.Core.Java;
using CmlLib.Core.Rules;
using CmlLib.Core.ProcessBuilder;
using CmlLib.Core.VersionMetadata;
using CmlLib.Core.ModLoaders.FabricMC;
using CmlLib.Core.ModLoaders.QuiltMC;
using CmlLib.Core.Internals;

namespace CmlLib.Core.Json;

public partial class CmlLibJsonContext : JsonSerializerContext
{
    /// <summary>
    /// Builds five descriptors for FabricLoader in the order separator, build, maven, version,
    /// stable. The array length is fixed, so adding a property means growing the array and adding
    /// an index. Each descriptor pairs a typed getter and setter with the CLR name and the
    /// lower-case JSON name. Converter, ignore condition and number handling are left at their
    /// defaults, so the options decide them.
    /// </summary>
    private static JsonPropertyInfo[] FabricLoaderPropInit(JsonSerializerOptions options)
    {
        JsonPropertyInfo[] properties = new JsonPropertyInfo[5];
        // AttributeProviderFactory runs only when attributes are requested. It finds the property
        // by name with exact type string and no index parameters, searching both public and
        // non-public instance members.
        JsonPropertyInfoValues<string> info0 = new()
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(FabricLoader),
            Converter = null,
            Getter = static (obj) => ((FabricLoader)obj).Separator,
            Setter = static (obj, value) => ((FabricLoader)obj).Separator = value,
            IgnoreCondition = default,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = default,
            PropertyName = "Separator",
            JsonPropertyName = "separator",
            AttributeProviderFactory = static () => typeof(FabricLoader).GetProperty("Separator", BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic, null, typeof(string), System.Array.Empty<System.Type>(), null),
        };
        // CreatePropertyInfo binds these values to the given options. The array index fixes the
        // descriptor's position in the returned list.
        properties[0] = JsonMetadataServices.CreatePropertyInfo<string>(options, info0);
        // Build is an int with default number handling. A quoted value such as "5" is rejected on
        // read unless the options allow reading numbers from strings.
        JsonPropertyInfoValues<int> info1 = new()
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(FabricLoader),
            Converter = null,
            Getter = static (obj) => ((FabricLoader)obj).Build,
            Setter = static (obj, value) => ((FabricLoader)obj).Build = value,
            IgnoreCondition = default,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = default,
            PropertyName = "Build",
            JsonPropertyName = "build",
            AttributeProviderFactory = static () => typeof(FabricLoader).GetProperty("Build", BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic, null, typeof(int), System.Array.Empty<System.Type>(), null),
        };
        properties[1] = JsonMetadataServices.CreatePropertyInfo<int>(options, info1);
        JsonPropertyInfoValues<string> info2 = new()
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(FabricLoader),
            Converter = null,
            Getter = static (obj) => ((FabricLoader)obj).Maven,
            Setter = static (obj, value) => ((FabricLoader)obj).Maven = value,
            IgnoreCondition = default,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = default,
            PropertyName = "Maven",
            JsonPropertyName = "maven",
            AttributeProviderFactory = static () => typeof(FabricLoader).GetProperty("Maven", BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic, null, typeof(string), System.Array.Empty<System.Type>(), null),
        };
        properties[2] = JsonMetadataServices.CreatePropertyInfo<string>(options, info2);
        JsonPropertyInfoValues<string> info3 = new()
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(FabricLoader),
            Converter = null,
            Getter = static (obj) => ((FabricLoader)obj).Version,
            Setter = static (obj, value) => ((FabricLoader)obj).Version = value,
            IgnoreCondition = default,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = default,
            PropertyName = "Version",
            JsonPropertyName = "version",
            AttributeProviderFactory = static () => typeof(FabricLoader).GetProperty("Version", BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic, null, typeof(string), System.Array.Empty<System.Type>(), null),
        };
        properties[3] = JsonMetadataServices.CreatePropertyInfo<string>(options, info3);
        // Stable maps to a JSON true or false literal, and nothing else is accepted for it.
        JsonPropertyInfoValues<bool> info4 = new()
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(FabricLoader),
            Converter = null,
            Getter = static (obj) => ((FabricLoader)obj).Stable,
            Setter = static (obj, value) => ((FabricLoader)obj).Stable = value,
            IgnoreCondition = default,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = default,
            PropertyName = "Stable",
            JsonPropertyName = "stable",
            AttributeProviderFactory = static () => typeof(FabricLoader).GetProperty("Stable", BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic, null, typeof(bool), System.Array.Empty<System.Type>(), null),
        };
        properties[4] = JsonMetadataServices.CreatePropertyInfo<bool>(options, info4);
        return properties;
    }

    /// <summary>
    /// Writes FabricLoader without consulting the descriptors above. A null instance becomes the
    /// JSON literal null and nothing else is written. Keys come from the PropName_ values shared
    /// across the context. They need to keep matching the JsonPropertyName strings above, or this
    /// writer and the metadata would disagree on names.
    /// </summary>
    private void FabricLoaderSerializeHandler(Utf8JsonWriter writer, FabricLoader? value)
    {
        if (value == null)
        {
            writer.WriteNullValue();
            return;
        }

        writer.WriteStartObject();
        // WriteString emits a JSON null for a null string, so every key is always written. A
        // FabricLoader that was never populated still produces all five keys, with build written
        // as 0 and stable as false.
        writer.WriteString(PropName_separator, value.Separator);
        writer.WriteNumber(PropName_build, value.Build);
        writer.WriteString(PropName_maven, value.Maven);
        writer.WriteString(PropName_version, value.Version);
        writer.WriteBoolean(PropName_stable, value.Stable);
        writer.WriteEndObject();
    }
    /// <summary>
    /// Resolves through Options.GetTypeInfo on first access and stores the result in the backing
    /// field, so later reads return the same instance. The cast relies on the resolver returning
    /// the typed form for this type.
    /// </summary>
    public JsonTypeInfo<ModLoaders.LiteLoader.LiteLoaderLibrary> LiteLoaderLibrary => _LiteLoaderLibrary ??= (JsonTypeInfo<ModLoaders.LiteLoader.LiteLoaderLibrary>)Options.GetTypeInfo(typeof(ModLoaders.LiteLoader.LiteLoaderLibrary));
    private JsonTypeInfo<ModLoaders.LiteLoader.LiteLoaderLibrary> Create_LiteLoaderLibrary(JsonSerializerOptions options)
    {
        // Object metadata is built only when this call reports no type info. Otherwise the info it
        // returned is used as is.
        if (!TryGetTypeInfoForRuntimeCustomConverter<ModLoaders.LiteLoader.LiteLoaderLibrary>(options, out JsonTypeInfo<ModLoaders.LiteLoader.LiteLoaderLibrary> jsonTypeInfo))
        {
            // Instances come from the parameterless constructor and are filled through property
            // setters afterwards. There are no constructor parameters to bind.
            JsonObjectInfoValues<ModLoaders.LiteLoader.LiteLoaderLibrary> objectInfo = new()
            {
                ObjectCreator = static () => new ModLoaders.LiteLoader.LiteLoaderLibrary(),
                ObjectWithParameterizedConstructorCreator = null,
                PropertyMetadataInitializer = _ => LiteLoaderLibraryPropInit(options),
                ConstructorParameterMetadataInitializer = null,
                ConstructorAttributeProviderFactory = static () => typeof(ModLoaders.LiteLoader.LiteLoaderLibrary).GetConstructor(BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic, null, System.Array.Empty<System.Type>(), null),
                SerializeHandler = LiteLoaderLibrarySerializeHandler,
            };
            // After CreateObjectInfo combines the pieces, NumberHandling is reset to the default
            // so the type adds no number handling of its own.
            jsonTypeInfo = JsonMetadataServices.CreateObjectInfo(options, objectInfo);
            jsonTypeInfo.NumberHandling = default;
        }
        // This runs on both branches, so converter-based info also records this context as the
        // resolver that produced it.
        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }

    /// <summary>
    /// Builds two string descriptors, name then url, following the same pattern as
    /// FabricLoaderPropInit. The array length of 2 must grow if a property is added.
    /// </summary>
    private static JsonPropertyInfo[] LiteLoaderLibraryPropInit(JsonSerializerOptions options)
    {
        JsonPropertyInfo[] properties = new JsonPropertyInfo[2];
        JsonPropertyInfoValues<string> info0 = new()
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(ModLoaders.LiteLoader.LiteLoaderLibrary),
            Converter = null,
            Getter = static (obj) => ((ModLoaders.LiteLoader.LiteLoaderLibrary)obj).Name,
            Setter = static (obj, value) => ((ModLoaders.LiteLoader.LiteLoaderLibrary)obj).Name = value,
            IgnoreCondition = default,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = default,
            PropertyName = "Name",
            JsonPropertyName = "name",
            AttributeProviderFactory = static () => typeof(ModLoaders.LiteLoader.LiteLoaderLibrary).GetProperty("Name", BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic, null, typeof(string), System.Array.Empty<System.Type>(), null),
        };
        properties[0] = JsonMetadataServices.CreatePropertyInfo<string>(options, info0);
        JsonPropertyInfoValues<string> info1 = new()
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(ModLoaders.LiteLoader.LiteLoaderLibrary),
            Converter = null,
            Getter = static (obj) => ((ModLoaders.LiteLoader.LiteLoaderLibrary)obj).Url,
            Setter = static (obj, value) => ((ModLoaders.LiteLoader.LiteLoaderLibrary)obj).Url = value,
            IgnoreCondition = default,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = default,
            PropertyName = "Url",
            JsonPropertyName = "url",
            AttributeProviderFactory = static () => typeof(ModLoaders.LiteLoader.LiteLoaderLibrary).GetProperty("Url", BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic, null, typeof(string), System.Array.Empty<System.Type>(), null),
        };
        properties[1] = JsonMetadataServices.CreatePropertyInfo<string>(options, info1);
        return properties;
    }

    /// <summary>
    /// Writes name then url. A null library becomes JSON null, while a null Name or Url is written
    /// as a null value rather than skipped.
    /// </summary>
    private void LiteLoaderLibrarySerializeHandler(Utf8JsonWriter writer, ModLoaders.LiteLoader.LiteLoaderLibrary? value)
    {
        if (value == null)
        {
            writer.WriteNullValue();
            return;
        }

        writer.WriteStartObject();
        writer.WriteString(PropName_name, value.Name);
        writer.WriteString(PropName_url, value.Url);
        writer.WriteEndObject();
    }
    /// <summary>
    /// Uses the same lazy caching as LiteLoaderLibrary, keyed on the LiteLoaderVersion type.
    /// </summary>
    public JsonTypeInfo<ModLoaders.LiteLoader.LiteLoaderVersion> LiteLoaderVersion => _LiteLoaderVersion ??= (JsonTypeInfo<ModLoaders.LiteLoader.LiteLoaderVersion>)Options.GetTypeInfo(typeof(ModLoaders.LiteLoader.LiteLoaderVersion));
    /// <summary>
    /// Mirrors Create_LiteLoaderLibrary, wiring LiteLoaderVersionPropInit and
    /// LiteLoaderVersionSerializeHandler into the object info. The property initializer again runs
    /// only when property metadata is requested.
    /// </summary>
    private JsonTypeInfo<ModLoaders.LiteLoader.LiteLoaderVersion> Create_LiteLoaderVersion(JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<ModLoaders.LiteLoader.LiteLoaderVersion>(options, out JsonTypeInfo<ModLoaders.LiteLoader.LiteLoaderVersion> jsonTypeInfo))
        {
            JsonObjectInfoValues<ModLoaders.LiteLoader.LiteLoaderVersion> objectInfo = new()
            {
                ObjectCreator = static () => new ModLoaders.LiteLoader.LiteLoaderVersion(),
                ObjectWithParameterizedConstructorCreator = null,
                PropertyMetadataInitializer = _ => LiteLoaderVersionPropInit(options),
                ConstructorParameterMetadataInitializer = null,
                ConstructorAttributeProviderFactory = static () => typeof(ModLoaders.LiteLoader.LiteLoaderVersion).GetConstructor(BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic, null, System.Array.Empty<System.Type>(), null),
                SerializeHandler = LiteLoaderVersionSerializeHandler,
            };
            jsonTypeInfo = JsonMetadataServices.CreateObjectInfo(options, objectInfo);
            jsonTypeInfo.NumberHandling = default;
        }
        // As with the library type, the originating resolver is set whichever branch produced the
        // info.
        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }
}
