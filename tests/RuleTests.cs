/*
 * Checks that launcher rules and arguments survive a JSON round trip through the source-generated
 * CmlLibJsonContext. Each test compares the serialized text with the input character for
 * character, so property order, names and explicit nulls all matter.
 */
using System.Linq;
using System.Text.Json;
using CmlLib.Core.Json;
using Xunit;

namespace CmlLib.Core.Tests;

public class RuleTests
{
    [Fact]
    public void RuleWithFeaturesReadsAndWritesBackAloneAndInAList()
    {
        // The keys here must be in the serializer's own output order, because the final check
        // compares whole strings.
        const string json = """{"action":"allow","features":{"is_demo_user":true,"has_custom_resolution":false},"os":{"name":"osx","arch":"x86","version":"10.5"}}""";

        var rule = JsonSerializer.Deserialize(json, CmlLibJsonContext.Default.LauncherRule)!;

        Assert.Equal("allow", rule.Action);
        Assert.True(rule.Features!["is_demo_user"]);
        Assert.False(rule.Features["has_custom_resolution"]);
        Assert.Equal("x86", rule.OS!.Arch);
        Assert.Equal(json, JsonSerializer.Serialize(rule, CmlLibJsonContext.Default.LauncherRule));

        var rules = JsonSerializer.Deserialize($"[{json}]", CmlLibJsonContext.Default.IReadOnlyCollectionLauncherRule)!;
        Assert.Equal("osx", rules.Single().OS!.Name);
        Assert.Equal($"[{json}]", JsonSerializer.Serialize(rules, CmlLibJsonContext.Default.IReadOnlyCollectionLauncherRule));
    }

    [Fact]
    public void ArgumentWithValuesAndAnOSRuleReadsAndWritesBack()
    {
        // Argument keys are capitalised while the nested rule keeps lower-case keys, and unset
        // rule fields appear as explicit nulls; the serializer must reproduce both exactly.
        const string json = """{"Values":["--width","${resolution_width}"],"Rules":[{"action":"allow","features":null,"os":{"name":"windows","arch":null,"version":null}}]}""";

        var argument = JsonSerializer.Deserialize(json, CmlLibJsonContext.Default.MArgument)!;

        Assert.Equal(["--width", "${resolution_width}"], argument.Values);
        Assert.Equal("windows", argument.Rules.Single().OS!.Name);
        Assert.Equal(json, JsonSerializer.Serialize(argument, CmlLibJsonContext.Default.MArgument));
    }
}
