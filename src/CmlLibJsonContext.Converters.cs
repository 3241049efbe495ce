/*
 * Describes two JSON converter types as ordinary objects so the context can serialize a converter
 * instance itself. Each is modelled as an object with a single read-only boolean property,
 * HandleNull, read through its JsonConverter<T> base class. That base is JsonConverter<string> for
 * NumberToStringConverter and JsonConverter<DateTimeOffset> for SafeDateTimeOffsetJsonConverter.
 * NumberToStringConverter also gets a write handler that emits the flag directly.
 */
using System;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;
using CmlLib.Core.Internals;

namespace CmlLib.Core.Json;

public partial class CmlLibJsonContext
{
    /// <summary>
    /// Returns one JsonPropertyInfo for HandleNull. The getter casts the owning object to
    /// JsonConverter&lt;string&gt;, so it applies only to instances of that class or its
    /// subclasses. The null Setter means the property is never set when reading JSON.
    /// </summary>
    private static JsonPropertyInfo[] NumberToStringConverterPropInit(JsonSerializerOptions options)
    {
        JsonPropertyInfo[] properties = new JsonPropertyInfo[1];
        // The attribute provider is a lambda, so the reflection lookup of HandleNull runs only if
        // attribute data is actually requested.
        JsonPropertyInfoValues<bool> info0 = new()
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = true,
            DeclaringType = typeof(JsonConverter<string>),
            Converter = null,
            Getter = static (obj) => ((JsonConverter<string>)obj).HandleNull,
            Setter = null,
            IgnoreCondition = default,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = default,
            PropertyName = "HandleNull",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(JsonConverter<string>).GetProperty("HandleNull", BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic, null, typeof(bool), System.Array.Empty<System.Type>(), null),
        };
        properties[0] = JsonMetadataServices.CreatePropertyInfo<bool>(options, info0);
        return properties;
    }

    /// <summary>
    /// Writes {"HandleNull":true} or {"HandleNull":false} from the converter's current value, using
    /// the pre-encoded PropName_HandleNull, or writes JSON null for a null converter.
    /// </summary>
    private void NumberToStringConverterSerializeHandler(Utf8JsonWriter writer, NumberToStringConverter? value)
    {
        if (value == null)
        {
            writer.WriteNullValue();
            return;
        }

        writer.WriteStartObject();
        writer.WriteBoolean(PropName_HandleNull, value.HandleNull);
        writer.WriteEndObject();
    }

    public JsonTypeInfo<SafeDateTimeOffsetJsonConverter> SafeDateTimeOffsetJsonConverter => _SafeDateTimeOffsetJsonConverter ??= (JsonTypeInfo<SafeDateTimeOffsetJsonConverter>)Options.GetTypeInfo(typeof(SafeDateTimeOffsetJsonConverter));
    private JsonTypeInfo<SafeDateTimeOffsetJsonConverter> Create_SafeDateTimeOffsetJsonConverter(JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<SafeDateTimeOffsetJsonConverter>(options, out JsonTypeInfo<SafeDateTimeOffsetJsonConverter> jsonTypeInfo))
        {
            // Instances are made with the parameterless constructor. Property metadata is built
            // only when first requested, by a lambda that captures this method's options and
            // ignores its own argument.
            JsonObjectInfoValues<SafeDateTimeOffsetJsonConverter> objectInfo = new()
            {
                ObjectCreator = static () => new SafeDateTimeOffsetJsonConverter(),
                ObjectWithParameterizedConstructorCreator = null,
                PropertyMetadataInitializer = _ => SafeDateTimeOffsetJsonConverterPropInit(options),
                ConstructorParameterMetadataInitializer = null,
                ConstructorAttributeProviderFactory = static () => typeof(SafeDateTimeOffsetJsonConverter).GetConstructor(BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic, null, System.Array.Empty<System.Type>(), null),
                SerializeHandler = null,
            };
            // With no SerializeHandler, writing this object goes through the property metadata.
            jsonTypeInfo = JsonMetadataServices.CreateObjectInfo(options, objectInfo);
            jsonTypeInfo.NumberHandling = default;
        }
        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }

    /// <summary>
    /// Same shape as NumberToStringConverterPropInit, but reads HandleNull through
    /// JsonConverter&lt;DateTimeOffset&gt;.
    /// </summary>
    private static JsonPropertyInfo[] SafeDateTimeOffsetJsonConverterPropInit(JsonSerializerOptions options)
    {
        JsonPropertyInfo[] properties = new JsonPropertyInfo[1];
        JsonPropertyInfoValues<bool> info0 = new()
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = true,
            DeclaringType = typeof(JsonConverter<DateTimeOffset>),
            Converter = null,
            Getter = static (obj) => ((JsonConverter<DateTimeOffset>)obj).HandleNull,
            Setter = null,
            IgnoreCondition = default,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = default,
            PropertyName = "HandleNull",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(JsonConverter<DateTimeOffset>).GetProperty("HandleNull", BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic, null, typeof(bool), System.Array.Empty<System.Type>(), null),
        };
        properties[0] = JsonMetadataServices.CreatePropertyInfo<bool>(options, info0);
        return properties;
    }
}
