/*
 * Holds the operating system match of a rule: OS name, architecture and version text, all
 * optional.
 */
using System.Text.Json.Serialization;

namespace CmlLib.Core.Rules;

public class LauncherOSRule
{
    [JsonPropertyName("name")]
    public string? Name { get; set; }
    [JsonPropertyName("arch")]
    public string? Arch { get; set; }
    [JsonPropertyName("version")]
    public string? Version { get; set; }
}
