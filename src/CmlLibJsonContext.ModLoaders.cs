/*
 * Describes the mod-loader models to System.Text.Json, so that FabricLoader, QuiltLoader and
 * LiteLoaderVersion can be read and written through metadata held by this context. A public
 * type-info property resolves its type once through Options.GetTypeInfo and caches the result. A
 * Create_ method builds object metadata from a parameterless constructor and a property table
 * produced by a PropInit method. Where one is wired in, a serialize handler writes the object
 * directly in a fixed member order. Both Create_ paths mark this context as the originating
 * resolver.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using CmlLib.Core.ModLoaders.FabricMC;
using CmlLib.Core.ModLoaders.LiteLoader;
using CmlLib.Core.ModLoaders.QuiltMC;

namespace CmlLib.Core.Json;

public partial class CmlLibJsonContext
{
    /// <summary>
    /// The ??= keeps the first resolved metadata in the backing field, so later reads return that
    /// same instance without another GetTypeInfo call.
    /// </summary>
    public JsonTypeInfo<FabricLoader> FabricLoader => _FabricLoader ??= (JsonTypeInfo<FabricLoader>)Options.GetTypeInfo(typeof(FabricLoader));
    /// <summary>
    /// Builds FabricLoader metadata for the given options. If
    /// TryGetTypeInfoForRuntimeCustomConverter finds a runtime converter, its metadata is returned
    /// as is, and the object description below is never built.
    /// </summary>
    private JsonTypeInfo<FabricLoader> Create_FabricLoader(JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<FabricLoader>(options, out JsonTypeInfo<FabricLoader> jsonTypeInfo))
        {
            // Instances are made only with the parameterless constructor. Both
            // constructor-parameter entries are null, so reading never maps JSON members onto
            // constructor arguments. The property initializer ignores its own argument and calls
            // FabricLoaderPropInit with the options captured from this method, so it runs only
            // when the member list is needed. The constructor lookup covers public and non-public
            // instance constructors with no parameters and serves only as the attribute source.
            // Writing goes through FabricLoaderSerializeHandler.
            JsonObjectInfoValues<FabricLoader> objectInfo = new()
            {
                ObjectCreator = static () => new FabricLoader(),
                ObjectWithParameterizedConstructorCreator = null,
                PropertyMetadataInitializer = _ => FabricLoaderPropInit(options),
                ConstructorParameterMetadataInitializer = null,
                ConstructorAttributeProviderFactory = static () => typeof(FabricLoader).GetConstructor(BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic, null, System.Array.Empty<System.Type>(), null),
                SerializeHandler = FabricLoaderSerializeHandler,
            };
            jsonTypeInfo = JsonMetadataServices.CreateObjectInfo(options, objectInfo);
            // Assigning default leaves the type's own number handling unset (null), so the
            // options-wide JsonNumberHandling governs its numeric members.
            jsonTypeInfo.NumberHandling = default;
        }
        // This is applied on both branches, including the runtime-converter one, so every metadata
        // instance returned here names this context as the resolver that produced it.
        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }

    public JsonTypeInfo<QuiltLoader> QuiltLoader => _QuiltLoader ??= (JsonTypeInfo<QuiltLoader>)Options.GetTypeInfo(typeof(QuiltLoader));
    /// <summary>
    /// Follows the same steps as Create_FabricLoader, except that SerializeHandler is null.
    /// QuiltLoader therefore has no direct write path and is written member by member from the
    /// table in QuiltLoaderPropInit. If the runtime-converter lookup succeeds, that table is never
    /// built for these options.
    /// </summary>
    private JsonTypeInfo<QuiltLoader> Create_QuiltLoader(JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<QuiltLoader>(options, out JsonTypeInfo<QuiltLoader> jsonTypeInfo))
        {
            JsonObjectInfoValues<QuiltLoader> objectInfo = new()
            {
                ObjectCreator = static () => new QuiltLoader(),
                ObjectWithParameterizedConstructorCreator = null,
                PropertyMetadataInitializer = _ => QuiltLoaderPropInit(options),
                ConstructorParameterMetadataInitializer = null,
                ConstructorAttributeProviderFactory = static () => typeof(QuiltLoader).GetConstructor(BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic, null, System.Array.Empty<System.Type>(), null),
                SerializeHandler = null,
            };
            jsonTypeInfo = JsonMetadataServices.CreateObjectInfo(options, objectInfo);
            jsonTypeInfo.NumberHandling = default;
        }
        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }

    /// <summary>
    /// Returns four descriptors in the order separator, build, maven, version. Each one pairs the
    /// CLR property name with a lower-camel JSON name and reaches the property through a cast of
    /// the boxed instance, so these descriptors only work on QuiltLoader objects. The array length
    /// must equal the number of slots filled: length 4 with indexes 0 to 3 all set leaves no null
    /// entry. No converter, ignore condition or number handling is set, so the options' defaults
    /// decide them.
    /// </summary>
    private static JsonPropertyInfo[] QuiltLoaderPropInit(JsonSerializerOptions options)
    {
        JsonPropertyInfo[] properties = new JsonPropertyInfo[4];
        JsonPropertyInfoValues<string> info0 = new()
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(QuiltLoader),
            Converter = null,
            Getter = static (obj) => ((QuiltLoader)obj).Separator,
            Setter = static (obj, value) => ((QuiltLoader)obj).Separator = value,
            IgnoreCondition = default,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = default,
            PropertyName = "Separator",
            JsonPropertyName = "separator",
            AttributeProviderFactory = static () => typeof(QuiltLoader).GetProperty("Separator", BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic, null, typeof(string), System.Array.Empty<System.Type>(), null),
        };
        properties[0] = JsonMetadataServices.CreatePropertyInfo<string>(options, info0);
        // build is the only int member of QuiltLoader, so it is the one member the options-level
        // number handling can change. For example, with AllowReadingFromString a JSON value of
        // "12" reads as 12; without it, only a JSON number is accepted.
        JsonPropertyInfoValues<int> info1 = new()
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(QuiltLoader),
            Converter = null,
            Getter = static (obj) => ((QuiltLoader)obj).Build,
            Setter = static (obj, value) => ((QuiltLoader)obj).Build = value,
            IgnoreCondition = default,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = default,
            PropertyName = "Build",
            JsonPropertyName = "build",
            AttributeProviderFactory = static () => typeof(QuiltLoader).GetProperty("Build", BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic, null, typeof(int), System.Array.Empty<System.Type>(), null),
        };
        properties[1] = JsonMetadataServices.CreatePropertyInfo<int>(options, info1);
        JsonPropertyInfoValues<string> info2 = new()
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(QuiltLoader),
            Converter = null,
            Getter = static (obj) => ((QuiltLoader)obj).Maven,
            Setter = static (obj, value) => ((QuiltLoader)obj).Maven = value,
            IgnoreCondition = default,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = default,
            PropertyName = "Maven",
            JsonPropertyName = "maven",
            AttributeProviderFactory = static () => typeof(QuiltLoader).GetProperty("Maven", BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic, null, typeof(string), System.Array.Empty<System.Type>(), null),
        };
        properties[2] = JsonMetadataServices.CreatePropertyInfo<string>(options, info2);
        JsonPropertyInfoValues<string> info3 = new()
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(QuiltLoader),
            Converter = null,
            Getter = static (obj) => ((QuiltLoader)obj).Version,
            Setter = static (obj, value) => ((QuiltLoader)obj).Version = value,
            IgnoreCondition = default,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = default,
            PropertyName = "Version",
            JsonPropertyName = "version",
            AttributeProviderFactory = static () => typeof(QuiltLoader).GetProperty("Version", BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic, null, typeof(string), System.Array.Empty<System.Type>(), null),
        };
        properties[3] = JsonMetadataServices.CreatePropertyInfo<string>(options, info3);
        return properties;
    }

    /// <summary>
    /// Returns three descriptors for LiteLoaderVersion: version and tweakClass as strings, and
    /// libraries as IEnumerable&lt;LiteLoaderLibrary&gt;. Because libraries is declared as an
    /// interface, the metadata the options resolve for IEnumerable&lt;LiteLoaderLibrary&gt; decides
    /// how its JSON array is read. The setter replaces the whole sequence rather than adding to it.
    /// </summary>
    private static JsonPropertyInfo[] LiteLoaderVersionPropInit(JsonSerializerOptions options)
    {
        JsonPropertyInfo[] properties = new JsonPropertyInfo[3];
        JsonPropertyInfoValues<string> info0 = new()
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(LiteLoaderVersion),
            Converter = null,
            Getter = static (obj) => ((LiteLoaderVersion)obj).Version,
            Setter = static (obj, value) => ((LiteLoaderVersion)obj).Version = value,
            IgnoreCondition = default,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = default,
            PropertyName = "Version",
            JsonPropertyName = "version",
            AttributeProviderFactory = static () => typeof(LiteLoaderVersion).GetProperty("Version", BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic, null, typeof(string), System.Array.Empty<System.Type>(), null),
        };
        properties[0] = JsonMetadataServices.CreatePropertyInfo<string>(options, info0);
        JsonPropertyInfoValues<string> info1 = new()
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(LiteLoaderVersion),
            Converter = null,
            Getter = static (obj) => ((LiteLoaderVersion)obj).TweakClass,
            Setter = static (obj, value) => ((LiteLoaderVersion)obj).TweakClass = value,
            IgnoreCondition = default,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = default,
            PropertyName = "TweakClass",
            JsonPropertyName = "tweakClass",
            AttributeProviderFactory = static () => typeof(LiteLoaderVersion).GetProperty("TweakClass", BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic, null, typeof(string), System.Array.Empty<System.Type>(), null),
        };
        properties[1] = JsonMetadataServices.CreatePropertyInfo<string>(options, info1);
        JsonPropertyInfoValues<IEnumerable<LiteLoaderLibrary>> info2 = new()
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(LiteLoaderVersion),
            Converter = null,
            Getter = static (obj) => ((LiteLoaderVersion)obj).Libraries,
            Setter = static (obj, value) => ((LiteLoaderVersion)obj).Libraries = value,
            IgnoreCondition = default,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = default,
            PropertyName = "Libraries",
            JsonPropertyName = "libraries",
            AttributeProviderFactory = static () => typeof(LiteLoaderVersion).GetProperty("Libraries", BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic, null, typeof(IEnumerable<LiteLoaderLibrary>), System.Array.Empty<System.Type>(), null),
        };
        properties[2] = JsonMetadataServices.CreatePropertyInfo<IEnumerable<LiteLoaderLibrary>>(options, info2);
        return properties;
    }

    /// <summary>
    /// Writes a LiteLoaderVersion straight to the writer in the order version, tweakClass,
    /// libraries, without going through the property table. A member added to
    /// LiteLoaderVersionPropInit must also be added here to appear in this output. Nothing is
    /// skipped, because WriteString emits JSON null for a null string. For example, an instance
    /// with only Version set to "1.0" and null libraries produces
    /// {"version":"1.0","tweakClass":null,"libraries":null}.
    /// </summary>
    private void LiteLoaderVersionSerializeHandler(Utf8JsonWriter writer, LiteLoaderVersion? value)
    {
        // A null instance becomes the JSON literal null rather than an empty object.
        if (value == null)
        {
            writer.WriteNullValue();
            return;
        }

        writer.WriteStartObject();
        writer.WriteString(PropName_version, value.Version);
        writer.WriteString(PropName_tweakClass, value.TweakClass);
        // The property name is written first because the nested Serialize call writes only a
        // value. IEnumerableLiteLoaderLibrary supplies the metadata for that value, so it formats
        // the array's elements, not this method.
        writer.WritePropertyName(PropName_libraries);
        JsonSerializer.Serialize(writer, value.Libraries, IEnumerableLiteLoaderLibrary);
        writer.WriteEndObject();
    }
}
