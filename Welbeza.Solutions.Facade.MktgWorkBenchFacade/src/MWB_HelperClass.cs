/*
 * Builds and reshapes XML strings for the marketing workbench on top of BaseFacade, whose session
 * values (TenantName, UserID, SessionID, CurrentLanguage) are the only state the methods share.
 * Dropdown lists are produced as Item fragments sorted by display text and headed by a
 * pre-selected entry whose Value is "None"; getItemListXMLForSelectedValue can later move that
 * selection by Value. Search request XML is assembled by string formatting and sent to the search
 * web service through GetUserListForActualResources. Activity fragments nest a contributor under
 * ACTIVITY_RESOURCE/RESOURCE/ACTUAL_RESOURCE/RESOURCE, the shape that
 * prepareActivity_ActualResourceXML writes and that prepareActivityXML and
 * getResourceIDToBeDisAssociated read back. IsSaveValid loads a deliverable with a fixed
 * association filter and checks the workflow steps that lead into its subflow activity.
 */
using System; 
using System.Text;
using System.Xml;
using System.IO; 
using Welbeza.Solutions.Facade.CommonFacade;
using System.Xml.XPath;



namespace Welbeza.Solutions.Facade.MktgWorkBenchFacade
{
    public partial class MWB_Helper : BaseFacade
    {
        private const int SOBJECTWIDTH = 170;
        private const int SOBJECTHEIGHT = 120;

        /// <summary>
        /// Both constructors only forward the session identity to BaseFacade; the methods below
        /// read those values when they build search requests, resolve per-session temp paths and
        /// look up localized text.
        /// </summary>
        public MWB_Helper(string SessionID, string UserID, string TenantName, string CurrentLanguage)
            : base(SessionID, UserID, TenantName, CurrentLanguage)
        {}

        /// <summary>
        /// Passes an empty string as the base constructor's fifth argument and the page theme as
        /// its sixth.
        /// </summary>
        public MWB_Helper(string SessionID, string UserID, string TenantName, string CurrentLanguage,string PageTheme)
            : base(SessionID, UserID, TenantName, CurrentLanguage, "",PageTheme)
        { }

        //method to prepare item list xml for form inputs
        public string PrepareFormInputXML(string InputXML,string DisplayFieldName, string ValueFieldName) 
        {        
            XmlNode SingleEmployeeNode = null;
            XmlNodeList EmployeeCollection = null;
            XmlNode DisplayNameNode = null;
            XmlNode EmployeeIDNode = null;
            System.Xml.XmlDocument inputXmlDoc = null;
            System.Text.StringBuilder sXML = null;
            string EmployeeItemArray = null;
            XPathDocument doc = null;
            XPathExpression expr = null;
            XPathNodeIterator iterator = null;
        
            try
            {
                inputXmlDoc = new XmlDocument();                
                // With no resolver, loading the input does not fetch any external resource the XML
                // refers to; the same setting is used on most documents in this class.
                inputXmlDoc.XmlResolver = null;
                XmlDocument outputXMLDoc = new XmlDocument();
                sXML = new StringBuilder();

                inputXmlDoc.LoadXml(InputXML);
                SingleEmployeeNode = inputXmlDoc.DocumentElement;
                // Each direct child of the root is treated as one record, whatever its element
                // name.
                EmployeeCollection = SingleEmployeeNode.ChildNodes;

                sXML.AppendFormat("<ItemList>");
                foreach (XmlNode oNode in EmployeeCollection)
                {
                    // Both field names are XPath expressions evaluated relative to the record; a
                    // record missing either node leaves a null here and the InnerText read below
                    // throws.
                    DisplayNameNode = oNode.SelectSingleNode(DisplayFieldName);
                    EmployeeIDNode = oNode.SelectSingleNode(ValueFieldName);
                    // Only the display text goes through TrimAndReplaceSpecialChars; the value
                    // text is inserted as it stands.
                    sXML.AppendFormat("<Item Selected='No'><DisplayValue>{0}</DisplayValue><Value>{1}</Value></Item>", ALCommon.TrimAndReplaceSpecialChars(DisplayNameNode.InnerText), EmployeeIDNode.InnerText);
                }
                sXML.AppendFormat("</ItemList>");

                // The unsorted items are parsed again as an XPathDocument so that an XPath sort
                // can reorder them.
                doc = new XPathDocument(new StringReader(sXML.ToString()));

                
                expr = XPathExpression.Compile("ItemList/Item");                
                // Sorts the Item nodes by the text of their DisplayValue child, ascending; for
                // example items shown as "Beta" and "Alpha" come out as Alpha then Beta.
                expr.AddSort("DisplayValue", XmlSortOrder.Ascending, XmlCaseOrder.None, "", XmlDataType.Text);

                iterator = doc.CreateNavigator().Select(expr);

                while (iterator.MoveNext())
                {
                    // Starts from null, which C# concatenation treats as empty; with no records
                    // the variable stays null and only the default entry is returned.
                    EmployeeItemArray = EmployeeItemArray + iterator.Current.OuterXml;
                }

                // The result is a bare sequence of Item elements with no ItemList wrapper, headed
                // by the localized prompt marked Selected='Yes' with Value "None".
                EmployeeItemArray ="<Item Selected='Yes'><DisplayValue>" + Localization.GetString("ALResource", TenantName, "SelectGroup_Shared")
                    +"</DisplayValue><Value>None</Value></Item>" + EmployeeItemArray;

                return EmployeeItemArray;
            }
            catch (Exception e) 
            {
                // Any failure is passed on to the caller unchanged in type; this method does not
                // return a partial list.
                throw e;
            } 
        }
     
		 //This method returns the path of Form Configuration XML file
        public string GetFormConfigXMLPath(string DefaultFormName, string CustomFormName)
        {
            StringBuilder sFormConfigXMLPath = null;
            StringBuilder CustomFormConfigXMLPath = null;
            string FormConfigXMLFile = null;
            string CustomFormConfigXMLFile = null;


            try
            {
                sFormConfigXMLPath = new StringBuilder();
                CustomFormConfigXMLPath = new StringBuilder();

                // Only the two form configuration paths below decide the result.
                string InstallationDir = ALSolutionCommon.GetInstallationDir();

                //adding form config xml name to Default Form Path
                FormConfigXMLFile = DefaultFormName + "_FormConfiguration";
                
                // The default form's path is computed first so it can serve as the fallback.
                sFormConfigXMLPath.Append(ALSolutionCommon.GetFormConfigurationXMLPath(TenantName, "MarketingWorkBench", FormConfigXMLFile));

                // A null or empty custom form name skips the custom lookup and goes straight to
                // the default path.
                if ((CustomFormName != null) && (CustomFormName != ""))
                {
                    //adding form config xml name to Custom Form Path
                    CustomFormConfigXMLFile = CustomFormName + "_FormConfiguration";

                    CustomFormConfigXMLPath.Append(ALSolutionCommon.GetFormConfigurationXMLPath(TenantName, "MarketingWorkBench", CustomFormConfigXMLFile));

                    // The custom file wins only when it exists on disk; for example
                    // DefaultFormName "Task" with CustomFormName "MyTask" returns the
                    // "MyTask_FormConfiguration" path if that file is present, otherwise the
                    // "Task_FormConfiguration" path.
                    if (File.Exists(CustomFormConfigXMLPath.ToString()))
                    {
                        return CustomFormConfigXMLPath.ToString();
                    }
                }
                return sFormConfigXMLPath.ToString();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        //This method sets the Display Text at form node of config xml
        public string SetFormDisplayNameInConfigurationXML(string FormConfigPath, string DisplayText,bool ShowResponse)
        {
            XmlDocument FormConfigXmlDoc = null;
            XmlNode FormNode = null;
            XmlNode FormDisplayNode = null;
            XmlNode DisplayFormHeadingNode = null;
            XmlNode PreviousResponseNode = null;
            XmlNodeList SectionNodeList = null;
            int i = 0;

            try
            {
                FormConfigXmlDoc = new XmlDocument();
                FormConfigXmlDoc.XmlResolver = null;
                // The configuration is read from disk but never written back; all edits live only
                // in the returned string.
                FormConfigXmlDoc.Load(FormConfigPath);
                FormNode = FormConfigXmlDoc.DocumentElement;
                // The root must carry both DisplayText and DisplayFormHeading attributes; if
                // either is missing GetNamedItem returns null and the assignment throws.
                FormDisplayNode = FormNode.Attributes.GetNamedItem("DisplayText");
                FormDisplayNode.InnerText = DisplayText;
                DisplayFormHeadingNode = FormNode.Attributes.GetNamedItem("DisplayFormHeading");
                DisplayFormHeadingNode.InnerText = "true";
                if (!(ShowResponse))
                {
                    // Only the first direct Section child headed PREVIOUS_RESPONSE is removed.
                    PreviousResponseNode = FormNode.SelectSingleNode("Section[@Heading='PREVIOUS_RESPONSE']");
                    if (PreviousResponseNode != null)
                    {
                        FormNode.RemoveChild(PreviousResponseNode);
                        // After the removal, every remaining section whose Order is not 1 is
                        // decremented by one, wherever the removed section sat.
                        SectionNodeList = FormNode.SelectNodes("Section");
                        foreach (XmlNode SectionNode in SectionNodeList)
                        {
                            // Order must parse as an integer, otherwise Int32.Parse throws; for
                            // example with PREVIOUS_RESPONSE at Order 1, the sections at 2 and 3
                            // become 1 and 2.
                            i = Int32.Parse(((XmlElement)SectionNode).GetAttribute("Order"));
                            if (i != 1)
                            {
                                i = i - 1;
                                ((XmlElement)SectionNode).SetAttribute("Order", i.ToString());
                            }
                        }
                    }
                }
                // Returns the whole edited document, root included, as a string.
                return FormConfigXmlDoc.OuterXml;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        //This method returns Search XML for listing the Contributors
        public string GetSearchXMLForListOfEntities(string TargetObject, string FieldName, 
                                                    string RelatedEntityNavPath, string RelatedEntityFieldList,string TargetEntityList)
        {
            StringBuilder SearchXML = null;
            string[] RelatedEntityFields;
            string[] TargetEntities;
            int count;

            try
            {
                // TargetEntityList must not be null; an empty string splits into one empty entry,
                // so the filter becomes ('').
                TargetEntities = TargetEntityList.Split(';');

                SearchXML = new StringBuilder();
                // Every search request opens with the session identity taken from the base facade.
                SearchXML.AppendFormat("<INPUTXML><SESSIONINFO TenantName='{0}' Language='{1}' UserID='{2}' SessionID='{3}'/>", TenantName, CurrentLanguage, UserID, SessionID);
                SearchXML.AppendFormat("<SEARCHCOLLECTION><SEARCH><TARGETOBJECT>{0}</TARGETOBJECT><TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE><FILTERLIST>", TargetObject);
                SearchXML.AppendFormat("<FILTER>");
                SearchXML.AppendFormat("<FIELDNAME>{0}</FIELDNAME>", FieldName);
                SearchXML.AppendFormat("<OPERATOR>IN</OPERATOR>");
                SearchXML.AppendFormat("<FIELDVALUE>(");

                count = TargetEntities.Length;
                // Builds the IN list with a " , " separator after every entry but the last, so
                // "U1;U2" becomes ('U1' , 'U2').
                for (int i = 0; i < count; i++)
                {
                    if (i < (count - 1))
                    {
                        // Entries are placed inside single quotes as given, with no trimming or
                        // escaping.
                        SearchXML.AppendFormat("'{0}' , ", TargetEntities[i]);
                    }
                    else
                    {
                        SearchXML.AppendFormat("'{0}'", TargetEntities[i]);
                    }
                }

                SearchXML.AppendFormat(")</FIELDVALUE>");
                SearchXML.AppendFormat("<ISCASESENSITIVE>False</ISCASESENSITIVE>");
                SearchXML.AppendFormat("<NAVIGATIONPATH>{0}</NAVIGATIONPATH>", TargetObject);
                SearchXML.AppendFormat("</FILTER>");

                // For GROUP targets (any letter case) an extra filter keeps only rows whose
                // ISDELETED is 0.
                if (TargetObject.ToUpper() == "GROUP")
                {
                    SearchXML.AppendFormat("<FILTER>");
                    SearchXML.AppendFormat("<FIELDNAME>ISDELETED</FIELDNAME>");
                    SearchXML.AppendFormat("<OPERATOR>EQUALTO</OPERATOR>");
                    SearchXML.AppendFormat("<FIELDVALUE>0</FIELDVALUE>");
                    SearchXML.AppendFormat("<ISCASESENSITIVE>False</ISCASESENSITIVE>");
                    SearchXML.AppendFormat("<NAVIGATIONPATH>{0}</NAVIGATIONPATH>", TargetObject);
                    SearchXML.AppendFormat("</FILTER>");

                    // When member users are requested, their STATUS must equal ACTIVE; this filter
                    // is marked ApplyFilter='Yes' and targets the member-user path rather than the
                    // group.
                    if (!string.IsNullOrEmpty(RelatedEntityNavPath) && RelatedEntityNavPath.ToUpper() == "GROUP.GROUP_MEMBERUSER")
                    {
                        SearchXML.AppendFormat("<FILTER ApplyFilter='Yes'>");
                        SearchXML.AppendFormat("<FIELDNAME>STATUS</FIELDNAME>");
                        SearchXML.AppendFormat("<OPERATOR>EQUALTO</OPERATOR>");
                        SearchXML.AppendFormat("<FIELDVALUE>ACTIVE</FIELDVALUE>");
                        SearchXML.AppendFormat("<ISCASESENSITIVE>False</ISCASESENSITIVE>");
                        SearchXML.AppendFormat("<NAVIGATIONPATH>GROUP.GROUP_MEMBERUSER</NAVIGATIONPATH>");
                        SearchXML.AppendFormat("</FILTER>");
                    }
                }
                
                SearchXML.AppendFormat("</FILTERLIST>");
                
                // Related fields are requested only when a navigation path is given, and then
                // RelatedEntityFieldList must not be null because it is split on semicolons.
                if ((RelatedEntityNavPath != null) && (RelatedEntityNavPath != ""))
                {
                    SearchXML.AppendFormat("<FIELDCOLLECTION>");
                    SearchXML.AppendFormat("<RELATEDENTITYFIELDS NavigationPath='{0}' ApplyFilter='YES'>", RelatedEntityNavPath);

                    RelatedEntityFields = RelatedEntityFieldList.Split(';');

                    count = RelatedEntityFields.Length;
                    for (int i = 0; i < count; i++)
                    {
                        // Each semicolon-separated entry becomes one FIELD element, in input
                        // order.
                        SearchXML.AppendFormat("<FIELD>{0}</FIELD>", RelatedEntityFields[i]);
                    }

                    SearchXML.AppendFormat("</RELATEDENTITYFIELDS>");
                    SearchXML.AppendFormat("</FIELDCOLLECTION>");
                }
                SearchXML.AppendFormat("</SEARCH>");
                SearchXML.AppendFormat("</SEARCHCOLLECTION>");
                SearchXML.AppendFormat("</INPUTXML>");
                return SearchXML.ToString();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        //method to get contributor list from group
        public void GetContributorListFromGroup(string FileName,out string ItemList)
        {
            StringBuilder sFilePath = null;
            string tempXMLPath = null;
            StringBuilder contributorList = null;
            XmlDocument AssetXmlDocument = null;
            XmlNodeList AssetNodes = null;

            string UserID = null;
            string LoginName = null;
            string FirstName = null;
            string LastName = null;
            string FormatedUserName = null;
            string MwbEntityInitialFormat = null;
            string MiddleInitial = null;
            string tempContributorList = null;
            XPathDocument doc = null;
            XPathExpression expr = null;
            XPathNodeIterator iterator = null;

            try
            {
                AssetXmlDocument = new XmlDocument();                
                AssetXmlDocument.XmlResolver = null;
                contributorList = new StringBuilder();
                sFilePath = new StringBuilder();
                XmlDocument outputXMLDoc = new XmlDocument();

                ItemList = null;
                // The file is looked up in the temp folder of this session; FileName is appended
                // with no separator added.
                tempXMLPath = ALSolutionCommon.GetTempPath(SessionID);

                sFilePath.AppendFormat("{0}{1}", tempXMLPath, FileName);

                // A missing file is not an error: the list then holds only the default prompt
                // entry.
                if (File.Exists(sFilePath.ToString()))
                {
                    AssetXmlDocument.Load(sFilePath.ToString());
                    contributorList.AppendFormat("<ItemList>");

                    // USER elements are collected at any depth of the file.
                    AssetNodes = AssetXmlDocument.SelectNodes("descendant::USER");
                    if (AssetNodes.Count > 0)
                    {
                        // The name format is fetched once and reused for every user.
                        MwbEntityInitialFormat = ALCommon.GetUserNameFormat();
                        foreach (XmlNode oNode in AssetNodes)
                        {
                            // Each USER must contain USERID, LOGINNAME, FIRSTNAME, MIDDLEINITIAL
                            // and LASTNAME children, the same fields GetSearchXMLForResourceUsers
                            // requests; a missing one throws.
                            UserID = oNode.SelectSingleNode("USERID").InnerText;
                            LoginName = oNode.SelectSingleNode("LOGINNAME").InnerText;
                            FirstName = oNode.SelectSingleNode("FIRSTNAME").InnerText;
                            MiddleInitial = oNode.SelectSingleNode("MIDDLEINITIAL").InnerText;
                            LastName = oNode.SelectSingleNode("LASTNAME").InnerText;
                            FormatedUserName = ALCommon.FormatUserName(FirstName, LastName, MiddleInitial, LoginName, MwbEntityInitialFormat);
                            // The formatted name becomes the display text and the user id the
                            // value, matching the item shape PrepareFormInputXML produces.
                            contributorList.AppendFormat("<Item Selected='No'><DisplayValue>{0}</DisplayValue><Value>{1}</Value></Item>", ALCommon.TrimAndReplaceSpecialChars(FormatedUserName), UserID);
                        }
                        contributorList.AppendFormat("</ItemList>");

                        // Sorting works as in PrepareFormInputXML: the items are parsed again and
                        // ordered by DisplayValue text.
                        doc = new XPathDocument(new StringReader(contributorList.ToString()));


                        expr = XPathExpression.Compile("ItemList/Item");
                        expr.AddSort("DisplayValue", XmlSortOrder.Ascending, XmlCaseOrder.None, "", XmlDataType.Text);

                        iterator = doc.CreateNavigator().Select(expr);

                        while (iterator.MoveNext())
                        {
                            tempContributorList = tempContributorList + iterator.Current.OuterXml;
                        }

                        // The localized contributor prompt with Value "None" is placed before the
                        // sorted users, unwrapped, and marked Selected='Yes'.
                        ItemList = "<Item Selected='Yes'><DisplayValue>" + Localization.GetString("ALResource", TenantName, "MWB_Manage_AssignContributor_SelectContributor_Shared")
                            + "</DisplayValue><Value>None</Value></Item>" + tempContributorList;
                    }
                    else
                    {
                        // A file with no USER elements yields just the prompt entry.
                        ItemList = "<Item Selected='Yes'><DisplayValue>" + Localization.GetString("ALResource", TenantName, "MWB_Manage_AssignContributor_SelectContributor_Shared")
                            + "</DisplayValue><Value>None</Value></Item>";
                    }
                }
                else
                {
                    ItemList = "<Item Selected='Yes'><DisplayValue>" + Localization.GetString("ALResource", TenantName, "MWB_Manage_AssignContributor_SelectContributor_Shared")
                        + "</DisplayValue><Value>None</Value></Item>";
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        //method to get mail address for the selected user
        public void GetMailAddressForSelectedUser(string UserID, string TempXMLFileName, out string MailAddress)
        {
            StringBuilder sFilePath = null;
            string tempXMLPath = null;
            XmlDocument AssetXmlDocument = null;
            XmlNode AssetNode = null;

            try
            {
                AssetXmlDocument = new XmlDocument();
                AssetXmlDocument.XmlResolver = null;
                sFilePath = new StringBuilder();
                // MailAddress stays null when the temp file does not exist.
                MailAddress = null;

                tempXMLPath = ALSolutionCommon.GetTempPath(SessionID);

                sFilePath.AppendFormat("{0}{1}", tempXMLPath, TempXMLFileName);

                if (File.Exists(sFilePath.ToString()))
                {
                    AssetXmlDocument.Load(sFilePath.ToString());
                    // Finds the first USER at any depth whose USERID child equals the given id;
                    // the id sits inside a single-quoted XPath literal, so an id containing an
                    // apostrophe makes the expression invalid and throws.
                    AssetNode = AssetXmlDocument.SelectSingleNode("descendant::USER[USERID='" + UserID + "']");
                    if (AssetNode != null)
                    {
                        // The matched USER must have an EMAILID child, otherwise this line throws.
                        MailAddress = AssetNode.SelectSingleNode("EMAILID").InnerText;
                    }
                    else
                    {
                        MailAddress = null;
                    }
                }
            }
            catch (Exception e)
            {
                // The out value is cleared before the exception is passed on.
                MailAddress = null;
                throw e;
            }
        }

        //method to get resource xml
        public void prepareActivityResourceXML(string ResourceID, string ContributorID, string SelectedActivityResourceXML, out string ReturnActivityResourceXML,string ActualResName)
        {
            XmlDocument outputXMLDoc = null;
            XmlAttribute xmlAttribute = null;
            StringBuilder activityResourceXML = null;
            XmlNode ActuaResourceCountNode = null;
            XmlNode ActivityResourceArrayNode = null;
            XmlNode Node = null;
            XmlNode ResourceUserNode = null;
            XmlNode ActivityResourceIDNode = null;
            XmlNode ResourceCountNode = null;
            XmlNode UserAssignedNode = null;
            XmlNode ResourceTypeNode = null;

            try
            {
                outputXMLDoc = new XmlDocument();
                outputXMLDoc.XmlResolver = null;
                activityResourceXML = new StringBuilder();

                // The outer RESOURCE is the activity-level record that gets ResourceID; the edited
                // actual resource is nested inside its ACTUAL_RESOURCE.
                activityResourceXML.AppendFormat("<RESOURCE MODIFIED='TRUE'>");
                activityResourceXML.AppendFormat("<RESOURCEID>{0}</RESOURCEID>", ResourceID);
                activityResourceXML.AppendFormat("<ACTUAL_RESOURCE TYPE='RELATION'>");

                // The root of SelectedActivityResourceXML is the actual resource record that is
                // edited and embedded.
                outputXMLDoc.LoadXml(SelectedActivityResourceXML);

                ActivityResourceArrayNode = outputXMLDoc.DocumentElement;

                // Any previous ACTUAL_RESOURCE and RESOURCE_USER children are dropped so the
                // rebuilt record does not carry an earlier relation.
                Node = ActivityResourceArrayNode.SelectSingleNode("ACTUAL_RESOURCE");
                if (Node != null)
                {
                    ActivityResourceArrayNode.RemoveChild(Node);
                }

                ResourceUserNode = ActivityResourceArrayNode.SelectSingleNode("RESOURCE_USER");
                if (ResourceUserNode != null)
                {
                    ActivityResourceArrayNode.RemoveChild(ResourceUserNode);
                }
                ActivityResourceIDNode = ActivityResourceArrayNode.SelectSingleNode("RESOURCEID");
                // The record's own RESOURCEID is removed, which means the input must contain one;
                // with none, RemoveChild receives null and the call throws.
                ActivityResourceArrayNode.RemoveChild(ActivityResourceIDNode);

                // Count, assignment flag and type are reset to "0", "FALSE" and ActualResName
                // first, each element created and appended at the end if absent.
                ResourceCountNode = ActivityResourceArrayNode.SelectSingleNode("RESOURCECOUNT");
                if (ResourceCountNode != null)
                    ResourceCountNode.InnerText = "0";
                else
                {
                    ResourceCountNode = outputXMLDoc.CreateElement("RESOURCECOUNT");
                    ResourceCountNode.InnerText = "0";
                    ActivityResourceArrayNode.AppendChild(ResourceCountNode);
                }
                UserAssignedNode = ActivityResourceArrayNode.SelectSingleNode("USERASSIGNED");
                if (UserAssignedNode != null)
                    UserAssignedNode.InnerText = "FALSE";
                else
                {
                    UserAssignedNode = outputXMLDoc.CreateElement("USERASSIGNED");
                    UserAssignedNode.InnerText = "FALSE";
                    ActivityResourceArrayNode.AppendChild(UserAssignedNode);
                }

                ResourceTypeNode = ActivityResourceArrayNode.SelectSingleNode("RESOURCETYPE");

                if (ResourceTypeNode != null)
                    ResourceTypeNode.InnerText = ActualResName;
                else
                {
                    ResourceTypeNode = outputXMLDoc.CreateElement("RESOURCETYPE");
                    ResourceTypeNode.InnerText = ActualResName;
                    ActivityResourceArrayNode.AppendChild(ResourceTypeNode);
                }
                // Any contributor other than "None" (any letter case), the value of the default
                // list entry, marks one user assigned and adds RESOURCE_USER TYPE='RELATION'
                // holding the id; ContributorID must not be null.
                if (ContributorID.ToUpper() != "NONE")
                {
                    ResourceCountNode.InnerText = "1";
                    UserAssignedNode.InnerText = "TRUE";
                    ResourceUserNode = outputXMLDoc.CreateElement("RESOURCE_USER");
                    xmlAttribute = outputXMLDoc.CreateAttribute("TYPE");
                    xmlAttribute.InnerText = "RELATION";
                    ResourceUserNode.Attributes.Append(xmlAttribute);
                    ResourceUserNode.InnerText = ContributorID;
                    ActivityResourceArrayNode.AppendChild(ResourceUserNode);
                }
                // For example ResourceID "R1" and ContributorID "U7" give RESOURCE MODIFIED='TRUE'
                // with RESOURCEID R1 and an ACTUAL_RESOURCE holding the edited record with
                // RESOURCECOUNT 1, USERASSIGNED TRUE and RESOURCE_USER U7.
                activityResourceXML.Append(ActivityResourceArrayNode.OuterXml);

                activityResourceXML.AppendFormat("</ACTUAL_RESOURCE>");
                activityResourceXML.AppendFormat("</RESOURCE>");
                
                ReturnActivityResourceXML = activityResourceXML.ToString(); 
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        //This method prepares the Activity XML
        public void prepareActivityXML(bool Modified, string StepXML, string ActivityResourceXML, out string ReturnActivtityXML)
        {
            XmlDocument outputXMLDoc = null;
            XmlNode XmlNodeResource = null;
            XmlNode ActivityResourceNode = null;
            XmlNode ResourceUserNode = null;
            StringBuilder Resource = null;
            XmlNode ContributorNode = null;

            try
            {
                outputXMLDoc = new XmlDocument();
                outputXMLDoc.XmlResolver = null;
                Resource = new StringBuilder();

                outputXMLDoc.LoadXml(StepXML);

                // The StepXML root must be an ACTIVITY element; otherwise this returns null and
                // the following calls throw.
                XmlNodeResource = outputXMLDoc.SelectSingleNode("ACTIVITY");
                // When Modified is false the MODIFIED attribute is left as it was in StepXML.
                if (Modified)
                {
                    ((XmlElement)XmlNodeResource).SetAttribute("MODIFIED", "TRUE");
                }
                // A new ACTIVITY_RESOURCE TYPE='RELATION' is added even if the activity already
                // has one.
                ActivityResourceNode = outputXMLDoc.CreateElement("ACTIVITY_RESOURCE");
                ((XmlElement)ActivityResourceNode).SetAttribute("TYPE", "RELATION");
                XmlNodeResource.AppendChild(ActivityResourceNode);
		
                // ActivityResourceXML is parsed as child content here, so it must be well-formed
                // XML.
                ActivityResourceNode.InnerXml = ActivityResourceXML;
                // This path matches the nesting prepareActivityResourceXML writes when the
                // embedded record's root is RESOURCE; a user found there is repeated on the
                // activity as ACTIVITY_CONTRIBUTOR.
                ResourceUserNode = ActivityResourceNode.SelectSingleNode("RESOURCE/ACTUAL_RESOURCE/RESOURCE/RESOURCE_USER");
                if (ResourceUserNode != null)
                {
                    ContributorNode = outputXMLDoc.CreateElement("ACTIVITY_CONTRIBUTOR");
                    ((XmlElement)ContributorNode).SetAttribute("TYPE", "RELATION");
                    ContributorNode.InnerText = ResourceUserNode.InnerText;
                    XmlNodeResource.AppendChild(ContributorNode);
                }
                ReturnActivtityXML = outputXMLDoc.OuterXml;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        

        //This method returns the Search XML for ResourceType Groups
        public string GetSearchXMLForResourceTypeGroups(string CommaSeparatedListOfGroups)
        {
            StringBuilder SearchXML = null;
            string[] GroupArray;
            int count;

            try
            {
                // The group list is split on semicolons, not commas; "A;B" becomes the IN list
                // ('A' , 'B').
                GroupArray = CommaSeparatedListOfGroups.Split(';');

                SearchXML = new StringBuilder();

                SearchXML.AppendFormat("<INPUTXML><SESSIONINFO TenantName='{0}' Language='{1}' UserID='{2}' SessionID='{3}'/>", TenantName, CurrentLanguage, UserID, SessionID);
                // Searches GROUP entities by GROUPNAME; the target and navigation path are fixed
                // here, unlike in GetSearchXMLForListOfEntities.
                SearchXML.AppendFormat("<SEARCHCOLLECTION><SEARCH><TARGETOBJECT>GROUP</TARGETOBJECT><TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE><FILTERLIST>");
                SearchXML.AppendFormat("<FILTER>");
                SearchXML.AppendFormat("<FIELDNAME>GROUPNAME</FIELDNAME>");
                SearchXML.AppendFormat("<OPERATOR>IN</OPERATOR>");
                SearchXML.AppendFormat("<FIELDVALUE>(");

                count = GroupArray.Length;
                for (int i = 0; i < count; i++)
                {
                    if (i < (count - 1))
                    {
                        SearchXML.AppendFormat("'{0}' , ", GroupArray[i]);
                    }
                    else
                    {
                        SearchXML.AppendFormat("'{0}'", GroupArray[i]);
                    }
                }

                SearchXML.AppendFormat(")</FIELDVALUE>");
                SearchXML.AppendFormat("<ISCASESENSITIVE>False</ISCASESENSITIVE>");
                SearchXML.AppendFormat("<NAVIGATIONPATH>GROUP</NAVIGATIONPATH>");
                SearchXML.AppendFormat("</FILTER>");
                SearchXML.AppendFormat("</FILTERLIST>");
                SearchXML.AppendFormat("<FIELDCOLLECTION>");
                // Asks for the USERID and LOGINNAME of each group's member users through the
                // GROUP.GROUP_MEMBERUSER relation.
                SearchXML.AppendFormat("<RELATEDENTITYFIELDS NavigationPath='GROUP.GROUP_MEMBERUSER'>");
                SearchXML.AppendFormat("<FIELD>USERID</FIELD>");
                SearchXML.AppendFormat("<FIELD>LOGINNAME</FIELD>");
                SearchXML.AppendFormat("</RELATEDENTITYFIELDS>");
                SearchXML.AppendFormat("</FIELDCOLLECTION>");
                SearchXML.AppendFormat("</SEARCH>");
                SearchXML.AppendFormat("</SEARCHCOLLECTION>");
                SearchXML.AppendFormat("</INPUTXML>");
                return SearchXML.ToString();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        //This method returns the Search XML for getting Users for the selected ActualResource
        public string GetSearchXMLForResourceUsers(string ResourceID)
        {
            StringBuilder SearchXML = null;
            try
            {
                SearchXML = new StringBuilder();
                // Requests USER rows related to one resource through USER.RESOURCE_USER, with
                // ResourceID inserted as given.
                SearchXML.AppendFormat("<INPUTXML><SESSIONINFO TenantName='{0}' Language='{1}' UserID='{2}' SessionID='{3}'/>", TenantName, CurrentLanguage, UserID, SessionID);
                SearchXML.AppendFormat("<SEARCHCOLLECTION><SEARCH><TARGETOBJECT>USER</TARGETOBJECT><TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE><FILTERLIST>");
                SearchXML.AppendFormat("<FILTER>");
                SearchXML.AppendFormat("<FIELDNAME>RESOURCEID</FIELDNAME>");
                SearchXML.AppendFormat("<OPERATOR>EQUALTO</OPERATOR>");
                SearchXML.AppendFormat("<FIELDVALUE>{0}</FIELDVALUE>", ResourceID);
                SearchXML.AppendFormat("<ISCASESENSITIVE>False</ISCASESENSITIVE>");
                SearchXML.AppendFormat("<NAVIGATIONPATH>USER.RESOURCE_USER</NAVIGATIONPATH>");
                SearchXML.AppendFormat("</FILTER>");
                SearchXML.AppendFormat("</FILTERLIST>");
                SearchXML.AppendFormat("<FIELDCOLLECTION>");
                SearchXML.AppendFormat("<TARGETENTITYFIELDS>");
                // These five fields are exactly the USER children GetContributorListFromGroup
                // reads to build its list.
                SearchXML.AppendFormat("<FIELD>USERID</FIELD>");
                SearchXML.AppendFormat("<FIELD>FIRSTNAME</FIELD>");
                SearchXML.AppendFormat("<FIELD>LASTNAME</FIELD>");
                SearchXML.AppendFormat("<FIELD>LOGINNAME</FIELD>");
                SearchXML.AppendFormat("<FIELD>MIDDLEINITIAL</FIELD>");
                SearchXML.AppendFormat("</TARGETENTITYFIELDS>");
                SearchXML.AppendFormat("</FIELDCOLLECTION>");
                SearchXML.AppendFormat("</SEARCH>");
                SearchXML.AppendFormat("</SEARCHCOLLECTION>");
                SearchXML.AppendFormat("</INPUTXML>");
                return SearchXML.ToString();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Sends SearchXML to the search web service and hands back its result XML through
        /// UserListXML; the return value is whatever DoSearch returns, unchanged.
        /// </summary>
        public string GetUserListForActualResources(string SearchXML, out string UserListXML)
        {
            Welbeza.WebServices.ALSearchWS.Search SearchObj = null;
            string rc = null;

            try
            {
                SearchObj = new Welbeza.WebServices.ALSearchWS.Search();
                UserListXML = null;
                rc = SearchObj.DoSearch(SearchXML, ref UserListXML);
                return rc;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        //method to prepare item list collection for the input item list xml and selected value.
        public string getItemListXMLForSelectedValue(string ItemListXML, string SelectedItemID)
        {
            XmlDocument xmlDoc = null;
            XmlNode ItemNode = null;
            XmlNode CollItemNode = null;

            try
            {
                xmlDoc = new XmlDocument();
                // Items are wrapped in a temporary ITEMCOLLECTION root because an item list is
                // several sibling Item elements and has no single root of its own.
                CollItemNode = xmlDoc.CreateElement("ITEMCOLLECTION");
                xmlDoc.AppendChild(CollItemNode);
                CollItemNode.InnerXml = ItemListXML;
                // Clears the first item marked Selected='Yes', typically the leading "None"
                // prompt.
                ItemNode = CollItemNode.SelectSingleNode("Item[@Selected='Yes']");
                if (ItemNode != null)
                {
                    ItemNode.Attributes.GetNamedItem("Selected").InnerText = "No";
                }
                // Marks the first item whose Value child equals SelectedItemID; the id is spliced
                // into a quoted XPath literal. If no item matches, no item is left selected.
                ItemNode = CollItemNode.SelectSingleNode("Item[Value='" + SelectedItemID + "']");
                if (ItemNode != null && ItemNode.Attributes.GetNamedItem("Selected") != null)
                {
                    ItemNode.Attributes.GetNamedItem("Selected").InnerText = "Yes";
                }
                // Returns only the items, without the temporary wrapper, so the result has the
                // same shape as the input.
                return xmlDoc.DocumentElement.InnerXml;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        //This method return the ResourceID to be DisAssociated
        public void getResourceIDToBeDisAssociated(XmlNode ActivityNode, out string ActivityResourceID, out string ActualResourceID)
        {
            XmlNode xmlActualResource = null;
            XmlNode xmlActivityResource = null;

            try
            {
                // Both ids stay null unless the activity holds a resource nested under
                // ACTIVITY_RESOURCE/RESOURCE/ACTUAL_RESOURCE.
                ActivityResourceID = null;
                ActualResourceID = null;

                if (ActivityNode != null)
                {
                    xmlActualResource = ActivityNode.SelectSingleNode("ACTIVITY_RESOURCE/RESOURCE/ACTUAL_RESOURCE/RESOURCE");
                    if (xmlActualResource != null)
                    {
                        // Selects the outer RESOURCE that contains the nested actual resource, so
                        // the two ids come from the same pair.
                        xmlActivityResource = ActivityNode.SelectSingleNode("ACTIVITY_RESOURCE/RESOURCE[ACTUAL_RESOURCE/RESOURCE]");
                        ActualResourceID = xmlActualResource.SelectSingleNode("RESOURCEID").InnerText;
                        // The outer RESOURCEID is the activity resource and the inner one the
                        // actual resource, the order prepareActivity_ActualResourceXML takes them
                        // in; both RESOURCEID children must exist.
                        ActivityResourceID = xmlActivityResource.SelectSingleNode("RESOURCEID").InnerText;
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        //This method prepares the Activity and Activity_Resource XML
        public void prepareActivity_ActualResourceXML(string ActivityResourceID, string ActualResourceID, string OldUserID, string SelectedContributor, string StepXML, string SelectedGroupName, out string ReturnActivityXML)
        {
            StringBuilder ActivityResourceSB = null;
            XmlDocument OutputXmlDoc = null;
            XmlNode ActivityNode = null;
            XmlNode ActivityResourceNode = null;
            XmlNode ActivityResourceUserNode = null;

            try
            {
                OutputXmlDoc = new XmlDocument();
                OutputXmlDoc.XmlResolver = null;
                ActivityResourceSB = new StringBuilder();
                // An empty or null StepXML returns null without error.
                ReturnActivityXML = null;

                if (!(string.IsNullOrEmpty(StepXML)))
                {
                    // preparing the Activity Node
                    OutputXmlDoc.LoadXml(StepXML);
                    ActivityNode = OutputXmlDoc.DocumentElement;
                    ((XmlElement)ActivityNode).SetAttribute("MODIFIED", "TRUE");

                    // preparing the Activity Resource Node
                    ActivityResourceNode = OutputXmlDoc.CreateElement("ACTIVITY_RESOURCE");
                    ((XmlElement)ActivityResourceNode).SetAttribute("TYPE", "RELATION");

                    // The newlines and tabs are only whitespace between elements; the group name
                    // passes through TrimAndReplaceSpecialChars while both ids are inserted as
                    // they stand.
                    ActivityResourceSB.AppendFormat("<RESOURCE MODIFIED='TRUE'>\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t" +
                            "<RESOURCEID>{0}</RESOURCEID>\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t" +
                            "<ACTUAL_RESOURCE TYPE='RELATION'>\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t" +
                            "<RESOURCE MODIFIED='TRUE'>\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t" +
                            "<RESOURCEID>{1}</RESOURCEID>\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t" +
                            "<RESOURCETYPE>{2}</RESOURCETYPE>", ActivityResourceID, ActualResourceID, ALSolutionCommon.TrimAndReplaceSpecialChars(SelectedGroupName));

                    // The previous user is written first with DISASSOCIATE='TRUE', so the relation
                    // to remove comes before the one to add.
                    if (OldUserID != null)
                    {
                        ActivityResourceSB.AppendFormat("<RESOURCE_USER TYPE='RELATION' DISASSOCIATE='TRUE'>{0}</RESOURCE_USER>", OldUserID);
                    }
                    // SelectedContributor must not be null; "None" in any letter case means no new
                    // user.
                    if (SelectedContributor.ToUpper() != "NONE")
                    {
                        ActivityResourceSB.AppendFormat("<RESOURCE_USER TYPE='RELATION'>{0}</RESOURCE_USER>", SelectedContributor);
                    }


                    ActivityResourceSB.Append("</RESOURCE>\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t" +
                        "</ACTUAL_RESOURCE>\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t" +
                        "</RESOURCE>");

                    // The assembled fragment is parsed here, so the group name and ids must leave
                    // it well-formed.
                    ActivityResourceNode.InnerXml = ActivityResourceSB.ToString();
                    ActivityNode.AppendChild(ActivityResourceNode);

                    // preparing the Node for Disassociate
                    if (OldUserID != null)
                    {
                        // The activity-level contributor list mirrors the resource level: old user
                        // with DISASSOCIATE='TRUE', then the new one; for example OldUserID "U3"
                        // and SelectedContributor "U7" give two RESOURCE_USER and two
                        // ACTIVITY_CONTRIBUTOR elements.
                        ActivityResourceUserNode = OutputXmlDoc.CreateElement("ACTIVITY_CONTRIBUTOR");
                        ((XmlElement)ActivityResourceUserNode).SetAttribute("TYPE", "RELATION");
                        ((XmlElement)ActivityResourceUserNode).SetAttribute("DISASSOCIATE", "TRUE");
                        ActivityResourceUserNode.InnerText = OldUserID;
                        ActivityNode.AppendChild(ActivityResourceUserNode);
                    }
                    ActivityResourceUserNode = null;

                    if (SelectedContributor.ToUpper() != "NONE")
                    {
                        ActivityResourceUserNode = OutputXmlDoc.CreateElement("ACTIVITY_CONTRIBUTOR");
                        ((XmlElement)ActivityResourceUserNode).SetAttribute("TYPE", "RELATION");
                        ActivityResourceUserNode.InnerText = SelectedContributor;
                        ActivityNode.AppendChild(ActivityResourceUserNode);
                    }

                    ReturnActivityXML = OutputXmlDoc.OuterXml;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        //This method checks for whether Save option is allowed or not
        public bool IsSaveValid(string DeliverableID)
        {
            XmlDocument doc = null;
            // Saving is allowed unless a blocking predecessor step is found, including when the
            // deliverable could not be read.
            bool SaveFlag = true;
            MktgWorkBenchFacadeClass objWBFacade = null;
            string actAsctResFilter = null;
            string DocInfo = null;
            string ReturnValue = null;
            XmlNode ParentStepNode = null;
            string SubFlowActId = null;
            string xpath = null;
            XmlNodeList TransitionNodeList = null;
            XmlNode FromStepNode = null;

            try
            {
                doc = new XmlDocument();
                doc.XmlResolver = null;
                objWBFacade = new MktgWorkBenchFacadeClass(SessionID, UserID, TenantName, CurrentLanguage);
                // The filter asks only for the transition data checked below.
                actAsctResFilter = getAssociationXMLForDeliverable();               
                // A null return is treated as success; any other value skips the check and leaves
                // SaveFlag true.
                ReturnValue = objWBFacade.GetDeliverable(DeliverableID, null, actAsctResFilter, out DocInfo);

                // Get Parent Activity of Step and get all other activity
                if (ReturnValue == null)
                {
                    doc.LoadXml(DocInfo);
                    // The deliverable must contain a SUBFLOWACTIVITY activity with an ACTIVITYID,
                    // otherwise this line throws.
                    SubFlowActId = doc.SelectSingleNode("descendant::SUBFLOWACTIVITY/ACTIVITY/ACTIVITYID").InnerText;
                    // Matches transitions whose destination is this subflow activity, meaning the
                    // steps that lead into it.
                    xpath = "TRANSITION[TOACTIVITY/ACTIVITY/ACTIVITYID='" + SubFlowActId + "']";

                    // get all Transitions
                    ParentStepNode = doc.SelectSingleNode("descendant::SUBFLOWACTIVITY/ACTIVITY/PROCESS_ACTIVITY/WORKFLOWPROCESS/PROCESS_TRANSITION");
                    // Without process transitions there are no predecessors to check and saving
                    // stays allowed.
                    if (ParentStepNode != null)
                    {
                        TransitionNodeList = ParentStepNode.SelectNodes(xpath);
                        foreach (XmlNode TransitionNode in TransitionNodeList)
                        {
                            FromStepNode = TransitionNode.SelectSingleNode("FROMACTIVITY/ACTIVITY");
                            if (FromStepNode != null)
                            {
                                // A predecessor blocks saving only if it is not a start activity
                                // and its status is neither COMPLETED nor CANCELLED, in any letter
                                // case; for example STARTACTIVITY "FALSE" with STATUS "INPROGRESS"
                                // returns false, while a start activity never blocks.
                                if (FromStepNode.SelectSingleNode("STARTACTIVITY").InnerText.ToUpper() == "FALSE" &&
                                    FromStepNode.SelectSingleNode("STATUS").InnerText.ToUpper() != "COMPLETED" &&
                                    FromStepNode.SelectSingleNode("STATUS").InnerText.ToUpper() != "CANCELLED")
                                {
                                    SaveFlag = false;
                                    break;
                                }
                            }
                        }
                    }
                }

                return SaveFlag;                
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        //Method to prepare getDeliverable Filter
        private string getAssociationXMLForDeliverable()
        {
            StringBuilder XmlSb = null;
            try
            {
                // The capacity is only an initial size; the builder grows to fit the template.
                XmlSb = new StringBuilder(250);
                // Requests, for both ends of every process transition under the subflow activity,
                // the ACTIVITYID, STARTACTIVITY and STATUS fields that IsSaveValid reads.
                XmlSb.Append(@"<ASSOCIATION>
                                            <SUBFLOWACTIVITY Type='RELATION'>
                                                <PROCESS_ACTIVITY Type='RELATION'>
                                                    <PROCESS_TRANSITION Type='RELATION'>
                                                        <FROMACTIVITY Type='RELATION'>                                            
                                                               <ACTIVITYID/>
                                                               <STARTACTIVITY/>
                                                               <STATUS/>
                                                        </FROMACTIVITY>
                                                        <TOACTIVITY Type='RELATION'>
                                                            <ACTIVITYID/>
                                                            <STARTACTIVITY/>
                                                            <STATUS/>
                                                        </TOACTIVITY>
                                                    </PROCESS_TRANSITION>
                                                </PROCESS_ACTIVITY>
                                            </SUBFLOWACTIVITY>
                                        </ASSOCIATION>");
                return XmlSb.ToString();
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
