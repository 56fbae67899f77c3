using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.XPath;
using Welbeza.ProcessManager;
using Xunit;

namespace Welbeza.Tests.ProcessManager
{
    public class ProcessCascadeTests
    {
        private const string Process = @"<WORKFLOWPROCESS><WORKFLOWPROCESSID>7</WORKFLOWPROCESSID>
  <PROCESS_ACTIVITY>
    <ACTIVITY><ACTIVITYID>1</ACTIVITYID><STATUS>Completed</STATUS><STARTMODE>AUTOMATIC</STARTMODE></ACTIVITY>
    <ACTIVITY><ACTIVITYID>2</ACTIVITYID><STATUS>New</STATUS><STARTMODE>AUTOMATIC</STARTMODE></ACTIVITY>
    <ACTIVITY><ACTIVITYID>3</ACTIVITYID><STATUS>New</STATUS><STARTMODE>AUTOMATIC</STARTMODE></ACTIVITY>
  </PROCESS_ACTIVITY>
  <PROCESS_TRANSITION>
    <TRANSITION><FROMACTIVITYID>1</FROMACTIVITYID><TOACTIVITYID>2</TOACTIVITYID></TRANSITION>
    <TRANSITION><FROMACTIVITYID>2</FROMACTIVITYID><TOACTIVITYID>3</TOACTIVITYID></TRANSITION>
  </PROCESS_TRANSITION></WORKFLOWPROCESS>";

        private static XPathNavigator ProcessNode() =>
            new XPathDocument(new StringReader(Process)).CreateNavigator().SelectSingleNode("WORKFLOWPROCESS");

        [Fact]
        public void StartNextActivitiesChangesTheStateOfTheSuccessorOnly()
        {
            // With no object-manager store behind it, ChangeActivityState fails on its data call
            // and reports the activity it was asked to change: the cascade reached activity 2.
            ProcessManagerClass manager = new ProcessManagerClass(1, "English", "NoSuchTenant");
            MethodInfo start = typeof(ProcessManagerClass).GetMethod("StartNextActivities", BindingFlags.NonPublic | BindingFlags.Instance);
            string error = (string)start.Invoke(manager, new object[] { 1UL, ProcessNode() });
            Assert.NotNull(error);
            Assert.Contains("<ERRORCODE>ACTIVITY_MODIFICATION_FAILED</ERRORCODE>", error);
            Assert.Contains("<ADDITIONALINFO><ACTIVITYID>2</ACTIVITYID></ADDITIONALINFO>", error);
            Assert.DoesNotContain("<ACTIVITYID>3</ACTIVITYID>", error);
        }

        [Fact]
        public void ManualSuccessorIsNotStarted()
        {
            string manual = Process.Replace("<ACTIVITYID>2</ACTIVITYID><STATUS>New</STATUS><STARTMODE>AUTOMATIC", "<ACTIVITYID>2</ACTIVITYID><STATUS>New</STATUS><STARTMODE>MANUAL");
            XPathNavigator node = new XPathDocument(new StringReader(manual)).CreateNavigator().SelectSingleNode("WORKFLOWPROCESS");
            MethodInfo start = typeof(ProcessManagerClass).GetMethod("StartNextActivities", BindingFlags.NonPublic | BindingFlags.Instance);
            Assert.Null(start.Invoke(new ProcessManagerClass(1, "English", "NoSuchTenant"), new object[] { 1UL, node }));
        }
    }

    /// <summary>The cascade on the PostgreSQL tenant of setup-tenant.sh, with the process manager's types of schema.sql.</summary>
    [Collection(DataAccessLayer.TestInstallation.Collection)]
    public class ProcessCascadeDatabaseTests : InfrastructureEngine.DatabaseTenant
    {
        static string Activity(ulong id, string status) =>
            "<ACTIVITY><ACTIVITYID>" + id + "</ACTIVITYID><ACTIVITYNAME>Step</ACTIVITYNAME><STATUS>" + status + "</STATUS><STARTMODE>AUTOMATIC</STARTMODE></ACTIVITY>";

        [Fact]
        public void CompletingAnActivityStartsItsSuccessorInTheDatabase()
        {
            ulong process = NewID(), first = NewID(), second = NewID(), transition = NewID();
            string input = "<INPUTXML><OPERATION><OBJECTNAME>ENTITY</OBJECTNAME><METHOD>CREATEDATA</METHOD><PARAM Name=\"INPUTXML\"><WORKFLOWPROCESS><WORKFLOWPROCESSID>" + process +
                "</WORKFLOWPROCESSID><STATUS>Active</STATUS><PROCESS_ACTIVITY TYPE='RELATION'>" + Activity(first, "Active") + Activity(second, "New") + "</PROCESS_ACTIVITY>" +
                "<PROCESS_TRANSITION TYPE='RELATION'><TRANSITION><TRANSITIONID>" + transition + "</TRANSITIONID><FROMACTIVITYID>" + first + "</FROMACTIVITYID><TOACTIVITYID>" + second +
                "</TOACTIVITYID></TRANSITION></PROCESS_TRANSITION></WORKFLOWPROCESS></PARAM></OPERATION></INPUTXML>";
            Framework.OMInterface om = new Framework.OMInterface(101, "en-US", Tenant);
            string error = om.Execute(ref input);
            Assert.True(string.IsNullOrEmpty(error), error);

            error = new ProcessManagerClass(101, "en-US", Tenant).ActivityStatusChanged(first.ToString(), "Active", "Completed", false);
            Assert.True(error == null, error);

            string output = null;
            Assert.Null(om.GetHierarchialData("<SEARCH><TARGETOBJECT>ACTIVITY</TARGETOBJECT><TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE><AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>" +
                "<TARGETENTITY><SELECTLIST><EXPRESSION><FIELDNAME>STATUS</FIELDNAME><ALIAS>STATUS</ALIAS></EXPRESSION></SELECTLIST><FILTERLIST><FILTER><EXPRESSION>ACTIVITYID</EXPRESSION>" +
                "<OPERATOR>EQUALTO</OPERATOR><EXPRESSIONVALUE>" + second + "</EXPRESSIONVALUE></FILTER></FILTERLIST></TARGETENTITY></SEARCH>", ref output));
            Assert.Contains("<STATUS>Active</STATUS>", output);
        }
    }
}
