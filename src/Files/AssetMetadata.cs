/*
 * Holds one asset index reference from a version file: its id, SHA-1 hash, size, total size and
 * download URL, under lowercase JSON keys.
 */
using System.Text.Json.Serialization;

namespace CmlLib.Core.Files;

public class AssetMetadata
{
    [JsonPropertyName("id")]
    public string? Id { get; set; }
    [JsonPropertyName("sha1")]
    public string? Sha1 { get; set; }
    [JsonPropertyName("size")]
    public long Size { get; set; }
    [JsonPropertyName("totalSize")]
    public long TotalSize { get; set; }
    [JsonPropertyName("url")]
    public string? Url { get; set; }
}
