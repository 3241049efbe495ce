/*
 * Deserializes the version manifest JSON named by the first argument through
 * CmlLibJsonContext.Default, then prints the latest release and snapshot and one line per version;
 * a missing argument or nonexistent path exits with code 1.
 */
using System;
using System.IO;
using System.Text.Json;
using CmlLib.Core.Json;

if (args.Length == 0 || !File.Exists(args[0]))
{
    Console.Error.WriteLine("usage: dotnet run --project examples/VersionManifest -- <version manifest JSON file>");
    return 1;
}

var manifest = JsonSerializer.Deserialize(File.ReadAllText(args[0]), CmlLibJsonContext.Default.JsonVersionManifestModel)!;
Console.WriteLine($"latest release: {manifest.Latest?.Release}, latest snapshot: {manifest.Latest?.Snapshot}");
foreach (var version in manifest.Versions)
    Console.WriteLine($"{version.Id} {version.Type} {version.ReleaseTime:yyyy-MM-dd}");
return 0;
