using System.Configuration;
using Localization;

namespace App.Connections {
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.6.0.0")]
    public sealed class AppSettings : ApplicationSettingsBase {
        
        private static AppSettings defaultInstance = ((AppSettings)(System.Configuration.ApplicationSettingsBase.Synchronized(new AppSettings())));
        
        public AppSettings() {
        }
        
        private void SettingChangingEventHandler(object sender, SettingChangingEventArgs e) {
        }
        
        private void SettingsSavingEventHandler(object sender, System.ComponentModel.CancelEventArgs e) {
        }
        
        public static AppSettings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string BoxillaIPAddress {
            get {
                return ((string)(this[StringTable.GetString745()]));
            }
            set {
                this[StringTable.GetString745()] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string EmeraldUserName {
            get {
                return ((string)(this[StringTable.GetString746()]));
            }
            set {
                this[StringTable.GetString746()] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool RememberEmeraldCredentials {
            get {
                return ((bool)(this[StringTable.GetString747()]));
            }
            set {
                this[StringTable.GetString747()] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string password {
            get {
                return ((string)(this[StringTable.GetString748()]));
            }
            set {
                this[StringTable.GetString748()] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool SmartSizing {
            get {
                return ((bool)(this[StringTable.GetString749()]));
            }
            set {
                this[StringTable.GetString749()] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Auto")]
        public string WindowResolution {
            get {
                return ((string)(this[StringTable.GetString750()]));
            }
            set {
                this[StringTable.GetString750()] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool UpgradeRequired {
            get {
                return ((bool)(this[StringTable.GetString751()]));
            }
            set {
                this[StringTable.GetString751()] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool localMouse {
            get {
                return ((bool)(this[StringTable.GetString752()]));
            }
            set {
                this[StringTable.GetString752()] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool autoLogIn {
            get {
                return ((bool)(this[StringTable.GetString753()]));
            }
            set {
                this[StringTable.GetString753()] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ActivateAutoLogIn {
            get {
                return ((bool)(this[StringTable.GetString754()]));
            }
            set {
                this[StringTable.GetString754()] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool autoConnect {
            get {
                return ((bool)(this[StringTable.GetString755()]));
            }
            set {
                this[StringTable.GetString755()] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool AspectLock {
            get {
                return ((bool)(this[StringTable.GetString756()]));
            }
            set {
                this[StringTable.GetString756()] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ConnectionLaunchMsg {
            get {
                return ((bool)(this[StringTable.GetString757()]));
            }
            set {
                this[StringTable.GetString757()] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool audioMute {
            get {
                return ((bool)(this[StringTable.GetString758()]));
            }
            set {
                this[StringTable.GetString758()] = value;
            }
        }
    }
}
