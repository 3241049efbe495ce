#pragma warning disable CS0618 // 'JsonSerializableAttribute' is obsolete: 'JsonSourceGenerationMode.Default has been renamed to JsonSourceGenerationMode.Metadata.'.

#pragma warning disable CS0162 // Unreachable code detected
#pragma warning disable CS0219 // Variable assigned but never used

#nullable disable annotations // Incompatible with JsonSerializerContext.GetTypeInfo(Type) which can return null.

namespace CmlLib.Core.Json
{
    /// <summary>
    /// Provides source generated contracts for various metadata and serialization methods used by System.Text.Json.
    /// </summary>
    /// <remarks>
    /// Contributing types:
    ///     <see cref="CmlLib.Core.VersionMetadata.JsonVersionManifestModel"/><br />
    ///     <see cref="CmlLib.Core.VersionMetadata.JsonVersionMetadataModel"/><br />
    ///     <see cref="CmlLib.Core.ModLoaders.FabricMC.FabricLoader"/><br />
    ///     <see cref="CmlLib.Core.ModLoaders.QuiltMC.QuiltLoader"/><br />
    ///     <see cref="CmlLib.Core.ModLoaders.LiteLoader.LiteLoaderVersion"/><br />
    ///     <see cref="CmlLib.Core.ModLoaders.LiteLoader.LiteLoaderLibrary"/><br />
    ///     <see cref="System.Collections.Generic.IEnumerable{CmlLib.Core.ModLoaders.FabricMC.FabricLoader}"/><br />
    ///     <see cref="System.Collections.Generic.IReadOnlyCollection{CmlLib.Core.ModLoaders.FabricMC.FabricLoader}"/><br />
    ///     <see cref="System.Collections.Generic.IEnumerable{CmlLib.Core.ModLoaders.QuiltMC.QuiltLoader}"/><br />
    ///     <see cref="System.Collections.Generic.IReadOnlyCollection{CmlLib.Core.ModLoaders.QuiltMC.QuiltLoader}"/><br />
    ///     <see cref="System.Collections.Generic.IEnumerable{string}"/><br />
    ///     <see cref="System.Collections.Generic.IReadOnlyCollection{string}"/><br />
    ///     <see cref="CmlLib.Core.Version.JsonVersionDTO"/><br />
    ///     <see cref="CmlLib.Core.Files.AssetMetadata"/><br />
    ///     <see cref="CmlLib.Core.Files.MFileMetadata"/><br />
    ///     <see cref="CmlLib.Core.Java.JavaVersion"/><br />
    ///     <see cref="CmlLib.Core.Files.MLogFileMetadata"/><br />
    ///     <see cref="CmlLib.Core.Version.MLibrary"/><br />
    ///     <see cref="CmlLib.Core.ProcessBuilder.MArgument"/><br />
    ///     <see cref="System.Collections.Generic.Dictionary{string, CmlLib.Core.Files.MFileMetadata}"/><br />
    ///     <see cref="System.Collections.Generic.Dictionary{string, string}"/><br />
    ///     <see cref="CmlLib.Core.Rules.LauncherRule"/><br />
    ///     <see cref="System.Collections.Generic.IEnumerable{CmlLib.Core.Rules.LauncherRule}"/><br />
    ///     <see cref="System.Collections.Generic.IReadOnlyCollection{CmlLib.Core.Rules.LauncherRule}"/><br />
    ///     <see cref="CmlLib.Core.Internals.NumberToStringConverter"/><br />
    ///     <see cref="CmlLib.Core.Internals.SafeDateTimeOffsetJsonConverter"/><br />
    /// </remarks>
    public partial class CmlLibJsonContext : global::System.Text.Json.Serialization.JsonSerializerContext, global::System.Text.Json.Serialization.Metadata.IJsonTypeInfoResolver
    {
        private static global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] MArgumentPropInit(global::System.Text.Json.JsonSerializerOptions options)
        {
            var properties = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[2];

            var info0 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Collections.Generic.IReadOnlyCollection<string>>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::CmlLib.Core.ProcessBuilder.MArgument),
                Converter = null,
                Getter = static obj => ((global::CmlLib.Core.ProcessBuilder.MArgument)obj).Values,
                Setter = static (obj, value) => ((global::CmlLib.Core.ProcessBuilder.MArgument)obj).Values = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Values",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::CmlLib.Core.ProcessBuilder.MArgument).GetProperty("Values", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::System.Collections.Generic.IReadOnlyCollection<string>), global::System.Array.Empty<global::System.Type>(), null),
            };

            properties[0] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::System.Collections.Generic.IReadOnlyCollection<string>>(options, info0);
            properties[0].IsGetNullable = false;
            properties[0].IsSetNullable = false;

            var info1 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Collections.Generic.IReadOnlyCollection<global::CmlLib.Core.Rules.LauncherRule>>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::CmlLib.Core.ProcessBuilder.MArgument),
                Converter = null,
                Getter = static obj => ((global::CmlLib.Core.ProcessBuilder.MArgument)obj).Rules,
                Setter = static (obj, value) => ((global::CmlLib.Core.ProcessBuilder.MArgument)obj).Rules = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Rules",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::CmlLib.Core.ProcessBuilder.MArgument).GetProperty("Rules", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::System.Collections.Generic.IReadOnlyCollection<global::CmlLib.Core.Rules.LauncherRule>), global::System.Array.Empty<global::System.Type>(), null),
            };

            properties[1] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::System.Collections.Generic.IReadOnlyCollection<global::CmlLib.Core.Rules.LauncherRule>>(options, info1);
            properties[1].IsGetNullable = false;
            properties[1].IsSetNullable = false;

            return properties;
        }

        private void MArgumentSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::CmlLib.Core.ProcessBuilder.MArgument value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartObject();

            writer.WritePropertyName(PropName_Values);
            IReadOnlyCollectionStringSerializeHandler(writer, value.Values);

            writer.WritePropertyName(PropName_Rules);
            IReadOnlyCollectionLauncherRuleSerializeHandler(writer, value.Rules);

            writer.WriteEndObject();
        }

        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::CmlLib.Core.Rules.LauncherOSRule> LauncherOSRule
        {
            get => _LauncherOSRule ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::CmlLib.Core.Rules.LauncherOSRule>)Options.GetTypeInfo(typeof(global::CmlLib.Core.Rules.LauncherOSRule));
        }

        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::CmlLib.Core.Rules.LauncherOSRule> Create_LauncherOSRule(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::CmlLib.Core.Rules.LauncherOSRule>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::CmlLib.Core.Rules.LauncherOSRule> jsonTypeInfo))
            {
                var objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::CmlLib.Core.Rules.LauncherOSRule>
                {
                    ObjectCreator = static () => new global::CmlLib.Core.Rules.LauncherOSRule(),
                    ObjectWithParameterizedConstructorCreator = null,
                    PropertyMetadataInitializer = _ => LauncherOSRulePropInit(options),
                    ConstructorParameterMetadataInitializer = null,
                    ConstructorAttributeProviderFactory = static () => typeof(global::CmlLib.Core.Rules.LauncherOSRule).GetConstructor(global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, binder: null, global::System.Array.Empty<global::System.Type>(), modifiers: null),
                    SerializeHandler = LauncherOSRuleSerializeHandler
                };

                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateObjectInfo<global::CmlLib.Core.Rules.LauncherOSRule>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
        private static global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] LauncherOSRulePropInit(global::System.Text.Json.JsonSerializerOptions options)
        {
            var properties = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[3];

            var info0 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::CmlLib.Core.Rules.LauncherOSRule),
                Converter = null,
                Getter = static obj => ((global::CmlLib.Core.Rules.LauncherOSRule)obj).Name,
                Setter = static (obj, value) => ((global::CmlLib.Core.Rules.LauncherOSRule)obj).Name = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Name",
                JsonPropertyName = "name",
                AttributeProviderFactory = static () => typeof(global::CmlLib.Core.Rules.LauncherOSRule).GetProperty("Name", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
            };

            properties[0] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string>(options, info0);

            var info1 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::CmlLib.Core.Rules.LauncherOSRule),
                Converter = null,
                Getter = static obj => ((global::CmlLib.Core.Rules.LauncherOSRule)obj).Arch,
                Setter = static (obj, value) => ((global::CmlLib.Core.Rules.LauncherOSRule)obj).Arch = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Arch",
                JsonPropertyName = "arch",
                AttributeProviderFactory = static () => typeof(global::CmlLib.Core.Rules.LauncherOSRule).GetProperty("Arch", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
            };

            properties[1] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string>(options, info1);

            var info2 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::CmlLib.Core.Rules.LauncherOSRule),
                Converter = null,
                Getter = static obj => ((global::CmlLib.Core.Rules.LauncherOSRule)obj).Version,
                Setter = static (obj, value) => ((global::CmlLib.Core.Rules.LauncherOSRule)obj).Version = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Version",
                JsonPropertyName = "version",
                AttributeProviderFactory = static () => typeof(global::CmlLib.Core.Rules.LauncherOSRule).GetProperty("Version", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
            };

            properties[2] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string>(options, info2);

            return properties;
        }

        private void LauncherOSRuleSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::CmlLib.Core.Rules.LauncherOSRule value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartObject();

            writer.WriteString(PropName_name, value.Name);
            writer.WriteString(PropName_arch, value.Arch);
            writer.WriteString(PropName_version, value.Version);

            writer.WriteEndObject();
        }
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::CmlLib.Core.Rules.LauncherRule> LauncherRule
        {
            get => _LauncherRule ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::CmlLib.Core.Rules.LauncherRule>)Options.GetTypeInfo(typeof(global::CmlLib.Core.Rules.LauncherRule));
        }

        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::CmlLib.Core.Rules.LauncherRule> Create_LauncherRule(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::CmlLib.Core.Rules.LauncherRule>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::CmlLib.Core.Rules.LauncherRule> jsonTypeInfo))
            {
                var objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::CmlLib.Core.Rules.LauncherRule>
                {
                    ObjectCreator = static () => new global::CmlLib.Core.Rules.LauncherRule(),
                    ObjectWithParameterizedConstructorCreator = null,
                    PropertyMetadataInitializer = _ => LauncherRulePropInit(options),
                    ConstructorParameterMetadataInitializer = null,
                    ConstructorAttributeProviderFactory = static () => typeof(global::CmlLib.Core.Rules.LauncherRule).GetConstructor(global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, binder: null, global::System.Array.Empty<global::System.Type>(), modifiers: null),
                    SerializeHandler = LauncherRuleSerializeHandler
                };

                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateObjectInfo<global::CmlLib.Core.Rules.LauncherRule>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
        private static global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] LauncherRulePropInit(global::System.Text.Json.JsonSerializerOptions options)
        {
            var properties = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[3];

            var info0 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::CmlLib.Core.Rules.LauncherRule),
                Converter = null,
                Getter = static obj => ((global::CmlLib.Core.Rules.LauncherRule)obj).Action,
                Setter = static (obj, value) => ((global::CmlLib.Core.Rules.LauncherRule)obj).Action = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Action",
                JsonPropertyName = "action",
                AttributeProviderFactory = static () => typeof(global::CmlLib.Core.Rules.LauncherRule).GetProperty("Action", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
            };

            properties[0] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string>(options, info0);

            var info1 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Collections.Generic.Dictionary<string, bool>>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::CmlLib.Core.Rules.LauncherRule),
                Converter = null,
                Getter = static obj => ((global::CmlLib.Core.Rules.LauncherRule)obj).Features,
                Setter = static (obj, value) => ((global::CmlLib.Core.Rules.LauncherRule)obj).Features = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Features",
                JsonPropertyName = "features",
                AttributeProviderFactory = static () => typeof(global::CmlLib.Core.Rules.LauncherRule).GetProperty("Features", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::System.Collections.Generic.Dictionary<string, bool>), global::System.Array.Empty<global::System.Type>(), null),
            };

            properties[1] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::System.Collections.Generic.Dictionary<string, bool>>(options, info1);

            var info2 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::CmlLib.Core.Rules.LauncherOSRule>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::CmlLib.Core.Rules.LauncherRule),
                Converter = null,
                Getter = static obj => ((global::CmlLib.Core.Rules.LauncherRule)obj).OS,
                Setter = static (obj, value) => ((global::CmlLib.Core.Rules.LauncherRule)obj).OS = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "OS",
                JsonPropertyName = "os",
                AttributeProviderFactory = static () => typeof(global::CmlLib.Core.Rules.LauncherRule).GetProperty("OS", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::CmlLib.Core.Rules.LauncherOSRule), global::System.Array.Empty<global::System.Type>(), null),
            };

            properties[2] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::CmlLib.Core.Rules.LauncherOSRule>(options, info2);

            return properties;
        }

        private void LauncherRuleSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::CmlLib.Core.Rules.LauncherRule value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartObject();

            writer.WriteString(PropName_action, value.Action);

            writer.WritePropertyName(PropName_features);
            DictionaryStringBooleanSerializeHandler(writer, value.Features);

            writer.WritePropertyName(PropName_os);
            LauncherOSRuleSerializeHandler(writer, value.OS);

            writer.WriteEndObject();
        }
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::CmlLib.Core.Version.JsonVersionDTO> JsonVersionDTO
        {
            get => _JsonVersionDTO ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::CmlLib.Core.Version.JsonVersionDTO>)Options.GetTypeInfo(typeof(global::CmlLib.Core.Version.JsonVersionDTO));
        }

        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::CmlLib.Core.Version.JsonVersionDTO> Create_JsonVersionDTO(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::CmlLib.Core.Version.JsonVersionDTO>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::CmlLib.Core.Version.JsonVersionDTO> jsonTypeInfo))
            {
                var objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::CmlLib.Core.Version.JsonVersionDTO>
                {
                    ObjectCreator = static () => new global::CmlLib.Core.Version.JsonVersionDTO(),
                    ObjectWithParameterizedConstructorCreator = null,
                    PropertyMetadataInitializer = _ => JsonVersionDTOPropInit(options),
                    ConstructorParameterMetadataInitializer = null,
                    ConstructorAttributeProviderFactory = static () => typeof(global::CmlLib.Core.Version.JsonVersionDTO).GetConstructor(global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, binder: null, global::System.Array.Empty<global::System.Type>(), modifiers: null),
                    SerializeHandler = JsonVersionDTOSerializeHandler
                };

                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateObjectInfo<global::CmlLib.Core.Version.JsonVersionDTO>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
    }
}
#pragma warning restore CS0618
