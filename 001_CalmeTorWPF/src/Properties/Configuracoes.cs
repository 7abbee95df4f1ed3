/*
 * Keeps printer, login and producer settings in the .NET ApplicationSettingsBase store, scoped to
 * the current user. Each property reads and writes the base indexer under a key equal to its own
 * name and casts the boxed value back to its declared type. One shared instance, wrapped by
 * Synchronized so the indexer can be used from several threads, is reached through Default.
 * Assignments change only the in-memory values until Save is called on that instance. Until a user
 * value exists, the DefaultSettingValue text is converted to the property type and returned.
 */
namespace CalmeTor.WPF {
    
    /// <summary>
    ///   Printer, login and producer settings, kept per user (Config and Login save them; the label windows read them).
    /// </summary>
    internal sealed partial class Configuracoes : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Built once, when the class is first used. Every caller of Default gets this same object,
        /// so a value set in one window is seen by the others even before any save.
        /// </summary>
        private static Configuracoes defaultInstance = ((Configuracoes)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Configuracoes())));
        
        public static Configuracoes Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("PPLA")]
        public string ImpressoraMetodo {
            get {
                // The key must match the property name. The base class looks the setting up by
                // that name and throws SettingsPropertyNotFoundException for an unknown one.
                return ((string)(this["ImpressoraMetodo"]));
            }
            set {
                this["ImpressoraMetodo"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("USB")]
        public string ImpressoraPorta {
            get {
                return ((string)(this["ImpressoraPorta"]));
            }
            set {
                this["ImpressoraPorta"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public int ImpressoraDensidade {
            get {
                // This unboxing cast relies on the store returning an int, which it does because
                // the property type declares int. The default of 10 matches the default of
                // ImpressoraPpla's temperatura parameter.
                return ((int)(this["ImpressoraDensidade"]));
            }
            set {
                this["ImpressoraDensidade"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("C")]
        public char ImpressoraVelocidade {
            get {
                // A single character. ImpressoraPpla.SetarVelocidade takes the same type and hands
                // it to A_Set_Speed unchanged.
                return ((char)(this["ImpressoraVelocidade"]));
            }
            set {
                this["ImpressoraVelocidade"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LoginUltimo {
            get {
                return ((string)(this["LoginUltimo"]));
            }
            set {
                this["LoginUltimo"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ProdutorId {
            get {
                // Zero is what a user with no saved value gets, for this and for ExportadorId.
                return ((int)(this["ProdutorId"]));
            }
            set {
                this["ProdutorId"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ExportadorId {
            get {
                return ((int)(this["ExportadorId"]));
            }
            set {
                this["ExportadorId"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool PodeMudarProdutor {
            get {
                // This flag and ImprimeRomaneio both start False, so a new user has neither until
                // one is saved.
                return ((bool)(this["PodeMudarProdutor"]));
            }
            set {
                this["PodeMudarProdutor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ImprimeRomaneio {
            get {
                return ((bool)(this["ImprimeRomaneio"]));
            }
            set {
                this["ImprimeRomaneio"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Menssagem {
            get {
                return ((string)(this["Menssagem"]));
            }
            set {
                this["Menssagem"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("HorarioDegrees90")]
        public global::CalmeTor.Impressora.Enumeradores.Orientacao SelvitroMaximaPosicaoLogo {
            get {
                // The default text is parsed as the name of an Orientacao member, so renaming that
                // member would break the default.
                return ((global::CalmeTor.Impressora.Enumeradores.Orientacao)(this["SelvitroMaximaPosicaoLogo"]));
            }
            set {
                this["SelvitroMaximaPosicaoLogo"] = value;
            }
        }
    }
}
