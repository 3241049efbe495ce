/*
 * Checks both custom converters through the generated contracts of JavaVersion and
 * JsonVersionMetadataModel.
 */
using System;
using System.Text.Json;
using CmlLib.Core.Java;
using CmlLib.Core.Json;
using Xunit;

namespace CmlLib.Core.Tests;

public class ConverterTests
{
    [Fact]
    public void NumberToStringReadsANumberAsItsTextAndAStringAsItIs()
    {
        // The number token 17 becomes the text "17".
        Assert.Equal("17", JsonSerializer.Deserialize("""{"majorVersion":17}""", CmlLibJsonContext.Default.JavaVersion)!.MajorVersion);
        Assert.Equal("8u51", JsonSerializer.Deserialize("""{"majorVersion":"8u51"}""", CmlLibJsonContext.Default.JavaVersion)!.MajorVersion);
        // A boolean is neither a number nor a string, so reading fails with a JsonException.
        Assert.Throws<JsonException>(() => JsonSerializer.Deserialize("""{"majorVersion":true}""", CmlLibJsonContext.Default.JavaVersion));
        // Writing gives a quoted string, not the number it may have been read from.
        Assert.Equal("""{"component":null,"majorVersion":"17"}""", JsonSerializer.Serialize(new JavaVersion { MajorVersion = "17" }, CmlLibJsonContext.Default.JavaVersion));
    }

    [Fact]
    public void SafeDateTimeOffsetGivesTheDefaultForNoDate()
    {
        var parsed = JsonSerializer.Deserialize("""{"releaseTime":"2010-04-18T00:00:00+02:00"}""", CmlLibJsonContext.Default.JsonVersionMetadataModel)!;
        // The +02:00 offset survives parsing; it is not converted to UTC.
        Assert.Equal(new DateTimeOffset(2010, 4, 18, 0, 0, 0, TimeSpan.FromHours(2)), parsed.ReleaseTime);
        // A JSON null gives no date, leaving the default value.
        Assert.Equal(default, JsonSerializer.Deserialize("""{"releaseTime":null}""", CmlLibJsonContext.Default.JsonVersionMetadataModel)!.ReleaseTime);
    }
}
