/*
 * Holds one library entry of a version file: its name, a string-to-string natives map, and the
 * rules attached to it.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using CmlLib.Core.Rules;

namespace CmlLib.Core.Version;

public class MLibrary
{
    [JsonPropertyName("name")]
    public string? Name { get; set; }
    [JsonPropertyName("natives")]
    public Dictionary<string, string>? Natives { get; set; }
    [JsonPropertyName("rules")]
    public IReadOnlyCollection<LauncherRule>? Rules { get; set; }
}
