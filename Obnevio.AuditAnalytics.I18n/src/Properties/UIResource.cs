namespace Obnevio.AuditAnalytics.I18n.Properties {
    /// <summary>
    ///   Culture of the UI strings, set from the caller's locale.
    /// </summary>
    public class UIResource {
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal UIResource() {
        }
        
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
    }
}
