/*
 * Pairs argument values with the rules attached to them; both start empty, not null.
 */
using System.Collections.Generic;
using CmlLib.Core.Rules;

namespace CmlLib.Core.ProcessBuilder;

public class MArgument
{
    public IReadOnlyCollection<string> Values { get; set; } = [];
    public IReadOnlyCollection<LauncherRule> Rules { get; set; } = [];
}
