/*
 * Holds one manifest entry: its id, type, URL and release time.
 */
using System;
using System.Text.Json.Serialization;
using CmlLib.Core.Internals;

namespace CmlLib.Core.VersionMetadata;

public class JsonVersionMetadataModel
{
    [JsonPropertyName("id")]
    public string? Id { get; set; }
    [JsonPropertyName("type")]
    public string? Type { get; set; }
    [JsonPropertyName("url")]
    public string? Url { get; set; }
    /// <summary>
    /// A release time that is missing or does not parse stays at its default instead of failing the
    /// read.
    /// </summary>
    [JsonPropertyName("releaseTime")]
    [JsonConverter(typeof(SafeDateTimeOffsetJsonConverter))]
    public DateTimeOffset ReleaseTime { get; set; }
}
