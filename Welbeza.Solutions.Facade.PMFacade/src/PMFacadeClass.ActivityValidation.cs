/*
 * Checks and repairs every Activity of one XPDL WorkflowProcess node, comparing it with the whole
 * input XPDL, the existing package definitions and the registered cost units. Problems go to
 * FoundError or FoundWarning. Missing or unsupported values are overwritten with defaults in a
 * private copy of the process. The single method walks each activity in a fixed order: name, id,
 * start and end flags, StartMode, FinishMode, end event, graphics, implementation (manual task,
 * subflow or web service), and simulation information. After the loop it checks that at least one
 * start activity exists. The four flags passed by ref are only ever set to true, and the caller
 * receives the edited copy through the ref process node.
 */
using System;
using System.Text;
using System.Xml;
using Welbeza.Solutions.Facade.CommonFacade;
using System.Net;
using System.Web.Services.Protocols;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Web.Services;

using System.Xml.Serialization;

#region Framework Solutions

using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.Solutions.Facade.TMSFacade;
using System.Web;
using Welbeza.Solutions.Facade.UGMFacade;
using System.Diagnostics;
#endregion

namespace Welbeza.Solutions.Facade.PMFacade
{
    public partial class PMFacadeClass : BaseFacade
    {
		 
	/// <summary>
	/// IsError and IsWarning are paired with IsCurrentProcError and IsCurrentProcWarning. Every
	/// failing check sets one pair together, and nothing here sets any of them back to false, so a
	/// true value passed in is still true on return. ExistingPackDefRootNode may be null, and then
	/// the duplicate-id and package-ref lookups are skipped or treated as not found.
	/// str_ProcessFinishMode is copied verbatim into the StartMode of end activities. InputXPDL
	/// must be the full document text, because subflow targets are looked up in it by
	/// WorkflowProcess Id.
	/// </summary>
	private void ValidateActiviites(ref bool IsError, ref bool IsWarning, XmlNode ExistingPackDefRootNode, XmlNode ExistingCostUnitRootNode, ref XmlNode InputXPDLProcNode, string ProcessName, string str_ProcessFinishMode, string InputXPDL, ref bool IsCurrentProcError, ref bool IsCurrentProcWarning)
   {
       // Root element of the private copy of the process; every query and edit below goes through
       // this copy, and it becomes the caller's node at the end.
       XmlNode InputXPDLProcNdTmp = null;
       XmlNode ActivitiesNd = null;
       XmlNode ActivityNd = null;
       XmlNode ActivityIDNd = null;
       XmlNode StartActivityNd = null;
       XmlNode StartModeNd = null;
       XmlNode FinishModeNd = null;
       XmlNode EventNd = null;
       XmlNode EndEventNd = null;
       XmlNode NodeGraphicsInfosNd = null;
       XmlNode NodeGraphicsInfoNd = null;
       XmlNode CoordinatesNd = null;
       XmlNode ImplementationTaskManualNd = null;
       XmlNode ImplementationSubflowNd = null;
       XmlNode TaskServiceNd = null;
       XmlNode PerformersTagNd = null;
       XmlNode CostUnitTagNd = null;
       XmlNode CountTagNd = null;
       XmlNode SimulationInformationNd = null;
       XmlNode InstantiationTagNd = null;
       XmlNode ExtendedAttributesNd = null;
       XmlAttribute AttributeNd = null;

       // A single list variable is reused for every XPath lookup: existing activity ids, duplicate
       // ids in this process, participants, cost units and local subflow targets. Each use
       // overwrites the previous result, so a value must be read before the next query runs.
       XmlNodeList ActivityNodeLst = null;
       XmlNodeList ParticipantNdLst = null;
       XmlNodeList PackageIdNdLst = null;
       XmlNodeList CostUnitNodeLst = null;
       XmlNodeList ExistingActivityIDNdLst = null;

       // Message builders are created for one message, read once and then set to null, so none of
       // them carries text from one check into the next.
       StringBuilder ErrorMessage = null;
       StringBuilder WarningMessage = null;
       StringBuilder ActivityIDStringBuilder = null;

       XmlDocument DocInputXPDLProcess = null;
       XmlDocument DocInputXPDL = null;
       String ActivityName = null;
       String ActivityIDString = null;
       String WorkFlowProcessId = null;
       String PerformerId = null;
       String PerformerCostUnit = null;
       String InstantiationTag = null;
       // Set to true by any activity in the loop and never reset inside it, so it ends true if at
       // least one Activity has StartActivity="true" in any letter case.
       Boolean IsStartActivityAvailable = false;
       // Recomputed for every activity from its EndActivity attribute. It drives the StartMode
       // choice and the 30-by-30 default size.
       Boolean IsEndActivity = false;
       XmlNode ImplementationNd = null;
       XmlNode PackageRefNd = null;
       XmlNode IdNd = null;
       XmlNode WorkFlowProcessNd = null;
       XmlNode WebServiceOperationNd = null;
       XmlNode ServiceNd = null;

       XmlNodeList ActualParametersLstNd = null;
       XmlNode DataFieldNds = null;
       XmlNode SubFlowDataFieldNds = null;
       String ActualParameterIDString = null;
       XmlNode DataFieldNd = null;
       // Set when an ActualParameter has no matching DataField, and cleared again right after its
       // warning is reported, so each missing parameter gets exactly one warning.
       Boolean IsMissingDataField = false;
       XmlNode ParentNd = null;
       // Records whether the subflow target was found inside the input XPDL itself. Only when it
       // stays false is the PackageRef checked against existing package definitions.
       Boolean bPkgRefFoundInXPDLProcess = false;
       String PackageIDString = null;
       // Placeholder values for the localized message lookups. Each key is added, used once, and
       // the dictionary is cleared at once. StringDictionary.Add throws on a duplicate key, so a
       // leftover ACTIVITYNAME would make the next Add of that key fail.
       StringDictionary requestDictionary = null;
       StringDictionary resultDictionary = null;

       try
       {
           DocInputXPDLProcess = new XmlDocument();
           DocInputXPDL = new XmlDocument();
           resultDictionary = new StringDictionary();
           requestDictionary = new StringDictionary();
           // The process node is reparsed from its OuterXml into its own XmlDocument. Every
           // rewrite below (StartMode, FinishMode, sizes, removed performers and parameters)
           // therefore lands on this copy. The caller sees the edits only because the ref
           // parameter is pointed at the copy's root just before the try block ends.
           DocInputXPDLProcess.LoadXml(InputXPDLProcNode.OuterXml);
           // The whole input XPDL is parsed separately so that subflow references can be resolved
           // against WorkflowProcess elements of sibling processes. Malformed XML makes LoadXml
           // throw, and that exception leaves through the catch below.
           DocInputXPDL.LoadXml(InputXPDL);

           InputXPDLProcNdTmp = DocInputXPDLProcess.DocumentElement;
           // The process-level DataFields element of the copy. It is later handed to the
           // web-service check; subflow parameters are instead matched against the DataFields of
           // the caller's node.
           DataFieldNds = InputXPDLProcNdTmp.SelectSingleNode("DataFields");
           ActivitiesNd = InputXPDLProcNdTmp.SelectSingleNode("Activities");
           // Without an Activities element nothing is validated, the missing-start-activity
           // warning is not raised, and the copy still replaces the caller's node.
           if (ActivitiesNd != null)
           {
               ActivityNodeLst = ActivitiesNd.SelectNodes("Activity");
               // Each activity runs through every check below in this order. Errors do not stop
               // the loop, so one activity can report several problems and all activities are
               // always visited.
               foreach (XmlNode ActicitesNdTmp in ActivityNodeLst)
               {
                   // A missing Name attribute and an empty one both report the same not-provided
                   // error. Only the empty case assigns the placeholder name used in later
                   // messages.
                   ActivityNd = ActicitesNdTmp.Attributes.GetNamedItem("Name");
                   if (ActivityNd != null)
                   {
                       // A non-empty name is passed through ALCommon.TrimAndReplaceSpecialChars
                       // before it is used in any message for this activity.
                       if (ActicitesNdTmp.Attributes.GetNamedItem("Name").Value != null && ActicitesNdTmp.Attributes.GetNamedItem("Name").Value != "")
                       {
                           ActivityName = ActicitesNdTmp.Attributes.GetNamedItem("Name").Value;

                           ActivityName = ALCommon.TrimAndReplaceSpecialChars(ActivityName);
                       }
                       else
                       {
                           // The placeholder keeps later warnings readable while the error marks
                           // the process as failed.
                           ActivityName = "No Name";
                           FoundError(Welbeza.Localization.GetString("ALErrorResource", base.TenantName, "ERR_PD_ValidateXPDL_ActivityNameIsNotProvided"), ProcessName);
                           IsError = true;
                           IsCurrentProcError = true;
                       }
                   }
                   else
                   {
                       FoundError(Welbeza.Localization.GetString("ALErrorResource", base.TenantName, "ERR_PD_ValidateXPDL_ActivityNameIsNotProvided"), ProcessName);
                       IsError = true;
                       IsCurrentProcError = true;
                   }

                   // The Id drives two duplicate checks: one against activities already stored in
                   // existing package definitions, and one against the other activities of this
                   // same process.
                   ActivityIDNd = ActicitesNdTmp.Attributes.GetNamedItem("Id");
                   if (ActivityIDNd != null)
                   {
                       ActivityIDString = ActicitesNdTmp.Attributes.GetNamedItem("Id").Value;

                       // Each ACTIVITYID element under the existing package definitions whose text
                       // equals this Id counts as a clash. For example, Id "A1" clashes if any
                       // stored definition already holds an ACTIVITYID "A1". The check is skipped
                       // when no package definitions were supplied.
                       if (ExistingPackDefRootNode != null)
                       {
                           ActivityIDStringBuilder = new StringBuilder();
                           // The raw Id goes through ToXPathLiteral before it is spliced into the
                           // XPath text, so the value does not end the expression early.
                           ActivityIDStringBuilder.AppendFormat("descendant::ACTIVITYID[text()={0}]", ToXPathLiteral(ActivityIDString));
                           ExistingActivityIDNdLst = ExistingPackDefRootNode.SelectNodes(ActivityIDStringBuilder.ToString());
                           ActivityIDStringBuilder = null;
                           // One match is enough to report the already-exists error. The
                           // dictionary is cleared before the Add so that a key left from earlier
                           // cannot collide.
                           if (ExistingActivityIDNdLst.Count > 0)
                           {
                               ErrorMessage = new StringBuilder();
                               resultDictionary.Clear();
                               resultDictionary.Add("ACTIVITYID", ActivityIDString);
                               ErrorMessage.Append(Localization.GetString("ALErrorResource", TenantName, "ERR_PD_ValidateXPDL_ActivityWithActivityIDAlreadyExist", resultDictionary));
                               resultDictionary.Clear();
                               FoundError(ErrorMessage.ToString(), ProcessName);
                               ErrorMessage = null;
                               IsError = true;
                               IsCurrentProcError = true;
                           }
                       }

                       ActivityIDStringBuilder = new StringBuilder();
                       // The search covers the whole copied process document, so the activity
                       // being checked always matches itself once.
                       ActivityIDStringBuilder.AppendFormat("descendant::Activity[@Id = {0}]", ToXPathLiteral(ActivityIDString));
                       ExistingActivityIDNdLst = (DocInputXPDLProcess.SelectNodes(ActivityIDStringBuilder.ToString()));
                       ActivityIDStringBuilder = null;
                       // Only a count above one means a real duplicate. Two activities sharing Id
                       // "A1" give a count of 2, and each of them reports the error when its turn
                       // in the loop comes, so the error appears twice.
                       if (ExistingActivityIDNdLst.Count > 1)
                       {
                           ErrorMessage = new StringBuilder();
                           resultDictionary.Add("ACTIVITYID", ActivityIDString);
                           resultDictionary.Add("PROCESSNAME", ProcessName);
                           ErrorMessage.Append(Localization.GetString("ALErrorResource", TenantName, "ERR_PD_ValidateXPDL_MoreThanOneActivityWithTheActivityIDExistInProcess", resultDictionary));
                           resultDictionary.Clear();
                           FoundError(ErrorMessage.ToString(), ProcessName);
                           ErrorMessage = null;
                           IsError = true;
                           IsCurrentProcError = true;
                       }
                   }
                   else
                   {
                       FoundError(Welbeza.Localization.GetString("ALErrorResource", base.TenantName, "ERR_PD_ValidateXPDL_ActivityIDIsNotProvided"), ProcessName);
                       IsError = true;
                       IsCurrentProcError = true;
                   }

                   StartActivityNd = ActicitesNdTmp.Attributes.GetNamedItem("StartActivity");
                   // StartActivity is compared after ToUpper, so "true", "True" and "TRUE" all
                   // count as a start activity. A missing attribute never does.
                   if (StartActivityNd != null && ActicitesNdTmp.Attributes.GetNamedItem("StartActivity").Value.ToUpper() == "TRUE")
                   {
                       IsStartActivityAvailable = true;
                   }
                   // The value is overwritten for every activity, so the end-activity status of
                   // one activity cannot carry over to the next.
                   if (ActicitesNdTmp.Attributes.GetNamedItem("EndActivity") != null && ActicitesNdTmp.Attributes.GetNamedItem("EndActivity").Value.ToUpper() == "TRUE")
                   {
                       IsEndActivity = true;
                   }
                   else
                   {
                       IsEndActivity = false;
                   }

                   // StartMode handling follows four cases. An unsupported value becomes the
                   // process finish mode for end activities and "Automatic" for the others. A
                   // supported value on an end activity is still replaced by the process finish
                   // mode. A missing value is added with the same two choices. Only a supported
                   // value on a non-end activity is left alone.
                   StartModeNd = ActicitesNdTmp.Attributes.GetNamedItem("StartMode");
                   if (StartModeNd != null)
                   {
                       // Accepted values are MANUAL and AUTOMATIC in any letter case. For example,
                       // "Manual" passes, while "Semi" or an empty string goes to the rewrite
                       // branch.
                       if (ActicitesNdTmp.Attributes.GetNamedItem("StartMode").Value.ToUpper() != "MANUAL" && ActicitesNdTmp.Attributes.GetNamedItem("StartMode").Value.ToUpper() != "AUTOMATIC")
                       {
                           // End activities take their StartMode from the process finish mode
                           // passed in by the caller, not from a fixed default.
                           if (IsEndActivity)
                           {
                               ((XmlElement)ActicitesNdTmp).SetAttribute("StartMode", str_ProcessFinishMode);
                               WarningMessage = new StringBuilder();
                               resultDictionary.Add("ACTIVITYNAME", ActivityName);
                               resultDictionary.Add("PROCESSFINISHMODE", str_ProcessFinishMode);
                               WarningMessage.Append(Localization.GetString("ALErrorResource", TenantName, "ERR_PD_ValidateXPDL_ActivityHasStartModeOtherThanThoseSupportedBySystemItIsSetTo", resultDictionary));
                               resultDictionary.Clear();
                               FoundWarning(Welbeza.Localization.GetString("ALErrorResource", base.TenantName, "ERR_PD_ValidateXPDL_StartModeOtherThanSupported"), WarningMessage.ToString(), ProcessName);
                               WarningMessage = null;
                               IsWarning = true;
                               IsCurrentProcWarning = true;
                           }
                           else
                           {
                               // A non-end activity with an unsupported StartMode is set to
                               // "Automatic", and the warning names the activity.
                               ActicitesNdTmp.Attributes.GetNamedItem("StartMode").Value = "Automatic";
                               WarningMessage = new StringBuilder();
                               resultDictionary.Add("ACTIVITYNAME", ActivityName);
                               WarningMessage.Append(Localization.GetString("ALErrorResource", TenantName, "ERR_PD_ValidateXPDL_ActivityHasStartModeOtherThanThoseSupportedBySystemItIsSetToDefaultOneAutomatic", resultDictionary));
                               resultDictionary.Clear();
                               FoundWarning(Welbeza.Localization.GetString("ALErrorResource", base.TenantName, "ERR_PD_ValidateXPDL_StartModeOtherThanSupported"), WarningMessage.ToString(), ProcessName);
                               WarningMessage = null;
                               IsWarning = true;
                               IsCurrentProcWarning = true;
                           }
                       }
                       else if (IsEndActivity)
                       {
                           ((XmlElement)ActicitesNdTmp).SetAttribute("StartMode", str_ProcessFinishMode);
                           // This runs only when the StartMode is already MANUAL or AUTOMATIC. An
                           // end activity's value is still overwritten with the process finish
                           // mode, so its StartMode always equals that mode.
                           WarningMessage = new StringBuilder();
                           resultDictionary.Add("ACTIVITYNAME", ActivityName);
                           resultDictionary.Add("PROCESSFINISHMODE", str_ProcessFinishMode);
                           WarningMessage.Append(Localization.GetString("ALErrorResource", TenantName, "ERR_PD_ValidateXPDL_ActivityHasStartModeItIsSetToProcessFinishMode", resultDictionary));
                           resultDictionary.Clear();
                           FoundWarning(Welbeza.Localization.GetString("ALErrorResource", base.TenantName, "ERR_PD_ValidateXPDL_EndActivityStartModeChanged"), WarningMessage.ToString(), ProcessName);
                           WarningMessage = null;
                           IsWarning = true;
                           IsCurrentProcWarning = true;
                       }
                   }
                   else
                   {
                       // A missing StartMode is created with SetAttribute. The value follows the
                       // same rule as above: the process finish mode for end activities and
                       // "Automatic" otherwise.
                       if (IsEndActivity)
                       {
                           ((XmlElement)ActicitesNdTmp).SetAttribute("StartMode", str_ProcessFinishMode);
                           WarningMessage = new StringBuilder();
                           resultDictionary.Add("ACTIVITYNAME", ActivityName);
                           resultDictionary.Add("PROCESSFINISHMODE", str_ProcessFinishMode);
                           WarningMessage.Append(Localization.GetString("ALErrorResource", TenantName, "ERR_PD_ValidateXPDL_ActivityDoesNotHaveStartModeItIsSetToProcessFinishMode", resultDictionary));
                           resultDictionary.Clear();
                           FoundWarning(Welbeza.Localization.GetString("ALErrorResource", base.TenantName, "ERR_PD_ValidateXPDL_StartModeNotGiven"), WarningMessage.ToString(), ProcessName);
                           WarningMessage = null;
                           IsWarning = true;
                           IsCurrentProcWarning = true;
                       }
                       else
                       {
                           ((XmlElement)ActicitesNdTmp).SetAttribute("StartMode", "Automatic");
                           // Even the default assignment for an ordinary activity raises a
                           // warning, so a process whose activities omit StartMode gets one
                           // warning per activity.
                           WarningMessage = new StringBuilder();
                           resultDictionary.Add("ACTIVITYNAME", ActivityName);
                           WarningMessage.Append(Localization.GetString("ALErrorResource", TenantName, "ERR_PD_ValidateXPDL_ActivityDoesNotHaveStartModeItIsSetToDefaultOne", resultDictionary));
                           resultDictionary.Clear();
                           FoundWarning(Welbeza.Localization.GetString("ALErrorResource", base.TenantName, "ERR_PD_ValidateXPDL_StartModeNotGiven"), WarningMessage.ToString(), ProcessName);
                           WarningMessage = null;
                           IsWarning = true;
                           IsCurrentProcWarning = true;
                       }
                   }

                   // FinishMode is fixed by the implementation type. Manual tasks and subflows get
                   // "Manual" and service tasks get "Automatic". Any other activity must hold
                   // MANUAL or AUTOMATIC, or it becomes "Automatic".
                   FinishModeNd = ActicitesNdTmp.Attributes.GetNamedItem("FinishMode");
                   if (FinishModeNd != null)
                   {
                       // The TaskManual and SubFlow paths are tested before TaskService, so an
                       // activity holding both kinds of implementation is treated as manual.
                       if (ActicitesNdTmp.SelectSingleNode("Implementation/Task/TaskManual") != null || ActicitesNdTmp.SelectSingleNode("Implementation/SubFlow") != null)
                       {
                           // string.Compare with ignoreCase true means "manual" or "MANUAL"
                           // already counts as Manual and raises no warning. "Automatic" on a
                           // manual task is rewritten to "Manual" with a warning.
                           if (string.Compare(ActicitesNdTmp.Attributes.GetNamedItem("FinishMode").Value, "Manual", true) != 0)
                           {
                               ActicitesNdTmp.Attributes.GetNamedItem("FinishMode").Value = "Manual";
                               WarningMessage = new StringBuilder(50);
                               WarningMessage.Append(ActivityName + Welbeza.Localization.GetString("ALErrorResource", base.TenantName, "ERR_PD_ImpotXPDL_FinishModeSetToManual"));
                               FoundWarning(Welbeza.Localization.GetString("ALErrorResource", base.TenantName, "ERR_PD_ValidateXPDL_FinishModeOtherThanSupported"), WarningMessage.ToString(), ProcessName);
                               WarningMessage = null;
                               IsWarning = true;
                               IsCurrentProcWarning = true;
                           }

                       }
                       else if (ActicitesNdTmp.SelectSingleNode("Implementation/Task/TaskService") != null)
                       {
                           // A service task whose FinishMode is anything but "Automatic" (ignoring
                           // case) is rewritten to "Automatic". For example, "Manual" becomes
                           // "Automatic" with a warning.
                           if (string.Compare(ActicitesNdTmp.Attributes.GetNamedItem("FinishMode").Value, "Automatic", true) != 0)
                           {

                               ActicitesNdTmp.Attributes.GetNamedItem("FinishMode").Value = "Automatic";
                               WarningMessage = new StringBuilder();
                               WarningMessage.Append(ActivityName + Welbeza.Localization.GetString("ALErrorResource", base.TenantName, "ERR_PD_ImpotXPDL_FinishModeSetToAutomatic"));
                               FoundWarning(Welbeza.Localization.GetString("ALErrorResource", base.TenantName, "ERR_PD_ValidateXPDL_FinishModeOtherThanSupported"), WarningMessage.ToString(), ProcessName);

                               WarningMessage = null;
                               IsWarning = true;
                               IsCurrentProcWarning = true;
                           }
                       }
                       else if (ActicitesNdTmp.Attributes.GetNamedItem("FinishMode").Value.ToUpper() != "MANUAL" && ActicitesNdTmp.Attributes.GetNamedItem("FinishMode").Value.ToUpper() != "AUTOMATIC")
                       {
                           // This is reached only for activities with no manual, subflow or
                           // service implementation, such as routing activities, when their
                           // FinishMode is outside the two supported values.
                           ActicitesNdTmp.Attributes.GetNamedItem("FinishMode").Value = "Automatic";
                           WarningMessage = new StringBuilder();
                           resultDictionary.Add("ACTIVITYNAME", ActivityName);
                           WarningMessage.Append(Localization.GetString("ALErrorResource", TenantName, "ERR_PD_ValidateXPDL_ActivityHasFinishModeOtherThanThoseSupportedBySystemItIsSetToDefaultOne", resultDictionary));
                           resultDictionary.Clear();
                           FoundWarning(Welbeza.Localization.GetString("ALErrorResource", base.TenantName, "ERR_PD_ValidateXPDL_FinishModeOtherThanSupported"), WarningMessage.ToString(), ProcessName);
                           WarningMessage = null;
                           IsWarning = true;
                           IsCurrentProcWarning = true;
                       }
                   }
                   else
                   {
                       // A missing FinishMode is reported as a warning in every case. Nothing in
                       // this branch creates the attribute.
                       WarningMessage = new StringBuilder();
                       resultDictionary.Add("ACTIVITYNAME", ActivityName);
                       WarningMessage.Append(Localization.GetString("ALErrorResource", TenantName, "ERR_PD_ValidateXPDL_ActivityDoesNotHaveFinishModeItIsSetToDefaultOne", resultDictionary));
                       resultDictionary.Clear();
                       FoundWarning(Welbeza.Localization.GetString("ALErrorResource", base.TenantName, "ERR_PD_ValidateXPDL_FinishModeNotGiven"), WarningMessage.ToString(), ProcessName);
                       WarningMessage = null;
                       IsWarning = true;
                       IsCurrentProcWarning = true;
                   }

                   EventNd = ActicitesNdTmp.SelectSingleNode("Event");
                   if (EventNd != null)
                   {
                       // An EndEvent child marks the activity as an end activity by adding an
                       // EndActivity="True" attribute. IsEndActivity was already read above, so
                       // this attribute shows up only in the returned XML, not in this activity's
                       // StartMode or size choices.
                       EndEventNd = EventNd.SelectSingleNode("EndEvent");
                       if (EndEventNd != null)
                       {
                           AttributeNd = DocInputXPDLProcess.CreateAttribute("EndActivity");
                           AttributeNd.InnerText = "True";
                           ActicitesNdTmp.Attributes.Append(AttributeNd);
                       }

                   }

                   // Scratch target for every integer TryParse below (width, height, coordinates,
                   // ResponseBreadCrumbs). Its parsed value is only read in the
                   // ResponseBreadCrumbs check.
                   int iCoordinateValue = 0;
                   // Only the first NodeGraphicsInfo under NodeGraphicsInfos is examined; an
                   // activity without one gets a full default graphics block and no message.
                   NodeGraphicsInfosNd = ActicitesNdTmp.SelectSingleNode("NodeGraphicsInfos/NodeGraphicsInfo");
                   if (NodeGraphicsInfosNd != null)
                   {
                       // If either Width or Height is missing, both are overwritten with defaults,
                       // even the one that was present.
                       if (NodeGraphicsInfosNd.Attributes["Width"] == null || NodeGraphicsInfosNd.Attributes["Height"] == null)
                       {
                           WarningMessage = new StringBuilder();
                           resultDictionary.Add("ACTIVITYNAME", ActivityName);
                           WarningMessage.Append(Localization.GetString("ALErrorResource", TenantName, "ERR_PD_ValidateXPDL_ActivityDoesNotHaveHeightWidth", resultDictionary));
                           resultDictionary.Clear();
                           FoundWarning(Welbeza.Localization.GetString("ALErrorResource", base.TenantName, "ERR_PD_ValidateXPDL_ActivityHeightWidthSetToDefault"), WarningMessage.ToString(), ActivityName);
                           IsWarning = true;
                           IsCurrentProcWarning = true;
                           WarningMessage = null;
                           // Start and end activities get a 30 by 30 box and every other activity
                           // gets 150 by 80. For example, an ordinary task missing Height but
                           // having Width "200" ends up 150 wide and 80 high.
                           if (ActicitesNdTmp.Attributes.GetNamedItem("StartActivity").Value.ToUpper() == "TRUE" || IsEndActivity)
                           {
                               ((XmlElement)NodeGraphicsInfosNd).SetAttribute("Width", "30");
                               ((XmlElement)NodeGraphicsInfosNd).SetAttribute("Height", "30");
                           }
                           else
                           {
                               ((XmlElement)NodeGraphicsInfosNd).SetAttribute("Width", "150");
                               ((XmlElement)NodeGraphicsInfosNd).SetAttribute("Height", "80");
                           }

                           // When sizes were defaulted and no Coordinates element exists, one is
                           // added at position (10, 10) so the coordinate check below finds it.
                           if (NodeGraphicsInfosNd.SelectSingleNode("Coordinates") == null)
                           {
                               CoordinatesNd = DocInputXPDLProcess.CreateElement("Coordinates");
                               ((XmlElement)CoordinatesNd).SetAttribute("XCoordinate", "10");
                               ((XmlElement)CoordinatesNd).SetAttribute("YCoordinate", "10");
                               NodeGraphicsInfosNd.AppendChild(CoordinatesNd);
                           }
                       }
                       else
                       {
                           // When both sizes are present they are only checked to be Int32 values.
                           // A value such as "12.5" or "wide" raises a warning but is not
                           // replaced.
                           if (NodeGraphicsInfosNd.Attributes["Width"] != null && !Int32.TryParse(NodeGraphicsInfosNd.Attributes["Width"].Value, out iCoordinateValue))
                           {
                               WarningMessage = new StringBuilder();
                               resultDictionary.Add("ACTIVITYNAME", ActivityName);
                               WarningMessage.AppendFormat(Localization.GetString("ALErrorResource", TenantName, "ERR_PD_ValidateXPDL_ActivityWidthIsNotInteger", resultDictionary));
                               resultDictionary.Clear();
                               FoundWarning(Welbeza.Localization.GetString("ALErrorResource", base.TenantName, "ERR_PD_ValidateXPDL_WidthShouldBeAnInteger"), WarningMessage.ToString(), ActivityName);
                               WarningMessage = null;
                               IsWarning = true;
                               IsCurrentProcWarning = true;
                           }
                           if (NodeGraphicsInfosNd.Attributes["Height"] != null && !Int32.TryParse(NodeGraphicsInfosNd.Attributes["Height"].Value, out iCoordinateValue))
                           {
                               WarningMessage = new StringBuilder();
                               resultDictionary.Add("ACTIVITYNAME", ActivityName);
                               WarningMessage.AppendFormat(Localization.GetString("ALErrorResource", TenantName, "ERR_PD_ValidateXPDL_ActivityHeightIsNotInteger", resultDictionary));
                               resultDictionary.Clear();
                               FoundWarning(Welbeza.Localization.GetString("ALErrorResource", base.TenantName, "ERR_PD_ValidateXPDL_HeightShouldBeAnInteger"), WarningMessage.ToString(), ActivityName);
                               WarningMessage = null;
                               IsWarning = true;
                               IsCurrentProcWarning = true;
                           }
                       }
                       // Coordinates are looked up again because the defaulting branch above may
                       // have just created them.
                       CoordinatesNd = NodeGraphicsInfosNd.SelectSingleNode("Coordinates");
                       if (CoordinatesNd != null)
                       {
                           // Missing X or Y is an error, not a warning, and the activity is not
                           // given a default position. An activity with no Coordinates element at
                           // all passes this check silently.
                           if (CoordinatesNd.Attributes["XCoordinate"] == null || CoordinatesNd.Attributes["YCoordinate"] == null)
                           {
                               FoundError(Welbeza.Localization.GetString("ALErrorResource", base.TenantName, "ERR_PD_ValidateXPDL_XYCoordinatesForActivityNotProvided"), ActivityName);
                               IsError = true;
                               IsCurrentProcError = true;
                           }
                           else
                           {
                               // Both coordinates are present at this point, so only their format
                               // is checked. Each non-integer value reports its own warning and is
                               // left unchanged.
                               if (CoordinatesNd.Attributes["XCoordinate"] != null && !Int32.TryParse(CoordinatesNd.Attributes["XCoordinate"].Value, out iCoordinateValue))
                               {
                                   WarningMessage = new StringBuilder();
                                   resultDictionary.Add("ACTIVITYNAME", ActivityName);
                                   WarningMessage.Append(Localization.GetString("ALErrorResource", TenantName, "ERR_PD_ValidateXPDL_ActivityXCoordinateIsNotInteger", resultDictionary));
                                   resultDictionary.Clear();
                                   FoundWarning(Welbeza.Localization.GetString("ALErrorResource", base.TenantName, "ERR_PD_ValidateXPDL_XCoordinateShouldBeAnInteger"), WarningMessage.ToString(), ActivityName);
                                   WarningMessage = null;
                                   IsWarning = true;
                                   IsCurrentProcWarning = true;
                               }
                               if (CoordinatesNd.Attributes["YCoordinate"] != null && !Int32.TryParse(CoordinatesNd.Attributes["YCoordinate"].Value, out iCoordinateValue))
                               {
                                   WarningMessage = new StringBuilder();
                                   resultDictionary.Add("ACTIVITYNAME", ActivityName);
                                   WarningMessage.Append(Localization.GetString("ALErrorResource", TenantName, "ERR_PD_ValidateXPDL_ActivityYCoordinateIsNotInteger", resultDictionary));
                                   resultDictionary.Clear();
                                   FoundWarning(Welbeza.Localization.GetString("ALErrorResource", base.TenantName, "ERR_PD_ValidateXPDL_YCoordinateShouldBeAnInteger"), WarningMessage.ToString(), ActivityName);
                                   WarningMessage = null;
                                   IsWarning = true;
                                   IsCurrentProcWarning = true;
                               }
                           }

                       }
                   }
                   else
                   {
                       // create a NodeGraphicsInfosNd, NodeGraphicsInfoNd and add to Activity node with default values, but no warning or error
                       NodeGraphicsInfosNd = DocInputXPDLProcess.CreateElement("NodeGraphicsInfos");
                       // The created structure is NodeGraphicsInfos containing NodeGraphicsInfo
                       // containing Coordinates, with the same size defaults as above and position
                       // (10, 10).
                       ActicitesNdTmp.AppendChild(NodeGraphicsInfosNd);
                       NodeGraphicsInfoNd = DocInputXPDLProcess.CreateElement("NodeGraphicsInfo");
                       NodeGraphicsInfosNd.AppendChild(NodeGraphicsInfoNd);
                       // This reads the StartActivity attribute directly, unlike the earlier check
                       // that first tests the attribute for null.
                       if (ActicitesNdTmp.Attributes.GetNamedItem("StartActivity").Value.ToUpper() == "TRUE" || IsEndActivity)
                       {
                           ((XmlElement)NodeGraphicsInfoNd).SetAttribute("Width", "30");
                           ((XmlElement)NodeGraphicsInfoNd).SetAttribute("Height", "30");
                       }
                       else
                       {
                           ((XmlElement)NodeGraphicsInfoNd).SetAttribute("Width", "150");
                           ((XmlElement)NodeGraphicsInfoNd).SetAttribute("Height", "80");
                       }

                       // New activities created this way always get position (10, 10), so several
                       // defaulted activities share the same spot.
                       CoordinatesNd = DocInputXPDLProcess.CreateElement("Coordinates");
                       ((XmlElement)CoordinatesNd).SetAttribute("XCoordinate", "10");
                       ((XmlElement)CoordinatesNd).SetAttribute("YCoordinate", "10");
                       NodeGraphicsInfoNd.AppendChild(CoordinatesNd);
                   }

                   // Without an Implementation element the activity skips every implementation
                   // check, including the unsupported-type error at the end.
                   ImplementationNd = ActicitesNdTmp.SelectSingleNode("Implementation");
                   if (ImplementationNd != null)
                   {
                       ImplementationTaskManualNd = ImplementationNd.SelectSingleNode("Task/TaskManual");
                       ImplementationSubflowNd = ImplementationNd.SelectSingleNode("SubFlow");
                       // All three implementation kinds are looked up first. The if/else chain
                       // below then picks exactly one, in the order TaskManual, SubFlow,
                       // TaskService.
                       TaskServiceNd = ImplementationNd.SelectSingleNode("Task/TaskService");
                       #region Task/TaskManual
                       // Manual tasks are checked for performers (participant, cost unit, count)
                       // and then for their ResponseBreadCrumbs extended attribute.
                       if (ImplementationTaskManualNd != null)
                       {
                           PerformersTagNd = ImplementationTaskManualNd.SelectSingleNode("Performers");
                           if (PerformersTagNd != null)
                           {
                               CountTagNd = null;
                               String performerName = null;
                               ParticipantNdLst = PerformersTagNd.SelectNodes("Performer");
                               // A Performers element with no Performer children gets a warning
                               // asking for manual selection. A manual task with no Performers
                               // element at all gets no performer message.
                               if (ParticipantNdLst.Count > 0)
                               {
                                   foreach (XmlNode PerformerTagInactivityTmp in ParticipantNdLst)
                                   {
                                       performerName = String.Empty;
                                       // The performer's text content is its participant Id.
                                       // performerName is reset for each performer so the name of
                                       // one cannot appear in another's message.
                                       PerformerId = PerformerTagInactivityTmp.InnerText;

                                       #region Check PerformerId exists in participant list

                                       ActivityIDStringBuilder = new StringBuilder();
                                       // Participants are searched anywhere in the copied process
                                       // document, and the first match supplies the
                                       // ParticipantType used as the performer name.
                                       ActivityIDStringBuilder.AppendFormat("descendant::Participant[@Id ={0}]", ToXPathLiteral(PerformerId));
                                       ExistingActivityIDNdLst = DocInputXPDLProcess.SelectNodes(ActivityIDStringBuilder.ToString());
                                       ActivityIDStringBuilder = null;
                                       #endregion
                                       // An unknown participant is removed from Performers and
                                       // only a warning is raised. The cost unit and count checks
                                       // are skipped for it.
                                       if (ExistingActivityIDNdLst.Count == 0)
                                       {
                                           PerformersTagNd.RemoveChild(PerformerTagInactivityTmp);
                                           ErrorMessage = new StringBuilder();
                                           resultDictionary.Add("PERFORMERID", PerformerId);
                                           ErrorMessage.Append(Localization.GetString("ALErrorResource", TenantName, "ERR_PD_ValidateXPDL_PerformerWithPerformerIDIsNotPresentInParticipantListSoItHasBeenRemoved", resultDictionary));
                                           resultDictionary.Clear();
                                           FoundWarning(Welbeza.Localization.GetString("ALErrorResource", base.TenantName, "ERR_PD_ValidateXPDL_PerformerNotFound"), ErrorMessage.ToString(), ProcessName);
                                           ErrorMessage = null;
                                           IsWarning = true;
                                           IsCurrentProcWarning = true;
                                       }
                                       else
                                       {
                                           // performerName stays empty when the participant has no
                                           // ParticipantType child. It is only used to fill the
                                           // count-change warning.
                                           if (ExistingActivityIDNdLst[0].SelectSingleNode("ParticipantType") != null)
                                           {
                                               performerName = ((XmlElement)ExistingActivityIDNdLst[0].SelectSingleNode("ParticipantType")).GetAttribute("Type");
                                           }
                                           // The CostUnit attribute is compared with the text of
                                           // NAME elements under the cost unit root. A missing
                                           // attribute gets its own warning and is not added.
                                           CostUnitTagNd = PerformerTagInactivityTmp.Attributes.GetNamedItem("CostUnit");
                                           if (CostUnitTagNd != null)
                                           {
                                               PerformerCostUnit = PerformerTagInactivityTmp.Attributes.GetNamedItem("CostUnit").Value;
                                               ActivityIDStringBuilder = new StringBuilder();
                                               // The comparison is an exact text match, so "Sales"
                                               // does not match a stored "sales".
                                               ActivityIDStringBuilder.AppendFormat("descendant::NAME[text()={0}]", ToXPathLiteral(PerformerCostUnit));
                                               ExistingActivityIDNdLst = ExistingCostUnitRootNode.SelectNodes(ActivityIDStringBuilder.ToString());
                                               ActivityIDStringBuilder = null;
                                               if (ExistingActivityIDNdLst.Count == 0)
                                               {
                                                   ErrorMessage = new StringBuilder();
                                                   resultDictionary.Add("PERFORMERCOSTUNIT", PerformerCostUnit);
                                                   resultDictionary.Add("ACTIVITYNAME", ActivityName);
                                                   ErrorMessage.AppendFormat(Localization.GetString("ALErrorResource", TenantName, "ERR_PD_ValidateXPDL_PerformerCostUnitForThePerformerInActivityIsDifferentThenOnesDefinedInTheSystem", resultDictionary));
                                                   resultDictionary.Clear();
                                                   // Every NAME under the cost unit root is listed so
                                                   // that a replacement can be chosen when the given
                                                   // cost unit is unknown.
                                                   CostUnitNodeLst = ExistingCostUnitRootNode.SelectNodes("descendant::NAME");
                                                   if (CostUnitNodeLst.Count > 1)
                                                   {
                                                       // The replacement is the second NAME in document
                                                       // order (index 1), and only when more than one
                                                       // exists. For example, with stored names A, B, C an
                                                       // unknown "X" becomes "B". With a single stored name
                                                       // the attribute is left unchanged.
                                                       PerformerTagInactivityTmp.Attributes.GetNamedItem("CostUnit").Value = CostUnitNodeLst.Item(1).InnerText;
                                                   }
                                                   WarningMessage = new StringBuilder();
                                                   resultDictionary.Add("PERFORMERCOSTUNIT", PerformerCostUnit);
                                                   // The replacement name is put into the message only
                                                   // when a replacement actually happened. Otherwise an
                                                   // empty string is used.
                                                   resultDictionary.Add("EXISTINGCOSTUNITS", CostUnitNodeLst.Count > 1 ? CostUnitNodeLst.Item(1).InnerText : String.Empty);
                                                   WarningMessage.Append(Localization.GetString("ALErrorResource", TenantName, "ERR_PD_ValidateXPDL_PerformerCostUnitForThePerformerIsReplacedWithTheCostUnit", resultDictionary));
                                                   resultDictionary.Clear();
                                                   // The title and the detail come from the two
                                                   // builders, so this warning shows the cost-unit
                                                   // mismatch text as its title and the replacement
                                                   // text as its detail.
                                                   FoundWarning(ErrorMessage.ToString(), WarningMessage.ToString(), ProcessName);
                                                   ErrorMessage = null;
                                                   WarningMessage = null;
                                                   IsWarning = true;
                                                   IsCurrentProcWarning = true;
                                               }
                                           }
                                           else
                                           {
                                               // A missing CostUnit is only reported; the performer
                                               // keeps no cost unit.
                                               ErrorMessage = new StringBuilder();
                                               ErrorMessage.Append(Localization.GetString("ALErrorResource", TenantName, "ERR_PD_ValidateXPDL_CostUnitForPerformerIsNotProvided"));
                                               WarningMessage = new StringBuilder();
                                               resultDictionary.Add("ACTIVITYNAME", ActivityName);
                                               WarningMessage.Append(Localization.GetString("ALErrorResource", TenantName, "ERR_PD_ValidateXPDL_CostUnitForThePerformerInActivityIsNotProvided", resultDictionary));
                                               resultDictionary.Clear();
                                               FoundWarning(ErrorMessage.ToString(), WarningMessage.ToString(), ProcessName);
                                               ErrorMessage = null; WarningMessage = null;
                                               IsWarning = true;
                                               IsCurrentProcWarning = true;
                                           }

                                           // Count must be a positive integer. A missing attribute
                                           // is added as "1", and a zero, negative, empty or
                                           // unparseable value is overwritten with "1".
                                           CountTagNd = PerformerTagInactivityTmp.Attributes.GetNamedItem("Count");
                                           Int32 CountTagInt;

                                           if (CountTagNd != null)
                                           {
                                               // TryParse leaves CountTagInt at 0 on failure, so
                                               // non-numeric text such as "two" falls into the
                                               // reset branch just as an explicit "0" does. "3" is
                                               // kept unchanged.
                                               Int32.TryParse(CountTagNd.Value, out CountTagInt);
                                               // The message is built from the original Count value
                                               // before the attribute is overwritten, so the
                                               // warning shows what was replaced.
                                               if (CountTagInt < 0 || CountTagInt == 0 || String.IsNullOrEmpty(CountTagNd.Value))
                                               {
                                                   // <start: performer name, performerCount>.
                                                   WarningMessage = new StringBuilder(75);
                                                   ErrorMessage = new StringBuilder(50);
                                                   ErrorMessage.Append(Localization.GetString("ALErrorResource", TenantName, "ERR_PD_ImportXPDL_PerformerCountChanged", resultDictionary));
                                                   resultDictionary.Add("COUNT", CountTagNd.Value);
                                                   resultDictionary.Add("ACTIVITYNAME", ActivityName);
                                                   resultDictionary.Add("PERFORMERNAME", ALSpecialCharHandling.TrimAndReplaceSpecialChars(performerName));
                                                   WarningMessage.Append(Localization.GetString("ALErrorResource", TenantName, "ERR_PD_ImportXPDL_PerformerCountChangedTo1", resultDictionary));
                                                   FoundWarning(ErrorMessage.ToString(), WarningMessage.ToString(), ProcessName);
                                                   WarningMessage = null;
                                                   IsWarning = true;
                                                   IsCurrentProcWarning = true;
                                                   resultDictionary.Clear();
                                                   // <end: performer name, performerCount>.

                                                   CountTagNd.Value = "1";
                                               }
                                           }
                                           else
                                           {
                                               ((XmlElement)PerformerTagInactivityTmp).SetAttribute("Count", "1");

                                               // <start: performer name, performerCount>.
                                               WarningMessage = new StringBuilder(75);
                                               // This branch runs when Count was absent. The
                                               // attribute has already been set to "1" above, and
                                               // the warning records that a count was added.
                                               ErrorMessage = new StringBuilder(50);
                                               ErrorMessage.Append(Localization.GetString("ALErrorResource", TenantName, "ERR_PD_ImportXPDL_PerformerCountChanged", resultDictionary));
                                               resultDictionary.Add("ACTIVITYNAME", ActivityName);
                                               resultDictionary.Add("PERFORMERNAME", ALSpecialCharHandling.TrimAndReplaceSpecialChars(performerName));
                                               WarningMessage.Append(Localization.GetString("ALErrorResource", TenantName, "ERR_PD_ImportXPDL_PerformerCountSet", resultDictionary));
                                               FoundWarning(ErrorMessage.ToString(), WarningMessage.ToString(), ProcessName);
                                               WarningMessage = null;
                                               IsWarning = true;
                                               IsCurrentProcWarning = true;
                                               resultDictionary.Clear();
                                               // <end: performer name, performerCount>.
                                           }
                                       }
                                   }

                                   // If every Performer was removed as unknown, the now empty
                                   // Performers element is removed too, so the manual task carries
                                   // no Performers element.
                                   if (!PerformersTagNd.HasChildNodes)
                                   {
                                       ImplementationTaskManualNd.RemoveChild(PerformersTagNd);
                                   }
                               }
                               else
                               {
                                   // Reached when Performers exists but holds no Performer
                                   // elements; nothing is added, so performers have to be chosen
                                   // later.
                                   WarningMessage = new StringBuilder();
                                   resultDictionary.Add("ACTIVITYNAME", ActivityName);
                                   WarningMessage.Append(Localization.GetString("ALErrorResource", TenantName, "ERR_PD_ValidateXPDL_ThereAreNoPerformersForManualActivityPleaseSelectThemManually", resultDictionary));
                                   resultDictionary.Clear();
                                   FoundWarning(Welbeza.Localization.GetString("ALErrorResource", base.TenantName, "ERR_PD_ValidateXPDL_PerformersNotFound"), WarningMessage.ToString(), ProcessName);
                                   WarningMessage = null;
                                   IsWarning = true;
                                   IsCurrentProcWarning = true;
                               }
                           }
                           // ResponseBreadCrumbs is checked only for manual tasks, and only when
                           // an ExtendedAttribute with that exact Name exists.
                           ExtendedAttributesNd = ActicitesNdTmp.SelectSingleNode("ExtendedAttributes");
                           XmlNode ExtendedAttributNd = null;
                           string ResponseBreadCrumbs = null;
                           if (ExtendedAttributesNd != null)
                           {
                               // Only the first ExtendedAttribute named ResponseBreadCrumbs is
                               // checked. Its Value must be "0" or "1".
                               ExtendedAttributNd = ActicitesNdTmp.SelectSingleNode("ExtendedAttributes/ExtendedAttribute[@Name = 'ResponseBreadCrumbs']");
                               if (ExtendedAttributNd != null)
                               {
                                   ResponseBreadCrumbs = ((XmlElement)ExtendedAttributNd).GetAttribute("Value");
                                   // GetAttribute returns an empty string for a missing Value, so
                                   // a missing Value and an empty Value both end up here and are
                                   // set to "0".
                                   if (ResponseBreadCrumbs == null || ResponseBreadCrumbs == "")
                                   {
                                       WarningMessage = new StringBuilder();
                                       resultDictionary.Add("ACTIVITYNAME", ActivityName);
                                       WarningMessage.Append(Localization.GetString("ALErrorResource", TenantName, "ERR_PD_ValidateXPDL_NoValueForResponseBreadcrumbsForActivityAdded", resultDictionary));
                                       resultDictionary.Clear();
                                       FoundWarning(Welbeza.Localization.GetString("ALErrorResource", base.TenantName, "ERR_PD_ValidateXPDL_NoValueForResponseBreadCrumbs"), WarningMessage.ToString(), ProcessName);
                                       WarningMessage = null; IsWarning = true;
                                       IsCurrentProcWarning = true;
                                       ((XmlElement)ExtendedAttributNd).SetAttribute("Value", "0");
                                   }

                                   else if (Int32.TryParse(ResponseBreadCrumbs, out iCoordinateValue))
                                   {
                                       // The value parses as an integer but is neither 0 nor 1.
                                       // For example, "2" or "-1" is reset to "0" with a warning,
                                       // while "1" stays.
                                       if (iCoordinateValue != 1 && iCoordinateValue != 0)
                                       {
                                           WarningMessage = new StringBuilder();
                                           resultDictionary.Add("ACTIVITYNAME", ActivityName);
                                           WarningMessage.Append(Localization.GetString("ALErrorResource", TenantName, "ERR_PD_ValidateXPDL_InvalidValueOfResponseBreadcrumbsForActivity", resultDictionary));
                                           resultDictionary.Clear();
                                           FoundWarning(Welbeza.Localization.GetString("ALErrorResource", base.TenantName, "ERR_PD_ValidateXPDL_InvalidResponseBreadcrumbsValue"), WarningMessage.ToString(), ProcessName);
                                           WarningMessage = null; IsWarning = true; IsCurrentProcWarning = true;
                                           ((XmlElement)ExtendedAttributNd).SetAttribute("Value", "0");
                                       }
                                   }
                                   else
                                   {
                                       // Text that is not an integer, such as "yes", is treated
                                       // the same way as an out-of-range number and reset to "0".
                                       WarningMessage = new StringBuilder();
                                       resultDictionary.Add("ACTIVITYNAME", ActivityName);
                                       WarningMessage.Append(Localization.GetString("ALErrorResource", TenantName, "ERR_PD_ValidateXPDL_InvalidValueOfResponseBreadcrumbsForActivity", resultDictionary));
                                       resultDictionary.Clear();
                                       FoundWarning(Welbeza.Localization.GetString("ALErrorResource", base.TenantName, "ERR_PD_ValidateXPDL_InvalidResponseBreadcrumbsValue"), WarningMessage.ToString(), ProcessName);
                                       WarningMessage = null; IsWarning = true; IsCurrentProcWarning = true;
                                       ((XmlElement)ExtendedAttributNd).SetAttribute("Value", "0");
                                   }
                               }
                           }
                       }

                       #endregion
                       #region Task/Subflow
                       else if (ImplementationSubflowNd != null)
                       {
                           // A fresh dictionary per subflow keeps placeholder values for this
                           // activity's parameter warnings separate from resultDictionary.
                           requestDictionary = new StringDictionary();
                           bPkgRefFoundInXPDLProcess = false;
                           IdNd = ImplementationSubflowNd.Attributes.GetNamedItem("Id");
                           // A non-empty SubFlow Id is first searched for as a WorkflowProcess in
                           // the whole input XPDL. Only when it is not found there is the
                           // PackageRef path tried.
                           if (IdNd != null && ImplementationSubflowNd.Attributes.GetNamedItem("Id").Value != null && ImplementationSubflowNd.Attributes.GetNamedItem("Id").Value != "")
                           {
                               WorkFlowProcessId = ImplementationSubflowNd.Attributes.GetNamedItem("Id").Value;
                               ActivityIDStringBuilder = new StringBuilder();
                               // This search uses the full input document, so the subflow may
                               // point to any process in the same XPDL, including this one.
                               ActivityIDStringBuilder.AppendFormat("descendant::WorkflowProcess[@Id = {0}]", ToXPathLiteral(WorkFlowProcessId));
                               ExistingActivityIDNdLst = (DocInputXPDL.SelectNodes(ActivityIDStringBuilder.ToString()));
                               ActivityIDStringBuilder = null;
                               // A local match sets the found flag, and the PackageRef check below
                               // is then skipped entirely.
                               if (ExistingActivityIDNdLst.Count > 0)
                               {
                                   bPkgRefFoundInXPDLProcess = true;

                                   ActualParametersLstNd = ImplementationSubflowNd.SelectNodes("ActualParameters/ActualParameter");
                                   // Parameters are matched against the DataFields of the caller's
                                   // process node, while the ActualParameter elements removed
                                   // below belong to the copy.
                                   SubFlowDataFieldNds = InputXPDLProcNode.SelectSingleNode("DataFields");

                                   foreach (XmlNode ActualParameterNd in ActualParametersLstNd)
                                   {
                                       // Each ActualParameter is expected to carry an
                                       // ActualParameterID attribute. That Id is looked up as a
                                       // DataField Id of this process.
                                       ActualParameterIDString = ActualParameterNd.Attributes.GetNamedItem("ActualParameterID").Value;
                                       // With no DataFields element at all, every parameter counts
                                       // as missing and is removed.
                                       DataFieldNd = SubFlowDataFieldNds != null ? SubFlowDataFieldNds.SelectSingleNode("DataField[@Id = " + ToXPathLiteral(ActualParameterIDString) + "]") : null;
                                       // A parameter with no matching DataField is removed from
                                       // its ActualParameters parent in the copy. For example, a
                                       // parameter "Amount" with no DataField Id="Amount"
                                       // disappears and a warning names it.
                                       if (DataFieldNd == null)
                                       {
                                           IsMissingDataField = true;
                                           ParentNd = ActualParameterNd.ParentNode;
                                           ParentNd.RemoveChild(ActualParameterNd);
                                       }

                                       // The flag is cleared together with the dictionary, so one
                                       // missing parameter cannot make the following parameters
                                       // report as well.
                                       if (IsMissingDataField)
                                       {
                                           WarningMessage = new StringBuilder(100);
                                           requestDictionary.Add("ACTUALPARAMETERID", ActualParameterIDString);
                                           WarningMessage.Append(Localization.GetString("ALErrorResource", TenantName, "ERR_PD_ImportXPDL_ValidateSubflowProcess_ActualParamNotInRDFList", requestDictionary));
                                           FoundWarning(Localization.GetString("ALResource", TenantName, "PD_ActivityDefinitionDetails_FAParameterMappingList_ActualParameters"), WarningMessage.ToString(), ProcessName);
                                           IsWarning = true;
                                           IsCurrentProcWarning = true;
                                           WarningMessage = null; IsMissingDataField = false;
                                           requestDictionary.Clear();
                                       }
                                   }
                               }
                           }
                           // Reached when the SubFlow Id was empty, missing, or not present as a
                           // WorkflowProcess in the input XPDL.
                           if (!bPkgRefFoundInXPDLProcess)
                           {
                               PackageRefNd = ImplementationSubflowNd.Attributes.GetNamedItem("PackageRef");
                               if (PackageRefNd != null)
                               {
                                   PackageIDString = ImplementationSubflowNd.Attributes.GetNamedItem("PackageRef").Value;
                                   #region Check PackageID exists in caller packages list

                                   ActivityIDStringBuilder = new StringBuilder();
                                   // The PackageRef is compared with the text of
                                   // PACKAGEDEFINITIONID elements among the existing package
                                   // definitions.
                                   ActivityIDStringBuilder.AppendFormat("descendant::PACKAGEDEFINITIONID[text() ={0}]", ToXPathLiteral(PackageIDString));
                                   // A null package-definition root yields a null list, which the
                                   // check below treats the same as no match, giving the
                                   // referred-package error.
                                   PackageIdNdLst = ExistingPackDefRootNode != null ? ExistingPackDefRootNode.SelectNodes(ActivityIDStringBuilder.ToString()) : null;
                                   ActivityIDStringBuilder = null;
                                   #endregion
                                   // A SubFlow without a PackageRef attribute, and without a local
                                   // match, reaches no further check and produces no message.
                                   if (PackageIdNdLst != null && PackageIdNdLst.Count > 0)
                                   {
                                       // The first matching PACKAGEDEFINITIONID's parent is taken
                                       // as the stored package record, and the referenced process
                                       // is searched under it.
                                       ParentNd = PackageIdNdLst.Item(0).ParentNode;
                                       if (ParentNd != null)
                                       {
                                           IdNd = ImplementationSubflowNd.Attributes.GetNamedItem("Id");
                                           if (IdNd != null)
                                           {
                                               WorkFlowProcessId = ImplementationSubflowNd.Attributes.GetNamedItem("Id").Value;
                                               // The stored process must appear at
                                               // XPDLFILE/PACKAGE/PACKAGE_PROCESS/WORKFLOWPROCESS
                                               // with a WORKFLOWPROCESSID text equal to the SubFlow
                                               // Id. A different layout counts as not found.
                                               WorkFlowProcessNd = ParentNd.SelectSingleNode("XPDLFILE/PACKAGE/PACKAGE_PROCESS/WORKFLOWPROCESS[WORKFLOWPROCESSID/text()= " + ToXPathLiteral(WorkFlowProcessId) + "]");
                                               // A missing SubFlow Id attribute skips this lookup
                                               // without any message. A present Id with no matching
                                               // stored process reports the referred-process error.
                                               if (WorkFlowProcessNd == null)
                                               {
                                                   ErrorMessage = new StringBuilder();
                                                   resultDictionary.Add("ACTIVITYNAME", ActivityName);
                                                   ErrorMessage.Append(Localization.GetString("ALErrorResource", TenantName, "ERR_PD_ValidateXPDL_RefferedProcessByActivityDoesNotExists", resultDictionary));
                                                   resultDictionary.Clear();
                                                   FoundError(ErrorMessage.ToString(), ProcessName);
                                                   ErrorMessage = null;
                                                   IsError = true;
                                                   IsCurrentProcError = true;
                                               }
                                               else
                                               {
                                                   // The same parameter pruning as for local subflows
                                                   // runs here, against the same DataFields of the
                                                   // caller's process node.
                                                   ActualParametersLstNd = ImplementationSubflowNd.SelectNodes("ActualParameters/ActualParameter");
                                                   SubFlowDataFieldNds = InputXPDLProcNode.SelectSingleNode("DataFields");
                                                   // The flag is cleared before this loop so that
                                                   // nothing left from an earlier activity triggers a
                                                   // warning for the first parameter.
                                                   IsMissingDataField = false;
                                                   foreach (XmlNode ActualParameterNd in ActualParametersLstNd)
                                                   {
                                                       ActualParameterIDString = ActualParameterNd.Attributes.GetNamedItem("ActualParameterID").Value;
                                                       DataFieldNd = SubFlowDataFieldNds != null ? SubFlowDataFieldNds.SelectSingleNode("DataField[@Id = " + ToXPathLiteral(ActualParameterIDString) + "]") : null;
                                                       if (DataFieldNd == null)
                                                       {
                                                           IsMissingDataField = true;
                                                           ParentNd = ActualParameterNd.ParentNode;
                                                           ParentNd.RemoveChild(ActualParameterNd);
                                                       }

                                                       if (IsMissingDataField)
                                                       {
                                                           requestDictionary.Add("ACTUALPARAMETERID", ActualParameterIDString);
                                                           WarningMessage = new StringBuilder(100);
                                                           WarningMessage.Append(Localization.GetString("ALErrorResource", TenantName, "ERR_PD_ImportXPDL_ValidateSubflowProcess_ActualParamNotInRDFList", requestDictionary));
                                                           FoundWarning(Localization.GetString("ALErrorResource", TenantName, "PD_ActivityDefinitionDetails_FAParameterMappingList_ActualParameters"), WarningMessage.ToString(), ProcessName);
                                                           IsWarning = true;
                                                           IsCurrentProcWarning = true;
                                                           WarningMessage = null; IsMissingDataField = false;
                                                           requestDictionary.Clear();
                                                       }
                                                   }
                                               }
                                           }
                                       }
                                   }
                                   else
                                   {
                                       // The PackageRef matched no stored package definition, or
                                       // no definitions were supplied, so the subflow cannot be
                                       // resolved and the process is marked as failed.
                                       ErrorMessage = new StringBuilder();
                                       resultDictionary.Add("ACTIVITYNAME", ActivityName);
                                       ErrorMessage.Append(Localization.GetString("ALErrorResource", TenantName, "ERR_PD_ValidateXPDL_RefferedPackageByActivityDoesNotExists", resultDictionary));
                                       resultDictionary.Clear();
                                       FoundError(ErrorMessage.ToString(), ProcessName);
                                       ErrorMessage = null;
                                       IsError = true;
                                       IsCurrentProcError = true;
                                   }
                               }
                           }
                       }
                       #endregion
                       #region TaskService
                       else if (TaskServiceNd != null)
                       {
                           String wsdlName = null;
                           String operationName = null;
                           String overloadedOperationName = null;
                           String servicelName = null;
                           String portName = null;
                           String wsdlLocation = null;
                           String externalWsdlLocation = null;
                           String wsdlXmlStr = null;
                           String wsdlId = null;
                           String definitionLocation = String.Empty;
                           String DefaultTimeOut = null;
                           ulong timeOutValue = 0;

                           // A TaskService without a WebServiceOperation element produces no
                           // message here. Every other missing piece is reported as an error.
                           WebServiceOperationNd = TaskServiceNd.SelectSingleNode("WebServiceOperation");
                           if (WebServiceOperationNd != null)
                           {
                               ServiceNd = WebServiceOperationNd.SelectSingleNode("Service");
                               if (ServiceNd != null)
                               {
                                   #region Service Name
                                   // The registered WSDL is looked up by WSDLName. The outputs
                                   // supply the WSDL id, the registered location, the default
                                   // timeout and a definition location used by the checks below.
                                   if (ServiceNd.Attributes.GetNamedItem("WSDLName") != null)
                                   {
                                       wsdlName = ServiceNd.Attributes.GetNamedItem("WSDLName").Value;
                                       if (string.IsNullOrEmpty(wsdlName))
                                       {
                                           ErrorMessage = new StringBuilder(100);
                                           resultDictionary.Add("ACTIVITYNAME", ActivityName);
                                           ErrorMessage.Append(Localization.GetString("ALErrorResource", TenantName, "PD_ImportXPDL_ValidateTaskService_WSDLNameInValid_InActivity", resultDictionary));
                                           resultDictionary.Clear();
                                           FoundError(ErrorMessage.ToString(), ProcessName);
                                           ErrorMessage = null;
                                           IsError = true;
                                           IsCurrentProcError = true;
                                       }
                                       else
                                       {
                                           // Three outcomes follow the lookup. An empty WSDL
                                           // string with a non-empty id runs all remaining checks.
                                           // An empty string with no id reports the not-registered
                                           // error. A non-empty string reports the failed-to-get
                                           // error.
                                           wsdlXmlStr = GetRegisteredWebServiceWSDLByName(wsdlName, out wsdlId, true, out wsdlLocation, out DefaultTimeOut, out definitionLocation);
                                           // Operation, timeout, service, port and endpoint are
                                           // all validated only inside this branch. The other two
                                           // outcomes report one error and stop checking this
                                           // activity.
                                           if (string.IsNullOrEmpty(wsdlXmlStr) && !string.IsNullOrEmpty(wsdlId))
                                           {
                                               if (!string.IsNullOrEmpty(definitionLocation))
                                               {
                                                   // When the lookup gave a definition location, it
                                                   // replaces the Service element's Id attribute in the
                                                   // copy, and a warning records the change.
                                                   ServiceNd.Attributes.GetNamedItem("Id").Value = definitionLocation;

                                                   WarningMessage = new StringBuilder(100);
                                                   resultDictionary.Add("ACTIVITYNAME", ActivityName);
                                                   WarningMessage.Append(Localization.GetString("ALErrorResource", TenantName, "PD_ImportXPDL_ValidateTaskServiceWSDLIdChangedForActivity", resultDictionary));
                                                   resultDictionary.Clear();
                                                   FoundWarning(Localization.GetString("ALResource", TenantName, "PD_ImportXPDL_ValidateTaskServiceWSDLIdChanged"), WarningMessage.ToString(), ProcessName);
                                                   WarningMessage = null;
                                                   IsWarning = true;
                                                   IsCurrentProcWarning = true;
                                               }
                                               #endregion

                                               #region Operation Name
                                               // OperationName is required. Its value is later put
                                               // in front of the timeout warnings and passed to the
                                               // method-detail check.
                                               if (WebServiceOperationNd.Attributes.GetNamedItem("OperationName") != null)
                                               {
                                                   operationName = WebServiceOperationNd.Attributes.GetNamedItem("OperationName").Value;
                                                   if (string.IsNullOrEmpty(operationName))
                                                   {
                                                       ErrorMessage = new StringBuilder(100);
                                                       resultDictionary.Add("ACTIVITYNAME", ActivityName);
                                                       ErrorMessage.Append(Localization.GetString("ALErrorResource", TenantName, "PD_ImportXPDL_ValidateTaskServiceWebMethodNameInvalid_ForActivity", resultDictionary));
                                                       resultDictionary.Clear();
                                                       FoundError(ErrorMessage.ToString(), ProcessName);
                                                       IsError = true;
                                                       IsCurrentProcError = true;
                                                   }
                                               }
                                               else
                                               {
                                                   ErrorMessage = new StringBuilder(100);
                                                   resultDictionary.Add("ACTIVITYNAME", ActivityName);
                                                   ErrorMessage.Append(Localization.GetString("ALErrorResource", TenantName, "PD_ImportXPDL_ValidateTaskServiceWebMethodNotFound_ForActivity", resultDictionary));
                                                   resultDictionary.Clear();
                                                   FoundError(ErrorMessage.ToString(), ProcessName);
                                                   ErrorMessage = null;
                                                   IsError = true;
                                                   IsCurrentProcError = true;
                                               }
                                               #endregion

                                               #region Overloaded Operation Name
                                               // OverloadedOperationName is optional and is only
                                               // passed on. A missing attribute leaves it null.
                                               if (WebServiceOperationNd.Attributes.GetNamedItem("OverloadedOperationName") != null)
                                               {
                                                   overloadedOperationName = WebServiceOperationNd.Attributes.GetNamedItem("OverloadedOperationName").Value;
                                               }
                                               #endregion

                                               #region Timeout

                                               // TimeOut follows three cases. A present but
                                               // unparseable value and an empty value are both
                                               // replaced by the registered default. A missing
                                               // attribute is created with that default. Each case
                                               // raises a warning.
                                               if (WebServiceOperationNd.Attributes.GetNamedItem("TimeOut") != null)
                                               {
                                                   if (!string.IsNullOrEmpty(WebServiceOperationNd.Attributes.GetNamedItem("TimeOut").Value))
                                                   {
                                                       // The value must parse as UInt64. "30" is accepted,
                                                       // while "-5", "1.5" or "abc" is replaced by
                                                       // DefaultTimeOut.
                                                       if (!UInt64.TryParse(WebServiceOperationNd.Attributes.GetNamedItem("TimeOut").Value, out timeOutValue))
                                                       {
                                                           WarningMessage = new StringBuilder(100);
                                                           resultDictionary.Add("ACTIVITYNAME", ActivityName);
                                                           resultDictionary.Add("TIMEOUT", WebServiceOperationNd.Attributes.GetNamedItem("TimeOut").Value);
                                                           // operationName is null when OperationName was
                                                           // missing. Concatenating null gives an empty string,
                                                           // so the message then begins with a single space.
                                                           WarningMessage.Append(operationName + " " + Localization.GetString("ALErrorResource", TenantName, "PD_ImportXPDL_ValidateTaskService_TimeoutDefaultValue_InActivity", resultDictionary));
                                                           resultDictionary.Clear();
                                                           FoundWarning(Localization.GetString("ALErrorResource", TenantName, "PD_ImportXPDL_ValidateTaskService_TimeoutInvalid"), WarningMessage.ToString(), ProcessName);
                                                           WarningMessage = null;
                                                           IsWarning = true;
                                                           IsCurrentProcWarning = true;
                                                           WebServiceOperationNd.Attributes.GetNamedItem("TimeOut").Value = DefaultTimeOut;
                                                       }
                                                   }
                                                   else
                                                   {
                                                       // An empty TimeOut is overwritten with the
                                                       // registered default before the warning is built.
                                                       WebServiceOperationNd.Attributes.GetNamedItem("TimeOut").Value = DefaultTimeOut;
                                                       WarningMessage = new StringBuilder(100);
                                                       resultDictionary.Add("ACTIVITYNAME", ActivityName);
                                                       WarningMessage.Append(operationName + " " + Localization.GetString("ALErrorResource", TenantName, "PD_ImportXPDL_ValidateTaskService_TimeoutNull_InActivity", resultDictionary));
                                                       resultDictionary.Clear();
                                                       FoundWarning(Localization.GetString("ALErrorResource", TenantName, "PD_ImportXPDL_ValidateTaskService_TimeoutNull"), WarningMessage.ToString(), ProcessName);
                                                       WarningMessage = null;
                                                       IsWarning = true;
                                                       IsCurrentProcWarning = true;
                                                   }
                                               }
                                               else
                                               {
                                                   // The attribute is created on the copied document so
                                                   // it can be appended to the WebServiceOperation
                                                   // element there.
                                                   AttributeNd = DocInputXPDLProcess.CreateAttribute("TimeOut");
                                                   AttributeNd.Value = DefaultTimeOut;
                                                   WebServiceOperationNd.Attributes.Append(AttributeNd);
                                                   WarningMessage = new StringBuilder(100);
                                                   resultDictionary.Add("ACTIVITYNAME", ActivityName);
                                                   WarningMessage.Append(operationName + " " + Localization.GetString("ALErrorResource", TenantName, "PD_ImportXPDL_ValidateTaskServiceTimeout_NotProvided_DefaultTimeOutSet", resultDictionary));
                                                   resultDictionary.Clear();
                                                   FoundWarning(Localization.GetString("ALErrorResource", TenantName, "PD_ImportXPDL_ValidateTaskServiceTimeout_NotProvided"), WarningMessage.ToString(), ProcessName);
                                                   WarningMessage = null;
                                                   IsWarning = true;
                                                   IsCurrentProcWarning = true;
                                               }
                                               #endregion

                                               #region ServiceName
                                               // ServiceName is required and must be non-empty. A
                                               // missing attribute and an empty value report
                                               // different errors.
                                               if (ServiceNd.Attributes.GetNamedItem("ServiceName") != null)
                                               {
                                                   servicelName = ServiceNd.Attributes.GetNamedItem("ServiceName").Value;
                                                   if (string.IsNullOrEmpty(servicelName))
                                                   {
                                                       ErrorMessage = new StringBuilder(100);
                                                       resultDictionary.Add("ACTIVITYNAME", ActivityName);
                                                       ErrorMessage.Append(Localization.GetString("ALErrorResource", TenantName, "PD_ImportXPDL_ValidateTaskService_ServiceNameInValidInActivity", resultDictionary));
                                                       resultDictionary.Clear();
                                                       FoundError(ErrorMessage.ToString(), ProcessName);
                                                       ErrorMessage = null;
                                                       IsError = true;
                                                       IsCurrentProcError = true;
                                                   }
                                               }
                                               else
                                               {
                                                   ErrorMessage = new StringBuilder(100);
                                                   resultDictionary.Add("ACTIVITYNAME", ActivityName);
                                                   ErrorMessage.Append(Localization.GetString("ALErrorResource", TenantName, "PD_ImportXPDL_ValidateTaskService_ServiceNameNotPresentInActivity", resultDictionary));
                                                   resultDictionary.Clear();
                                                   FoundError(ErrorMessage.ToString(), ProcessName);
                                                   ErrorMessage = null;
                                                   IsError = true;
                                                   IsCurrentProcError = true;
                                               }
                                               #endregion

                                               #region Port Name
                                               // PortName is checked in the same way as
                                               // ServiceName: it is required, and a missing
                                               // attribute and an empty value each report their own
                                               // error.
                                               if (ServiceNd.Attributes.GetNamedItem("PortName") != null)
                                               {
                                                   portName = ServiceNd.Attributes.GetNamedItem("PortName").Value;
                                                   if (string.IsNullOrEmpty(portName))
                                                   {
                                                       ErrorMessage = new StringBuilder(100);
                                                       resultDictionary.Add("ACTIVITYNAME", ActivityName);
                                                       ErrorMessage.Append(Localization.GetString("ALErrorResource", TenantName, "PD_ImportXPDL_ValidateTaskService_PortNameInvalidInActivity", resultDictionary));
                                                       resultDictionary.Clear();
                                                       FoundError(ErrorMessage.ToString(), ProcessName);
                                                       ErrorMessage = null;
                                                       IsError = true;
                                                       IsCurrentProcError = true;
                                                   }
                                               }
                                               else
                                               {
                                                   ErrorMessage = new StringBuilder(100);
                                                   resultDictionary.Add("ACTIVITYNAME", ActivityName);
                                                   ErrorMessage.Append(Localization.GetString("ALErrorResource", TenantName, "PD_ImportXPDL_ValidateTaskService_PortNameNotPresentInActivity", resultDictionary));
                                                   resultDictionary.Clear();
                                                   FoundError(ErrorMessage.ToString(), ProcessName);
                                                   ErrorMessage = null;
                                                   IsError = true;
                                                   IsCurrentProcError = true;
                                               }
                                               #endregion

                                               #region EndPoint
                                               // The EndPoint must exist, its EndPointType must be
                                               // "WSDL" in any letter case, and it must hold an
                                               // ExternalReference whose location agrees with the
                                               // registered WSDL location.
                                               XmlNode endPointNd = ServiceNd.SelectSingleNode("EndPoint");
                                               if (endPointNd != null)
                                               {
                                                   #region EndPoint Type
                                                   if (endPointNd.Attributes.GetNamedItem("EndPointType") != null)
                                                   {
                                                       if (!string.IsNullOrEmpty(endPointNd.Attributes.GetNamedItem("EndPointType").Value))
                                                       {
                                                           // ToUpper before Equals lets "wsdl" and "Wsdl" pass;
                                                           // any other type such as "URL" reports an error.
                                                           if (!endPointNd.Attributes.GetNamedItem("EndPointType").Value.ToUpper().Equals("WSDL"))
                                                           {
                                                               ErrorMessage = new StringBuilder(100);
                                                               resultDictionary.Add("ACTIVITYNAME", ActivityName);
                                                               ErrorMessage.Append(Localization.GetString("ALErrorResource", TenantName, "PD_ImportXPDL_ValidateTaskService_EndPointTypeInvalidInActivity", resultDictionary));
                                                               resultDictionary.Clear();
                                                               FoundError(ErrorMessage.ToString(), ProcessName);
                                                               ErrorMessage = null;
                                                               IsError = true;
                                                               IsCurrentProcError = true;
                                                           }
                                                       }
                                                       else
                                                       {
                                                           ErrorMessage = new StringBuilder(100);
                                                           resultDictionary.Add("ACTIVITYNAME", ActivityName);
                                                           ErrorMessage.Append(Localization.GetString("ALErrorResource", TenantName, "PD_ImportXPDL_ValidateTaskService_EndPointTypeNotProvidedInActivity", resultDictionary));
                                                           resultDictionary.Clear();
                                                           FoundError(ErrorMessage.ToString(), ProcessName);
                                                           ErrorMessage = null;
                                                           IsError = true;
                                                           IsCurrentProcError = true;
                                                       }
                                                   }
                                                   else
                                                   {
                                                       ErrorMessage = new StringBuilder(100);
                                                       resultDictionary.Add("ACTIVITYNAME", ActivityName);
                                                       ErrorMessage.Append(Localization.GetString("ALErrorResource", TenantName, "PD_ImportXPDL_ValidateTaskService_EndPointTypeNotProvidedInActivity", resultDictionary));
                                                       resultDictionary.Clear();
                                                       FoundError(ErrorMessage.ToString(), ProcessName);
                                                       ErrorMessage = null;
                                                       IsError = true;
                                                       IsCurrentProcError = true;
                                                   }
                                                   #endregion

                                                   #region Wsdl Location
                                                   // ExternalReference is checked even after an
                                                   // EndPointType error, so one endpoint can report
                                                   // several errors.
                                                   XmlNode externalRefNd = endPointNd.SelectSingleNode("ExternalReference");
                                                   if (externalRefNd != null)
                                                   {
                                                       if (externalRefNd.Attributes.GetNamedItem("location") != null)
                                                       {
                                                           externalWsdlLocation = externalRefNd.Attributes.GetNamedItem("location").Value;
                                                           if (string.IsNullOrEmpty(externalWsdlLocation))
                                                           {
                                                               ErrorMessage = new StringBuilder(100);
                                                               resultDictionary.Add("ACTIVITYNAME", ActivityName);
                                                               ErrorMessage.Append(Localization.GetString("ALErrorResource", TenantName, "PD_ImportXPDL_ValidateTaskService_WsdlLocationNullInActivity", resultDictionary));
                                                               resultDictionary.Clear();
                                                               FoundError(ErrorMessage.ToString(), ProcessName);
                                                               ErrorMessage = null;
                                                               IsError = true;
                                                               IsCurrentProcError = true;
                                                           }
                                                           else if (!string.IsNullOrEmpty(externalWsdlLocation) && !string.IsNullOrEmpty(wsdlLocation) && !wsdlLocation.Equals(externalWsdlLocation, StringComparison.OrdinalIgnoreCase))
                                                           {
                                                               // The ExternalReference location differs from the
                                                               // registered location, compared ordinally ignoring
                                                               // case. If the registry returned no location, no
                                                               // comparison takes place and no error is raised.
                                                               ErrorMessage = new StringBuilder(100);

                                                               resultDictionary.Add("ACTIVITYNAME", ActivityName);
                                                               ErrorMessage.Append(Localization.GetString("ALErrorResource", TenantName, "PD_ImportXPDL_ValidateTaskService_WsdlLocationInvalidInActivity", resultDictionary));
                                                               resultDictionary.Clear();
                                                               FoundError(ErrorMessage.ToString(), ProcessName);
                                                               ErrorMessage = null;
                                                               IsError = true;
                                                               IsCurrentProcError = true;
                                                           }
                                                       }
                                                       else
                                                       {
                                                           ErrorMessage = new StringBuilder(100);
                                                           resultDictionary.Add("ACTIVITYNAME", ActivityName);
                                                           ErrorMessage.Append(Localization.GetString("ALErrorResource", TenantName, "PD_ImportXPDL_ValidateTaskService_WsdlLocationNotProvidedInActivity", resultDictionary));
                                                           resultDictionary.Clear();
                                                           FoundError(ErrorMessage.ToString(), ProcessName);
                                                           ErrorMessage = null;
                                                           IsError = true;
                                                           IsCurrentProcError = true;
                                                       }
                                                   }
                                                   else
                                                   {
                                                       // An EndPoint with no ExternalReference child
                                                       // reports an error, because no WSDL location can be
                                                       // compared.
                                                       ErrorMessage = new StringBuilder(100);
                                                       resultDictionary.Add("ACTIVITYNAME", ActivityName);
                                                       ErrorMessage.Append(Localization.GetString("ALErrorResource", TenantName, "PD_ImportXPDL_ValidateTaskService_ExternalRefNotPresentInActivity", resultDictionary));
                                                       resultDictionary.Clear();
                                                       FoundError(ErrorMessage.ToString(), ProcessName);
                                                       ErrorMessage = null;
                                                       IsError = true;
                                                       IsCurrentProcError = true;
                                                   }
                                                   #endregion
                                               }
                                               else
                                               {
                                                   // Without an EndPoint, the endpoint type and
                                                   // location checks are skipped and only this error is
                                                   // reported.
                                                   ErrorMessage = new StringBuilder(100);
                                                   resultDictionary.Add("ACTIVITYNAME", ActivityName);
                                                   ErrorMessage.Append(Localization.GetString("ALErrorResource", TenantName, "PD_ImportXPDL_ValidateTaskService_EndPointNotProvidedInActivity", resultDictionary));
                                                   resultDictionary.Clear();
                                                   FoundError(ErrorMessage.ToString(), ProcessName);
                                                   ErrorMessage = null;
                                                   IsError = true;
                                                   IsCurrentProcError = true;
                                               }
                                               #endregion

                                               // Runs after the attribute checks even if they
                                               // reported errors. The process DataFields, the
                                               // service node and all four flags are passed along,
                                               // the flags by ref, so any problems found there are
                                               // added to the same result.
                                               ValidateWebServiceMethodDetails(DataFieldNds, ref TaskServiceNd, wsdlId, ref IsError, ref IsWarning, ref IsCurrentProcError, ref IsCurrentProcWarning, operationName, servicelName, overloadedOperationName, portName, ProcessName, ActivityName);
                                           }
                                           else if (string.IsNullOrEmpty(wsdlXmlStr))
                                           {
                                               // The lookup returned neither WSDL text nor an id,
                                               // so the name does not match any registered web
                                               // service.
                                               ErrorMessage = new StringBuilder(100);
                                               resultDictionary.Add("ACTIVITYNAME", ActivityName);
                                               ErrorMessage.Append(Localization.GetString("ALErrorResource", TenantName, "PD_ImportXPDL_ValidateTaskService_WSDLNotRegisteredInActivity", resultDictionary));
                                               resultDictionary.Clear();
                                               FoundError(ErrorMessage.ToString(), ProcessName);
                                               ErrorMessage = null;
                                               IsError = true;
                                               IsCurrentProcError = true;
                                           }
                                           else
                                           {
                                               // The lookup returned WSDL text, and this branch
                                               // treats that outcome as a failure to get the WSDL
                                               // for this activity.
                                               ErrorMessage = new StringBuilder(100);
                                               resultDictionary.Add("ACTIVITYNAME", ActivityName);
                                               ErrorMessage.Append(Localization.GetString("ALErrorResource", TenantName, "PD_ImportXPDL_ValidateTaskService_FailedToGetWSDLInActivity", resultDictionary));
                                               resultDictionary.Clear();
                                               FoundError(ErrorMessage.ToString(), ProcessName);
                                               ErrorMessage = null;
                                               IsError = true;
                                               IsCurrentProcError = true;
                                           }
                                       }
                                   }
                                   else
                                   {
                                       // A Service element without a WSDLName attribute cannot be
                                       // looked up, so none of the later service checks run.
                                       ErrorMessage = new StringBuilder(100);
                                       resultDictionary.Add("ACTIVITYNAME", ActivityName);
                                       ErrorMessage.Append(Localization.GetString("ALErrorResource", TenantName, "PD_ImportXPDL_ValidateTaskService_WSDLNameNotPresentInActivity", resultDictionary));
                                       resultDictionary.Clear();
                                       FoundError(ErrorMessage.ToString(), ProcessName);
                                       ErrorMessage = null;
                                       IsError = true;
                                       IsCurrentProcError = true;
                                   }
                               }
                               else
                               {
                                   // A WebServiceOperation with no Service child reports this
                                   // error and nothing else.
                                   ErrorMessage = new StringBuilder(100);
                                   resultDictionary.Add("ACTIVITYNAME", ActivityName);
                                   ErrorMessage.Append(Localization.GetString("ALErrorResource", TenantName, "PD_ImportXPDL_ValidateTaskService_ServiceNotPresentInActivity", resultDictionary));
                                   resultDictionary.Clear();
                                   FoundError(ErrorMessage.ToString(), ProcessName);
                                   ErrorMessage = null;
                                   IsError = true;
                                   IsCurrentProcError = true;
                               }
                           }
                       }
                       #endregion
                       else
                       {
                           // An Implementation element with none of the three supported forms, for
                           // example No or an unknown Task type, is an error.
                           ErrorMessage = new StringBuilder(100);
                           resultDictionary.Add("ACTIVITYNAME", ActivityName);
                           ErrorMessage.Append(Localization.GetString("ALErrorResource", TenantName, "ERR_PD_ValidateXPDL_ImplementationTypeForActivityIsDifferentThanOnesSupportedBySystem", resultDictionary));
                           resultDictionary.Clear();
                           FoundError(ErrorMessage.ToString(), ProcessName);
                           ErrorMessage = null;
                           IsError = true;
                           IsCurrentProcError = true;
                       }

                   }

                   // SimulationInformation is optional for the process but not for a quiet import.
                   // A missing element and an Instantiation value other than ONCE or MULTIPLE each
                   // raise a warning.
                   SimulationInformationNd = ActicitesNdTmp.SelectSingleNode("SimulationInformation");
                   if (SimulationInformationNd != null)
                   {
                       InstantiationTagNd = SimulationInformationNd.Attributes.GetNamedItem("Instantiation");
                       if (InstantiationTagNd != null)
                       {
                           InstantiationTag = SimulationInformationNd.Attributes.GetNamedItem("Instantiation").Value;
                           // Instantiation is compared after ToUpper, so "once" and "Multiple" are
                           // both accepted. An element without an Instantiation attribute raises
                           // no message.
                           if (InstantiationTag.ToUpper() != "ONCE" && InstantiationTag.ToUpper() != "MULTIPLE")
                           {
                               WarningMessage = new StringBuilder();
                               resultDictionary.Add("ACTIVITYNAME", ActivityName);
                               WarningMessage.Append(Localization.GetString("ALErrorResource", TenantName, "ERR_PD_ValidateXPDL_SimulationInformationForActivityIsOtherThanOnesSupportedByThesystemItIsSetToOnce", resultDictionary));
                               resultDictionary.Clear();
                               FoundWarning(Welbeza.Localization.GetString("ALErrorResource", base.TenantName, "ERR_PD_ValidateXPDL_SimulationInformationIsDifferent"), WarningMessage.ToString(), ProcessName);
                               WarningMessage = null;
                               IsWarning = true;
                               IsCurrentProcWarning = true;
                           }
                       }
                   }
                   else
                   {
                       // One warning per activity without SimulationInformation. The element
                       // itself is not created here.
                       WarningMessage = new StringBuilder();
                       resultDictionary.Add("ACTIVITYNAME", ActivityName);
                       WarningMessage.Append(Localization.GetString("ALErrorResource", TenantName, "ERR_PD_ValidateXPDL_SimulationInformationForActivityIsNotProvidedItIsSetToOnce", resultDictionary));
                       resultDictionary.Clear();
                       FoundWarning(Welbeza.Localization.GetString("ALErrorResource", base.TenantName, "ERR_PD_ValidateXPDL_SimulationInformationNotProvided"), WarningMessage.ToString(), ProcessName);
                       WarningMessage = null;
                       IsWarning = true;
                       IsCurrentProcWarning = true;
                   }

               }
               // This check runs once after all activities and only when an Activities element
               // exists. One start activity anywhere in the loop is enough to suppress it.
               if (!IsStartActivityAvailable)
               {
                   WarningMessage = new StringBuilder();
                   resultDictionary.Add("PROCESSNAME", ProcessName);
                   WarningMessage.AppendFormat(Localization.GetString("ALErrorResource", TenantName, "ERR_PD_ValidateXPDL_ProcessDoesNotHaveAnyStartActivity", resultDictionary));
                   resultDictionary.Clear();
                   FoundWarning(Welbeza.Localization.GetString("ALErrorResource", base.TenantName, "ERR_PD_ValidateXPDL_ThereIsNoStartActivity"), WarningMessage.ToString(), ProcessName);
                   WarningMessage = null;
                   IsWarning = true;
                   IsCurrentProcWarning = true;
               }

           }
           // The ref parameter is pointed at the root of the edited copy. The caller's variable
           // then refers to a node owned by DocInputXPDLProcess rather than by the caller's
           // original document. This happens only when no exception was thrown.
           InputXPDLProcNode = InputXPDLProcNdTmp;

       }
       catch (Exception exc)
       {
           // Any exception from parsing, XPath or the helper calls is rethrown to the caller.
           // Flags already set and messages already reported stay as they are, and the ref node is
           // not replaced.
           throw exc;
       }

   }

   }
}
