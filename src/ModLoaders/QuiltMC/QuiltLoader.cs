/*
 * Holds one Quilt loader build: separator, build number, Maven coordinate and version, the same
 * keys as FabricLoader without the stable flag.
 */
using System.Text.Json.Serialization;

namespace CmlLib.Core.ModLoaders.QuiltMC;

public class QuiltLoader
{
    [JsonPropertyName("separator")]
    public string? Separator { get; set; }
    [JsonPropertyName("build")]
    public int Build { get; set; }
    [JsonPropertyName("maven")]
    public string? Maven { get; set; }
    [JsonPropertyName("version")]
    public string? Version { get; set; }
}
