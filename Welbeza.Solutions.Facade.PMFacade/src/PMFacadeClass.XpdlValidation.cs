/*
 * Validates an imported XPDL package and repairs it in place, recording each problem in a
 * per-session error/warning XML file. ValidateInputXPDL loads the text and checks the root Package
 * node's Name and Id against the existing package definitions. It checks or fills the
 * PackageHeader cost unit from the "Currency Types" hierarchy, sets Created to today and adds
 * default TypeDeclarations when they are absent. It then passes the workflow processes to
 * ValidateProcess and writes the repaired XML back through the ref parameter. FoundError and
 * FoundWarning each reload the same collection file, append one entry and save it, so every
 * reported problem costs a disk read and write. ToXPathLiteral quotes input values so they can be
 * used safely in the XPath lookups.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

using Welbeza;
using Welbeza.Solutions.Facade.CommonFacade;


namespace Welbeza.Solutions.Facade.PMFacade
{
    /// <summary>
    /// Procedure Manager Facade consists of methods performing operations on process.
    /// </summary>
    public partial class PMFacadeClass : BaseFacade
	{
		#region Methods
        #region ImportPackage
        /// <summary>
        /// Collects errors and warnings instead of stopping at the first one, so one pass reports
        /// every problem in the package. IsError and IsWarning are only ever set to true here,
        /// never cleared, so callers must reset them beforehand. On normal completion InputXPDL
        /// holds the repaired XML and the method returns null. On any exception both flags are set
        /// and the exception is rethrown.
        /// </summary>
        private string ValidateInputXPDL(ref string InputXPDL, ref bool IsError, ref bool IsWarning)
        {

            XmlDocument dom = null;
            XmlDocument _pdom = null;
            XmlDocument _cdom = null;
            XmlDocument _odom = null;
            XmlNode packageNode = null;
            XmlNode _pnode = null;
            XmlNode costUnitNode = null;
            XmlNode _tnode = null;
            XmlNode packageHeaderNode = null;
            XmlNode createdNode = null;
            XmlNode _onode = null;
            XmlNodeList workflowProcessNodeList = null;
            XmlNodeList _xnodelist = null;
            XmlNodeList _ytnodelist = null;
            XmlNodeList tnodelist = null;
            // These flags become true only when the matching lookup XML loaded. Checks against
            // existing packages or cost units are skipped when they are false.
            Boolean isCostUnitsPresent = false;
            Boolean isPackageNameValidationPresent = false;
            string packageDefinitionList = null;
            string namedhierarchy = null;
            string packageNameStr = null;
            string packageIdstr = null;
            string costUnitNameStr = null;
            string hasProcessProcedure = null;
            System.Text.StringBuilder xpathExpress = null;
            System.Text.StringBuilder packageErrorMsg = null;
            System.Text.StringBuilder packageWarningMsg = null;
            StringBuilder _objStrBuilderOne = null;
            string _path = null;
            XmlNode _node = null;
            // Used only to build the default TypeDeclarations fragment when the package has none.
            System.Text.StringBuilder xslt = new System.Text.StringBuilder(200);
            StringDictionary placeholdersForMessages = null;

            try
            {
                // Input xpdl dom
                dom = new XmlDocument();
                // Package Definition
                _pdom = new XmlDocument();
                // Cost unit dom
                _cdom = new XmlDocument();
                // Source dom
                _odom = new XmlDocument();

                // Kept here because the no-processes branch below builds the UploadStatus.xml path
                // with it.
                _objStrBuilderOne = new StringBuilder();
                // Reused for every localized message. Each use clears it afterwards, because
                // StringDictionary.Add throws on a key that is already present.
                placeholdersForMessages = new StringDictionary();
                // Malformed XML throws here. The catch below then marks both an error and a
                // warning and rethrows.
                dom.LoadXml(InputXPDL);
                // Evaluated from the document node, so this finds the root element only when it is
                // named Package with no namespace prefix.
                packageNode = dom.SelectSingleNode("Package");

                if (packageNode != null)//package node should be present
                {
                    //check if package with id already exists

                    // Get package definition list
                    packageDefinitionList = GetPackageDefinitionList(true, out hasProcessProcedure);

                    if (packageDefinitionList == null)
                    {
                        // The same out variable is reused later for the cost-unit lookup, so this
                        // XML has to be parsed before that call overwrites it.
                        _pdom.LoadXml(hasProcessProcedure);
                        _pnode = _pdom.DocumentElement;
                        isPackageNameValidationPresent = true;
                    }

                    //check for package name
                    if (packageNode.Attributes.GetNamedItem("Name") != null)
                    {
                        // A present but empty Name attribute is treated the same as a missing one.
                        if (packageNode.Attributes.GetNamedItem("Name").Value != null && packageNode.Attributes.GetNamedItem("Name").Value != "")
                        {
                            // The cleaned name serves both as the duplicate-lookup key and as the
                            // group name on every later message for this package.
                            packageNameStr = ALCommon.TrimAndReplaceSpecialChars(packageNode.Attributes.GetNamedItem("Name").Value);

                            if (isPackageNameValidationPresent)
                            {
                                xpathExpress = new System.Text.StringBuilder();
                                // ToXPathLiteral picks quotes to suit the value. For example,
                                // O'Brien becomes "O'Brien", so a quote in the name cannot break
                                // the expression.
                                xpathExpress.AppendFormat("descendant::PACKAGENAME[text()={0}]", ToXPathLiteral(packageNameStr));

                                _xnodelist = _pnode.SelectNodes(xpathExpress.ToString());
                                xpathExpress = null;
                                // Any match at all means a package with this name already exists.
                                // The error is recorded and validation carries on.
                                if (_xnodelist.Count > 0)
                                {
                                    packageErrorMsg = new System.Text.StringBuilder();
                                    placeholdersForMessages.Add("PACKAGENAME", packageNameStr);
                                    packageErrorMsg.Append(Localization.GetString("ALErrorResource", TenantName, "ERR_PD_ValidateXPDL_PackageWithPackageNameAlreadyExists", placeholdersForMessages));
                                    // Cleared right away so a later Add of the same key cannot
                                    // throw.
                                    placeholdersForMessages.Clear();
                                    FoundError(packageErrorMsg.ToString(), packageNameStr);
                                    packageErrorMsg = null;
                                    IsError = true;
                                }
                            }
                        }
                        else
                        {
                            // With no usable name, "No Name" becomes the group label for every
                            // message about this package.
                            packageNameStr = "No Name";
                            FoundError(Localization.GetString("ALErrorResource", TenantName, "ERR_PD_ValidateXPDL_PackageNameIsNotProvided"), packageNameStr);
                            IsError = true;

                        }
                    }
                    else
                    {
                        packageNameStr = "No Name";
                        FoundError(Localization.GetString("ALErrorResource", TenantName, "ERR_PD_ValidateXPDL_PackageNameIsNotProvided"), packageNameStr);
                        IsError = true;
                    }

				    //check for packageId
				    if(packageNode.Attributes.GetNamedItem("Id") != null)
                    {
                        if (packageNode.Attributes.GetNamedItem("Id").Value != null && packageNode.Attributes.GetNamedItem("Id").Value != "")
                        {
                            // Unlike the name, the Id is used exactly as given, without trimming
                            // or character replacement.
                            packageIdstr = packageNode.Attributes.GetNamedItem("Id").Value;

                            // Id duplicates are looked up in the same definition list, but under
                            // PACKAGEDEFINITIONID elements.
                            if (isPackageNameValidationPresent)
                            {
                                xpathExpress = new System.Text.StringBuilder();
                                xpathExpress.AppendFormat("descendant::PACKAGEDEFINITIONID[text()={0}]", ToXPathLiteral(packageIdstr));

                                _xnodelist = _pnode.SelectNodes(xpathExpress.ToString());
                                xpathExpress = null;
                                if (_xnodelist.Count > 0)
                                {
                                    packageErrorMsg = new System.Text.StringBuilder();
                                    placeholdersForMessages.Add("PACKAGEID", packageIdstr);
                                    packageErrorMsg.Append(Localization.GetString("ALErrorResource", TenantName, "ERR_PD_ValidateXPDL_PackageWithPackageIDAlreadyExists", placeholdersForMessages));
                                    placeholdersForMessages.Clear();
                                    // Grouped under the package name, not the Id, so all
                                    // package-level messages appear together.
                                    FoundError(packageErrorMsg.ToString(), packageNameStr);
                                    packageErrorMsg = null;
                                    IsError = true;
                                }
                            }
                        }
                        else
                        {
                            FoundError(Localization.GetString("ALErrorResource", TenantName, "ERR_PD_ValidateXPDL_PackageIDIsNotProvided"), packageNameStr);
                            IsError = true;
                        }
                    }
                    else
                    {
                        FoundError(Localization.GetString("ALErrorResource", TenantName, "ERR_PD_ValidateXPDL_PackageIDIsNotProvided"), packageNameStr);
                        IsError = true;
                    }

                    // Get the Named Hierarchy for cost units
                    namedhierarchy = GetNamedHierarchyByName("Currency Types", out hasProcessProcedure);

                    if (namedhierarchy == null)
                    {
                        _cdom.LoadXml(hasProcessProcedure);
                        _tnode = _cdom.DocumentElement;
                        isCostUnitsPresent = true;
                    }

                    //check for CostUnitType
                    packageHeaderNode = packageNode.SelectSingleNode("PackageHeader");
                    if (packageHeaderNode != null)
                    {
                        // Only the first CostUnit under the header is examined.
                        costUnitNode = packageNode.SelectSingleNode("PackageHeader/CostUnit");

                        if (costUnitNode != null)//if cost unit is present in the package check it is present in the cost unit table else replace the node value with an item from the cost unit list
                        {
                            // InnerText concatenates all descendant text, so any markup inside
                            // CostUnit is flattened into the lookup key.
                            costUnitNameStr = costUnitNode.InnerText;

                            if (isCostUnitsPresent)
                            {
                                xpathExpress = new System.Text.StringBuilder();
                                xpathExpress.AppendFormat("descendant::NAME[text()={0}]", ToXPathLiteral(costUnitNameStr));
                                _ytnodelist = _tnode.SelectNodes(xpathExpress.ToString());
                                xpathExpress = null;
                                // An unknown cost unit produces a warning, not an error, because
                                // the node is replaced below instead of rejecting the package.
                                if (_ytnodelist.Count == 0)
                                {
                                    packageErrorMsg = new System.Text.StringBuilder();
                                    placeholdersForMessages.Add("COSTUNITNAME", costUnitNameStr);
                                    packageErrorMsg.Append(Localization.GetString("ALErrorResource", TenantName, "ERR_PD_ValidateXPDL_CostUnitForThePackageIsDifferentThenTheOnesDefinedInthesystem", placeholdersForMessages));
                                    placeholdersForMessages.Clear();
                                    tnodelist = _tnode.SelectNodes("descendant::NAME");
                                    if (tnodelist.Count > 1)
                                    {
                                        // The first NAME is the hierarchy's own name, so the
                                        // replacement takes the first cost unit (index 1).
                                        costUnitNode.InnerText = tnodelist.Item(1).InnerText;
                                    }
                                    // The same placeholder key is added again here. This is safe
                                    // only because the previous message cleared the dictionary.
                                    packageWarningMsg = new System.Text.StringBuilder();
                                    placeholdersForMessages.Add("COSTUNITNAME", costUnitNameStr);
                                    // This runs even when no cost unit exists, so an empty name is
                                    // reported then.
                                    placeholdersForMessages.Add("EXISTINGCOSTUNIT", tnodelist.Count > 1 ? tnodelist.Item(1).InnerText : string.Empty);
                                    packageWarningMsg.AppendFormat(Localization.GetString("ALErrorResource", TenantName, "ERR_PD_ValidateXPDL_CostUnitForPackageIsReplacedWithCostUnit", placeholdersForMessages));
                                    placeholdersForMessages.Clear();
                                    // The problem text is the error message and the solution text
                                    // is the replacement notice, so both appear in one warning
                                    // entry.
                                    FoundWarning(packageErrorMsg.ToString(), packageWarningMsg.ToString(), packageNameStr);
                                    packageErrorMsg = null;
                                    packageWarningMsg = null;
                                    IsWarning = true;
                                }
                            }
                        }
                        else
                        {
                            // A missing CostUnit is created and appended as the last child of the
                            // existing header.
                            costUnitNode = dom.CreateElement("CostUnit");
                            packageHeaderNode.AppendChild(costUnitNode);

                            // As in the header-missing branch, the node stays empty when the
                            // "Currency Types" hierarchy did not load.
                            if (_tnode != null)
                            {
                                tnodelist = _tnode.SelectNodes("descendant::NAME");
                                if (tnodelist.Count > 1)
                                {
                                    costUnitNode.InnerText = tnodelist.Item(1).InnerText;
                                }
                            }

                            packageErrorMsg = new System.Text.StringBuilder();
							// This reports the cost unit chosen above, which is empty when none exists.
							placeholdersForMessages.Add("EXISTINGCOSTUNIT", costUnitNode.InnerText);
                            packageErrorMsg.AppendFormat(Localization.GetString("ALErrorResource", TenantName, "ERR_PD_ValidateXPDL_CostUnitHasbeenSelectedForThePackage", placeholdersForMessages));
                            placeholdersForMessages.Clear();
                            // Recorded as a warning because the package is repaired, not rejected.
                            FoundWarning(Localization.GetString("ALErrorResource", TenantName, "ERR_PD_ValidateXPDL_CostUnitForPackageIsNotProvide"), packageErrorMsg.ToString(), packageNameStr);
                            packageErrorMsg = null;
                            IsWarning = true;
                        }
                        
                        //check for createdDate
                        createdNode = packageHeaderNode.SelectSingleNode("Created");

                        // A supplied Created date is never kept. It is overwritten with today's
                        // date in the current culture's short date format, and the change is
                        // reported.
                        if (createdNode != null)
                        {
                            createdNode.InnerText = DateTime.Today.ToShortDateString();
                            packageWarningMsg = new System.Text.StringBuilder();
                            packageWarningMsg.Append(Localization.GetString("ALErrorResource", TenantName, "ERR_PD_ValidateXPDL_PackageCreatedDateHasBeenSetToTodaysDate"));
                            FoundWarning(Localization.GetString("ALErrorResource", TenantName, "ERR_PD_ValidateXPDL_PackageCreatedDateChanged"), packageWarningMsg.ToString(), packageNameStr);
                            packageWarningMsg = null;
                            IsWarning = true;
                        }
                        else
                        {
                            // A missing Created element is added at the end of the header with
                            // today's date.
                            createdNode = dom.CreateElement("Created");
                            createdNode.InnerText = DateTime.Today.ToShortDateString();
                            packageHeaderNode.AppendChild(createdNode);

                            packageWarningMsg = new System.Text.StringBuilder();
                            packageWarningMsg.Append(Localization.GetString("ALErrorResource", TenantName, "ERR_PD_ValidateXPDL_PackageCreatedDateHasBeenSetToTodaysDate"));
                            FoundWarning(Localization.GetString("ALErrorResource", TenantName, "ERR_PD_ValidateXPDL_PackageCreatedDateNotProvided"), packageWarningMsg.ToString(), packageNameStr);
                            packageWarningMsg = null;
                            IsWarning = true;
                        }
                    }
                    else
                    {
                        // When the header is missing, it is created with only a CostUnit and
                        // appended as the last child of Package. No Created element is added in
                        // this branch.
                        packageHeaderNode = dom.CreateElement("PackageHeader");
                        costUnitNode = dom.CreateElement("CostUnit");

                        // With no cost-unit lookup loaded, the new CostUnit stays empty.
                        if (_tnode != null)
                        {
                            tnodelist = _tnode.SelectNodes("descendant::NAME");
                            if (tnodelist.Count > 1)
                            {
                                costUnitNode.InnerText = tnodelist.Item(1).InnerText;
                            }
                        }

                        packageHeaderNode.AppendChild(costUnitNode);
                        packageNode.AppendChild(packageHeaderNode);

                        packageErrorMsg = new System.Text.StringBuilder();
                        packageErrorMsg.AppendFormat(Localization.GetString("ALErrorResource", TenantName, "ERR_PD_ValidateXPDL_PackageHeaderNodeCreatedAndCostUnitNodeAdded"));
                        FoundWarning(Localization.GetString("ALErrorResource", TenantName, "ERR_PD_ValidateXPDL_PackageHeaderNodeNotProvided"), packageErrorMsg.ToString(), packageNameStr);
                        packageErrorMsg = null;
                        IsWarning = true;
                    }
                    // Type declaration
                    _node = packageNode.SelectSingleNode("TypeDeclarations");
                    // Existing TypeDeclarations are left untouched. Defaults are added only when
                    // the element is entirely absent.
                    if (_node == null)
                    {
                        _node = dom.CreateElement("TypeDeclarations");
                        xslt.Append("<TypeDeclaration Id='FILE' Name='FILE'/>\r\n                                                    <TypeDeclaration Id='BINDER' Name='BINDER'/>\r\n                                                    <TypeDeclaration Id='RELATIONSHIP' Name='RELATIONSHIP'/>\r\n                                                    <TypeDeclaration Id='TEXT' Name='TEXT'/>\r\n                                                    <TypeDeclaration Id='CURRENCY' Name='CURRENCY'/>\r\n                                                    <TypeDeclaration Id='XML' Name='XML'/>");
                        // Setting InnerXml parses the fragment into the six TypeDeclaration child
                        // elements. Their indentation whitespace is parsed too.
                        _node.InnerXml = xslt.ToString();
                        packageNode.AppendChild(_node);
                    }
                    //validate workflowprocesses nodes
                    workflowProcessNodeList = packageNode.SelectNodes("WorkflowProcesses/WorkflowProcess");//get all workflow nodes

                    if (workflowProcessNodeList.Count > 0)
                    {
                        // Receives both lookup roots, which are null when their lookups did not
                        // load, and the input text as passed in, not the repaired dom.
                        string _procssXml = ValidateProcess(workflowProcessNodeList, ref IsError, ref IsWarning, _pnode, _tnode, InputXPDL);
                        // A non-null result replaces the entire contents of WorkflowProcesses with
                        // the returned XML. A null result leaves the processes as they were.
                        if (_procssXml != null)
                        {   
                            XmlNode _pcsNode = packageNode.SelectSingleNode("WorkflowProcesses");
                            _pcsNode.InnerXml = _procssXml;
                        }
                    }
                    //Warning raised if there are no processes present in the package
                    else
                    {
                        // An empty package triggers a warning with no solution text.
                        FoundWarning(Localization.GetString("ALErrorResource", TenantName, "ERR_PD_ThereAreNoProcesses_Shared"), "", packageNameStr);
                        IsWarning = true;
                        _objStrBuilderOne = new StringBuilder();
                        // The upload status file sits in the session's temp folder. Loading it
                        // throws if the file is missing, which ends in the catch below.
                        _path = ALSolutionCommon.GetTempPath(SessionID);
                        _objStrBuilderOne.AppendFormat("{0}UploadStatus.xml", _path);
                        _odom.Load(_objStrBuilderOne.ToString());
                        _onode = _odom.SelectSingleNode("UPLOADSTATUS");
                        if (_onode != null)
                        {
                            // Marks the upload as finished for the session. This expects the
                            // UPLOADSTATUS root to carry a Status attribute.
                            _onode.Attributes.GetNamedItem("Status").Value = "Done";
                        }
                        _odom.Save(_objStrBuilderOne.ToString());
                        _objStrBuilderOne = null;
                    }
                }
                else
                {
                    // No package name has been read at this point, so the group name passed is
                    // still null.
                    FoundError(Localization.GetString("ALErrorResource", TenantName, "ERR_PD_ValidateXPDL_ThereIsNoPackageNodeInTheGivenXPDLFile"), packageNameStr);
                    IsError = true;
                }
                // The repaired document is written back even when errors were found. Callers must
                // rely on IsError and IsWarning to decide whether to use it.
                InputXPDL = dom.InnerXml;
                return null;
            }
            catch (Exception ex)
            {
                // Setting both flags marks the result as failed before the exception reaches the
                // caller.
                IsError = true;
                IsWarning = true;
                throw ex;
            }
        }

        #endregion

        /// <summary>
        /// This private method used to write a error nodes so that we  can 
        /// raise an error page
        /// </summary>
        /// <param name="ErrorString"></param>
        private void FoundError(string ErrorString, String GroupName)
        {
            XmlNode _collectionNode = null;
            XmlNode processnamenode = null;
            XmlNode problemnode = null;
            XmlNode solutionnode = null;
            XmlNode typenode = null;
            XmlNode _errornode = null;
            string _path = null;
            StringBuilder _sbuilder = null;
            XmlDocument ErrornWarningdom = null;
            try
            {
                //Create XmlDocument for Error/Warning collection

                ErrornWarningdom = new XmlDocument();
                _sbuilder = new StringBuilder();
                _path = ALSolutionCommon.GetTempPath(SessionID);
                // The file name comes from an XMLs constant, so FoundError and FoundWarning always
                // write to the same file within a session.
                _sbuilder.AppendFormat("{0}" + XMLs.ERRORWARNINGCOLLECTION, _path);

                if (File.Exists(_sbuilder.ToString()) == true)
                {
                    ErrornWarningdom.Load(_sbuilder.ToString());
                    // Evaluated from the document node, so this matches only a root element with
                    // the collection name. A root is created if none is found.
                    _errornode = ErrornWarningdom.SelectSingleNode(XMLs.ERRORWARNINGCOLLECTIONNODE);
                    if (_errornode == null)
                    {
                        _errornode = ErrornWarningdom.CreateElement(XMLs.ERRORWARNINGCOLLECTIONNODE);
                        ErrornWarningdom.AppendChild(_errornode);
                    }
                }
                else//Create a root node and save it to the DOCUMENT
                {
                    _errornode = ErrornWarningdom.CreateElement(XMLs.ERRORWARNINGCOLLECTIONNODE);
                    ErrornWarningdom.AppendChild(_errornode);
                }

                // Create a error collection node, build processname, problem, solution, type nodes
                _collectionNode = ErrornWarningdom.CreateElement(XMLs.COLLECTION);
                processnamenode = ErrornWarningdom.CreateElement(XMLs.PROCESSNAME);
                // The group name goes through a helper that decodes through its ref parameter. The
                // problem text goes through a helper that returns the decoded string.
                ALSolutionCommon.DecodeSpecialCharacters(ref GroupName);
                processnamenode.InnerText = GroupName;

                problemnode = ErrornWarningdom.CreateElement(XMLs.PROBLEM);
                problemnode.InnerText = ALSpecialCharHandling.DecodeSpecialCharacters(ErrorString);

                solutionnode = ErrornWarningdom.CreateElement(XMLs.SOLUTION);
                typenode = ErrornWarningdom.CreateElement(XMLs.TYPE);
                typenode.InnerText = Localization.GetString("ALResource", TenantName, "Error_Shared");

                _collectionNode.AppendChild(processnamenode);
                _collectionNode.AppendChild(problemnode);
                // Child order here is process name, problem, solution, type. FoundWarning keeps
                // the same order.
                _collectionNode.AppendChild(solutionnode);
                _collectionNode.AppendChild(typenode);

                //Append all the node to root node
                _errornode.AppendChild(_collectionNode);

                //Save the DOM
                ErrornWarningdom.Save(_sbuilder.ToString());
            }
            catch (Exception _err)
            {
                throw _err;
            }
        }

        /// <summary>
        /// This method writes warning to the file
        /// </summary>
        /// <param name="WarningString"></param>
        /// <param name="WarningReason"></param>
        private void FoundWarning(string WarningString, string WarningReason, String GroupName)
        {
            XmlNode _collectionNode = null;
            XmlNode processnamenode = null;
            XmlNode problemnode = null;
            XmlNode solutionnode = null;
            XmlNode typenode = null;
            XmlNode _errornode = null;
            string _path = null;
            StringBuilder sbuilder = null;
            XmlDocument ErrorWarndom = null;
            try
            {

                ErrorWarndom = new XmlDocument();
                sbuilder = new StringBuilder();
                _path = ALSolutionCommon.GetTempPath(SessionID);
                sbuilder.AppendFormat("{0}" + XMLs.ERRORWARNINGCOLLECTION, _path);


                if (File.Exists(sbuilder.ToString()))
                {
                    ErrorWarndom.Load(sbuilder.ToString());
                    _errornode = ErrorWarndom.SelectSingleNode(XMLs.ERRORWARNINGCOLLECTIONNODE);
                    if (_errornode == null)
                    {
                        _errornode = ErrorWarndom.CreateElement(XMLs.ERRORWARNINGCOLLECTIONNODE);
                        ErrorWarndom.AppendChild(_errornode);
                    }
                }
                else
                {
                    _errornode = ErrorWarndom.CreateElement(XMLs.ERRORWARNINGCOLLECTIONNODE);
                    ErrorWarndom.AppendChild(_errornode);
                }

                _collectionNode = ErrorWarndom.CreateElement(XMLs.COLLECTION);
                processnamenode = ErrorWarndom.CreateElement(XMLs.PROCESSNAME);
                // GroupName and WarningReason are decoded with the ref helper, and WarningString
                // with the returning one, matching the pattern in FoundError.
                ALSolutionCommon.DecodeSpecialCharacters(ref GroupName);
                processnamenode.InnerText = GroupName;
                problemnode = ErrorWarndom.CreateElement(XMLs.PROBLEM);
                problemnode.InnerText = ALSpecialCharHandling.DecodeSpecialCharacters(WarningString);
                solutionnode = ErrorWarndom.CreateElement(XMLs.SOLUTION);
                ALSolutionCommon.DecodeSpecialCharacters(ref WarningReason);
                solutionnode.InnerText = WarningReason;

                //For elimintaing the duplicate warning messages when end to end
                //ie.Warning regarding Package declaration is repeated  

                typenode = ErrorWarndom.CreateElement(XMLs.TYPE);
                // While ALCommon.isPackageDecalared is false, the entry is labelled Error even
                // though it comes from FoundWarning. The Warning label is used only once that flag
                // is true.
                if (!ALCommon.isPackageDecalared)
                    typenode.InnerText = Localization.GetString("ALResource", TenantName, "Error_Shared");
                else
                    typenode.InnerText = Localization.GetString("ALResource", TenantName, "Warning_Shared");

                _collectionNode.AppendChild(processnamenode);
                _collectionNode.AppendChild(problemnode);
                _collectionNode.AppendChild(solutionnode);
                _collectionNode.AppendChild(typenode);

                _errornode.AppendChild(_collectionNode);

                ErrorWarndom.Save(sbuilder.ToString());

            }
            catch (Exception _err)
            {
                throw _err;
            }
        }
        /// <summary>
        /// Builds an XPath string literal that matches the given value exactly.
        /// </summary>
        private static string ToXPathLiteral(string value)
        {
            // Null is treated as the empty string, giving the literal ''.
            if (value == null)
                value = string.Empty;
            // No apostrophe means the value can simply be wrapped in single quotes. For example,
            // abc becomes 'abc'.
            if (value.IndexOf('\'') < 0)
                return "'" + value + "'";
            // If there is an apostrophe but no double quote, the value is wrapped in double quotes
            // instead.
            if (value.IndexOf('"') < 0)
                return "\"" + value + "\"";
            // XPath 1.0 has no escape character, so a value containing both quote kinds is split
            // at each apostrophe and rejoined with concat. For example, a'b"c becomes
            // concat('a',"'",'b"c').
            return "concat('" + value.Replace("'", "',\"'\",'") + "')";
        }
        #endregion
        }
    }
