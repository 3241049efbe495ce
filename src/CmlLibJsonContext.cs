/*
 * Supplies hand-built System.Text.Json metadata for MFileMetadata, MLogFileMetadata and
 * NumberToStringConverter, so these types can be read and written without reflection-driven
 * discovery. Each Create_ method first checks whether the options already carry a converter for
 * the type; if not, it assembles object metadata from three parts: a parameterless factory, a
 * property initializer that maps each CLR property to its lower-case JSON name, and a serialize
 * handler that writes the object straight to a Utf8JsonWriter. MLogFileMetadata nests
 * MFileMetadata, so its serialize handler calls the MFileMetadata handler directly. The public
 * cached properties fetch their metadata through Options.GetTypeInfo rather than calling the
 * Create_ methods themselves.
 */
#pragma warning disable CS0162

using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;
using CmlLib.Core.Files;
using CmlLib.Core.Internals;
using CmlLib.Core.Java;
using CmlLib.Core.ModLoaders.FabricMC;
using CmlLib.Core.ModLoaders.LiteLoader;
using CmlLib.Core.ModLoaders.QuiltMC;
using CmlLib.Core.ProcessBuilder;
using CmlLib.Core.Rules;
using CmlLib.Core.VersionMetadata;

namespace CmlLib.Core.Json
{
    public partial class CmlLibJsonContext : JsonSerializerContext, IJsonTypeInfoResolver
    {
        /// <summary>
        /// Builds the type metadata for MFileMetadata for the given options. The result is tagged
        /// with this context as its originating resolver whether or not a custom converter replaced
        /// the object metadata.
        /// </summary>
        private JsonTypeInfo<global::CmlLib.Core.Files.MFileMetadata> Create_MFileMetadata(JsonSerializerOptions options)
        {
            // If the options hold a runtime-registered converter for MFileMetadata, the helper
            // returns metadata that wraps that converter, and the whole object description below
            // is skipped; the converter then decides the JSON shape.
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::CmlLib.Core.Files.MFileMetadata>(options, out JsonTypeInfo<global::CmlLib.Core.Files.MFileMetadata>? jsonTypeInfo))
            {
                // The object description is only consumed by CreateObjectInfo; none of its
                // delegates run until the serializer needs them.
                var objectInfo = new JsonObjectInfoValues<global::CmlLib.Core.Files.MFileMetadata>()
                {
                    // Deserialization creates an empty instance through the parameterless
                    // constructor and then fills it property by property through the setters in
                    // MFileMetadataPropInit; no constructor parameters are bound.
                    ObjectCreator = static () => new global::CmlLib.Core.Files.MFileMetadata(),
                    PropertyMetadataInitializer = _ => MFileMetadataPropInit(options),
                    ConstructorAttributeProviderFactory = static () => typeof(global::CmlLib.Core.Files.MFileMetadata).GetConstructor(global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, binder: null, global::System.Type.EmptyTypes, modifiers: null),
                    SerializeHandler = MFileMetadataSerializeHandler
                };

                // Combines the options and the description into the final metadata; from here on
                // the property list and handler are bound to these options.
                jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<global::CmlLib.Core.Files.MFileMetadata>(options, objectInfo);
                // Null means no per-type number handling override, so Size follows whatever the
                // options specify.
                jsonTypeInfo.NumberHandling = null;
            }

            // Marks this context as the resolver that produced the metadata, in both the converter
            // branch and the object branch.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
        /// <summary>
        /// Describes the seven serialized members of MFileMetadata in a fixed order: id, name,
        /// path, sha1, checksums, size, url. The array index of each entry is its position, so
        /// adding a member means growing the array size as well as adding a slot.
        /// </summary>
        private static JsonPropertyInfo[] MFileMetadataPropInit(JsonSerializerOptions options)
        {
            // The length must equal the number of properties filled below; a missing slot would
            // leave a null entry in the returned array.
            var properties = new JsonPropertyInfo[7];

            // Each entry pairs a CLR property name with its JSON name; here Id reads and writes
            // the JSON key "id", so a document {"id":"a"} sets Id to "a".
            var info0 = new JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::CmlLib.Core.Files.MFileMetadata),
                Converter = null,
                Getter = static obj => ((global::CmlLib.Core.Files.MFileMetadata)obj).Id,
                Setter = static (obj, value) => ((global::CmlLib.Core.Files.MFileMetadata)obj).Id = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Id",
                JsonPropertyName = "id",
                AttributeProviderFactory = static () => typeof(global::CmlLib.Core.Files.MFileMetadata).GetProperty("Id", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, binder: null, typeof(string), global::System.Type.EmptyTypes, modifiers: null)
            };
            properties[0] = JsonMetadataServices.CreatePropertyInfo<string>(options, info0);

            var info1 = new JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::CmlLib.Core.Files.MFileMetadata),
                Converter = null,
                Getter = static obj => ((global::CmlLib.Core.Files.MFileMetadata)obj).Name,
                Setter = static (obj, value) => ((global::CmlLib.Core.Files.MFileMetadata)obj).Name = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Name",
                JsonPropertyName = "name",
                AttributeProviderFactory = static () => typeof(global::CmlLib.Core.Files.MFileMetadata).GetProperty("Name", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, binder: null, typeof(string), global::System.Type.EmptyTypes, modifiers: null)
            };
            properties[1] = JsonMetadataServices.CreatePropertyInfo<string>(options, info1);

            var info2 = new JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::CmlLib.Core.Files.MFileMetadata),
                Converter = null,
                Getter = static obj => ((global::CmlLib.Core.Files.MFileMetadata)obj).Path,
                Setter = static (obj, value) => ((global::CmlLib.Core.Files.MFileMetadata)obj).Path = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Path",
                JsonPropertyName = "path",
                AttributeProviderFactory = static () => typeof(global::CmlLib.Core.Files.MFileMetadata).GetProperty("Path", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, binder: null, typeof(string), global::System.Type.EmptyTypes, modifiers: null)
            };
            properties[2] = JsonMetadataServices.CreatePropertyInfo<string>(options, info2);

            var info3 = new JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::CmlLib.Core.Files.MFileMetadata),
                Converter = null,
                Getter = static obj => ((global::CmlLib.Core.Files.MFileMetadata)obj).Sha1,
                Setter = static (obj, value) => ((global::CmlLib.Core.Files.MFileMetadata)obj).Sha1 = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Sha1",
                JsonPropertyName = "sha1",
                AttributeProviderFactory = static () => typeof(global::CmlLib.Core.Files.MFileMetadata).GetProperty("Sha1", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, binder: null, typeof(string), global::System.Type.EmptyTypes, modifiers: null)
            };
            properties[3] = JsonMetadataServices.CreatePropertyInfo<string>(options, info3);

            // Checksums is typed as a read-only collection of strings; the setter has no
            // null-forgiving operator, so null is an accepted value here.
            var info4 = new JsonPropertyInfoValues<global::System.Collections.Generic.IReadOnlyCollection<string>>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::CmlLib.Core.Files.MFileMetadata),
                Converter = null,
                Getter = static obj => ((global::CmlLib.Core.Files.MFileMetadata)obj).Checksums,
                Setter = static (obj, value) => ((global::CmlLib.Core.Files.MFileMetadata)obj).Checksums = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Checksums",
                JsonPropertyName = "checksums",
                AttributeProviderFactory = static () => typeof(global::CmlLib.Core.Files.MFileMetadata).GetProperty("Checksums", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, binder: null, typeof(global::System.Collections.Generic.IReadOnlyCollection<string>), global::System.Type.EmptyTypes, modifiers: null)
            };
            properties[4] = JsonMetadataServices.CreatePropertyInfo<global::System.Collections.Generic.IReadOnlyCollection<string>>(options, info4);

            // Size is a long with no number-handling override, so it is read and written as a JSON
            // number; a file of 1048576 bytes writes "size":1048576, not a quoted string.
            var info5 = new JsonPropertyInfoValues<long>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::CmlLib.Core.Files.MFileMetadata),
                Converter = null,
                Getter = static obj => ((global::CmlLib.Core.Files.MFileMetadata)obj).Size,
                Setter = static (obj, value) => ((global::CmlLib.Core.Files.MFileMetadata)obj).Size = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Size",
                JsonPropertyName = "size",
                AttributeProviderFactory = static () => typeof(global::CmlLib.Core.Files.MFileMetadata).GetProperty("Size", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, binder: null, typeof(long), global::System.Type.EmptyTypes, modifiers: null)
            };
            properties[5] = JsonMetadataServices.CreatePropertyInfo<long>(options, info5);

            var info6 = new JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::CmlLib.Core.Files.MFileMetadata),
                Converter = null,
                Getter = static obj => ((global::CmlLib.Core.Files.MFileMetadata)obj).Url,
                Setter = static (obj, value) => ((global::CmlLib.Core.Files.MFileMetadata)obj).Url = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Url",
                JsonPropertyName = "url",
                AttributeProviderFactory = static () => typeof(global::CmlLib.Core.Files.MFileMetadata).GetProperty("Url", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, binder: null, typeof(string), global::System.Type.EmptyTypes, modifiers: null)
            };
            properties[6] = JsonMetadataServices.CreatePropertyInfo<string>(options, info6);

            return properties;
        }

        /// <summary>
        /// Writes an MFileMetadata as one JSON object, in the same member order as the property
        /// list. A null instance writes a literal null instead of an object, which also covers a
        /// null LogFile inside MLogFileMetadata.
        /// </summary>
        private void MFileMetadataSerializeHandler(Utf8JsonWriter writer, global::CmlLib.Core.Files.MFileMetadata? value)
        {
            // The null check must come before WriteStartObject; writing a start token and then
            // returning would leave the writer with an unclosed object.
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            // Strings are written with WriteString, so a null Id, Name, Path, Sha1 or Url comes
            // out as a JSON null value under its key, not as an omitted key.
            writer.WriteStartObject();
            writer.WriteString(PropName_id, value.Id);
            writer.WriteString(PropName_name, value.Name);
            writer.WriteString(PropName_path, value.Path);
            writer.WriteString(PropName_sha1, value.Sha1);
            // The property name is written separately because the value is produced by another
            // handler, which writes whatever JSON value it emits for the collection right after
            // this key.
            writer.WritePropertyName(PropName_checksums);
            IReadOnlyCollectionStringSerializeHandler(writer, value.Checksums);
            // Size is emitted as a plain number, matching the long property metadata above; for
            // example, Size 42 writes "size":42.
            writer.WriteNumber(PropName_size, value.Size);
            writer.WriteString(PropName_url, value.Url);
            writer.WriteEndObject();
        }

        /// <summary>
        /// Caches the MLogFileMetadata metadata in a backing field on first access. Later reads
        /// return the same instance without asking Options again; the lookup goes through the
        /// options' resolver chain rather than calling Create_MLogFileMetadata directly.
        /// </summary>
        public JsonTypeInfo<global::CmlLib.Core.Files.MLogFileMetadata> MLogFileMetadata => _MLogFileMetadata ??= (JsonTypeInfo<global::CmlLib.Core.Files.MLogFileMetadata>)Options.GetTypeInfo(typeof(global::CmlLib.Core.Files.MLogFileMetadata));
        /// <summary>
        /// Same construction as for MFileMetadata: a runtime converter in the options wins, and
        /// otherwise the object description below is used, with a parameterless factory, lazily
        /// built properties and the fast-path writer.
        /// </summary>
        private JsonTypeInfo<global::CmlLib.Core.Files.MLogFileMetadata> Create_MLogFileMetadata(JsonSerializerOptions options)
        {
            // When a converter for MLogFileMetadata is registered at runtime, the nested LogFile
            // shape is left entirely to that converter.
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::CmlLib.Core.Files.MLogFileMetadata>(options, out JsonTypeInfo<global::CmlLib.Core.Files.MLogFileMetadata>? jsonTypeInfo))
            {
                var objectInfo = new JsonObjectInfoValues<global::CmlLib.Core.Files.MLogFileMetadata>()
                {
                    ObjectCreator = static () => new global::CmlLib.Core.Files.MLogFileMetadata(),
                    PropertyMetadataInitializer = _ => MLogFileMetadataPropInit(options),
                    ConstructorAttributeProviderFactory = static () => typeof(global::CmlLib.Core.Files.MLogFileMetadata).GetConstructor(global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, binder: null, global::System.Type.EmptyTypes, modifiers: null),
                    SerializeHandler = MLogFileMetadataSerializeHandler
                };

                jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<global::CmlLib.Core.Files.MLogFileMetadata>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            // Set in both branches so the metadata records that this context produced it.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
        /// <summary>
        /// Describes the three serialized members of MLogFileMetadata. The CLR property LogFile is
        /// exposed under the JSON key "file", not "logFile".
        /// </summary>
        private static JsonPropertyInfo[] MLogFileMetadataPropInit(JsonSerializerOptions options)
        {
            var properties = new JsonPropertyInfo[3];

            // The value type here is MFileMetadata, so while reading "file" the serializer uses
            // the MFileMetadata metadata built by Create_MFileMetadata to fill LogFile.
            var info0 = new JsonPropertyInfoValues<global::CmlLib.Core.Files.MFileMetadata>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::CmlLib.Core.Files.MLogFileMetadata),
                Converter = null,
                Getter = static obj => ((global::CmlLib.Core.Files.MLogFileMetadata)obj).LogFile,
                Setter = static (obj, value) => ((global::CmlLib.Core.Files.MLogFileMetadata)obj).LogFile = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "LogFile",
                JsonPropertyName = "file",
                AttributeProviderFactory = static () => typeof(global::CmlLib.Core.Files.MLogFileMetadata).GetProperty("LogFile", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, binder: null, typeof(global::CmlLib.Core.Files.MFileMetadata), global::System.Type.EmptyTypes, modifiers: null)
            };
            properties[0] = JsonMetadataServices.CreatePropertyInfo<global::CmlLib.Core.Files.MFileMetadata>(options, info0);

            var info1 = new JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::CmlLib.Core.Files.MLogFileMetadata),
                Converter = null,
                Getter = static obj => ((global::CmlLib.Core.Files.MLogFileMetadata)obj).Argument,
                Setter = static (obj, value) => ((global::CmlLib.Core.Files.MLogFileMetadata)obj).Argument = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Argument",
                JsonPropertyName = "argument",
                AttributeProviderFactory = static () => typeof(global::CmlLib.Core.Files.MLogFileMetadata).GetProperty("Argument", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, binder: null, typeof(string), global::System.Type.EmptyTypes, modifiers: null)
            };
            properties[1] = JsonMetadataServices.CreatePropertyInfo<string>(options, info1);

            var info2 = new JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::CmlLib.Core.Files.MLogFileMetadata),
                Converter = null,
                Getter = static obj => ((global::CmlLib.Core.Files.MLogFileMetadata)obj).Type,
                Setter = static (obj, value) => ((global::CmlLib.Core.Files.MLogFileMetadata)obj).Type = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Type",
                JsonPropertyName = "type",
                AttributeProviderFactory = static () => typeof(global::CmlLib.Core.Files.MLogFileMetadata).GetProperty("Type", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, binder: null, typeof(string), global::System.Type.EmptyTypes, modifiers: null)
            };
            properties[2] = JsonMetadataServices.CreatePropertyInfo<string>(options, info2);

            return properties;
        }

        /// <summary>
        /// Writes MLogFileMetadata as an object with file, argument and type, in that order. A null
        /// instance writes null and nothing else.
        /// </summary>
        private void MLogFileMetadataSerializeHandler(Utf8JsonWriter writer, global::CmlLib.Core.Files.MLogFileMetadata? value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartObject();
            // The key for LogFile is "file", matching the property list; the nested value is
            // written by the MFileMetadata handler right after it.
            writer.WritePropertyName(PropName_file);
            // Calling the nested handler directly keeps the fast path for the whole tree; if
            // LogFile is null, that handler writes null under "file".
            MFileMetadataSerializeHandler(writer, value.LogFile);
            // Argument and Type are written as strings; a null value becomes a JSON null under its
            // key.
            writer.WriteString(PropName_argument, value.Argument);
            writer.WriteString(PropName_type, value.Type);
            writer.WriteEndObject();
        }

        /// <summary>
        /// Caches the NumberToStringConverter metadata on first access, fetching it from Options
        /// the same way as MLogFileMetadata.
        /// </summary>
        public JsonTypeInfo<global::CmlLib.Core.Internals.NumberToStringConverter> NumberToStringConverter => _NumberToStringConverter ??= (JsonTypeInfo<global::CmlLib.Core.Internals.NumberToStringConverter>)Options.GetTypeInfo(typeof(global::CmlLib.Core.Internals.NumberToStringConverter));
        /// <summary>
        /// Builds object metadata for NumberToStringConverter with the same pattern as the two
        /// types above: a runtime converter from the options takes precedence, and otherwise a
        /// parameterless factory, a lazy property initializer and a fast-path writer are combined.
        /// </summary>
        private JsonTypeInfo<global::CmlLib.Core.Internals.NumberToStringConverter> Create_NumberToStringConverter(JsonSerializerOptions options)
        {
            // A converter registered for NumberToStringConverter itself in the options replaces
            // the object description built below.
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::CmlLib.Core.Internals.NumberToStringConverter>(options, out JsonTypeInfo<global::CmlLib.Core.Internals.NumberToStringConverter>? jsonTypeInfo))
            {
                var objectInfo = new JsonObjectInfoValues<global::CmlLib.Core.Internals.NumberToStringConverter>()
                {
                    // Instances are created through the parameterless constructor; its property
                    // list and writer come from NumberToStringConverterPropInit and
                    // NumberToStringConverterSerializeHandler.
                    ObjectCreator = static () => new global::CmlLib.Core.Internals.NumberToStringConverter(),
                    PropertyMetadataInitializer = _ => NumberToStringConverterPropInit(options),
                    ConstructorAttributeProviderFactory = static () => typeof(global::CmlLib.Core.Internals.NumberToStringConverter).GetConstructor(global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, binder: null, global::System.Type.EmptyTypes, modifiers: null),
                    SerializeHandler = NumberToStringConverterSerializeHandler
                };

                jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<global::CmlLib.Core.Internals.NumberToStringConverter>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
    }
}
