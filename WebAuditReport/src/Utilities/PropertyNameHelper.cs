/*
 * Splits a dotted field id into event name, parent field name and child field name.
 */
using System;
using Obnevio.AuditAnalytics.AuditCommon;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.AuditAnalytics.Utility;
using Obnevio.AuditAnalytics.Utility.Helper;

namespace WebAuditReport.Utilities
{
    public static class PropertyNameHelper
    {
        /// <summary>
        /// For example, "a" gives ("a", "a", null), "a.b" gives ("a", "b", null), and "a.b.c.d"
        /// gives ("a", "b.c", "d"): the first segment is the event, the last is the child and
        /// everything between is the parent. Null or empty input is returned as event and parent
        /// with a null child.
        /// </summary>
        public static (string eventName, string parentFieldName, string childFieldName) ParseNestedPropName(string fieldId)
        {
            if (string.IsNullOrEmpty(fieldId))
            {
                return (fieldId, fieldId, null);
            }

            var firstDotIndex = fieldId.IndexOf('.');
            var lastDotIndex = fieldId.LastIndexOf('.');

            if (firstDotIndex == -1)
            {
                return (fieldId, fieldId, null);
            }

            var eventName = fieldId.Substring(0, firstDotIndex);
           
            if (lastDotIndex == firstDotIndex) // only one dot
            {
                return (eventName, fieldId.Substring(firstDotIndex + 1), null);
            }

            var parentFieldName = fieldId.Substring(firstDotIndex + 1, lastDotIndex - firstDotIndex - 1);
            var childName = fieldId.Substring(lastDotIndex + 1);

            return (eventName, parentFieldName, childName);
        }
    }
}
