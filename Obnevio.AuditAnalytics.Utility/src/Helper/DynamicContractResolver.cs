/*
 * A Json.NET contract resolver that keeps camel-cased names but leaves out every property whose
 * serialized name equals the given name, ignoring case.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Obnevio.AuditAnalytics.Utility.Helper
{
    public class DynamicContractResolver : CamelCasePropertyNamesContractResolver
    {
        private readonly string _propertyNameToExclude;

        public DynamicContractResolver(string propertyNameToExclude)
        {
            _propertyNameToExclude = propertyNameToExclude;
        }

        protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
        {
            // The comparison uses the already camel-cased PropertyName, so passing either Id or id
            // drops the same property.
            return base.CreateProperties(type, memberSerialization).Where(p => string.Compare(p.PropertyName, _propertyNameToExclude, true) != 0).ToList();
        }
    }
}
