using System;
using System.Data;
using System.Linq;
using Welbeza.DataAccessLayer;
using Welbeza.Services.Engines;
using Welbeza.Services.Engines.InfrastructureEngine;
using Xunit;

namespace Welbeza.Tests.PostgreSQL
{
    /// <summary>
    /// The jobs of the engines and the object manager that rest on the PostgreSQL plug-in and the
    /// tenant's schema, run through ObjectManagerClass on the tenant of setup-tenant.sh.
    /// </summary>
    [Collection(DataAccessLayer.TestInstallation.Collection)]
    public class QueryProcessorJobTests : InfrastructureEngine.DatabaseTenant
    {
        static string Op(string objectName, string method, string parameters) =>
            "<OPERATION><OBJECTNAME>" + objectName + "</OBJECTNAME><METHOD>" + method + "</METHOD>" + parameters + "</OPERATION>";

        static string Param(string name, string value) => "<PARAM Name=\"" + name + "\">" + value + "</PARAM>";

        static string Execute(ulong user, params string[] operations)
        {
            string input = "<INPUTXML>" + string.Concat(operations) + "</INPUTXML>";
            return new ObjectManagerClass(user, "en-US", Tenant, false).Execute(ref input) ?? "";
        }

        static string Search(ulong user, string search)
        {
            string output = null;
            Assert.Equal("", new ObjectManagerClass(user, "en-US", Tenant, false).GetHierarchialData(search, ref output) ?? "");
            return output;
        }

        static string Grant(ulong id, ulong typeID, ulong user, string privilege) => Op("AUTHORIZATION", "CREATE", Param("INPUTXML", "<AUTHORIZATION><OBJECTINSTANCE><OBJECTID>" + id +
            "</OBJECTID><OBJECTTYPE>ENTITY</OBJECTTYPE><OBJECTTYPEID>" + typeID + "</OBJECTTYPEID><ACCESSCONTROLLIST><ACCESSCONTROLENTRY><ACCESSORTYPE>USER</ACCESSORTYPE><ACCESSORID>" +
            user + "</ACCESSORID><PRIVILEGENAME>" + privilege + "</PRIVILEGENAME></ACCESSCONTROLENTRY></ACCESSCONTROLLIST></OBJECTINSTANCE></AUTHORIZATION>"));

        /// <summary>An entity type DOCnnn (DOCID, NAME, ISSUED a date, SCAN a file); returns its name, ID and the SCAN field's schema ID.</summary>
        static (string Name, ulong TypeID, ulong ScanSchemaID) CreateDocType()
        {
            ulong typeID = NewID(), scan = NewID();
            string Field(string name, string type, ulong schemaID) => "<FIELD><SCHEMAID>" + schemaID + "</SCHEMAID><OBJECTTYPEID>" + typeID + "</OBJECTTYPEID><OBJECTTYPE>ENTITY</OBJECTTYPE><FIELDNAME>" +
                name + "</FIELDNAME><FIELDTYPE>" + type + "</FIELDTYPE><FIELDSIZE>255</FIELDSIZE><ISMANDATORY>FALSE</ISMANDATORY><ISPRIMARYKEY>" + (name == "DOCID" ? "TRUE" : "FALSE") + "</ISPRIMARYKEY><ISNAMEDHIERARCHY>FALSE</ISNAMEDHIERARCHY></FIELD>";
            Assert.Equal("", Execute(101, Op("ENTITYTYPE", "CREATE", Param("INPUTXML", "<TYPE><TYPEID>" + typeID + "</TYPEID><TYPENAME>DOC" + typeID + "</TYPENAME><PRIMARYKEY>DOCID</PRIMARYKEY><FIELDCOLLECTION>" +
                Field("DOCID", "INTEGER", NewID()) + Field("NAME", "STRING", NewID()) + Field("ISSUED", "DATETIME", NewID()) + Field("SCAN", "FILE", scan) + "</FIELDCOLLECTION></TYPE>"))));
            return ("DOC" + typeID, typeID, scan);
        }

        static string Doc(string type, ulong id, string name) => Op("ENTITY", "CREATE", Param("INPUTXML", "<" + type + "><DOCID>" + id + "</DOCID><NAME>" + name + "</NAME></" + type + ">"));

        static string DocSearch(string type, string filters, string fields) => "<SEARCH><TARGETOBJECT>" + type + "</TARGETOBJECT><TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE><AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>" +
            "<TARGETENTITY><FILTERLIST>" + filters + "</FILTERLIST><SELECTLIST>" + fields + "</SELECTLIST></TARGETENTITY></SEARCH>";

        static string Filter(string field, string op, string value) =>
            "<FILTER><EXPRESSION>" + field + "</EXPRESSION><OPERATOR>" + op + "</OPERATOR><EXPRESSIONVALUE>" + value + "</EXPRESSIONVALUE><ISCASESENSITIVE>False</ISCASESENSITIVE></FILTER>";

        [Fact]
        public void NewIdSeriesIsCreatedAndStepped()
        {
            // The series is not there yet: the search must say so with an empty collection.
            string name = "S" + NewID(), number = null;
            var engine = new InfrastructureEngineClass(0, 101, "en-US", Tenant);
            string input = "<NEXTIDCOLLECTION><NEXTID><OBJECTIDSERIESNAME>" + name + "</OBJECTIDSERIESNAME><PREFIX>P</PREFIX><DELIMITER>-</DELIMITER><INITIALVALUE>5</INITIALVALUE>" +
                "<INCREAMENTBY>1</INCREAMENTBY><NEXTID>5</NEXTID></NEXTID></NEXTIDCOLLECTION>";
            Assert.Null(engine.SetObjectIDSeries(ref input));
            Assert.Null(engine.GetNextIDInSeries(name, ref number));
            Assert.Equal("P-5", number);
            Assert.Null(engine.GetNextIDInSeries(name, ref number));
            Assert.Equal("P-6", number);
        }

        [Fact]
        public void EachUserHasACartOfItsOwn()
        {
            ulong first = CreateUser("c" + NewID(), ""), second = CreateUser("c" + NewID(), ""), relation = NewID();
            string cart = "CART_USER" + relation;
            Assert.Equal("", Execute(101, Op("RELATION", "ASSOCIATETYPE", Param("INPUTXML", "<RELATIONSHIPTYPE><RELATIONSHIPTYPEID>" + relation + "</RELATIONSHIPTYPEID><RELATIONSHIPNAME>" + cart +
                "</RELATIONSHIPNAME><RELATIONSHIPTYPE>ASSOCIATION</RELATIONSHIPTYPE><CONTAINERTYPE>ENTITY</CONTAINERTYPE><CONTAINERTYPEID>3002</CONTAINERTYPEID><CONTAINSTYPE>ENTITY</CONTAINSTYPE><CONTAINSTYPEID>1</CONTAINSTYPEID></RELATIONSHIPTYPE>"))));
            string Content(ulong user) => "<CARTCONTENT><" + cart + "><USER><USERID>" + user + "</USERID></USER></" + cart + "></CARTCONTENT>";

            // Both users copy into their cart, made on the first copy.
            Assert.Null(new Cart(first, "en-US", Tenant).CopyToCart(Content(first)));
            Assert.Null(new Cart(second, "en-US", Tenant).CopyToCart(Content(second)));
            string pasted;
            Assert.Null(new Cart(first, "en-US", Tenant).PasteFromCart(Content(first), out pasted));
            Assert.Contains("<USERID>" + first + "</USERID>", pasted);
            Assert.DoesNotContain("<USERID>" + second + "</USERID>", pasted);

            Assert.Null(new Cart(second, "en-US", Tenant).ClearFromCart("<CARTCONTENT><" + cart + "/></CARTCONTENT>"));
            Assert.Null(new Cart(first, "en-US", Tenant).PasteFromCart(Content(first), out pasted));
            Assert.Contains("<USERID>" + first + "</USERID>", pasted);
        }

        [Fact]
        public void ConfigurationsAreReadBySeveralNames()
        {
            string category = "C" + NewID(), configurations = "";
            foreach (string name in new[] { "First", "Second", "Third" })
            {
                string input = "<CONFIGURATIONCOLLECTION><CONFIGURATION><CONFIGCATEGORY>" + category + "</CONFIGCATEGORY><CONFIGNAME>" + name + "</CONFIGNAME><CONFIGVALUE>" + name +
                    " value</CONFIGVALUE></CONFIGURATION></CONFIGURATIONCOLLECTION>";
                Assert.Null(new ALConfiguration(101, "en-US", Tenant).CreateConfiguration(ref input));
            }
            string names = "<CONFIGURATIONCOLLECTION><CONFIGURATION><CONFIGCATEGORY>" + category + "</CONFIGCATEGORY><CONFIGNAME>First</CONFIGNAME></CONFIGURATION>" +
                "<CONFIGURATION><CONFIGCATEGORY>" + category + "</CONFIGCATEGORY><CONFIGNAME>Third</CONFIGNAME></CONFIGURATION></CONFIGURATIONCOLLECTION>";
            Assert.Null(new ALConfiguration(101, "en-US", Tenant).ReadConfigurations(ref names, out configurations));
            Assert.Contains("<CONFIGNAME>First</CONFIGNAME>", configurations);
            Assert.Contains("<CONFIGNAME>Third</CONFIGNAME>", configurations);
            Assert.DoesNotContain("Second", configurations);
        }

        [Fact]
        public void ConfigurationsAreDeletedUnlessTheUserIsDenied()
        {
            string category = "C" + NewID();
            string Create(string name)
            {
                string input = "<CONFIGURATIONCOLLECTION><CONFIGURATION><CONFIGCATEGORY>" + category + "</CONFIGCATEGORY><CONFIGNAME>" + name + "</CONFIGNAME><CONFIGVALUE>25</CONFIGVALUE></CONFIGURATION></CONFIGURATIONCOLLECTION>";
                Assert.Null(new ALConfiguration(101, "en-US", Tenant).CreateConfiguration(ref input));
                return System.Xml.Linq.XElement.Parse(input).Descendants("CONFIGURATIONID").First().Value;
            }
            string Read()
            {
                string names = "<CONFIGURATIONCOLLECTION><CONFIGURATION><CONFIGCATEGORY>" + category + "</CONFIGCATEGORY><CONFIGNAME>SMTPHOST</CONFIGNAME></CONFIGURATION>" +
                    "<CONFIGURATION><CONFIGCATEGORY>" + category + "</CONFIGCATEGORY><CONFIGNAME>SMTPPORT</CONFIGNAME></CONFIGURATION>" +
                    "<CONFIGURATION><CONFIGCATEGORY>" + category + "</CONFIGCATEGORY><CONFIGNAME>SMTPUSER</CONFIGNAME></CONFIGURATION></CONFIGURATIONCOLLECTION>", configurations;
                Assert.Null(new ALConfiguration(101, "en-US", Tenant).ReadConfigurations(ref names, out configurations));
                return configurations ?? "";
            }
            Create("SMTPHOST");
            string port = Create("SMTPPORT"), user = Create("SMTPUSER");
            string delete = "<CONFIGURATIONCOLLECTION><CONFIGURATION><CONFIGURATIONID>" + port + "</CONFIGURATIONID></CONFIGURATION></CONFIGURATIONCOLLECTION>";

            ulong denied = CreateUser("d" + NewID(), "");
            Assert.Equal("", Execute(101, Grant(ulong.Parse(port), 3003, denied, "DENY")));
            Assert.Contains("Access Denied", new ALConfiguration(denied, "en-US", Tenant).DeleteConfiguration(ref delete));
            Assert.Contains("<CONFIGNAME>SMTPPORT</CONFIGNAME>", Read());

            Assert.Null(new ALConfiguration(101, "en-US", Tenant).DeleteConfiguration(ref delete));
            Assert.Null(new InfrastructureEngineClass(0, 101, "en-US", Tenant).DeleteEntityInstances("<ENTITYCOLLECTION><ENTITY EntityInstanceID=\"" + user + "\" EntityName=\"CONFIGURATION\"/></ENTITYCOLLECTION>"));
            string left = Read();
            Assert.Contains("<CONFIGNAME>SMTPHOST</CONFIGNAME>", left);
            Assert.DoesNotContain("SMTPPORT", left);
            Assert.DoesNotContain("SMTPUSER", left);
        }

        [Fact]
        public void DatesInPartsAreWrittenAndFilesOfFileFieldsAreSearched()
        {
            var t = CreateDocType();
            ulong doc = NewID();
            Assert.Equal("", Execute(101, Op("ENTITY", "CREATE", Param("INPUTXML", "<" + t.Name + "><DOCID>" + doc + "</DOCID><NAME>Scan</NAME><ISSUED><DAY>5</DAY><MONTH>3</MONTH><YEAR>2024</YEAR>" +
                "<HOUR>10</HOUR><MINUTE>30</MINUTE><SECOND>0</SECOND></ISSUED></" + t.Name + ">"))));
            DataManager manager = new DataManager(Tenant);
            try
            {
                Assert.Null(manager.DataProvider.CreateRecord("ALFS_FILE", "<FILE><FILEID>" + NewID() + "</FILEID><OBJECTID>" + doc + "</OBJECTID><SCHEMAID>" + t.ScanSchemaID + "</SCHEMAID><NAME>scan.pdf</NAME></FILE>"));
                manager.DataProvider.Commit();
            }
            finally
            {
                manager.Close();
            }
            string output = Search(101, DocSearch(t.Name, Filter("DOCID", "EQUALTO", doc.ToString()),
                "<EXPRESSION><FIELDNAME>ISSUED</FIELDNAME></EXPRESSION><EXPRESSION><FIELDNAME FileRequired='YES'>SCAN</FIELDNAME></EXPRESSION>"));
            Assert.Contains("<ISSUED><DAY>5</DAY><MONTH>3</MONTH><YEAR>2024</YEAR><HOUR>10</HOUR><MINUTE>30</MINUTE><SECOND>0</SECOND></ISSUED>", output);
            Assert.Contains("<FILESYSTEM><FILE>", output);
            Assert.Contains("<NAME>scan.pdf</NAME>", output);
            Assert.Contains("<FIELDNAME>SCAN</FIELDNAME>", output);
        }

        [Fact]
        public void BatchUpdateAndStartsWithSearches()
        {
            var t = CreateDocType();
            ulong a = NewID(), b = NewID();
            Assert.Equal("", Execute(101, Doc(t.Name, a, @"Root\A\x"), Doc(t.Name, b, @"Root\AB")));
            string Batch(string authorization) => Op("ENTITY", "BATCHUPDATE", Param("INPUTXML", "<ENTITYCOLLECTION ForbidPartialBatchUpdate='TRUE' AuthorizationRequired='" + authorization + "'><" + t.Name +
                "><FILTERLIST>" + Filter("NAME", "STARTSWITH", @"Root\A\") + "</FILTERLIST><NAME>Moved</NAME></" + t.Name + "></ENTITYCOLLECTION>"));

            // With the access check, a record the user is denied leaves every record unchanged.
            ulong denied = CreateUser("d" + NewID(), "");
            Assert.Equal("", Execute(101, Grant(a, t.TypeID, denied, "DENY")));
            Assert.Contains("ACM_WRITE_DENIED", Execute(denied, Batch("TRUE")));
            // The default rule's DELETE for everyone includes WRITE.
            Assert.Equal("", Execute(101, Batch("TRUE")));

            DataSet result = null;
            Assert.Equal("", new ObjectManagerClass(101, "en-US", Tenant, false).GetHierarchialData(DocSearch(t.Name, Filter("NAME", "STARTSWITH", "Mov") + Filter("NAME", "STARTSWITH", "Root"),
                "<EXPRESSION><FIELDNAME>NAME</FIELDNAME></EXPRESSION>").Replace("<TARGETENTITY>", "<TARGETENTITY><SORTLIST><SORTEXPRESSION><SORTORDER>ASC</SORTORDER><COLUMNNAME>NAME</COLUMNNAME></SORTEXPRESSION></SORTLIST>"), ref result) ?? "");
            DataTable table = result.Tables[0];
            Assert.Equal(new[] { "Moved", @"Root\AB" }, new[] { table.Rows[0][t.Name + "$NAME"], table.Rows[1][t.Name + "$NAME"] });
            // MAXRESULTSIZE keeps the first of the rows that the filters keep.
            Assert.Contains("<NAME>Moved</NAME>", Search(101, DocSearch(t.Name, Filter("NAME", "STARTSWITH", "Mov"), "<EXPRESSION><FIELDNAME>NAME</FIELDNAME></EXPRESSION>")
                .Replace("<TARGETENTITY>", "<MAXRESULTSIZE>1</MAXRESULTSIZE><TARGETENTITY>")));
        }

        [Fact]
        public void WriteAccessIsCheckedOnEveryOperationOfAQueue()
        {
            var t = CreateDocType();
            ulong doc = NewID(), writer = CreateUser("w" + NewID(), ""), denied = CreateUser("d" + NewID(), ""), reader = CreateUser("r" + NewID(), "");
            // Everyone's DELETE from the default rule is revoked: the grants below are the document's rights.
            Assert.Equal("", Execute(101, Doc(t.Name, doc, "Open"), Op("AUTHORIZATION", "REVOKE", Param("INPUTXML", "<REVOKELIST><OBJECT><ID>" + doc + "</ID><ACCESSOR><ID>500</ID></ACCESSOR></OBJECT></REVOKELIST>")),
                Grant(doc, t.TypeID, writer, "WRITE"), Grant(doc, t.TypeID, denied, "DENY"), Grant(doc, t.TypeID, reader, "READ")));
            string Update(string name) => Op("ENTITY", "UPDATE", Param("INPUTXML", "<" + t.Name + "><DOCID>" + doc + "</DOCID><NAME>" + name + "</NAME></" + t.Name + ">"));

            Assert.Contains("Access Denied", Execute(denied, Update("Denied")));
            Assert.Contains("Access Denied", Execute(denied, Op("ENTITY", "DELETE", Param("ENTITYID", doc.ToString()) + Param("ENTITYTYPENAME", t.Name))));
            Assert.Contains("Access Denied", Execute(reader, Update("Read")));
            Assert.Contains("Access Denied", Execute(reader, Op("ENTITY", "DELETE", Param("ENTITYID", doc.ToString()) + Param("ENTITYTYPENAME", t.Name))));
            Assert.Contains("<NAME>Open</NAME>", Search(101, DocSearch(t.Name, Filter("DOCID", "EQUALTO", doc.ToString()), "<EXPRESSION><FIELDNAME>NAME</FIELDNAME></EXPRESSION>")));
            Assert.Equal("", Execute(writer, Update("First"), Update("Second")));
            Assert.Contains("<NAME>Second</NAME>", Search(101, DocSearch(t.Name, Filter("DOCID", "EQUALTO", doc.ToString()), "<EXPRESSION><FIELDNAME>NAME</FIELDNAME></EXPRESSION>")));
        }

        [Fact]
        public void DeletingAContainerLeavesWhatItOnlyReferencesAndTakesItsFacetLinks()
        {
            ulong owner = CreateUser("o" + NewID(), ""), user = CreateUser("f" + NewID(), ""), schedule = NewID(), facet = NewID();
            Assert.Equal("", Execute(101, Grant(user, 1, 101, "DELETE"),
                Op("ENTITY", "CREATEDATA", Param("INPUTXML", "<SCHEDULEDREPORTDETAILS><SCHEDREPORTID>" + schedule + "</SCHEDREPORTID><SCHRPT_OWNER TYPE=\"RELATION\">" + owner + "</SCHRPT_OWNER></SCHEDULEDREPORTDETAILS>")),
                Op("FACET", "CREATE", Param("INPUTXML", "<USERPERSONALIZATION><USERPERSONALIZATIONID>" + facet + "</USERPERSONALIZATIONID></USERPERSONALIZATION>")),
                // The link in the form EFAssociation.Associate documents: no ASSOCIATIONID, no PARENTID.
                Op("RELATION", "ASSOCIATEENTITYFACET", Param("INPUTXML", "<ENTITYFACETASSOCIATION><ENTITYID>" + user + "</ENTITYID><ENTITYTYPEID>1</ENTITYTYPEID><FACETID>" + facet +
                    "</FACETID><FACETTYPEID>4</FACETTYPEID><RELATIONSHIPTYPEID>43</RELATIONSHIPTYPEID></ENTITYFACETASSOCIATION>"))));

            Assert.Equal("", Execute(101, Op("ENTITY", "DELETE", Param("ENTITYID", schedule.ToString()) + Param("ENTITYTYPENAME", "SCHEDULEDREPORTDETAILS")),
                Op("ENTITY", "DELETE", Param("ENTITYID", user.ToString()) + Param("ENTITYTYPENAME", "USER"))));
            DataManager manager = new DataManager(Tenant);
            try
            {
                bool exists = false;
                Assert.Null(manager.DataProvider.AddClause("USERID", OMFieldDataType.BIG_INT, OMOperator.EQUAL, owner.ToString(), OMConjunction.NONE));
                Assert.Null(manager.DataProvider.DoesRecordExist("ALENT_USER", ref exists));
                Assert.True(exists);
                Assert.Null(manager.DataProvider.AddClause("ENTITYID", OMFieldDataType.BIG_INT, OMOperator.EQUAL, user.ToString(), OMConjunction.NONE));
                Assert.Null(manager.DataProvider.DoesRecordExist("ALOM_ASSOENTITYFACET", ref exists));
                Assert.False(exists);
            }
            finally
            {
                manager.Close();
            }
        }
    }
}
