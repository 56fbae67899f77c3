namespace Welbeza.WebServices.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost/ALArtworkProducerWS/ALArtworkProducerWS.asmx")]
        public string AL_WSReferences_ALArtworkProducerWS_ALArtworkProducerWS {
            get {
                return ((string)(this["AL_WSReferences_ALArtworkProducerWS_ALArtworkProducerWS"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost/ALCampaignManagerWS/ALCampaignManagerWS.asmx")]
        public string AL_WSReferences_ALCampaignManagerWS_ALCampaignManagerWS {
            get {
                return ((string)(this["AL_WSReferences_ALCampaignManagerWS_ALCampaignManagerWS"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost/ALDAMWS/ALDAMWS.asmx")]
        public string AL_WSReferences_ALDAMWS_ALDAMWS {
            get {
                return ((string)(this["AL_WSReferences_ALDAMWS_ALDAMWS"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost/ALTMSWS/ALTMSWS.asmx")]
        public string AL_WSReferences_ALTMSWS_ALTMSWS {
            get {
                return ((string)(this["AL_WSReferences_ALTMSWS_ALTMSWS"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost/ALCMSWS/ALCMSWS.asmx")]
        public string CaltaLio_ALCMSWS_ALCMSWS {
            get {
                return ((string)(this["CaltaLio_ALCMSWS_ALCMSWS"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost/ALDashboardWS/ALDashboardWS.asmx")]
        public string CaltaLio_ALDashboardWS_ALDashboardWS {
            get {
                return ((string)(this["CaltaLio_ALDashboardWS_ALDashboardWS"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost/ALICMService/ALICMService.asmx")]
        public string CaltaLio_ALICMService_ALICMService {
            get {
                return ((string)(this["CaltaLio_ALICMService_ALICMService"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost/ALStrategicPlannerWS/ALStrategicPlannerWS.asmx")]
        public string CaltaLio_ALStrategicPlannerWS_ALStrategicPlannerWS {
            get {
                return ((string)(this["CaltaLio_ALStrategicPlannerWS_ALStrategicPlannerWS"]));
            }
        }
    }
}
