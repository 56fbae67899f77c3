// Client proxy of the ALUtilityWS.asmx web service, in the style of a generated "Web Reference".
// The hot-fix data migration only declares a field of this type and calls no operation, so the
// proxy holds none.
namespace Welbeza.WebServices.ALUtilityWS {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="UtilitySoap", Namespace="Welbeza.WebServices")]
    public partial class Utility : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public Utility() {
            this.Url = "http://localhost/ALServices/ALUtilityWS.asmx";
        }
    }
}
