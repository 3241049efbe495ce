/*
 * Describes one downloadable file: id, name, local path, SHA-1 hash, size and URL, plus an
 * optional list of checksums. Absent keys leave the reference properties null and Size at zero.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace CmlLib.Core.Files;

public class MFileMetadata
{
    [JsonPropertyName("id")]
    public string? Id { get; set; }
    [JsonPropertyName("name")]
    public string? Name { get; set; }
    [JsonPropertyName("path")]
    public string? Path { get; set; }
    [JsonPropertyName("sha1")]
    public string? Sha1 { get; set; }
    [JsonPropertyName("checksums")]
    public IReadOnlyCollection<string>? Checksums { get; set; }
    [JsonPropertyName("size")]
    public long Size { get; set; }
    [JsonPropertyName("url")]
    public string? Url { get; set; }
}
