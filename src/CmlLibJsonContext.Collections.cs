/*
 * Builds serializer metadata for the collection and dictionary types the context handles. Each
 * public property lazily fills its backing field by asking Options for the type info. The options
 * resolve that through this context's IJsonTypeInfoResolver.GetTypeInfo, which calls the matching
 * Create_ method. Each Create_ method first defers to a converter registered in the options for
 * that exact type. Otherwise it describes the collection to JsonMetadataServices, and in both
 * cases it stamps this context as the originating resolver. A few types also get a write handler
 * that emits the JSON array or object directly with Utf8JsonWriter, turning a null collection into
 * JSON null.
 */
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using CmlLib.Core.Files;
using CmlLib.Core.ModLoaders.FabricMC;
using CmlLib.Core.ModLoaders.LiteLoader;
using CmlLib.Core.ModLoaders.QuiltMC;
using CmlLib.Core.Rules;
using CmlLib.Core.Version;
using CmlLib.Core.VersionMetadata;

namespace CmlLib.Core.Json;

public partial class CmlLibJsonContext
{
    /// <summary>
    /// On the first read this asks Options for the metadata, which the options obtain from this
    /// context's resolver and Create_IEnumerableString, and it stores the result in
    /// _IEnumerableString; later reads return the field. The cast matches what the Create_ method
    /// returns, and a type the options cannot resolve makes GetTypeInfo throw.
    /// </summary>
    public JsonTypeInfo<IEnumerable<string>> IEnumerableString => _IEnumerableString ??= (JsonTypeInfo<IEnumerable<string>>)Options.GetTypeInfo(typeof(IEnumerable<string>));
    /// <summary>
    /// Builds metadata for whichever options instance is resolving; that instance is passed in
    /// rather than read from this.Options, so the result belongs to it.
    /// </summary>
    private JsonTypeInfo<IEnumerable<string>> Create_IEnumerableString(JsonSerializerOptions options)
    {
        // A converter registered in the options that accepts IEnumerable<string> takes precedence,
        // and the collection description below is then skipped entirely.
        if (!TryGetTypeInfoForRuntimeCustomConverter<IEnumerable<string>>(options, out JsonTypeInfo<IEnumerable<string>> jsonTypeInfo))
        {
            // With no ObjectCreator the serializer picks the concrete instance to fill when
            // reading into this interface. With no SerializeHandler, writing goes element by
            // element through the string metadata.
            JsonCollectionInfoValues<IEnumerable<string>> info = new()
            {
                ObjectCreator = null,
                SerializeHandler = null,
            };
            // CreateIEnumerableInfo registers string as the element type; the element metadata
            // itself is resolved from the same options when it is needed.
            jsonTypeInfo = JsonMetadataServices.CreateIEnumerableInfo<IEnumerable<string>, string>(options, info);
            // No quoted-number handling is set for the collection itself.
            jsonTypeInfo.NumberHandling = default;
        }
        // Runs on both branches, so even converter-backed metadata records this context as the
        // resolver that produced it.
        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }

    /// <summary>
    /// Same pattern as IEnumerableString; each rule element is read and written through the
    /// LauncherRule metadata that the options resolve.
    /// </summary>
    public JsonTypeInfo<IEnumerable<LauncherRule>> IEnumerableLauncherRule => _IEnumerableLauncherRule ??= (JsonTypeInfo<IEnumerable<LauncherRule>>)Options.GetTypeInfo(typeof(IEnumerable<LauncherRule>));
    private JsonTypeInfo<IEnumerable<LauncherRule>> Create_IEnumerableLauncherRule(JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<IEnumerable<LauncherRule>>(options, out JsonTypeInfo<IEnumerable<LauncherRule>> jsonTypeInfo))
        {
            JsonCollectionInfoValues<IEnumerable<LauncherRule>> info = new()
            {
                ObjectCreator = null,
                SerializeHandler = null,
            };
            jsonTypeInfo = JsonMetadataServices.CreateIEnumerableInfo<IEnumerable<LauncherRule>, LauncherRule>(options, info);
            jsonTypeInfo.NumberHandling = default;
        }
        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }

    /// <summary>
    /// Same pattern with FabricLoader elements and no write handler, so writes take the
    /// element-by-element path.
    /// </summary>
    public JsonTypeInfo<IEnumerable<FabricLoader>> IEnumerableFabricLoader => _IEnumerableFabricLoader ??= (JsonTypeInfo<IEnumerable<FabricLoader>>)Options.GetTypeInfo(typeof(IEnumerable<FabricLoader>));
    private JsonTypeInfo<IEnumerable<FabricLoader>> Create_IEnumerableFabricLoader(JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<IEnumerable<FabricLoader>>(options, out JsonTypeInfo<IEnumerable<FabricLoader>> jsonTypeInfo))
        {
            JsonCollectionInfoValues<IEnumerable<FabricLoader>> info = new()
            {
                ObjectCreator = null,
                SerializeHandler = null,
            };
            jsonTypeInfo = JsonMetadataServices.CreateIEnumerableInfo<IEnumerable<FabricLoader>, FabricLoader>(options, info);
            jsonTypeInfo.NumberHandling = default;
        }
        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }

    /// <summary>
    /// Same pattern with QuiltLoader elements.
    /// </summary>
    public JsonTypeInfo<IEnumerable<QuiltLoader>> IEnumerableQuiltLoader => _IEnumerableQuiltLoader ??= (JsonTypeInfo<IEnumerable<QuiltLoader>>)Options.GetTypeInfo(typeof(IEnumerable<QuiltLoader>));
    private JsonTypeInfo<IEnumerable<QuiltLoader>> Create_IEnumerableQuiltLoader(JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<IEnumerable<QuiltLoader>>(options, out JsonTypeInfo<IEnumerable<QuiltLoader>> jsonTypeInfo))
        {
            JsonCollectionInfoValues<IEnumerable<QuiltLoader>> info = new()
            {
                ObjectCreator = null,
                SerializeHandler = null,
            };
            jsonTypeInfo = JsonMetadataServices.CreateIEnumerableInfo<IEnumerable<QuiltLoader>, QuiltLoader>(options, info);
            jsonTypeInfo.NumberHandling = default;
        }
        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }

    public JsonTypeInfo<IReadOnlyCollection<string>> IReadOnlyCollectionString => _IReadOnlyCollectionString ??= (JsonTypeInfo<IReadOnlyCollection<string>>)Options.GetTypeInfo(typeof(IReadOnlyCollection<string>));
    private JsonTypeInfo<IReadOnlyCollection<string>> Create_IReadOnlyCollectionString(JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<IReadOnlyCollection<string>>(options, out JsonTypeInfo<IReadOnlyCollection<string>> jsonTypeInfo))
        {
            // Unlike the IEnumerable<string> variant, this one supplies
            // IReadOnlyCollectionStringSerializeHandler. The serializer can call that handler
            // directly on its fast path instead of walking the collection through metadata.
            JsonCollectionInfoValues<IReadOnlyCollection<string>> info = new()
            {
                ObjectCreator = null,
                SerializeHandler = IReadOnlyCollectionStringSerializeHandler,
            };
            jsonTypeInfo = JsonMetadataServices.CreateIEnumerableInfo<IReadOnlyCollection<string>, string>(options, info);
            jsonTypeInfo.NumberHandling = default;
        }
        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }

    /// <summary>
    /// Writes the collection as a JSON array with one WriteStringValue per element, calling the
    /// writer directly rather than any string converter. For example, "a" then "b" gives ["a","b"],
    /// and an empty collection gives [].
    /// </summary>
    private void IReadOnlyCollectionStringSerializeHandler(Utf8JsonWriter writer, IReadOnlyCollection<string>? value)
    {
        // A null collection is written as the JSON literal null, not as an empty array.
        if (value == null)
        {
            writer.WriteNullValue();
            return;
        }

        writer.WriteStartArray();
        // Elements are written in the collection's enumeration order; the collection is only read.
        foreach (string element in value)
        {
            writer.WriteStringValue(element);
        }
        // Closes the array opened before the loop; the start and end calls must stay paired for
        // the writer to produce valid JSON.
        writer.WriteEndArray();
    }

    /// <summary>
    /// Same lazy pattern, for rules exposed as IReadOnlyCollection.
    /// </summary>
    public JsonTypeInfo<IReadOnlyCollection<LauncherRule>> IReadOnlyCollectionLauncherRule => _IReadOnlyCollectionLauncherRule ??= (JsonTypeInfo<IReadOnlyCollection<LauncherRule>>)Options.GetTypeInfo(typeof(IReadOnlyCollection<LauncherRule>));
    private JsonTypeInfo<IReadOnlyCollection<LauncherRule>> Create_IReadOnlyCollectionLauncherRule(JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<IReadOnlyCollection<LauncherRule>>(options, out JsonTypeInfo<IReadOnlyCollection<LauncherRule>> jsonTypeInfo))
        {
            JsonCollectionInfoValues<IReadOnlyCollection<LauncherRule>> info = new()
            {
                ObjectCreator = null,
                SerializeHandler = IReadOnlyCollectionLauncherRuleSerializeHandler,
            };
            jsonTypeInfo = JsonMetadataServices.CreateIEnumerableInfo<IReadOnlyCollection<LauncherRule>, LauncherRule>(options, info);
            jsonTypeInfo.NumberHandling = default;
        }
        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }

    /// <summary>
    /// Mirrors the string handler, but passes each element to LauncherRuleSerializeHandler on the
    /// same writer, so every rule object is written inline between the array brackets.
    /// </summary>
    private void IReadOnlyCollectionLauncherRuleSerializeHandler(Utf8JsonWriter writer, IReadOnlyCollection<LauncherRule>? value)
    {
        if (value == null)
        {
            writer.WriteNullValue();
            return;
        }

        writer.WriteStartArray();
        foreach (LauncherRule element in value)
        {
            LauncherRuleSerializeHandler(writer, element);
        }
        writer.WriteEndArray();
    }

    /// <summary>
    /// The FabricLoader and QuiltLoader read-only collections get no write handler, unlike the
    /// string and rule ones.
    /// </summary>
    public JsonTypeInfo<IReadOnlyCollection<FabricLoader>> IReadOnlyCollectionFabricLoader => _IReadOnlyCollectionFabricLoader ??= (JsonTypeInfo<IReadOnlyCollection<FabricLoader>>)Options.GetTypeInfo(typeof(IReadOnlyCollection<FabricLoader>));
    private JsonTypeInfo<IReadOnlyCollection<FabricLoader>> Create_IReadOnlyCollectionFabricLoader(JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<IReadOnlyCollection<FabricLoader>>(options, out JsonTypeInfo<IReadOnlyCollection<FabricLoader>> jsonTypeInfo))
        {
            JsonCollectionInfoValues<IReadOnlyCollection<FabricLoader>> info = new()
            {
                ObjectCreator = null,
                SerializeHandler = null,
            };
            jsonTypeInfo = JsonMetadataServices.CreateIEnumerableInfo<IReadOnlyCollection<FabricLoader>, FabricLoader>(options, info);
            jsonTypeInfo.NumberHandling = default;
        }
        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }

    public JsonTypeInfo<IReadOnlyCollection<QuiltLoader>> IReadOnlyCollectionQuiltLoader => _IReadOnlyCollectionQuiltLoader ??= (JsonTypeInfo<IReadOnlyCollection<QuiltLoader>>)Options.GetTypeInfo(typeof(IReadOnlyCollection<QuiltLoader>));
    private JsonTypeInfo<IReadOnlyCollection<QuiltLoader>> Create_IReadOnlyCollectionQuiltLoader(JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<IReadOnlyCollection<QuiltLoader>>(options, out JsonTypeInfo<IReadOnlyCollection<QuiltLoader>> jsonTypeInfo))
        {
            JsonCollectionInfoValues<IReadOnlyCollection<QuiltLoader>> info = new()
            {
                ObjectCreator = null,
                SerializeHandler = null,
            };
            jsonTypeInfo = JsonMetadataServices.CreateIEnumerableInfo<IReadOnlyCollection<QuiltLoader>, QuiltLoader>(options, info);
            jsonTypeInfo.NumberHandling = default;
        }
        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }

    /// <summary>
    /// Lazy accessor for a version-metadata sequence; its Create_ method below attaches a write
    /// handler.
    /// </summary>
    public JsonTypeInfo<IEnumerable<JsonVersionMetadataModel>> IEnumerableJsonVersionMetadataModel => _IEnumerableJsonVersionMetadataModel ??= (JsonTypeInfo<IEnumerable<JsonVersionMetadataModel>>)Options.GetTypeInfo(typeof(IEnumerable<JsonVersionMetadataModel>));
    private JsonTypeInfo<IEnumerable<JsonVersionMetadataModel>> Create_IEnumerableJsonVersionMetadataModel(JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<IEnumerable<JsonVersionMetadataModel>>(options, out JsonTypeInfo<IEnumerable<JsonVersionMetadataModel>> jsonTypeInfo))
        {
            JsonCollectionInfoValues<IEnumerable<JsonVersionMetadataModel>> info = new()
            {
                ObjectCreator = null,
                SerializeHandler = IEnumerableJsonVersionMetadataModelSerializeHandler,
            };
            jsonTypeInfo = JsonMetadataServices.CreateIEnumerableInfo<IEnumerable<JsonVersionMetadataModel>, JsonVersionMetadataModel>(options, info);
            jsonTypeInfo.NumberHandling = default;
        }
        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }

    /// <summary>
    /// Each element is written with JsonSerializer.Serialize and the JsonVersionMetadataModel type
    /// info, so every item goes through that type's own metadata rather than being written by hand
    /// as the string elements are.
    /// </summary>
    private void IEnumerableJsonVersionMetadataModelSerializeHandler(Utf8JsonWriter writer, IEnumerable<JsonVersionMetadataModel>? value)
    {
        if (value == null)
        {
            writer.WriteNullValue();
            return;
        }

        writer.WriteStartArray();
        foreach (JsonVersionMetadataModel element in value)
        {
            // The property returns its cached field after the first read, so looking it up for
            // each element triggers no new resolution.
            JsonSerializer.Serialize(writer, element, JsonVersionMetadataModel);
        }
        writer.WriteEndArray();
    }

    /// <summary>
    /// Same pattern as IEnumerableString with LiteLoaderLibrary elements.
    /// </summary>
    public JsonTypeInfo<IEnumerable<LiteLoaderLibrary>> IEnumerableLiteLoaderLibrary => _IEnumerableLiteLoaderLibrary ??= (JsonTypeInfo<IEnumerable<LiteLoaderLibrary>>)Options.GetTypeInfo(typeof(IEnumerable<LiteLoaderLibrary>));
    private JsonTypeInfo<IEnumerable<LiteLoaderLibrary>> Create_IEnumerableLiteLoaderLibrary(JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<IEnumerable<LiteLoaderLibrary>>(options, out JsonTypeInfo<IEnumerable<LiteLoaderLibrary>> jsonTypeInfo))
        {
            JsonCollectionInfoValues<IEnumerable<LiteLoaderLibrary>> info = new()
            {
                ObjectCreator = null,
                SerializeHandler = null,
            };
            jsonTypeInfo = JsonMetadataServices.CreateIEnumerableInfo<IEnumerable<LiteLoaderLibrary>, LiteLoaderLibrary>(options, info);
            jsonTypeInfo.NumberHandling = default;
        }
        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }

    /// <summary>
    /// Same pattern with MLibrary elements.
    /// </summary>
    public JsonTypeInfo<IEnumerable<MLibrary>> IEnumerableMLibrary => _IEnumerableMLibrary ??= (JsonTypeInfo<IEnumerable<MLibrary>>)Options.GetTypeInfo(typeof(IEnumerable<MLibrary>));
    private JsonTypeInfo<IEnumerable<MLibrary>> Create_IEnumerableMLibrary(JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<IEnumerable<MLibrary>>(options, out JsonTypeInfo<IEnumerable<MLibrary>> jsonTypeInfo))
        {
            JsonCollectionInfoValues<IEnumerable<MLibrary>> info = new()
            {
                ObjectCreator = null,
                SerializeHandler = null,
            };
            jsonTypeInfo = JsonMetadataServices.CreateIEnumerableInfo<IEnumerable<MLibrary>, MLibrary>(options, info);
            jsonTypeInfo.NumberHandling = default;
        }
        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }

    /// <summary>
    /// Lazy accessor for a map from string keys to file metadata objects.
    /// </summary>
    public JsonTypeInfo<Dictionary<string, MFileMetadata>> DictionaryStringMFileMetadata => _DictionaryStringMFileMetadata ??= (JsonTypeInfo<Dictionary<string, MFileMetadata>>)Options.GetTypeInfo(typeof(Dictionary<string, MFileMetadata>));
    private JsonTypeInfo<Dictionary<string, MFileMetadata>> Create_DictionaryStringMFileMetadata(JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<Dictionary<string, MFileMetadata>>(options, out JsonTypeInfo<Dictionary<string, MFileMetadata>> jsonTypeInfo))
        {
            // The creator makes an empty Dictionary with the default string comparer, so keys read
            // from JSON are told apart by exact, case-sensitive text.
            JsonCollectionInfoValues<Dictionary<string, MFileMetadata>> info = new()
            {
                ObjectCreator = static () => new Dictionary<string, MFileMetadata>(),
                SerializeHandler = null,
            };
            // Dictionary metadata: keys are handled as strings, and each value goes through the
            // MFileMetadata metadata resolved by the options.
            jsonTypeInfo = JsonMetadataServices.CreateDictionaryInfo<Dictionary<string, MFileMetadata>, string, MFileMetadata>(options, info);
            jsonTypeInfo.NumberHandling = default;
        }
        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }

    /// <summary>
    /// Same dictionary pattern with string values and no write handler.
    /// </summary>
    public JsonTypeInfo<Dictionary<string, string>> DictionaryStringString => _DictionaryStringString ??= (JsonTypeInfo<Dictionary<string, string>>)Options.GetTypeInfo(typeof(Dictionary<string, string>));
    private JsonTypeInfo<Dictionary<string, string>> Create_DictionaryStringString(JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<Dictionary<string, string>>(options, out JsonTypeInfo<Dictionary<string, string>> jsonTypeInfo))
        {
            JsonCollectionInfoValues<Dictionary<string, string>> info = new()
            {
                ObjectCreator = static () => new Dictionary<string, string>(),
                SerializeHandler = null,
            };
            jsonTypeInfo = JsonMetadataServices.CreateDictionaryInfo<Dictionary<string, string>, string, string>(options, info);
            jsonTypeInfo.NumberHandling = default;
        }
        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }

    public JsonTypeInfo<Dictionary<string, bool>> DictionaryStringBoolean => _DictionaryStringBoolean ??= (JsonTypeInfo<Dictionary<string, bool>>)Options.GetTypeInfo(typeof(Dictionary<string, bool>));
    private JsonTypeInfo<Dictionary<string, bool>> Create_DictionaryStringBoolean(JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<Dictionary<string, bool>>(options, out JsonTypeInfo<Dictionary<string, bool>> jsonTypeInfo))
        {
            // Of the three dictionary types here, only this one gets a write handler.
            JsonCollectionInfoValues<Dictionary<string, bool>> info = new()
            {
                ObjectCreator = static () => new Dictionary<string, bool>(),
                SerializeHandler = DictionaryStringBooleanSerializeHandler,
            };
            jsonTypeInfo = JsonMetadataServices.CreateDictionaryInfo<Dictionary<string, bool>, string, bool>(options, info);
            jsonTypeInfo.NumberHandling = default;
        }
        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }

    /// <summary>
    /// Writes one boolean property per entry in the dictionary's enumeration order: entries a→true
    /// and b→false give {"a":true,"b":false}, an empty dictionary gives {}, and a null one gives
    /// null. Keys go out as stored, with no naming policy applied.
    /// </summary>
    private void DictionaryStringBooleanSerializeHandler(Utf8JsonWriter writer, Dictionary<string, bool>? value)
    {
        if (value == null)
        {
            writer.WriteNullValue();
            return;
        }

        writer.WriteStartObject();
        foreach (KeyValuePair<string, bool> entry in value)
        {
            // WriteBoolean writes the property name and its value together, and the writer escapes
            // the key text.
            writer.WriteBoolean(entry.Key, entry.Value);
        }
        writer.WriteEndObject();
    }
}
