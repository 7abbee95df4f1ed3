/*
 * Stores one integer margin per label layout as a user-scoped setting in the
 * ApplicationSettingsBase store, each under a key equal to its property name. Every value defaults
 * to 0, so a layout nobody has adjusted gets no shift. The numbers carry no unit or range here:
 * negative and large values are stored as given, and whoever reads a value decides what one step
 * means. A single synchronized instance is shared through Default, and changes persist only after
 * Save is called on it.
 */
namespace CalmeTor.WPF {
    
    /// <summary>
    ///   Label margins, kept per user (each label window reads and saves its own).
    /// </summary>
    internal sealed partial class Margens : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// The one instance behind Default, made on first use. Synchronized lets the indexer be
        /// used from several threads.
        /// </summary>
        private static Margens defaultInstance = ((Margens)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Margens())));
        
        public static Margens Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int CumbucaCopacana {
            get {
                // Unboxes the stored object as an int. The store returns an int because the
                // property type declares it.
                return ((int)(this["CumbucaCopacana"]));
            }
            set {
                // Setting a value only updates memory. Nothing reaches the user's configuration
                // until Save is called on the Default instance.
                this["CumbucaCopacana"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int CumbucaPridatro {
            get {
                return ((int)(this["CumbucaPridatro"]));
            }
            set {
                this["CumbucaPridatro"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int CumbucaDansk {
            get {
                return ((int)(this["CumbucaDansk"]));
            }
            set {
                this["CumbucaDansk"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int CumbucaNorriren {
            get {
                return ((int)(this["CumbucaNorriren"]));
            }
            set {
                this["CumbucaNorriren"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int CumbucaAlletra {
            get {
                return ((int)(this["CumbucaAlletra"]));
            }
            set {
                this["CumbucaAlletra"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int CumbucaAlletraNova {
            get {
                return ((int)(this["CumbucaAlletraNova"]));
            }
            set {
                this["CumbucaAlletraNova"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int CumbucaComplementoAlletra {
            get {
                return ((int)(this["CumbucaComplementoAlletra"]));
            }
            set {
                this["CumbucaComplementoAlletra"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int CaixaEuropa {
            get {
                return ((int)(this["CaixaEuropa"]));
            }
            set {
                this["CaixaEuropa"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int CaixaSB {
            get {
                return ((int)(this["CaixaSB"]));
            }
            set {
                this["CaixaSB"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int CaixaEstadosUnidos {
            get {
                return ((int)(this["CaixaEstadosUnidos"]));
            }
            set {
                this["CaixaEstadosUnidos"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int PalletEuropaUSA {
            get {
                return ((int)(this["PalletEuropaUSA"]));
            }
            set {
                this["PalletEuropaUSA"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int PalletEuropaUSAreduzida {
            // Read by its exact key. The lowercase "reduzida" is part of the stored name, so it
            // must stay as written.
            get {
                return ((int)(this["PalletEuropaUSAreduzida"]));
            }
            set {
                this["PalletEuropaUSAreduzida"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int PalletComplementoUSA {
            get {
                return ((int)(this["PalletComplementoUSA"]));
            }
            set {
                this["PalletComplementoUSA"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int MangaExportador {
            get {
                return ((int)(this["MangaExportador"]));
            }
            set {
                this["MangaExportador"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int MangaComplemento {
            // The last key. Like all the keys above it, it reads 0 for a user with nothing saved.
            get {
                return ((int)(this["MangaComplemento"]));
            }
            set {
                this["MangaComplemento"] = value;
            }
        }
    }
}
