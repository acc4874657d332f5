/*
 * Collects error and warning messages in two lists that start empty, so callers can add to them
 * directly.
 */
using System;
using System.Collections.Generic;

namespace Obnevio.AuditAnalytics.ProfileManager.Models
{
    [Serializable]
    public sealed class SchemaValidationResult
    {
        public List<string> Errors = new List<string>();
        public List<string> Warnings = new List<string>();
    }
}
