/*
 * Holds the exporter's text fields as user-scoped settings in the ApplicationSettingsBase store,
 * each under a key equal to its property name and each defaulting to empty. A single synchronized
 * instance is shared through Default, so all readers see the same values. Assignments stay in
 * memory until Save is called on that instance. No field is checked or compared with another here,
 * so any mix of filled and empty fields can be stored.
 */
namespace CalmeTor.WPF {
    
    /// <summary>
    ///   Exporter data printed on the mango labels, kept per user (EtiquetaExportador reads and saves it).
    /// </summary>
    internal sealed partial class MangaExportador : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Created on first use of the class and never replaced. Synchronized lets the indexer be
        /// used from several threads.
        /// </summary>
        private static MangaExportador defaultInstance = ((MangaExportador)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new MangaExportador())));
        
        public static MangaExportador Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Sigla {
            // Returns the stored string, cast back from object. A user who never saved this gets
            // the empty default.
            get {
                return ((string)(this["Sigla"]));
            }
            set {
                this["Sigla"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Nome {
            get {
                return ((string)(this["Nome"]));
            }
            set {
                this["Nome"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Endereco {
            get {
                return ((string)(this["Endereco"]));
            }
            set {
                this["Endereco"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Email {
            get {
                return ((string)(this["Email"]));
            }
            set {
                this["Email"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Telefax {
            get {
                return ((string)(this["Telefax"]));
            }
            set {
                this["Telefax"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string EnderecoCont {
            // EnderecoCont and NomeCont are keys of their own, stored apart from Endereco and
            // Nome, so saving one pair leaves the other as it was.
            get {
                return ((string)(this["EnderecoCont"]));
            }
            set {
                this["EnderecoCont"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string NomeCont {
            get {
                return ((string)(this["NomeCont"]));
            }
            set {
                this["NomeCont"] = value;
            }
        }
    }
}
