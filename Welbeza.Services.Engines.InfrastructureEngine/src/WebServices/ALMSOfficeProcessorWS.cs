//------------------------------------------------------------------------------
// Client proxy of the MS Office processor web service (ALMSOfficeProcessorWS), in the
// style wsdl.exe generates; only the operations that the infrastructure and report engines call.
//------------------------------------------------------------------------------

namespace Welbeza.WebServices.ALMSOfficeProcessorWS
{
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name = "ALMSOfficeProcessorWSSoap", Namespace = "http://tempuri.org/")]
    public partial class ALMSOfficeProcessorWS : System.Web.Services.Protocols.SoapHttpClientProtocol
    {
        public ALMSOfficeProcessorWS()
        {
            this.Url = "http://localhost/ALMSOfficeProcessorWS/ALMSOfficeProcessorWS.asmx";
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetExcelRecordCountForFacetSeries", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetExcelRecordCountForFacetSeries(string FacetSeriesConfigXML, ref string AutoGenerateAndListCollectionXML)
        {
            object[] results = this.Invoke("GetExcelRecordCountForFacetSeries", new object[] {
                        FacetSeriesConfigXML,
                        AutoGenerateAndListCollectionXML});
            AutoGenerateAndListCollectionXML = ((string)(results[1]));
            return ((string)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ImportExcelForFacetSeries", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ImportExcelForFacetSeries(string FacetSeriesConfigXML, string AutoGenerateAndListCollectionXML, ref string FileCollectionXML)
        {
            object[] results = this.Invoke("ImportExcelForFacetSeries", new object[] {
                        FacetSeriesConfigXML,
                        AutoGenerateAndListCollectionXML,
                        FileCollectionXML});
            FileCollectionXML = ((string)(results[1]));
            return ((string)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GenerateImportExcelTemplateForFacetSeries", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GenerateImportExcelTemplateForFacetSeries(string ConfigFilePath, ref string FileCollectionXML)
        {
            object[] results = this.Invoke("GenerateImportExcelTemplateForFacetSeries", new object[] {
                        ConfigFilePath,
                        FileCollectionXML});
            FileCollectionXML = ((string)(results[1]));
            return ((string)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GenerateImportExcelTemplateForEntity", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GenerateImportExcelTemplateForEntity(string ConfigFilePath, ref string FileCollectionXML)
        {
            object[] results = this.Invoke("GenerateImportExcelTemplateForEntity", new object[] {
                        ConfigFilePath,
                        FileCollectionXML});
            FileCollectionXML = ((string)(results[1]));
            return ((string)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GenerateExcelForFacetSeries", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GenerateExcelForFacetSeries(string ConfigFilePath, string DataFilePath, out string FileCollectionXML)
        {
            object[] results = this.Invoke("GenerateExcelForFacetSeries", new object[] {
                        ConfigFilePath,
                        DataFilePath});
            FileCollectionXML = ((string)(results[1]));
            return ((string)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GeneratePDFFromMHtml", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GeneratePDFFromMHtml(string MHtmlFilePath, string PDFFilePath)
        {
            object[] results = this.Invoke("GeneratePDFFromMHtml", new object[] {
                        MHtmlFilePath,
                        PDFFilePath});
            return ((string)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GenerateExcelFromMHtml", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GenerateExcelFromMHtml(string MHtmlFilePath, string ExcelFilePath)
        {
            object[] results = this.Invoke("GenerateExcelFromMHtml", new object[] {
                        MHtmlFilePath,
                        ExcelFilePath});
            return ((string)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ExportCrystalReportDataToExcel", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ExportCrystalReportDataToExcel(string FolderPath, string ExcelReceiverPath)
        {
            object[] results = this.Invoke("ExportCrystalReportDataToExcel", new object[] {
                        FolderPath,
                        ExcelReceiverPath});
            return ((string)(results[0]));
        }
    }
}
