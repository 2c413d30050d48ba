namespace zaltaNia.DvrmsToolbox.DTBVideoEditor {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
    internal sealed class VESettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static VESettings defaultInstance = ((VESettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new VESettings())));
        
        public static VESettings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("MPC - Audio Decoder Filter (zaltania)")]
        public string AC3Filter {
            get {
                return ((string)(this["AC3Filter"]));
            }
            set {
                this["AC3Filter"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("MPC - Audio Decoder Filter (zaltania)")]
        public string DTSFilter {
            get {
                return ((string)(this["DTSFilter"]));
            }
            set {
                this["DTSFilter"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("MPC - Audio Decoder Filter (zaltania)")]
        public string FLACFilter {
            get {
                return ((string)(this["FLACFilter"]));
            }
            set {
                this["FLACFilter"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string MKVFilter {
            get {
                return ((string)(this["MKVFilter"]));
            }
            set {
                this["MKVFilter"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("MPC - Mpeg Splitter (Gabest)")]
        public string MPEGPSFilter {
            get {
                return ((string)(this["MPEGPSFilter"]));
            }
            set {
                this["MPEGPSFilter"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("MPC - Mpeg Splitter (Gabest)")]
        public string MPEGTSFilter {
            get {
                return ((string)(this["MPEGTSFilter"]));
            }
            set {
                this["MPEGTSFilter"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("MPC - Video decoder (zaltania)")]
        public string H264Filter {
            get {
                return ((string)(this["H264Filter"]));
            }
            set {
                this["H264Filter"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("MPC - Video decoder (zaltania)")]
        public string VC1Filter {
            get {
                return ((string)(this["VC1Filter"]));
            }
            set {
                this["VC1Filter"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("MPC - MPEG-2 Video Decoder (Gabest)")]
        public string MPEGFilter {
            get {
                return ((string)(this["MPEGFilter"]));
            }
            set {
                this["MPEGFilter"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Resize {
            get {
                return ((bool)(this["Resize"]));
            }
            set {
                this["Resize"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int CropLeft {
            get {
                return ((int)(this["CropLeft"]));
            }
            set {
                this["CropLeft"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int CropRight {
            get {
                return ((int)(this["CropRight"]));
            }
            set {
                this["CropRight"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int CropTop {
            get {
                return ((int)(this["CropTop"]));
            }
            set {
                this["CropTop"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int CropBottom {
            get {
                return ((int)(this["CropBottom"]));
            }
            set {
                this["CropBottom"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("320")]
        public int TargetWidth {
            get {
                return ((int)(this["TargetWidth"]));
            }
            set {
                this["TargetWidth"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("240")]
        public int TargetHeight {
            get {
                return ((int)(this["TargetHeight"]));
            }
            set {
                this["TargetHeight"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("MKV")]
        public string TargetContainer {
            get {
                return ((string)(this["TargetContainer"]));
            }
            set {
                this["TargetContainer"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Native")]
        public string TargetVideoFormat {
            get {
                return ((string)(this["TargetVideoFormat"]));
            }
            set {
                this["TargetVideoFormat"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Native")]
        public string TargetAudioFormat {
            get {
                return ((string)(this["TargetAudioFormat"]));
            }
            set {
                this["TargetAudioFormat"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string InputFolder {
            get {
                return ((string)(this["InputFolder"]));
            }
            set {
                this["InputFolder"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string OutputFolder {
            get {
                return ((string)(this["OutputFolder"]));
            }
            set {
                this["OutputFolder"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string XvidFilter {
            get {
                return ((string)(this["XvidFilter"]));
            }
            set {
                this["XvidFilter"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool NeedsUpgrade {
            get {
                return ((bool)(this["NeedsUpgrade"]));
            }
            set {
                this["NeedsUpgrade"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool UseCutlist {
            get {
                return ((bool)(this["UseCutlist"]));
            }
            set {
                this["UseCutlist"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PrxPath {
            get {
                return ((string)(this["PrxPath"]));
            }
            set {
                this["PrxPath"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double Framerate {
            get {
                return ((double)(this["Framerate"]));
            }
            set {
                this["Framerate"] = value;
            }
        }
    }
}
