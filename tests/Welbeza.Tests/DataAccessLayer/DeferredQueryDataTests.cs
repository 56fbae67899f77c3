using System.Linq;
using Welbeza.DataAccessLayer;
using Xunit;

namespace Welbeza.Tests.DataAccessLayer
{
    public class DeferredQueryDataTests
    {
        static string Assembly(int id, int container) =>
            "<ASSEMBLY><ASSEMBLYID>" + id + "</ASSEMBLYID><CONTAINERID>" + container + "</CONTAINERID><CONTAINERTYPEID>7</CONTAINERTYPEID>" +
            "<CONTAINSID>" + (id + 100) + "</CONTAINSID><CONTAINSTYPEID>8</CONTAINSTYPEID><TYPE>ENTITY</TYPE>" +
            "<RELATIONSHIPTYPE>CHILD</RELATIONSHIPTYPE><RELATIONSHIPTYPEID>3</RELATIONSHIPTYPEID></ASSEMBLY>";

        [Fact]
        public void RecordsCreatedRowsHandsPendingOnesOutOnceAndCleansUp()
        {
            var data = new DeferredQueryData();
            Assert.Null(data.AddRecordInAssemblyTable(DeferredQueryDataOperationType.NEW, Assembly(1, 10)));
            Assert.Null(data.AddRecordInAssemblyTable(DeferredQueryDataOperationType.NEW, Assembly(2, 20)));
            Assert.Null(data.AddRecordInAssemblyTable(DeferredQueryDataOperationType.NEW, Assembly(3, 10)));

            string xml = null;
            Assert.Null(data.GetCreatedRecordsFromAssemblyTable("CONTAINERID=10", true, ref xml));
            Assert.Contains("<ASSEMBLYID>1</ASSEMBLYID>", xml);
            Assert.DoesNotContain("<ASSEMBLYID>2</ASSEMBLYID>", xml);
            // One ASSEMBLY per row, as Authorization reads each linked CONTAINSID from its own element.
            var doc = new System.Xml.XmlDocument();
            doc.LoadXml(xml);
            Assert.Equal(new[] { "101", "103" }, doc.SelectNodes("ASSEMBLYCOLLECTION/ASSEMBLY/CONTAINSID[1]").Cast<System.Xml.XmlNode>().Select(n => n.InnerText).ToArray());

            string again = null;
            data.GetCreatedRecordsFromAssemblyTable("CONTAINERID=10", true, ref again);
            Assert.Null(again);

            Assert.Null(data.PerformCleanup());
            string afterCleanup = null;
            data.GetCreatedRecordsFromAssemblyTable("CONTAINERID=20", false, ref afterCleanup);
            Assert.Null(afterCleanup);
        }

        [Fact]
        public void RecordsDeletedAssociations()
        {
            var data = new DeferredQueryData();
            data.AddRecordInAssoEntityFacetTable("<ENTITYFACETASSOCIATION><ASSOCIATIONID>5</ASSOCIATIONID><ENTITYID>1</ENTITYID><ENTITYTYPEID>2</ENTITYTYPEID>" +
                "<FACETID>3</FACETID><FACETTYPEID>4</FACETTYPEID><PARENTID>0</PARENTID><RELATIONSHIPTYPEID>6</RELATIONSHIPTYPEID></ENTITYFACETASSOCIATION>");
            bool deleted = false;
            Assert.Null(data.IsAssociationDeleted(DeferredQueryDataTableName.ASSOCIATION, "ENTITYID=1", ref deleted));
            Assert.True(deleted);
            string ids = null;
            data.GetAssociationIdForDeletedRecords(DeferredQueryDataTableName.ASSOCIATION, "FACETID=3", ref ids);
            Assert.Equal("(5)", ids);
        }

        [Fact]
        public void BadRowComesBackAsOMError()
        {
            OMError error = new DeferredQueryData().AddRecordInAssemblyTable(DeferredQueryDataOperationType.NEW, "<ASSEMBLY><ASSEMBLYID>x</ASSEMBLYID></ASSEMBLY>");
            Assert.NotNull(error);
            Assert.Equal(OMErrorType.ERRORTYPE_CRITICAL, error.ErrorType);
            Assert.Contains("<ERRORTYPE>EXCEPTION</ERRORTYPE>", error.Serialize());
        }
    }
}
