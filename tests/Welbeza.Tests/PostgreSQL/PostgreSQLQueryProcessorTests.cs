using System;
using System.Xml;
using Welbeza;
using Welbeza.DataAccessLayer;
using Xunit;

namespace Welbeza.Tests.PostgreSQL
{
    /// <summary>
    /// The PostgreSQL plug-in driven through DataManager against the tenant that
    /// Welbeza.DataAccessLayer/PostgreSQLQueryProcessor/setup-tenant.sh lays out
    /// (WELBEZA_TEST_TENANT, default WelbezaTest, in WELBEZA_HOME, default /opt/welbeza/). Without
    /// that tenant and database these tests fail. They point "Installed Path" at that folder while
    /// they run, in the collection of the other tests that set it.
    /// </summary>
    [Collection(DataAccessLayer.TestInstallation.Collection)]
    public class PostgreSQLQueryProcessorTests : InfrastructureEngine.DatabaseTenant
    {
        private static string NewID()
        {
            ulong uID = 0;
            ALCommon.GenerateUniqueID(ref uID);
            return (uID % 1000000000000UL).ToString();
        }

        private static string Value(string ID, string Name, int Order)
        {
            return "<NAMEDHIERARCHYVALUE><NAMEDHIERARCHYID>" + ID + "</NAMEDHIERARCHYID><NAME>" + Name + "</NAME><PARENTID>0</PARENTID>"
                + "<OBSOLETE>FALSE</OBSOLETE><NOOFCHILDREN>0</NOOFCHILDREN><DEFAULTORDER>" + Order + "</DEFAULTORDER><PATH>" + ID + "</PATH></NAMEDHIERARCHYVALUE>";
        }

        private static string Read(DataManager Manager, string ID)
        {
            string sOutput = null;
            Assert.Null(Manager.DataProvider.AddClause("NAMEDHIERARCHYID", OMFieldDataType.BIG_INT, OMOperator.EQUAL_TO, ID, OMConjunction.And));
            Assert.Null(Manager.DataProvider.ReadRecord("NAMEDHIERARCHYVALUE", "ALOM_NAMEDHIERARCHY", null, ref sOutput));
            return sOutput ?? "";
        }

        [Fact]
        public void CreateReadUpdateDeleteThroughClauses()
        {
            DataManager objManager = new DataManager(Tenant);
            string sID = NewID(), sSecond = NewID();
            try
            {
                Assert.IsType<PostgreSQLQueryProcessor>(objManager.DataProvider);
                Assert.Null(objManager.DataProvider.CreateRecord("ALOM_NAMEDHIERARCHY", Value(sID, "O'Brien", 2)));
                Assert.Null(objManager.DataProvider.CreateRecord("ALOM_NAMEDHIERARCHY", Value(sSecond, "Alpha", 1)));

                XmlDocument objDoc = new XmlDocument();
                objDoc.LoadXml(Read(objManager, sID));
                Assert.Equal("O'Brien", objDoc.SelectSingleNode("NAMEDHIERARCHYVALUE/NAME").InnerText);

                // An IN list and a sort: the values come back in DEFAULTORDER.
                string sAll = null;
                Assert.Null(objManager.DataProvider.AddClause("NAMEDHIERARCHYID", OMFieldDataType.INT, OMOperator.IN, "(" + sID + "," + sSecond + ")", OMConjunction.NONE));
                Assert.Null(objManager.DataProvider.AddSortClause("DEFAULTORDER", "ALOM_NAMEDHIERARCHY", "ASC", null));
                Assert.Null(objManager.DataProvider.ReadAllRecord("NAMEDHIERARCHYVALUE", "ALOM_NAMEDHIERARCHY", null, ref sAll));
                objDoc.LoadXml(sAll);
                XmlNodeList objNames = objDoc.SelectNodes("NAMEDHIERARCHYVALUECOLLECTION/NAMEDHIERARCHYVALUE/NAME");
                Assert.Equal(new[] { "Alpha", "O'Brien" }, new[] { objNames[0].InnerText, objNames[1].InnerText });

                Assert.Null(objManager.DataProvider.AddClause("NAMEDHIERARCHYID", OMFieldDataType.Numeric, OMOperator.Equal, sID, OMConjunction.And));
                Assert.Null(objManager.DataProvider.UpdateRecord("ALOM_NAMEDHIERARCHY", "<NAMEDHIERARCHYVALUE><NAME>Renamed</NAME></NAMEDHIERARCHYVALUE>"));
                objDoc.LoadXml(Read(objManager, sID));
                Assert.Equal("Renamed", objDoc.SelectSingleNode("NAMEDHIERARCHYVALUE/NAME").InnerText);

                Assert.Null(objManager.DataProvider.AddClause("NAMEDHIERARCHYID", OMFieldDataType.BIG_INT, OMOperator.IN, "(" + sID + "," + sSecond + ")", OMConjunction.NONE));
                Assert.Null(objManager.DataProvider.DeleteRecord("ALOM_NAMEDHIERARCHY"));
                Assert.Equal("", Read(objManager, sID));
                objManager.DataProvider.Commit();
            }
            finally
            {
                objManager.Close();
            }
        }

        [Fact]
        public void FailedWriteInTransactionRollsBack()
        {
            string sID = NewID();
            DataManager objManager = new DataManager(Tenant);
            try
            {
                Assert.Null(objManager.DataProvider.CreateRecord("ALOM_NAMEDHIERARCHY", Value(sID, "First", 1)));
                // Same primary key again: the write fails, and the transaction stays usable.
                Assert.NotNull(objManager.DataProvider.CreateRecord("ALOM_NAMEDHIERARCHY", Value(sID, "Again", 1)));
                Assert.NotEqual("", Read(objManager, sID));
                objManager.DataProvider.RollBack();
                Assert.Equal("", Read(objManager, sID));
            }
            finally
            {
                objManager.Close();
            }

            // Work not committed before Close is not kept either.
            objManager = new DataManager(Tenant);
            try
            {
                Assert.Null(objManager.DataProvider.CreateRecord("ALOM_NAMEDHIERARCHY", Value(sID, "Uncommitted", 1)));
            }
            finally
            {
                objManager.Close();
            }
            objManager = new DataManager(Tenant);
            try
            {
                Assert.Equal("", Read(objManager, sID));
            }
            finally
            {
                objManager.Close();
            }
        }
    }
}
