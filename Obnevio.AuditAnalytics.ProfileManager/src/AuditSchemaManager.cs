/*
 * Loads audit schemas from JSON files into an in-memory map keyed by schema Id and held by a
 * single process-wide instance, and keeps a time-limited cache of data-source profiles. Init
 * builds the instance. LoadSchema then deserializes each schema file and, for non-LFS schemas,
 * merges in extra properties, event types and groups from application JSON files in a folder. That
 * folder is read lazily and at most once, and each schema is initialized before it is stored.
 * Files that fail are logged and skipped, while app-spec parse errors and duplicate definitions
 * are gathered in SchemaValidation. CachedProfileManager purges expired entries on each lookup,
 * then returns a cached profile or loads one through a caller callback.
 */
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.AuditAnalytics.Utility;
using Obnevio.AuditAnalytics.Utility.Helper;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Obnevio.AuditAnalytics.I18n.Properties;
using System.Threading.Tasks;

namespace Obnevio.AuditAnalytics.ProfileManager
{
    /// <summary>
    /// This class load audit schema from json configuration file and store in memory.
    /// </summary>
    public sealed class AuditSchemaManager
    {
        /// <summary>
        /// Shared by both deserialization paths, so schema files and app-spec files are read with
        /// the same naming rules.
        /// </summary>
        private static readonly JsonSerializerSettings SerializerSettings = new JsonSerializerSettings
        {
            ContractResolver = new CamelCasePropertyNamesContractResolver()
        };

        /// <summary>
        /// Default folder name of application specification.
        /// </summary>
        public const string DefaultAppSpecFolder = "App-spec";

        /// <summary>
        /// Filled once by LoadSchema and keyed with the default case-sensitive comparer. Because
        /// the Add that stores each schema sits outside the per-file try block, a second file with
        /// an Id already stored throws out of the constructor.
        /// </summary>
        private Dictionary<string, AuditSchema> Schemas;

        private string AppSpecFolder { get; }

        /// <summary>
        /// Lazy, so the folder is read only when the first non-LFS schema needs it, and that one
        /// array is reused for every later schema. If the factory throws, Lazy caches the
        /// exception, so every later non-LFS schema fails to load as well.
        /// </summary>
        private Lazy<AuditSchema[]> AppSpecs { get; }

        /// <summary>
        /// Get the validation result of schema specified by user.
        /// </summary>
        public SchemaValidationResult SchemaValidation { get; } = new SchemaValidationResult();

        private AuditSchemaManager(string[] schemaPaths, string appSpecFolder)
        {
            this.AppSpecFolder = appSpecFolder;
            // Must be assigned before LoadSchema runs, because LoadSchema reads AppSpecs.Value.
            this.AppSpecs = new Lazy<AuditSchema[]>(() => this.GetAppSpecifiedConfigs(appSpecFolder).ToArray());
            this.LoadSchema(schemaPaths);
        }

        /// <summary>
        /// The default <see cref="AuditSchemaManager"/> instance. Populated by calling <see cref="Init(string[], string)"/> method.
        /// </summary>
        public static AuditSchemaManager Default { get; private set; }

        /// <summary>
        /// Load audit schema from json configuration files. This method can only be called once because the <see cref="AuditSchemaManager"/> is a singleton object.
        /// </summary>
        /// <param name="schemaPaths">Path of audit schema.</param>
        /// <param name="appSpecFolder">Folder path of application specification.</param>
        public static void Init(string[] schemaPaths, string appSpecFolder)
        {
            // A second call throws, and Default stays null until the first call succeeds.
            if (Default != null)
            {
                throw new InvalidOperationException();
            }

            // A null or empty folder falls back to "App-spec", a relative path resolved against
            // the current directory.
            if (string.IsNullOrEmpty(appSpecFolder))
            {
                appSpecFolder = DefaultAppSpecFolder;
            }
            Default = new AuditSchemaManager(schemaPaths, appSpecFolder);
        }

        /// <summary>
        /// Get the processed schema with given schema ID.
        /// </summary>
        /// <param name="schemaId">Schema Id.</param>
        /// <returns></returns>
        public AuditSchema GetAuditSchema(string schemaId)
        {
            // A null or empty Id falls back to the "commonSchema" entry, and the lookup is
            // case-sensitive.
            if (string.IsNullOrEmpty(schemaId))
            {
                schemaId = "commonSchema";
            }
            if (!this.Schemas.TryGetValue(schemaId, out AuditSchema schema))
            {
                // Also reached when the schema's file was missing or failed to load, since such
                // files are never added.
                throw AuditResourceHelper.CreateException(ResourceWrapper.ErrorSchemaNotAvailable, schemaId);
            }

            return schema;
        }

        private void LoadSchema(string[] schemaPaths)
        {
            Schemas = new Dictionary<string, AuditSchema>();
            foreach (var path in schemaPaths)
            {
                AuditSchema schema;
                try
                {
                    if (!File.Exists(path))
                    {
                        LogHelper.Log(ResourceWrapper.DebugGeneralMessage, $"Unabled to locate the schema definition file at { string.Join(", ", schemaPaths)}");
                        // A missing file is skipped without failing the others.
                        continue;
                    }

                    // Opened read-only while still letting other processes read the file.
                    using (FileStream f = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
                    using (StreamReader sr = new StreamReader(f, false))
                    {
                        // A file containing only JSON null yields a null schema, and the next line
                        // then throws into the catch below.
                        schema = JsonConvert.DeserializeObject<AuditSchema>(sr.ReadToEnd(), SerializerSettings);
                    }

                    schema.FileName = path;
                    // Merging happens before Init, so Init sees the merged arrays.
                    if (!schema.IsLfsSchema)
                    {
                        this.AppendAppSpecs(schema, this.AppSpecs.Value);
                    }
                    schema.Init();
                }
                catch (Exception e)
                {
                    // Any failure in reading, parsing, merging or Init drops just this file and
                    // moves on to the next path.
                    LogHelper.Log(AuditResourceHelper.CreateException(ResourceWrapper.ErrorSchemaFailToLoad, e, path));
                    continue;
                }
                this.Schemas.Add(schema.Id, schema);
            }
        }

        private IEnumerable<AuditSchema> GetAppSpecifiedConfigs(string appSpecFolder)
        {
            if (string.IsNullOrEmpty(appSpecFolder))
            {
                LogHelper.Log(ResourceWrapper.DebugGeneralMessage, $"Not specified application specification folder.");
                yield break;
            }
            var appSpecsFolder = new DirectoryInfo(appSpecFolder);
            if (!appSpecsFolder.Exists)
            {
                LogHelper.Log(ResourceWrapper.DebugGeneralMessage, $"Application specification folder doesn't exist.");
                yield break;
            }

            foreach (var jsonFile in appSpecsFolder.EnumerateFiles("*.json"))
            {
                var jsonFileContent = File.ReadAllText(jsonFile.FullName);
                AuditSchema schema = null;
                try
                {
                    schema = JsonConvert.DeserializeObject<AuditSchema>(jsonFileContent, SerializerSettings);
                    // Stores only the bare file name, which later prefixes warnings, unlike schema
                    // files, which keep the path they were given.
                    schema.FileName = jsonFile.Name;
                }
                catch (Exception ex)
                {
                    // A parse failure is recorded as a validation error, the file is skipped, and
                    // the remaining files are still read.
                    this.SchemaValidation.Errors.Add($"{jsonFile.Name}: Failed to parse AuditSchema from {jsonFile.Name}, please check if the file match the JSON schema.");
                    LogHelper.DebugLevelLog(ex);
                }

                if (schema != null)
                {
                    yield return schema;
                }
            }
        }

        /// <summary>
        /// The sets are seeded with the schema's own items using each type's equality comparer, so
        /// existing entries win and later equal items from specs are rejected with a warning.
        /// </summary>
        private AuditSchema AppendAppSpecs(AuditSchema schema, IEnumerable<AuditSchema> specs)
        {
            if (specs == null)
            {
                return schema;
            }
            HashSet<AuditEventProperty> eventProps = new HashSet<AuditEventProperty>(
                schema.EventProperties ?? new AuditEventProperty[] { }, AuditEventProperty.DefaultEqualityComparer);
            HashSet<AuditEventType> eventType = new HashSet<AuditEventType>(
                schema.EventTypes ?? new AuditEventType[] { }, AuditEventType.DefaultEqualityComparer);
            HashSet<AuditEventTypeTag> eventTag = new HashSet<AuditEventTypeTag>(
                schema.EventGroups ?? new AuditEventTypeTag[] { }, AuditEventTypeTag.DefaultEqualityComparer);
            // The "eventSource" property is matched case-insensitively by Id, and its Values map
            // collects acronym-to-name pairs from the specs.
            AuditEventProperty entryDateProperty = eventProps.FirstOrDefault(prop => "eventSource".Equals(prop.Id, StringComparison.OrdinalIgnoreCase));
            if (entryDateProperty.Values == null)
            {
                // Created case-insensitive, so acronyms differing only in case share one key.
                entryDateProperty.Values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            }
            // Matches on exact, case-sensitive Id. For schema "sales" with a.json (Id "sales") and
            // b.json (Id "hr"), only a.json is merged.
            foreach (var appSpec in specs.Where(s => s.Id == schema.Id))
            {
                if (appSpec.EventProperties?.Length > 0)
                {
                    foreach (var prop in appSpec.EventProperties)
                    {
                        // A false result means an equal item is already present. The earlier item
                        // is kept and the warning is prefixed with the spec's file name, for
                        // example "a.json: …".
                        if (!eventProps.Add(prop))
                        {
                            var message = ResourceWrapper.DebugSchemaDuplicateDefinition.SetParameters($"Property {prop.DisplayName}");
                            LogHelper.Log(message, $"Property {prop.DisplayName}");
                            this.SchemaValidation.Warnings.Add($"{appSpec.FileName}: {message.FullMessage}");
                        }
                    }
                }
                if (appSpec.EventTypes?.Length > 0)
                {
                    foreach (var type in appSpec.EventTypes)
                    {
                        if (!eventType.Add(type))
                        {
                            var message = ResourceWrapper.DebugSchemaDuplicateDefinition.SetParameters($"Event type {type.DisplayName}");
                            LogHelper.Log(message, $"Event type {type.DisplayName}");
                            this.SchemaValidation.Warnings.Add($"{appSpec.FileName}: {message.FullMessage}");
                        }
                    }
                }
                if (appSpec.EventGroups?.Length > 0)
                {
                    foreach (var group in appSpec.EventGroups)
                    {
                        if (!eventTag.Add(group))
                        {
                            var message = ResourceWrapper.DebugSchemaDuplicateDefinition.SetParameters($"Event type tag {group.DisplayName}");
                            LogHelper.Log(message, $"Event type tag {group.DisplayName}");
                            this.SchemaValidation.Warnings.Add($"{appSpec.FileName}: {message.FullMessage}");
                        }
                    }
                }
                if (appSpec.EventSource != null)
                {
                    // The indexer overwrites, so a later spec with the same acronym replaces the
                    // earlier name without a warning.
                    entryDateProperty.Values[appSpec.EventSource.Acronyms] = appSpec.EventSource.Name;
                }
            }

            // The arrays are replaced even when no spec matched, which turns null arrays into
            // empty ones.
            schema.EventProperties = eventProps.ToArray();
            schema.EventTypes = eventType.ToArray();
            schema.EventGroups = eventTag.ToArray();
            return schema;
        }
    }

    /// <summary>
    /// Profile cache management that has power to mark cache as obsolete.
    /// </summary>
    public class CachedProfileManager
    {

        /// <summary>
        /// Initialize an instance of <see cref="CachedProfileManager"/>.
        /// </summary>
        public CachedProfileManager()
        {
            // The limit is read from settings in minutes, once per instance.
            this.cacheExpireTime = TimeSpan.FromMinutes(ProfileManagerSettings.ProfileCacheTime);
        }

        private readonly TimeSpan cacheExpireTime;
        /// <summary>
        /// Pairs a profile with the local time the entry was created, and a new element is created
        /// on every store so the age restarts.
        /// </summary>
        private class AuditProfileElement
        {
            private readonly DateTime retrieveTime;

            public AuditProfileElement(DataSourceProfile profile)
            {
                this.Profile = profile;
                this.retrieveTime = DateTime.Now;
            }

            /// <summary>
            /// Gets the saved profile.
            /// </summary>
            public DataSourceProfile Profile { get; }

            public bool IsOutdated(TimeSpan timeSpan)
            {
                // The comparison is strictly greater than. With a 10-minute limit, an entry aged
                // 10 min 1 s is outdated.
                return DateTime.Now - this.retrieveTime > timeSpan;
            }
        }
        /// <summary>
        /// A plain Dictionary using the default case-sensitive key comparison, with no locking
        /// around any of its uses.
        /// </summary>
        private readonly Dictionary<string, AuditProfileElement> ProfileElements = new Dictionary<string, AuditProfileElement>();

        /// <summary>
        /// Get existing profile with the key. 
        /// </summary>
        /// <param name="key">The key of profile.</param>
        /// <param name="profileLoader">The callback to load profile when there isn't profile cache.</param>
        /// <param name="useCache">The callback to check if cached profile is useful.</param>
        /// <returns></returns>
        public async Task<DataSourceProfile> GetProfile(string key, Func<string, Task<DataSourceProfile>> profileLoader, Func<DataSourceProfile, bool> useCache)
        {
            // Runs first so an expired entry can never be returned below.
            this.ClearOutdatedProfile();
            // A cached profile is used only when it is present and the caller's check accepts it;
            // otherwise it is reloaded.
            if (this.ProfileElements.TryGetValue(key, out var element) && useCache(element.Profile))
            {
                return element.Profile;
            }

            // The continuation may resume on a thread-pool thread.
            var loadResult = await profileLoader(key).ConfigureAwait(false);
            if (loadResult == null)
            {
                // A null result is not cached, and any existing entry rejected by useCache is left
                // in place.
                return null;
            }

            // Overwrites the old entry and restarts its expiry clock.
            this.ProfileElements[key] = new AuditProfileElement(loadResult);
            return loadResult;
        }

        /// <summary>
        /// Update a key if existed.
        /// </summary>
        /// <param name="key">The key of profile to update.</param>
        /// <param name="profile">The profile.</param>
        public void UpdateIfExist(string key, DataSourceProfile profile)
        {
            // Only refreshes keys already cached, restarting their age, and never adds a new key.
            if (this.ProfileElements.TryGetValue(key, out _))
            {
                this.ProfileElements[key] = new AuditProfileElement(profile);
            }
        }

        /// <summary>
        /// Delete profile cache with the key.
        /// </summary>
        /// <param name="key">The key of profile to update.</param>
        public DataSourceProfile DeleteCache(string key)
        {
            // Returns the removed profile, or null when the key was not cached.
            if (this.ProfileElements.TryGetValue(key, out var profile))
            {
                this.ProfileElements.Remove(key);
                return profile.Profile;
            }
            return null;
        }

        private void ClearOutdatedProfile()
        {
            // Keys are collected first because removing from a Dictionary while enumerating it
            // throws InvalidOperationException.
            List<string> keysShouldDelete = new List<string>();
            foreach (var pair in this.ProfileElements)
            {
                if (pair.Value.IsOutdated(this.cacheExpireTime))
                {
                    keysShouldDelete.Add(pair.Key);
                }
            }

            foreach (var keyToDelete in keysShouldDelete)
            {
                this.ProfileElements.Remove(keyToDelete);
            }
        }
    }
}
