/*
 * Describes the version document model for System.Text.Json: JsonVersionDTO with its asset index,
 * Java version, download map and library list, plus metadata for AssetMetadata, JavaVersion,
 * MLibrary, MFileMetadata and MArgument. PropInit methods list each type's members with their JSON
 * names and accessors. Create_ methods wrap those lists into object metadata built on a
 * parameterless constructor, and cached public properties expose the results.
 * JsonVersionDTOSerializeHandler writes a version object directly and hands each nested value to
 * this context's metadata for its type, so the first serialization of a version also resolves and
 * caches that nested metadata.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using CmlLib.Core.Files;
using CmlLib.Core.Internals;
using CmlLib.Core.Java;
using CmlLib.Core.ProcessBuilder;
using CmlLib.Core.Rules;
using CmlLib.Core.Version;

namespace CmlLib.Core.Json;

public partial class CmlLibJsonContext
{
    /// <summary>
    /// Returns eight descriptors for JsonVersionDTO in the order id, inheritsFrom, type, mainClass,
    /// assetIndex, javaVersion, downloads, libraries. JsonVersionDTOSerializeHandler writes the
    /// same members in the same order by hand, so the two must change together, or writing through
    /// the handler and writing through this table will disagree. Each getter and setter casts the
    /// boxed instance to JsonVersionDTO. None sets a converter, ignore condition or number
    /// handling, which leaves those to the options.
    /// </summary>
    private static JsonPropertyInfo[] JsonVersionDTOPropInit(JsonSerializerOptions options)
    {
        // The length, 8, equals the number of slots filled below. A smaller array would throw on
        // an out-of-range index, and a larger one would keep a null slot.
        JsonPropertyInfo[] properties = new JsonPropertyInfo[8];
        // The four leading string members have no converter of their own, so they go through the
        // options' metadata for string, such as the StringConverter-based metadata that
        // Create_String builds.
        JsonPropertyInfoValues<string> info0 = new()
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(JsonVersionDTO),
            Converter = null,
            Getter = static (obj) => ((JsonVersionDTO)obj).Id,
            Setter = static (obj, value) => ((JsonVersionDTO)obj).Id = value,
            IgnoreCondition = default,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = default,
            PropertyName = "Id",
            JsonPropertyName = "id",
            AttributeProviderFactory = static () => typeof(JsonVersionDTO).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic, null, typeof(string), System.Array.Empty<System.Type>(), null),
        };
        properties[0] = JsonMetadataServices.CreatePropertyInfo<string>(options, info0);
        JsonPropertyInfoValues<string> info1 = new()
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(JsonVersionDTO),
            Converter = null,
            Getter = static (obj) => ((JsonVersionDTO)obj).InheritsFrom,
            Setter = static (obj, value) => ((JsonVersionDTO)obj).InheritsFrom = value,
            IgnoreCondition = default,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = default,
            PropertyName = "InheritsFrom",
            JsonPropertyName = "inheritsFrom",
            AttributeProviderFactory = static () => typeof(JsonVersionDTO).GetProperty("InheritsFrom", BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic, null, typeof(string), System.Array.Empty<System.Type>(), null),
        };
        properties[1] = JsonMetadataServices.CreatePropertyInfo<string>(options, info1);
        JsonPropertyInfoValues<string> info2 = new()
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(JsonVersionDTO),
            Converter = null,
            Getter = static (obj) => ((JsonVersionDTO)obj).Type,
            Setter = static (obj, value) => ((JsonVersionDTO)obj).Type = value,
            IgnoreCondition = default,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = default,
            PropertyName = "Type",
            JsonPropertyName = "type",
            AttributeProviderFactory = static () => typeof(JsonVersionDTO).GetProperty("Type", BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic, null, typeof(string), System.Array.Empty<System.Type>(), null),
        };
        properties[2] = JsonMetadataServices.CreatePropertyInfo<string>(options, info2);
        JsonPropertyInfoValues<string> info3 = new()
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(JsonVersionDTO),
            Converter = null,
            Getter = static (obj) => ((JsonVersionDTO)obj).MainClass,
            Setter = static (obj, value) => ((JsonVersionDTO)obj).MainClass = value,
            IgnoreCondition = default,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = default,
            PropertyName = "MainClass",
            JsonPropertyName = "mainClass",
            AttributeProviderFactory = static () => typeof(JsonVersionDTO).GetProperty("MainClass", BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic, null, typeof(string), System.Array.Empty<System.Type>(), null),
        };
        properties[3] = JsonMetadataServices.CreatePropertyInfo<string>(options, info3);
        // assetIndex, javaVersion, downloads and libraries are nested values. Their descriptors
        // only name the declared type; the contents are read and written by the metadata the
        // options resolve for that type, such as the AssetMetadata table from
        // AssetMetadataPropInit.
        JsonPropertyInfoValues<AssetMetadata> info4 = new()
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(JsonVersionDTO),
            Converter = null,
            Getter = static (obj) => ((JsonVersionDTO)obj).AssetIndex,
            Setter = static (obj, value) => ((JsonVersionDTO)obj).AssetIndex = value,
            IgnoreCondition = default,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = default,
            PropertyName = "AssetIndex",
            JsonPropertyName = "assetIndex",
            AttributeProviderFactory = static () => typeof(JsonVersionDTO).GetProperty("AssetIndex", BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic, null, typeof(AssetMetadata), System.Array.Empty<System.Type>(), null),
        };
        properties[4] = JsonMetadataServices.CreatePropertyInfo<AssetMetadata>(options, info4);
        JsonPropertyInfoValues<JavaVersion> info5 = new()
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(JsonVersionDTO),
            Converter = null,
            Getter = static (obj) => ((JsonVersionDTO)obj).JavaVersion,
            Setter = static (obj, value) => ((JsonVersionDTO)obj).JavaVersion = value,
            IgnoreCondition = default,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = default,
            PropertyName = "JavaVersion",
            JsonPropertyName = "javaVersion",
            AttributeProviderFactory = static () => typeof(JsonVersionDTO).GetProperty("JavaVersion", BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic, null, typeof(JavaVersion), System.Array.Empty<System.Type>(), null),
        };
        properties[5] = JsonMetadataServices.CreatePropertyInfo<JavaVersion>(options, info5);
        // downloads is a string-keyed dictionary of MFileMetadata. A JSON object such as
        // {"a":{...},"b":{...}} therefore reads into two entries, one per member name, and each
        // value is read with the metadata for MFileMetadata.
        JsonPropertyInfoValues<Dictionary<string, MFileMetadata>> info6 = new()
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(JsonVersionDTO),
            Converter = null,
            Getter = static (obj) => ((JsonVersionDTO)obj).Downloads,
            Setter = static (obj, value) => ((JsonVersionDTO)obj).Downloads = value,
            IgnoreCondition = default,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = default,
            PropertyName = "Downloads",
            JsonPropertyName = "downloads",
            AttributeProviderFactory = static () => typeof(JsonVersionDTO).GetProperty("Downloads", BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic, null, typeof(Dictionary<string, MFileMetadata>), System.Array.Empty<System.Type>(), null),
        };
        properties[6] = JsonMetadataServices.CreatePropertyInfo<Dictionary<string, MFileMetadata>>(options, info6);
        // libraries is declared as IEnumerable<MLibrary>, so the metadata for that interface
        // chooses the concrete collection created on read. The setter replaces the whole sequence.
        JsonPropertyInfoValues<IEnumerable<MLibrary>> info7 = new()
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(JsonVersionDTO),
            Converter = null,
            Getter = static (obj) => ((JsonVersionDTO)obj).Libraries,
            Setter = static (obj, value) => ((JsonVersionDTO)obj).Libraries = value,
            IgnoreCondition = default,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = default,
            PropertyName = "Libraries",
            JsonPropertyName = "libraries",
            AttributeProviderFactory = static () => typeof(JsonVersionDTO).GetProperty("Libraries", BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic, null, typeof(IEnumerable<MLibrary>), System.Array.Empty<System.Type>(), null),
        };
        properties[7] = JsonMetadataServices.CreatePropertyInfo<IEnumerable<MLibrary>>(options, info7);
        return properties;
    }

    /// <summary>
    /// Writes a JsonVersionDTO without the property table: first the four strings, then each nested
    /// member as a name followed by a delegated Serialize call. Nothing is omitted, because
    /// WriteString emits JSON null for a null string. A DTO with only Id set to "x" therefore
    /// starts {"id":"x","inheritsFrom":null,"type":null,"mainClass":null and then writes the four
    /// nested members.
    /// </summary>
    private void JsonVersionDTOSerializeHandler(Utf8JsonWriter writer, JsonVersionDTO? value)
    {
        // A null DTO becomes the JSON literal null instead of an empty object.
        if (value == null)
        {
            writer.WriteNullValue();
            return;
        }

        writer.WriteStartObject();
        writer.WriteString(PropName_id, value.Id);
        writer.WriteString(PropName_inheritsFrom, value.InheritsFrom);
        writer.WriteString(PropName_type, value.Type);
        writer.WriteString(PropName_mainClass, value.MainClass);
        // Each name must be written before its Serialize call, because that call writes only a
        // value. Inside this class, AssetMetadata and JavaVersion as third arguments are the
        // context's cached type-info properties, not the types with the same names. Serializing a
        // version therefore resolves and caches their metadata on first use, and the dictionary
        // and library metadata are passed the same way.
        writer.WritePropertyName(PropName_assetIndex);
        JsonSerializer.Serialize(writer, value.AssetIndex, AssetMetadata);
        writer.WritePropertyName(PropName_javaVersion);
        JsonSerializer.Serialize(writer, value.JavaVersion, JavaVersion);
        writer.WritePropertyName(PropName_downloads);
        JsonSerializer.Serialize(writer, value.Downloads, DictionaryStringMFileMetadata);
        writer.WritePropertyName(PropName_libraries);
        JsonSerializer.Serialize(writer, value.Libraries, IEnumerableMLibrary);
        writer.WriteEndObject();
    }

    /// <summary>
    /// Cached on first read. The version serialize handler passes this property for assetIndex.
    /// </summary>
    public JsonTypeInfo<AssetMetadata> AssetMetadata => _AssetMetadata ??= (JsonTypeInfo<AssetMetadata>)Options.GetTypeInfo(typeof(AssetMetadata));
    /// <summary>
    /// Builds AssetMetadata metadata with the same steps as the other object types. A runtime
    /// converter wins if one is found; otherwise instances come from the parameterless constructor
    /// and members from AssetMetadataPropInit. SerializeHandler is null, so when the version
    /// handler delegates the asset index, it is written member by member from that table.
    /// </summary>
    private JsonTypeInfo<AssetMetadata> Create_AssetMetadata(JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<AssetMetadata>(options, out JsonTypeInfo<AssetMetadata> jsonTypeInfo))
        {
            JsonObjectInfoValues<AssetMetadata> objectInfo = new()
            {
                ObjectCreator = static () => new AssetMetadata(),
                ObjectWithParameterizedConstructorCreator = null,
                PropertyMetadataInitializer = _ => AssetMetadataPropInit(options),
                ConstructorParameterMetadataInitializer = null,
                ConstructorAttributeProviderFactory = static () => typeof(AssetMetadata).GetConstructor(BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic, null, System.Array.Empty<System.Type>(), null),
                SerializeHandler = null,
            };
            jsonTypeInfo = JsonMetadataServices.CreateObjectInfo(options, objectInfo);
            // Left at default, so the options' number handling applies to size and totalSize.
            jsonTypeInfo.NumberHandling = default;
        }
        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }

    /// <summary>
    /// Returns five descriptors: id, sha1 and url as strings, and size and totalSize as long.
    /// Because the sizes are long, a value above int.MaxValue (2,147,483,647), such as 3000000000,
    /// reads without overflow. A number outside long's range is rejected by the long conversion. A
    /// size given as a JSON string such as "42" is accepted only if the options allow reading
    /// numbers from strings.
    /// </summary>
    private static JsonPropertyInfo[] AssetMetadataPropInit(JsonSerializerOptions options)
    {
        JsonPropertyInfo[] properties = new JsonPropertyInfo[5];
        JsonPropertyInfoValues<string> info0 = new()
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(AssetMetadata),
            Converter = null,
            Getter = static (obj) => ((AssetMetadata)obj).Id,
            Setter = static (obj, value) => ((AssetMetadata)obj).Id = value,
            IgnoreCondition = default,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = default,
            PropertyName = "Id",
            JsonPropertyName = "id",
            AttributeProviderFactory = static () => typeof(AssetMetadata).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic, null, typeof(string), System.Array.Empty<System.Type>(), null),
        };
        properties[0] = JsonMetadataServices.CreatePropertyInfo<string>(options, info0);
        JsonPropertyInfoValues<string> info1 = new()
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(AssetMetadata),
            Converter = null,
            Getter = static (obj) => ((AssetMetadata)obj).Sha1,
            Setter = static (obj, value) => ((AssetMetadata)obj).Sha1 = value,
            IgnoreCondition = default,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = default,
            PropertyName = "Sha1",
            JsonPropertyName = "sha1",
            AttributeProviderFactory = static () => typeof(AssetMetadata).GetProperty("Sha1", BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic, null, typeof(string), System.Array.Empty<System.Type>(), null),
        };
        properties[1] = JsonMetadataServices.CreatePropertyInfo<string>(options, info1);
        JsonPropertyInfoValues<long> info2 = new()
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(AssetMetadata),
            Converter = null,
            Getter = static (obj) => ((AssetMetadata)obj).Size,
            Setter = static (obj, value) => ((AssetMetadata)obj).Size = value,
            IgnoreCondition = default,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = default,
            PropertyName = "Size",
            JsonPropertyName = "size",
            AttributeProviderFactory = static () => typeof(AssetMetadata).GetProperty("Size", BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic, null, typeof(long), System.Array.Empty<System.Type>(), null),
        };
        properties[2] = JsonMetadataServices.CreatePropertyInfo<long>(options, info2);
        JsonPropertyInfoValues<long> info3 = new()
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(AssetMetadata),
            Converter = null,
            Getter = static (obj) => ((AssetMetadata)obj).TotalSize,
            Setter = static (obj, value) => ((AssetMetadata)obj).TotalSize = value,
            IgnoreCondition = default,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = default,
            PropertyName = "TotalSize",
            JsonPropertyName = "totalSize",
            AttributeProviderFactory = static () => typeof(AssetMetadata).GetProperty("TotalSize", BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic, null, typeof(long), System.Array.Empty<System.Type>(), null),
        };
        properties[3] = JsonMetadataServices.CreatePropertyInfo<long>(options, info3);
        JsonPropertyInfoValues<string> info4 = new()
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(AssetMetadata),
            Converter = null,
            Getter = static (obj) => ((AssetMetadata)obj).Url,
            Setter = static (obj, value) => ((AssetMetadata)obj).Url = value,
            IgnoreCondition = default,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = default,
            PropertyName = "Url",
            JsonPropertyName = "url",
            AttributeProviderFactory = static () => typeof(AssetMetadata).GetProperty("Url", BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic, null, typeof(string), System.Array.Empty<System.Type>(), null),
        };
        properties[4] = JsonMetadataServices.CreatePropertyInfo<string>(options, info4);
        return properties;
    }

    /// <summary>
    /// Passed by the version serialize handler for javaVersion, and cached on first read.
    /// </summary>
    public JsonTypeInfo<JavaVersion> JavaVersion => _JavaVersion ??= (JsonTypeInfo<JavaVersion>)Options.GetTypeInfo(typeof(JavaVersion));
    /// <summary>
    /// Builds JavaVersion metadata the usual way: parameterless construction, members from
    /// JavaVersionPropInit, and no direct serialize handler. A JavaVersion value is therefore
    /// written member by member, unless a runtime converter was found first.
    /// </summary>
    private JsonTypeInfo<JavaVersion> Create_JavaVersion(JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<JavaVersion>(options, out JsonTypeInfo<JavaVersion> jsonTypeInfo))
        {
            JsonObjectInfoValues<JavaVersion> objectInfo = new()
            {
                ObjectCreator = static () => new JavaVersion(),
                ObjectWithParameterizedConstructorCreator = null,
                PropertyMetadataInitializer = _ => JavaVersionPropInit(options),
                ConstructorParameterMetadataInitializer = null,
                ConstructorAttributeProviderFactory = static () => typeof(JavaVersion).GetConstructor(BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic, null, System.Array.Empty<System.Type>(), null),
                SerializeHandler = null,
            };
            jsonTypeInfo = JsonMetadataServices.CreateObjectInfo(options, objectInfo);
            jsonTypeInfo.NumberHandling = default;
        }
        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }

    /// <summary>
    /// Returns two descriptors, component and majorVersion, both declared as string. They differ
    /// only in that majorVersion carries its own converter.
    /// </summary>
    private static JsonPropertyInfo[] JavaVersionPropInit(JsonSerializerOptions options)
    {
        JsonPropertyInfo[] properties = new JsonPropertyInfo[2];
        JsonPropertyInfoValues<string> info0 = new()
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(JavaVersion),
            Converter = null,
            Getter = static (obj) => ((JavaVersion)obj).Component,
            Setter = static (obj, value) => ((JavaVersion)obj).Component = value,
            IgnoreCondition = default,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = default,
            PropertyName = "Component",
            JsonPropertyName = "component",
            AttributeProviderFactory = static () => typeof(JavaVersion).GetProperty("Component", BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic, null, typeof(string), System.Array.Empty<System.Type>(), null),
        };
        properties[0] = JsonMetadataServices.CreatePropertyInfo<string>(options, info0);
        // A non-null Converter makes this property use the NumberToStringConverter instance
        // instead of the options' string metadata. That converter alone decides which JSON token
        // kinds majorVersion accepts and how it is written. A new instance is created each time
        // this initializer runs.
        JsonPropertyInfoValues<string> info1 = new()
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(JavaVersion),
            Converter = new NumberToStringConverter(),
            Getter = static (obj) => ((JavaVersion)obj).MajorVersion,
            Setter = static (obj, value) => ((JavaVersion)obj).MajorVersion = value,
            IgnoreCondition = default,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = default,
            PropertyName = "MajorVersion",
            JsonPropertyName = "majorVersion",
            AttributeProviderFactory = static () => typeof(JavaVersion).GetProperty("MajorVersion", BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic, null, typeof(string), System.Array.Empty<System.Type>(), null),
        };
        properties[1] = JsonMetadataServices.CreatePropertyInfo<string>(options, info1);
        return properties;
    }

    /// <summary>
    /// Cached on first read like the other type-info properties.
    /// </summary>
    public JsonTypeInfo<MLibrary> MLibrary => _MLibrary ??= (JsonTypeInfo<MLibrary>)Options.GetTypeInfo(typeof(MLibrary));
    /// <summary>
    /// Same construction as the other object types, with members from MLibraryPropInit and no
    /// serialize handler, so MLibrary values are written member by member from that table.
    /// </summary>
    private JsonTypeInfo<MLibrary> Create_MLibrary(JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<MLibrary>(options, out JsonTypeInfo<MLibrary> jsonTypeInfo))
        {
            JsonObjectInfoValues<MLibrary> objectInfo = new()
            {
                ObjectCreator = static () => new MLibrary(),
                ObjectWithParameterizedConstructorCreator = null,
                PropertyMetadataInitializer = _ => MLibraryPropInit(options),
                ConstructorParameterMetadataInitializer = null,
                ConstructorAttributeProviderFactory = static () => typeof(MLibrary).GetConstructor(BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic, null, System.Array.Empty<System.Type>(), null),
                SerializeHandler = null,
            };
            jsonTypeInfo = JsonMetadataServices.CreateObjectInfo(options, objectInfo);
            jsonTypeInfo.NumberHandling = default;
        }
        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }

    /// <summary>
    /// Returns three descriptors: name as a string, natives as a Dictionary&lt;string, string&gt;,
    /// and rules as IReadOnlyCollection&lt;LauncherRule&gt;. natives reads a JSON object whose
    /// member values are strings, so {"a":"x","b":"y"} gives two entries. Under default string
    /// handling, a member with a numeric value fails to read.
    /// </summary>
    private static JsonPropertyInfo[] MLibraryPropInit(JsonSerializerOptions options)
    {
        JsonPropertyInfo[] properties = new JsonPropertyInfo[3];
        JsonPropertyInfoValues<string> info0 = new()
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(MLibrary),
            Converter = null,
            Getter = static (obj) => ((MLibrary)obj).Name,
            Setter = static (obj, value) => ((MLibrary)obj).Name = value,
            IgnoreCondition = default,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = default,
            PropertyName = "Name",
            JsonPropertyName = "name",
            AttributeProviderFactory = static () => typeof(MLibrary).GetProperty("Name", BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic, null, typeof(string), System.Array.Empty<System.Type>(), null),
        };
        properties[0] = JsonMetadataServices.CreatePropertyInfo<string>(options, info0);
        JsonPropertyInfoValues<Dictionary<string, string>> info1 = new()
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(MLibrary),
            Converter = null,
            Getter = static (obj) => ((MLibrary)obj).Natives,
            Setter = static (obj, value) => ((MLibrary)obj).Natives = value,
            IgnoreCondition = default,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = default,
            PropertyName = "Natives",
            JsonPropertyName = "natives",
            AttributeProviderFactory = static () => typeof(MLibrary).GetProperty("Natives", BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic, null, typeof(Dictionary<string, string>), System.Array.Empty<System.Type>(), null),
        };
        properties[1] = JsonMetadataServices.CreatePropertyInfo<Dictionary<string, string>>(options, info1);
        // rules is declared as a read-only collection interface, so the metadata for
        // IReadOnlyCollection<LauncherRule> decides the collection created on read. The setter
        // assigns that collection as a whole, replacing the previous value.
        JsonPropertyInfoValues<IReadOnlyCollection<LauncherRule>> info2 = new()
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(MLibrary),
            Converter = null,
            Getter = static (obj) => ((MLibrary)obj).Rules,
            Setter = static (obj, value) => ((MLibrary)obj).Rules = value,
            IgnoreCondition = default,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = default,
            PropertyName = "Rules",
            JsonPropertyName = "rules",
            AttributeProviderFactory = static () => typeof(MLibrary).GetProperty("Rules", BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic, null, typeof(IReadOnlyCollection<LauncherRule>), System.Array.Empty<System.Type>(), null),
        };
        properties[2] = JsonMetadataServices.CreatePropertyInfo<IReadOnlyCollection<LauncherRule>>(options, info2);
        return properties;
    }

    /// <summary>
    /// The cached lookup keeps whatever metadata the options return for MFileMetadata, the value
    /// type of the downloads dictionary in JsonVersionDTO.
    /// </summary>
    public JsonTypeInfo<MFileMetadata> MFileMetadata => _MFileMetadata ??= (JsonTypeInfo<MFileMetadata>)Options.GetTypeInfo(typeof(MFileMetadata));

    public JsonTypeInfo<MArgument> MArgument => _MArgument ??= (JsonTypeInfo<MArgument>)Options.GetTypeInfo(typeof(MArgument));
    /// <summary>
    /// Unlike AssetMetadata, JavaVersion and MLibrary, MArgument is given
    /// MArgumentSerializeHandler, so it has a direct write path like JsonVersionDTO. Its members
    /// for reading come from MArgumentPropInit. A runtime converter, if one is found, replaces
    /// both.
    /// </summary>
    private JsonTypeInfo<MArgument> Create_MArgument(JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<MArgument>(options, out JsonTypeInfo<MArgument> jsonTypeInfo))
        {
            JsonObjectInfoValues<MArgument> objectInfo = new()
            {
                ObjectCreator = static () => new MArgument(),
                ObjectWithParameterizedConstructorCreator = null,
                PropertyMetadataInitializer = _ => MArgumentPropInit(options),
                ConstructorParameterMetadataInitializer = null,
                ConstructorAttributeProviderFactory = static () => typeof(MArgument).GetConstructor(BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic, null, System.Array.Empty<System.Type>(), null),
                SerializeHandler = MArgumentSerializeHandler,
            };
            jsonTypeInfo = JsonMetadataServices.CreateObjectInfo(options, objectInfo);
            jsonTypeInfo.NumberHandling = default;
        }
        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }
}
