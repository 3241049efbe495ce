/*
 * Holds the version manifest: the latest release and snapshot ids and every listed version.
 * Versions starts empty, not null.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace CmlLib.Core.VersionMetadata;

public class JsonVersionManifestModel
{
    [JsonPropertyName("latest")]
    public LatestVersion? Latest { get; set; }
    [JsonPropertyName("versions")]
    public IEnumerable<JsonVersionMetadataModel> Versions { get; set; } = [];
}
