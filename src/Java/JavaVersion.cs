using System.Text.Json.Serialization;
using CmlLib.Core.Internals;

namespace CmlLib.Core.Java;

public class JavaVersion
{
    [JsonPropertyName("component")]
    public string? Component { get; set; }
    // The format gives the major version as a number.
    [JsonPropertyName("majorVersion")]
    [JsonConverter(typeof(NumberToStringConverter))]
    public string? MajorVersion { get; set; }
}
