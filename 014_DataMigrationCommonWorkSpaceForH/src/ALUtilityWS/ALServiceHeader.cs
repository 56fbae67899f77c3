// SOAP header class of the ALUtilityWS.asmx proxy, in the style of a generated "Web Reference".
// The hot-fix data migration only declares a field of this type and sets no member.
namespace Welbeza.WebServices.ALUtilityWS {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3053")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="Welbeza.WebServices")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="Welbeza.WebServices", IsNullable=false)]
    public partial class ALServiceHeader : System.Web.Services.Protocols.SoapHeader {
    }
}
