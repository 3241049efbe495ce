/*
 * Supplies System.Text.Json source-generated contract metadata for the version manifest and
 * version metadata models. JsonVersionManifestModelPropInit describes the manifest's two JSON
 * properties. JsonVersionManifestModelSerializeHandler writes a manifest directly, handing each
 * nested value to the handler for its own type. The JsonVersionMetadataModel accessor looks up its
 * type info through Options once and caches it. Create_JsonVersionMetadataModel builds object
 * metadata for that type unless a runtime custom converter already supplies it.
 */
#pragma warning disable 0219, 0162

namespace CmlLib.Core.Json
{
    public partial class CmlLibJsonContext : global::System.Text.Json.Serialization.JsonSerializerContext, global::System.Text.Json.Serialization.Metadata.IJsonTypeInfoResolver
    {
        /// <summary>
        /// Defines the source generated JSON serialization contract metadata for a given type.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::CmlLib.Core.VersionMetadata.JsonVersionMetadataModel> JsonVersionMetadataModel
        {
            // The ??= stores the first lookup in _JsonVersionMetadataModel, so later reads skip
            // Options.GetTypeInfo. The cast is needed because GetTypeInfo returns the non-generic
            // JsonTypeInfo.
            get => _JsonVersionMetadataModel ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::CmlLib.Core.VersionMetadata.JsonVersionMetadataModel>)Options.GetTypeInfo(typeof(global::CmlLib.Core.VersionMetadata.JsonVersionMetadataModel));
        }

        /// <summary>
        /// Returns a two-slot array: index 0 maps Latest to "latest" and index 1 maps Versions to
        /// "versions". Both use getter and setter lambdas rather than reflection.
        /// </summary>
        private static global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] JsonVersionManifestModelPropInit(global::System.Text.Json.JsonSerializerOptions options)
        {
            var properties = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[2];

            var info0 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::CmlLib.Core.VersionMetadata.LatestVersion>()
            {
                // A null Converter, IgnoreCondition or NumberHandling leaves each choice to the
                // options' defaults for LatestVersion.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::CmlLib.Core.VersionMetadata.JsonVersionManifestModel),
                Converter = null,
                Getter = static obj => ((global::CmlLib.Core.VersionMetadata.JsonVersionManifestModel)obj).Latest,
                Setter = static (obj, value) => ((global::CmlLib.Core.VersionMetadata.JsonVersionManifestModel)obj).Latest = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Latest",
                JsonPropertyName = "latest",
                AttributeProviderFactory = static () => typeof(global::CmlLib.Core.VersionMetadata.JsonVersionManifestModel).GetProperty("Latest", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::CmlLib.Core.VersionMetadata.LatestVersion), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[0] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::CmlLib.Core.VersionMetadata.LatestVersion>(options, info0);
            var info1 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Collections.Generic.IEnumerable<global::CmlLib.Core.VersionMetadata.JsonVersionMetadataModel>>()
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::CmlLib.Core.VersionMetadata.JsonVersionManifestModel),
                Converter = null,
                Getter = static obj => ((global::CmlLib.Core.VersionMetadata.JsonVersionManifestModel)obj).Versions,
                Setter = static (obj, value) => ((global::CmlLib.Core.VersionMetadata.JsonVersionManifestModel)obj).Versions = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Versions",
                JsonPropertyName = "versions",
                AttributeProviderFactory = static () => typeof(global::CmlLib.Core.VersionMetadata.JsonVersionManifestModel).GetProperty("Versions", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::System.Collections.Generic.IEnumerable<global::CmlLib.Core.VersionMetadata.JsonVersionMetadataModel>), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[1] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::System.Collections.Generic.IEnumerable<global::CmlLib.Core.VersionMetadata.JsonVersionMetadataModel>>(options, info1);
            // Both directions are marked non-nullable for Versions only. When the options respect
            // nullable annotations, a null "versions" is refused on read and on write. Latest
            // keeps the default behavior.
            properties[1].IsGetNullable = false;
            properties[1].IsSetNullable = false;

            return properties;
        }

        #nullable disable annotations
        /// <summary>
        /// This fast-path writer does not consult the property metadata above. Renaming a JSON
        /// property therefore needs PropName_latest and PropName_versions changed to match. A null
        /// manifest is written as JSON null rather than an empty object.
        /// </summary>
        private void JsonVersionManifestModelSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::CmlLib.Core.VersionMetadata.JsonVersionManifestModel value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartObject();
            writer.WritePropertyName(PropName_latest);
            // The Latest and Versions values are each passed to the serialize handler of their own
            // type. The output order is always "latest" and then "versions".
            LatestVersionSerializeHandler(writer, value.Latest);
            writer.WritePropertyName(PropName_versions);
            IEnumerableJsonVersionMetadataModelSerializeHandler(writer, value.Versions);
            writer.WriteEndObject();
        }
        #nullable restore annotations

        /// <summary>
        /// Builds the contract for JsonVersionMetadataModel. If the options register a custom
        /// converter for this type, TryGetTypeInfoForRuntimeCustomConverter returns that info and
        /// the object metadata below is skipped.
        /// </summary>
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::CmlLib.Core.VersionMetadata.JsonVersionMetadataModel> Create_JsonVersionMetadataModel(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::CmlLib.Core.VersionMetadata.JsonVersionMetadataModel>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::CmlLib.Core.VersionMetadata.JsonVersionMetadataModel> jsonTypeInfo))
            {
                var objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::CmlLib.Core.VersionMetadata.JsonVersionMetadataModel>
                {
                    // Deserialization creates the instance with the parameterless constructor,
                    // then fills it through the property setters from
                    // JsonVersionMetadataModelPropInit. A null SerializeHandler means there is no
                    // fast-path writer, so serialization goes through that property metadata.
                    ObjectCreator = () => new global::CmlLib.Core.VersionMetadata.JsonVersionMetadataModel(),
                    ObjectWithParameterizedConstructorCreator = null,
                    PropertyMetadataInitializer = _ => JsonVersionMetadataModelPropInit(options),
                    ConstructorParameterMetadataInitializer = null,
                    ConstructorAttributeProviderFactory = static () => typeof(global::CmlLib.Core.VersionMetadata.JsonVersionMetadataModel).GetConstructor(global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, global::System.Array.Empty<global::System.Type>(), null),
                    SerializeHandler = null
                };

                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateObjectInfo<global::CmlLib.Core.VersionMetadata.JsonVersionMetadataModel>(options, objectInfo);
                // A null value defers number handling to the options.
                jsonTypeInfo.NumberHandling = null;
            }
            // This is set on both branches, so even converter-backed info records this context as
            // the resolver that produced it.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
    }
}
