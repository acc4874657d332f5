/*
 * Produces the FTS indexing template for an audit schema and caches it per schema id, ignoring
 * case. If the schema names a template file in IndexingTemplatePath, the template is read from
 * that JSON. Otherwise it is generated by walking the schema's root properties:
 * SetIndexingTemplateProperty recurses through arrays and objects, collecting XPath content rules
 * and per-field metadata into one IndexingTemplateData. SetIndexingTemplate then wraps the result
 * as a record document named AuditRecords, the same document name AuditFtsStorage gives each
 * record, with the schema's key and timestamp paths.
 */
using Obnevio.AuditAnalytics.I18n.Properties;
using Obnevio.AuditAnalytics.ImportService.Models;
using Obnevio.AuditAnalytics.ProfileManager;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.AuditAnalytics.Utility;
using Obnevio.AuditAnalytics.Utility.Helper;
using Obnevio.FTSClient;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Obnevio.AuditAnalytics.AuditUtils.Models
{
    /// <summary>
    /// Static, so every caller in the process shares the cache; an entry, once built, is never
    /// removed or refreshed.
    /// </summary>
    internal static class FtsTemplateHelper
    {
        /// <summary>
        /// Accumulator threaded through the recursive walk; every call adds to it and returns the
        /// same instance.
        /// </summary>
        private class IndexingTemplateData
        {
            public List<HighlevelIndexingContentRule> ContentRules { get; set; }

            public List<HighlevelIndexingFieldMetadata> FieldMetadatas { get; set; }

            public IndexingTemplateData()
            {
                ContentRules = new List<HighlevelIndexingContentRule>();
                FieldMetadatas = new List<HighlevelIndexingFieldMetadata>();
            }
        }

        private const string XPathRoot = "/";

        private static readonly ConcurrentDictionary<string, HighlevelIndexingTemplateWrapperForSet> Cache = new ConcurrentDictionary<string, HighlevelIndexingTemplateWrapperForSet>(StringComparer.OrdinalIgnoreCase);

        internal static HighlevelIndexingTemplateWrapperForSet TryGetFtsTemplates(string schemaId)
        {
            // GetOrAdd may run this factory more than once when threads race on the same schema
            // id, but only one result is stored and returned to every caller.
            return Cache.GetOrAdd(schemaId, delegate (string _schemaId)
            {
                LogHelper.Log(ResourceWrapper.DebugGeneralMessage, "Building Highelevel Indexing Template for " + schemaId);
                AuditSchema auditSchema = AuditSchemaManager.Default.GetAuditSchema(_schemaId);
                if (string.IsNullOrEmpty(auditSchema.IndexingTemplatePath))
                {
                    return SetIndexingTemplate(auditSchema);
                }
                using FileStream stream = new FileStream(auditSchema.IndexingTemplatePath, FileMode.Open, FileAccess.Read, FileShare.Read);
                using StreamReader streamReader = new StreamReader(stream, detectEncodingFromByteOrderMarks: false);
                // The file must deserialize directly into the wrapper shape; nothing generated
                // from the schema is merged into it.
                return JsonConvert.DeserializeObject<HighlevelIndexingTemplateWrapperForSet>(streamReader.ReadToEnd());
            });
        }

        /// <summary>
        /// Adds the rules and metadata for one property and its descendants. parent is the
        /// slash-joined path of enclosing elements without a leading slash. parentType is String
        /// for a root property, Array for a child of an array and Object for a child of an object.
        /// </summary>
        private static IndexingTemplateData SetIndexingTemplateProperty(IndexingTemplateData templateData, AuditSchema schema, AuditEventProperty eventProperty, string parent, PropertyType parentType = PropertyType.String)
        {
            // Int and Long properties, like TimeSpan below, get no rule or metadata at all.
            if (eventProperty.Type == PropertyType.Int || eventProperty.Type == PropertyType.Long)
            {
                return templateData;
            }
            if (eventProperty.Type == PropertyType.Array)
            {
                // A non-empty parent gets a trailing slash to join the id; at the root it stays
                // empty and the path becomes /id.
                parent = (string.IsNullOrEmpty(parent) ? parent : (parent + "/"));
                string xpath = "/" + parent + eventProperty.Id;
                // A simple array is indexed as one field typed by its element SubType, and its
                // SubTypes are not visited.
                if (eventProperty.IsSimpleArray)
                {
                    templateData.ContentRules.Add(new HighlevelIndexingContentRule
                    {
                        FieldOperation = HighlevelIndexingFieldOperation.Index,
                        XPath = xpath,
                        FriendlyName = eventProperty.Id
                    });
                    if (!templateData.FieldMetadatas.Any((HighlevelIndexingFieldMetadata f) => f.FriendlyName.Equals(eventProperty.Id, StringComparison.OrdinalIgnoreCase)))
                    {
                        templateData.FieldMetadatas.Add(new HighlevelIndexingFieldMetadata
                        {
                            FriendlyName = eventProperty.Id,
                            IsUniqueOnFriendlyName = eventProperty.IsUnique,
                            FieldOperation = HighlevelIndexingFieldIndexOperation.Custom,
                            CustomizedIndexOption = new IndexOperationGroup
                            {
                                RawIndex = true,
                                RawStore = true
                            },
                            FieldType = CatalogTypeMapper.MapIndexType(eventProperty.SubType)
                        });
                    }
                    return templateData;
                }
                // Whether a record rule named id plus "record" is added depends on IsSimpleType
                // for parentType: root arrays pass String, nested ones pass Array or Object.
                if (AuditEventProperty.IsSimpleType(parentType))
                {
                    templateData.ContentRules.Add(new HighlevelIndexingContentRule
                    {
                        XPath = xpath,
                        FriendlyName = (eventProperty.Id + "record"),
                        FieldOperation = HighlevelIndexingFieldOperation.Record
                    });
                }
                // Object search adds a rule covering all descendants under the array path, with
                // default indexing for its friendly name.
                if (eventProperty.EnableObjectSearch)
                {
                    templateData.ContentRules.Add(new HighlevelIndexingContentRule
                    {
                        FieldOperation = HighlevelIndexingFieldOperation.IncludeDescendants,
                        XPath = xpath,
                        FriendlyName = eventProperty.Id
                    });
                    if (!templateData.FieldMetadatas.Any((HighlevelIndexingFieldMetadata f) => f.FriendlyName.Equals(eventProperty.Id, StringComparison.OrdinalIgnoreCase)))
                    {
                        templateData.FieldMetadatas.Add(new HighlevelIndexingFieldMetadata
                        {
                            FriendlyName = eventProperty.Id,
                            IsUniqueOnFriendlyName = eventProperty.IsUnique,
                            FieldOperation = HighlevelIndexingFieldIndexOperation.Default
                        });
                    }
                }
                {
                    // Children are visited with the array path plus a trailing slash. For a root
                    // array items holding an object with a leaf name, the object keeps parent
                    // items/ unchanged, and the leaf adds its own slash, giving /items//name.
                    foreach (string subTypeId in eventProperty.SubTypes)
                    {
                        SetIndexingTemplateProperty(templateData, schema, schema.GetPropertyById(subTypeId), parent + eventProperty.Id + "/", PropertyType.Array);
                    }
                    return templateData;
                }
            }
            if (eventProperty.Type == PropertyType.Object)
            {
                // An object inside an array adds nothing to the path, so its properties sit
                // directly under the array's path.
                if (parentType != PropertyType.Array)
                {
                    parent = (string.IsNullOrEmpty(parent) ? eventProperty.Id : (parent + "/" + eventProperty.Id));
                    // A record rule is added only when the object is neither in an array nor in an
                    // object. For example, root object user gets /user with friendly name
                    // userrecord, while a nested object only lengthens the path.
                    if (parentType != PropertyType.Object)
                    {
                        string xpath2 = "/" + parent;
                        templateData.ContentRules.Add(new HighlevelIndexingContentRule
                        {
                            XPath = xpath2,
                            FriendlyName = (eventProperty.Id + "record"),
                            FieldOperation = HighlevelIndexingFieldOperation.Record
                        });
                    }
                }
                foreach (string subTypeId2 in eventProperty.Properties)
                {
                    // Children get parentType Object, so nested objects extend the path but emit
                    // no record rule.
                    SetIndexingTemplateProperty(templateData, schema, schema.GetPropertyById(subTypeId2), parent, PropertyType.Object);
                }
                return templateData;
            }
            if (eventProperty.Type == PropertyType.TimeSpan)
            {
                return templateData;
            }
            // Leaf values, for example name under root object user, become /user/name.
            string parent2 = string.IsNullOrEmpty(parent) ? string.Empty : (parent + "/");
            string xpath3 = "/" + parent2 + eventProperty.Id;
            // Content rules are deduplicated by XPath, ignoring case.
            if (!templateData.ContentRules.Any((HighlevelIndexingContentRule cr) => cr.XPath.Equals(xpath3, StringComparison.OrdinalIgnoreCase)))
            {
                templateData.ContentRules.Add(new HighlevelIndexingContentRule
                {
                    FieldOperation = HighlevelIndexingFieldOperation.Index,
                    XPath = xpath3,
                    FriendlyName = eventProperty.Id
                });
            }
            // Metadata is keyed by friendly name alone, ignoring case. The same property id at two
            // paths therefore shares the first entry's uniqueness flag and field type.
            if (!templateData.FieldMetadatas.Any((HighlevelIndexingFieldMetadata f) => f.FriendlyName.Equals(eventProperty.Id, StringComparison.OrdinalIgnoreCase)))
            {
                templateData.FieldMetadatas.Add(new HighlevelIndexingFieldMetadata
                {
                    FriendlyName = eventProperty.Id,
                    IsUniqueOnFriendlyName = eventProperty.IsUnique,
                    FieldOperation = HighlevelIndexingFieldIndexOperation.Custom,
                    CustomizedIndexOption = new IndexOperationGroup
                    {
                        RawIndex = true,
                        RawStore = true
                    },
                    FieldType = CatalogTypeMapper.MapIndexType(eventProperty.Type)
                });
            }
            return templateData;
        }

        private static HighlevelIndexingTemplateWrapperForSet SetIndexingTemplate(AuditSchema schema)
        {
            HighlevelIndexingTemplateWrapperForSet highlevelIndexingTemplateWrapperForSet = new HighlevelIndexingTemplateWrapperForSet
            {
                HighlevelIndexingTemplate = new HighlevelIndexingTemplate
                {
                    DocumentRules = new HighlevelIndexingDocumentRules(),
                    Name = "AuditRecords",
                    Type = HighlevelIndexingDocumentType.Record
                }
            };
            IndexingTemplateData indexingTemplateData = new IndexingTemplateData();
            // Each root property starts with an empty path and parentType String, which marks it
            // as top level for the record and path rules above.
            foreach (AuditEventProperty effectiveRootProperty in schema.EffectiveRootProperties)
            {
                indexingTemplateData = SetIndexingTemplateProperty(indexingTemplateData, schema, effectiveRootProperty, string.Empty, PropertyType.String);
            }
            highlevelIndexingTemplateWrapperForSet.HighlevelIndexingTemplate.DocumentRules.ContentRules = indexingTemplateData.ContentRules.ToArray();
            highlevelIndexingTemplateWrapperForSet.HighlevelIndexingTemplate.DocumentRules.KeyPath = schema.IndexingKeyName;
            highlevelIndexingTemplateWrapperForSet.HighlevelIndexingTemplate.DocumentRules.TimestampPath = schema.IndexingTimestampName;
            // Field metadata keeps the order in which it was first met during the walk, and each
            // entry is wrapped with OldFriendlyName set to null.
            highlevelIndexingTemplateWrapperForSet.HighlevelIndexingMetadataFields = indexingTemplateData.FieldMetadatas.Select((HighlevelIndexingFieldMetadata it) => new HighlevelIndexingFieldMetadataUpdate
            {
                Field = it,
                OldFriendlyName = null
            }).ToArray();
            return highlevelIndexingTemplateWrapperForSet;
        }
    }
}
