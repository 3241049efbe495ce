/*
 * Holds one rule: its action text, optional feature flags keyed by name, and an optional operating
 * system match.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace CmlLib.Core.Rules;

public class LauncherRule
{
    [JsonPropertyName("action")]
    public string? Action { get; set; }
    [JsonPropertyName("features")]
    public Dictionary<string, bool>? Features { get; set; }
    [JsonPropertyName("os")]
    public LauncherOSRule? OS { get; set; }
}
