/*
 * Provides metadata for the primitive types the models use (string, int, long, bool and
 * DateTimeOffset). Each is read and written by a built-in JsonMetadataServices converter, unless a
 * runtime converter is found first.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace CmlLib.Core.Json;

public partial class CmlLibJsonContext
{
    /// <summary>
    /// Cached after the first read like the other type-info properties, so Options.GetTypeInfo runs
    /// once per context for string.
    /// </summary>
    public JsonTypeInfo<string> String => _String ??= (JsonTypeInfo<string>)Options.GetTypeInfo(typeof(string));
    private JsonTypeInfo<string> Create_String(JsonSerializerOptions options)
    {
        // If TryGetTypeInfoForRuntimeCustomConverter finds a converter for string, its metadata is
        // used instead, and StringConverter is never attached.
        if (!TryGetTypeInfoForRuntimeCustomConverter<string>(options, out JsonTypeInfo<string> jsonTypeInfo))
        {
            // Value metadata has no members or constructor, so reading and writing go entirely
            // through the converter.
            jsonTypeInfo = JsonMetadataServices.CreateValueInfo<string>(options, JsonMetadataServices.StringConverter);
        }
        // Set on both branches, so each result names this context as its origin.
        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }

    public JsonTypeInfo<int> Int32 => _Int32 ??= (JsonTypeInfo<int>)Options.GetTypeInfo(typeof(int));
    private JsonTypeInfo<int> Create_Int32(JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<int>(options, out JsonTypeInfo<int> jsonTypeInfo))
        {
            jsonTypeInfo = JsonMetadataServices.CreateValueInfo<int>(options, JsonMetadataServices.Int32Converter);
        }
        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }

    public JsonTypeInfo<long> Int64 => _Int64 ??= (JsonTypeInfo<long>)Options.GetTypeInfo(typeof(long));
    private JsonTypeInfo<long> Create_Int64(JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<long>(options, out JsonTypeInfo<long> jsonTypeInfo))
        {
            jsonTypeInfo = JsonMetadataServices.CreateValueInfo<long>(options, JsonMetadataServices.Int64Converter);
        }
        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }

    public JsonTypeInfo<bool> Boolean => _Boolean ??= (JsonTypeInfo<bool>)Options.GetTypeInfo(typeof(bool));
    private JsonTypeInfo<bool> Create_Boolean(JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<bool>(options, out JsonTypeInfo<bool> jsonTypeInfo))
        {
            jsonTypeInfo = JsonMetadataServices.CreateValueInfo<bool>(options, JsonMetadataServices.BooleanConverter);
        }
        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }

    public JsonTypeInfo<DateTimeOffset> DateTimeOffset => _DateTimeOffset ??= (JsonTypeInfo<DateTimeOffset>)Options.GetTypeInfo(typeof(DateTimeOffset));
    private JsonTypeInfo<DateTimeOffset> Create_DateTimeOffset(JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<DateTimeOffset>(options, out JsonTypeInfo<DateTimeOffset> jsonTypeInfo))
        {
            // DateTimeOffset values use the built-in converter, which reads and writes ISO 8601
            // text rather than a number.
            jsonTypeInfo = JsonMetadataServices.CreateValueInfo<DateTimeOffset>(options, JsonMetadataServices.DateTimeOffsetConverter);
        }
        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }
}
