namespace Cyrofen.MyDVDApp.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        private void SettingChangingEventHandler(object sender, global::System.Configuration.SettingChangingEventArgs e) {
        }
        
        private void SettingsSavingEventHandler(object sender, global::System.ComponentModel.CancelEventArgs e) {
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool isFirstLaunch {
            get {
                return ((bool)(this["isFirstLaunch"]));
            }
            set {
                this["isFirstLaunch"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowProjectSelectionPage {
            get {
                return ((bool)(this["ShowProjectSelectionPage"]));
            }
            set {
                this["ShowProjectSelectionPage"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("16x9")]
        public string DefaultProjectAspect {
            get {
                return ((string)(this["DefaultProjectAspect"]));
            }
            set {
                this["DefaultProjectAspect"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("c12_BlueSilver.dmsd")]
        public string DefaultProjectTheme {
            get {
                return ((string)(this["DefaultProjectTheme"]));
            }
            set {
                this["DefaultProjectTheme"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int LastProjectType {
            get {
                return ((int)(this["LastProjectType"]));
            }
            set {
                this["LastProjectType"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("16x9")]
        public string LastProjectAspectRatio {
            get {
                return ((string)(this["LastProjectAspectRatio"]));
            }
            set {
                this["LastProjectAspectRatio"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Magic")]
        public string LastWorkPageView {
            get {
                return ((string)(this["LastWorkPageView"]));
            }
            set {
                this["LastWorkPageView"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool EnableAutoSave {
            get {
                return ((bool)(this["EnableAutoSave"]));
            }
            set {
                this["EnableAutoSave"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastOpenedOrSavedProject {
            get {
                return ((string)(this["LastOpenedOrSavedProject"]));
            }
            set {
                this["LastOpenedOrSavedProject"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DefaultSavedProjectFolder4NewProject {
            get {
                return ((string)(this["DefaultSavedProjectFolder4NewProject"]));
            }
            set {
                this["DefaultSavedProjectFolder4NewProject"] = value;
            }
        }
    }
}
