namespace TELLETIA.Lorbevio.Communications.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.10.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("None")]
        public string LastGoodMicroMarque3sCommPort {
            get {
                return ((string)(this["LastGoodMicroMarque3sCommPort"]));
            }
            set {
                this["LastGoodMicroMarque3sCommPort"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("None")]
        public string LastGoodMk3OutOfParlourCommPort {
            get {
                return ((string)(this["LastGoodMk3OutOfParlourCommPort"]));
            }
            set {
                this["LastGoodMk3OutOfParlourCommPort"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastGoodMicroM5IPAddress {
            get {
                return ((string)(this["LastGoodMicroM5IPAddress"]));
            }
            set {
                this["LastGoodMicroM5IPAddress"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IgnoreTimeErrorOnMicroM5 {
            get {
                return ((bool)(this["IgnoreTimeErrorOnMicroM5"]));
            }
            set {
                this["IgnoreTimeErrorOnMicroM5"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IgnoreTimeErrorOnMicroMarque3s {
            get {
                return ((bool)(this["IgnoreTimeErrorOnMicroMarque3s"]));
            }
            set {
                this["IgnoreTimeErrorOnMicroMarque3s"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IgnoreTimeErrorOnOutOfParlour {
            get {
                return ((bool)(this["IgnoreTimeErrorOnOutOfParlour"]));
            }
            set {
                this["IgnoreTimeErrorOnOutOfParlour"] = value;
            }
        }
    }
}
