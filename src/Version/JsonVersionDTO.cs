/*
 * Holds the parts of a version JSON file read here: id, the parent version named by inheritsFrom,
 * type, main class, asset index, Java version, downloads keyed by name, and libraries. Every
 * property is nullable, so any of these keys may be missing.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using CmlLib.Core.Files;
using CmlLib.Core.Java;

namespace CmlLib.Core.Version;

public class JsonVersionDTO
{
    [JsonPropertyName("id")]
    public string? Id { get; set; }
    [JsonPropertyName("inheritsFrom")]
    public string? InheritsFrom { get; set; }
    [JsonPropertyName("type")]
    public string? Type { get; set; }
    [JsonPropertyName("mainClass")]
    public string? MainClass { get; set; }
    [JsonPropertyName("assetIndex")]
    public AssetMetadata? AssetIndex { get; set; }
    [JsonPropertyName("javaVersion")]
    public JavaVersion? JavaVersion { get; set; }
    [JsonPropertyName("downloads")]
    public Dictionary<string, MFileMetadata>? Downloads { get; set; }
    [JsonPropertyName("libraries")]
    public IEnumerable<MLibrary>? Libraries { get; set; }
}
