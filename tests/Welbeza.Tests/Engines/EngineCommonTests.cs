using System;
using System.Reflection;
using System.Xml;
using Welbeza;
using Welbeza.Services.Engines;
using Xunit;

namespace Welbeza.Tests.Engines
{
    public class EngineCommonTests
    {
        static XmlDocument Load(string xml)
        {
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc;
        }

        [Fact]
        public void OperationQueue_BuildsTheOperationXmlForOMInterfaceExecute()
        {
            var queue = new OperationQueue(true);
            var op = new Operation("ENTITY", "UPDATEDATA");
            op.AddParameter("INPUTXML", "<NEXTID><NEXTID>501</NEXTID></NEXTID>");
            queue.AddOperation(op);

            var doc = Load(queue.Xml);
            Assert.Equal("True", doc.SelectSingleNode("INPUTXML/TRANSACTION").InnerText);
            Assert.Equal("ENTITY", doc.SelectSingleNode("INPUTXML/OPERATION/OBJECTNAME").InnerText);
            Assert.Equal("UPDATEDATA", doc.SelectSingleNode("INPUTXML/OPERATION/METHOD").InnerText);
            Assert.Equal("501", doc.SelectSingleNode("INPUTXML/OPERATION/PARAM[@Name='INPUTXML']/NEXTID/NEXTID").InnerText);
        }

        [Fact]
        public void SearchHelper_BuildsSearchXmlFromFilters()
        {
            var search = new SearchHelper(1, "en-US", "Tenant1");
            Assert.Null(search.Init("ASSET", OMErrorObjectType.Entity, "NAME", OMSortOrder.DESC, false, 10, false));
            Assert.Null(search.AddFilter("NAME", OMOperator.LIKE, "a<b", false, null));

            var filterDoc = (XmlDocument)typeof(SearchHelper)
                .GetField("FilterXMLDocument", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(search);
            var filter = filterDoc.SelectSingleNode("//FILTER");
            Assert.Equal("NAME", filter.SelectSingleNode("FIELDNAME").InnerText);
            Assert.Equal("LIKE", filter.SelectSingleNode("OPERATOR").InnerText);
            Assert.Equal("a<b", filter.SelectSingleNode("FIELDVALUE").InnerText);
            Assert.Contains("DESC", filterDoc.OuterXml);
        }

        [Fact]
        public void SearchHelper_Init_RejectsATargetThatIsNeitherEntityNorFacet()
        {
            var search = new SearchHelper(1, "en-US", "Tenant1");
            Assert.Equal("INVALID TARGET OBJECT TYPE", search.Init("ASSET", OMErrorObjectType.ASSOCIATION, "NAME", OMSortOrder.ASC, false, 0, false));
        }

        [Fact]
        public void ALEngineError_CollectsErrorsWithTheOMErrorAsInnerError()
        {
            var omError = new OMError(OMErrorCodes.ASSEMBLY_NOT_FOUND, "Association Not Found", OMErrorObjectType.ASSOCIATION, "ASSOCIATION");
            var errors = new ALEngineError();
            Assert.Null(errors.ErrorCollectionXML);

            Assert.True(errors.AppendError("ENGINECOMMON_CART_COPYFAILED", "Cart", "CopyToCart", null, omError.Serialize()));

            var doc = Load(errors.ErrorCollectionXML);
            Assert.Equal("ENGINECOMMON_CART_COPYFAILED", doc.SelectSingleNode("//ERROR/ERRORCODE").InnerText);
            Assert.Equal("Cart.CopyToCart", doc.SelectSingleNode("//ERROR/FUNCTIONNAME").InnerText);
            Assert.Equal("ERROR", doc.SelectSingleNode("//ERROR/ERRORTYPE").InnerText);
            Assert.Equal("Association Not Found", doc.SelectSingleNode("//ERROR/INNERERROR/ERROR/MESSAGE").InnerText);
        }

        [Fact]
        public void ALEngineError_PrepareExceptionXML_AddsEncodedStackTrace()
        {
            string xml;
            try { throw new InvalidOperationException("bad <value>"); }
            catch (Exception ex) { xml = ALEngineError.PrepareExceptionXML(ex); }

            var doc = Load(xml);
            Assert.Equal("bad <value>", doc.SelectSingleNode("ERROR/MESSAGE").InnerText);
            Assert.Contains("PrepareExceptionXML_AddsEncodedStackTrace", doc.SelectSingleNode("ERROR/STACKTRACE").InnerText);
            Assert.Equal("STACKTRACE", doc.DocumentElement.LastChild.Name);
        }

        [Fact]
        public void ServiceError_TransformOMErrorXML_DropsInternalFields()
        {
            var omError = new OMError(OMErrorCodes.ASSEMBLY_NOT_FOUND, "Association Not Found", OMErrorObjectType.ASSOCIATION, "ASSOCIATION");
            var doc = Load(new ServiceError().TransformOMErrorXML(omError.Serialize()));

            Assert.Equal("Association Not Found", doc.SelectSingleNode("ERROR/MESSAGE").InnerText);
            Assert.Null(doc.SelectSingleNode("ERROR/ERRORCODE"));
            Assert.Null(doc.SelectSingleNode("ERROR/MACHINENAME"));
        }

        [Fact]
        public void ServiceError_TransformOMErrorXML_ReportsXmlWithoutErrorRoot()
        {
            var doc = Load(new ServiceError().TransformOMErrorXML("<OTHER/>"));
            Assert.Equal("Object Manager error XML not proper.", doc.SelectSingleNode("ERROR/MESSAGE").InnerText);
            Assert.Equal("OM_ERROR", doc.SelectSingleNode("ERROR/ERRORTYPE").InnerText);
        }
    }
}
