/*
 * Holds the ids of the newest release and the newest snapshot, both possibly null.
 */
using System.Text.Json.Serialization;

namespace CmlLib.Core.VersionMetadata;

public class LatestVersion
{
    [JsonPropertyName("release")]
    public string? Release { get; set; }
    [JsonPropertyName("snapshot")]
    public string? Snapshot { get; set; }
}
