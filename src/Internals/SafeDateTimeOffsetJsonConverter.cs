/*
 * Reads a date-time string using the invariant culture and writes it back in ISO 8601 form.
 */
using System;
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace CmlLib.Core.Internals;

public class SafeDateTimeOffsetJsonConverter : JsonConverter<DateTimeOffset>
{
    public override DateTimeOffset Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        // Text that is no date gives the default value instead of an exception.
        DateTimeOffset.TryParse(reader.GetString(), CultureInfo.InvariantCulture, DateTimeStyles.None, out var value);
        // A null token or unparseable text leaves value at its default, which writes back as
        // 0001-01-01T00:00:00+00:00.
        return value;
    }

    public override void Write(Utf8JsonWriter writer, DateTimeOffset value, JsonSerializerOptions options)
    {
        writer.WriteStringValue(value);
    }
}
