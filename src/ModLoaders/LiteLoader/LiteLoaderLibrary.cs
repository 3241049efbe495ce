/*
 * Names a library a LiteLoader version needs, with an optional download URL.
 */
using System.Text.Json.Serialization;

namespace CmlLib.Core.ModLoaders.LiteLoader;

public class LiteLoaderLibrary
{
    [JsonPropertyName("name")]
    public string? Name { get; set; }
    [JsonPropertyName("url")]
    public string? Url { get; set; }
}
