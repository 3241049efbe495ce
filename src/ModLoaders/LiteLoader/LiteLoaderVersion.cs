/*
 * Holds one LiteLoader release: its version, the tweak class it launches through and the libraries
 * it needs, each read as a LiteLoaderLibrary.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace CmlLib.Core.ModLoaders.LiteLoader;

public class LiteLoaderVersion
{
    [JsonPropertyName("version")]
    public string? Version { get; set; }
    [JsonPropertyName("tweakClass")]
    public string? TweakClass { get; set; }
    [JsonPropertyName("libraries")]
    public IEnumerable<LiteLoaderLibrary>? Libraries { get; set; }
}
