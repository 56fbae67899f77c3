/*
 * Wraps the process manager web service for package and process definitions and supplies helpers
 * for upload, review and user screens. The constructor attaches one request header built from the
 * session, user, tenant and language to PMServiceObj. Each method that calls PMServiceObj first
 * sets its Url from GetWebServiceURL. Service results come back through out or ref parameters, and
 * the string return is a status that this code treats as success when null. The XPDL upload paths
 * clear the session's error collection file, validate, run Get_PackageXSLT.xslt to get a PACKAGE
 * element, and then either create a new definition or append the processes to an existing one. The
 * remaining helpers read session temp files and user data files, or build HTML from review XML.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Welbeza.WebServices.ALProcessManagerWS;
using System.Xml;
using System.Xml.Linq;
using Welbeza.Solutions.Facade.CommonFacade;
using System.IO;
using System.Xml.XPath;
using System.Xml.Xsl;
using Welbeza;
using System.Web.UI;
using System.Text.RegularExpressions;

namespace Welbeza.Solutions.Facade.PMFacade
{
    public partial class PMFacadeClass : BaseFacade
    {
        #region constructor


        public PMFacadeClass(string  SessionID, string UserID, string TenantName, string CurrentLanguage)
            : base(SessionID, UserID, TenantName, CurrentLanguage)
        {
            RequestHeader = new ALServiceHeader();
            // Convert.ToUInt64 throws FormatException for a non-numeric ID such as "abc" and
            // OverflowException for a negative one such as "-1", and it turns a null string into
            // 0. The same strings also go to the base constructor.
            RequestHeader.SessionID = Convert.ToUInt64(SessionID);
            RequestHeader.UserID = Convert.ToUInt64(UserID);
            RequestHeader.TenantName = TenantName;
            RequestHeader.Language = CurrentLanguage;
            // The header is attached to the proxy once, here. Later calls change only the Url, so
            // session, user, tenant and language stay fixed for the life of this instance.
            PMServiceObj = new ProcessManagerWS();
            PMServiceObj.ALServiceHeaderValue = RequestHeader;
        }

        #endregion        

        #region public methods

        #region package defintion manager

        #region Definitions

        /// <summary>
        /// Fetches the package definition details by id.
        /// </summary>
        /// <param name="PackageDefinitionID">The package definition ID.</param>
        /// <param name="PackageDefinitionXML">The package definition XML.</param>
        /// <returns></returns>
        public string GetPackageDefinitionByID(ulong PackageDefinitionID, out string PackageDefinitionXML)
        {
            string ret = null;            
            try
            {
                // The constructor sets no Url on the proxy, so each wrapper assigns the configured
                // endpoint right before its call.
                PMServiceObj.Url = GetWebServiceURL("ALProcessManagerWS");
                // The definition comes back through the out parameter. The returned string is the
                // service status, passed on unchanged.
                ret = PMServiceObj.GetPackageDefinitionByID(PackageDefinitionID, out PackageDefinitionXML);


                return ret;
            }
            catch (Exception ex)
            {
                // Exceptions from the URL lookup or the service call propagate to the caller;
                // nothing is logged or swallowed here.
                throw ex;
            }
        }

        /// <summary>
        /// Fetches the list of package definitions
        /// </summary>
        /// <param name="XPDLRequire">ifset to true, it will return the xpdl</param>
        /// <param name="PackgeDefinitionListXML">The packge definition list XML.</param>
        /// <returns>the packges xml</returns>
        public string GetPackageDefinitionList(bool XPDLRequire, out string PackgeDefinitionListXML)
        {
            string ret = null;
            try
            {
                PMServiceObj.Url = GetWebServiceURL("ALProcessManagerWS");
                // ValidateUploadedXPDLForProcesses calls this with true, loads the out XML and
                // passes its root element to ValidateProcess as the existing definitions.
                ret = PMServiceObj.GetPackageDefinitionList(XPDLRequire, out PackgeDefinitionListXML);

                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Creates the package definition.
        /// </summary>
        /// <param name="PackageDefinitionXML">The package definition XML.</param>
        /// <returns></returns>
        public string CreatePackageDef(ref string PackageDefinitionXML)
        {
            string ret = null;
            XmlDocument myXmlIP = null;
            XmlDocument myXmlOP = null;
            XmlNode myNodePD = null;
            XmlNode myNodePDId = null;
            XmlNode myNodePDName = null;
            XmlNode myNodeOP = null;
            XmlNode myNodeXPDL = null;
            try
            {
                myXmlIP = new XmlDocument();
                myXmlOP = new XmlDocument();
                // The input must be a PACKAGE root element with PACKAGEDEFINITIONID and
                // PACKAGENAME children. If either child is missing, SelectSingleNode returns null
                // and the CloneNode call below throws NullReferenceException.
                myXmlIP.LoadXml(PackageDefinitionXML);
                PMServiceObj.Url = GetWebServiceURL("ALProcessManagerWS");
                //set the id and name in the package
                myNodePD = myXmlIP.SelectSingleNode("PACKAGE");
                myNodePDId = myNodePD.SelectSingleNode("PACKAGEDEFINITIONID");
                myNodePDName = myNodePD.SelectSingleNode("PACKAGENAME");
                // Builds the request envelope. For example,
                // <PACKAGE><PACKAGEDEFINITIONID>7</PACKAGEDEFINITIONID><PACKAGENAME>P</PACKAGENAME>…</PACKAGE>
                // becomes <PACKAGEDEFINITION> holding copies of those two elements, followed by
                // <XPDLFILE> containing the whole original PACKAGE again.
                myNodeOP = myXmlOP.CreateElement("PACKAGEDEFINITION");
                // ImportNode is needed because a node owned by myXmlIP cannot be appended into
                // myXmlOP; AppendChild would throw ArgumentException for a node from another
                // document.
                myNodeOP.AppendChild(myXmlOP.ImportNode(myNodePDId.CloneNode(true), true));
                myNodeOP.AppendChild(myXmlOP.ImportNode(myNodePDName.CloneNode(true), true));

                //repeat it for the xpdl node
                myNodeXPDL = myXmlOP.CreateElement("XPDLFILE");
                // Assigning InnerXml parses the original string, so the full input package is
                // nested under XPDLFILE as elements rather than as escaped text.
                myNodeXPDL.InnerXml = PackageDefinitionXML;
                myNodeOP.AppendChild(myNodeXPDL);


                myXmlOP.AppendChild(myNodeOP);
                // The envelope replaces the caller's string before the call. Because the parameter
                // is ref, the caller ends up holding this wrapped form, or whatever the service
                // writes back, instead of its original PACKAGE XML.
                PackageDefinitionXML = myXmlOP.OuterXml;
                ret = PMServiceObj.CreatePackageDefinition(ref PackageDefinitionXML);

                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Updates the package definition.
        /// </summary>
        /// <param name="PackageDefinitionXML">The package definition XML.</param>
        /// <returns></returns>
        public string UpdatePackageDefinition(ref string PackageDefinitionXML)
        {
            string ret = null;
            XmlDocument myXmlIP = null;
            XmlDocument myXmlOP = null;
            XmlNode myNodePD = null;
            XmlNode myNodePDId = null;
            XmlNode myNodePDName = null;
            XmlNode myNodeOP = null;
            XmlNode myNodeXPDL = null;
            try
            {
                // Builds the same PACKAGEDEFINITION envelope as CreatePackageDef (ID, name, then
                // the full input under XPDLFILE) and overwrites the ref argument with it. A change
                // to that layout has to be made in both methods.
                myXmlIP = new XmlDocument();
                myXmlOP = new XmlDocument();
                myXmlIP.LoadXml(PackageDefinitionXML);
                PMServiceObj.Url = GetWebServiceURL("ALProcessManagerWS");
                myNodePD = myXmlIP.SelectSingleNode("PACKAGE");
                myNodePDId = myNodePD.SelectSingleNode("PACKAGEDEFINITIONID");
                myNodePDName = myNodePD.SelectSingleNode("PACKAGENAME");
                myNodeOP = myXmlOP.CreateElement("PACKAGEDEFINITION");
                myNodeOP.AppendChild(myXmlOP.ImportNode(myNodePDId.CloneNode(true), true));
                myNodeOP.AppendChild(myXmlOP.ImportNode(myNodePDName.CloneNode(true), true));
                myNodeXPDL = myXmlOP.CreateElement("XPDLFILE");
                myNodeXPDL.InnerXml = PackageDefinitionXML;
                myNodeOP.AppendChild(myNodeXPDL);

                myXmlOP.AppendChild(myNodeOP);
                PackageDefinitionXML = myXmlOP.OuterXml;
                // Differs from CreatePackageDef only in the service operation called.
                // ValidateUploadedXPDLForProcesses uses this path to save an existing package
                // together with newly imported processes.
                ret = PMServiceObj.UpdatePackageDefinition(ref PackageDefinitionXML);


                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Gets the unique ID.
        /// </summary>
        /// <param name="UniqueIDValue">The unique ID value.</param>
        /// <returns></returns>
        public string GetUniqueID(ref ulong UniqueIDValue)
        {
            string ret = null;
            try
            {
                PMServiceObj.Url = GetWebServiceURL("ALProcessManagerWS");
                // UniqueIDValue is passed by ref and receives the ID from the service. The status
                // string is returned as is, whether null or not.
                ret = PMServiceObj.GetUniqueID(ref UniqueIDValue);
                if (ret == null)
                {                                      
                    return null;
                }
                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Determines whether an object is referenced by
        /// </summary>
        /// <param name="ObjectID">The object ID.</param>
        /// <param name="ObjectType">Type of the object.</param>
        /// <param name="IsReferenced">out parameter telling that is referenced.</param>
        /// <returns>If fails, has the message</returns>
        public string IsObjectReferanced(string ObjectID, string ObjectType, out bool IsReferenced)
        {
            string ret = null;
            try
            {
                PMServiceObj.Url = GetWebServiceURL("ALProcessManagerWS");
                // IsReferenced is set only by the service call. If the URL lookup throws first,
                // the exception propagates and the caller gets no value.
                ret = PMServiceObj.IsObjectReferenced(ObjectID, ObjectType, out IsReferenced);
                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Deletes the package definition by ID.
        /// </summary>
        /// <param name="PackageDefinitionID">The package definition ID.</param>
        /// <returns></returns>
        public string DeletePackageDefinitionByID(string PackageDefinitionID)
        {
            string ret = null;
            PMServiceObj.Url = GetWebServiceURL("ALProcessManagerWS");
            // There is no try block here. A PackageDefinitionID that is not a non-negative integer
            // string makes Convert.ToUInt64 throw before any request is sent, while a null string
            // is sent as ID 0.
            ret = PMServiceObj.DeletePackageDefinitionByID(Convert.ToUInt64(PackageDefinitionID));
            return ret;
        }

        /// <summary>
        /// Gets the XPDL by ID.
        /// </summary>
        /// <param name="PackageDefinitionID">The package definition ID.</param>
        /// <param name="XPDLFile">The XPDL file.</param>
        /// <returns></returns>
        public string GetXPDLByID(string PackageDefinitionID, out string XPDLFile)
        {
            string ret = null;
            try
            {
                PMServiceObj.Url = GetWebServiceURL("ALProcessManagerWS");
                ret = PMServiceObj.GetXPDLByID(PackageDefinitionID, out XPDLFile);
                // A non-null status counts as failure, so any XPDL the service put in the out
                // value is discarded and the caller gets null along with the message. On success
                // the XPDL is kept and null is returned.
                if (ret != null)
                {                    
                    XPDLFile = null;
                    return ret;
                }
                return null;
            }
            catch (Exception ex)
            {
                XPDLFile = null;
                throw ex;
            }
        }

        /// <summary>
        /// Gets the XPDL by name.
        /// </summary>
        /// <param name="PackageDefinitionName">Name of the package definition.</param>
        /// <param name="XPDLFile">The XPDL file.</param>
        /// <returns></returns>
        public string GetXPDLByName(string PackageDefinitionName, out string XPDLFile)
        {
            string ret = null;
            try
            {
                PMServiceObj.Url = GetWebServiceURL("ALProcessManagerWS");
                // Same contract as GetXPDLByID, but looked up by package name: the XPDL is dropped
                // whenever a status message comes back.
                ret = PMServiceObj.GetXPDLByName(PackageDefinitionName, out XPDLFile);
                if (ret != null)
                {
                    XPDLFile = null;
                    return ret;
                }
                return null;
            }
            catch (Exception ex)
            {
                XPDLFile = null;
                throw ex;
            }
        }

        /// <summary>
        /// Validates the uploaded XPDL.
        /// </summary>
        /// <param name="InputXPDL">The input XPDL.</param>
        /// <param name="IsErrorExist">if set to <c>true</c> then error exist.</param>
        /// <returns></returns>
        public string ValidateUploadedXPDL(string InputXPDL, ref bool IsErrorExist, ref bool IsWarningExist)
        {
            string ret = null;
            XmlDocument myXMLDoc = null;
            XslCompiledTransform myXslt = null;
            StringBuilder sbpath = null;
            StringBuilder sbXSLTPath = null;
            Stream myStream = null;
            StreamReader myReader = null;
            string strTranXML = null;
            string strCreatePackageDef = null;
            string strTempPath = null;
            string strXSLTPath = null;
            XmlNode xnodPackage = null;

            try
            {
                myXMLDoc = new XmlDocument();
                // With no resolver, LoadXml does not fetch external resources such as DTDs
                // referenced by the uploaded XPDL.
                myXMLDoc.XmlResolver = null;
                sbpath = new StringBuilder();
                sbXSLTPath = new StringBuilder();
                myXslt = new XslCompiledTransform();
                myStream = new MemoryStream();

                ALSolutionCommon myALCommon = new ALSolutionCommon();
                strTempPath = ALSolutionCommon.GetTempPath(SessionID);
                // The error and warning collection lives in the temp folder for this session, so
                // separate sessions do not share the file.
                sbpath.AppendFormat("{0}ErrorWarningCollection.xml", strTempPath);

                //if error collection file is exist - delete it
                if (File.Exists(sbpath.ToString()) == true)
                {
                    // The file is deleted before validation runs, so one left by an earlier run in
                    // the same session is not present while this run validates.
                    File.Delete(sbpath.ToString());
                    sbpath = null;
                }

                //validate xpdl
                ret = ValidateInputXPDL(ref InputXPDL, ref IsErrorExist, ref IsWarningExist);

                // Only errors stop the import. Warnings alone still let the package be created,
                // because IsWarningExist is not checked.
                if (IsErrorExist == false)
                {
                    strXSLTPath = ALSolutionCommon.GetXSLTPath(TenantName, "ProcessDesigner");

                    // The stylesheet is read from the tenant's ProcessDesigner XSLT folder. The
                    // code below expects its output to contain PACKAGEDEFINITION/PACKAGE.
                    sbXSLTPath.AppendFormat("{0}Get_PackageXSLT.xslt", strXSLTPath);

                    myXslt.Load(sbXSLTPath.ToString());
                    myXMLDoc.LoadXml(InputXPDL);
                    // The unprefixed path matches only a root element named Package with no XML
                    // namespace. If the upload's root is in a namespace, this returns null,
                    // nothing is created, and the validation status is returned.
                    xnodPackage = myXMLDoc.SelectSingleNode("Package");
                    if (xnodPackage != null)
                    {
                        myXslt.Transform(xnodPackage, null, myStream);
                        // Transform leaves the stream at the end of its output. Without rewinding,
                        // ReadToEnd would return an empty string.
                        myStream.Position = 0;
                        myReader = new StreamReader(myStream);

                        strTranXML = myReader.ReadToEnd();
                        myStream.Flush();
                        // Closing the reader also closes the MemoryStream, so the stream cannot be
                        // reused after this point.
                        myReader.Close();

                        if (strTranXML != null)
                        {
                            // myXMLDoc is reused: it now holds the transformed output instead of
                            // the upload. If PACKAGEDEFINITION/PACKAGE is absent, no definition is
                            // created and ret keeps the validation status.
                            myXMLDoc.LoadXml(strTranXML);
                            xnodPackage = myXMLDoc.SelectSingleNode("PACKAGEDEFINITION/PACKAGE");
                            if (xnodPackage != null)
                            {
                                // CreatePackageDef wraps this PACKAGE again with its ID, name and
                                // XPDLFILE. The service therefore receives the transformed
                                // package, not the raw XPDL.
                                strCreatePackageDef = xnodPackage.OuterXml;
                                //create package definition
                                ret = CreatePackageDef(ref strCreatePackageDef);
                            }
                        }
                    }
                }
                // Returns the create status when creation ran, otherwise the validation status.
                // The two flags report the validation outcome separately from this string.
                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Validates the XPDL and packages the processes
        /// </summary>
        /// <param name="InputXPDL">The input XPDL.</param>
        /// <param name="IsErrorExist">if set to <c>true</c> [is error exist].</param>
        /// <param name="IsWarningExist">if set to <c>true</c> [is warning exist].</param>
        /// <param name="ExistingXPDL">The existing XPDL.</param>
        /// <returns></returns>
        public string ValidateUploadedXPDLForProcesses(string InputXPDL, ref bool IsErrorExist, ref bool IsWarningExist,
            string ExistingXPDL)
        {
            // Imports the processes of an uploaded XPDL into an existing package instead of
            // creating a new one. The processes are validated against the existing definitions and
            // the currency types, the upload is turned into a package by the XSLT, its
            // WORKFLOWPROCESS elements are appended to ExistingXPDL's PACKAGE_PROCESS, and the
            // result is saved through UpdatePackageDefinition.
            string ret = null;
            XmlDocument myXMLDoc = null;
            XmlDocument myXslDoc = null;
            XmlDocument pkgDefDoc = null;
            XmlDocument expXpdl = null;
            XmlDocument uploadDoc = null;

            XslCompiledTransform myXslt = null;
            StringBuilder sbpath = null;
            StringBuilder sbXSLTPath = null;
            StringBuilder uploadFile = null;

            Stream myStream = null;
            StreamReader myReader = null;

            string strTranXML = null;
            string strCreatePackageDef = null;
            string strExpXPDL = null;

            string strCurrencyAttributes = null;
            string strTempPath = null;
            string strXSLTPath = null;
            XmlNode xnodPackage = null;
            XmlNode xnodProcessNodes = null;
            XmlNode expProcessNodes = null;
            XmlNode expPackageNode = null;
            XmlNode expPackageProcessNode = null;
            XmlNodeList xnodeList = null;

            try
            {
                myXMLDoc = new XmlDocument();
                // As in ValidateUploadedXPDL, no resolver is set, so loading the upload fetches no
                // external DTDs or entities.
                myXMLDoc.XmlResolver = null;
                myXslDoc = new XmlDocument();
                pkgDefDoc = new XmlDocument();
                expXpdl = new XmlDocument();
                uploadDoc = new XmlDocument();

                sbpath = new StringBuilder();
                sbXSLTPath = new StringBuilder();

                myXslt = new XslCompiledTransform();
                myStream = new MemoryStream();

                ALSolutionCommon myALCommon = new ALSolutionCommon();
                strTempPath = ALSolutionCommon.GetTempPath(SessionID);
                sbpath.AppendFormat("{0}ErrorWarningCollection.xml", strTempPath);

                //if error collection file is exist - delete it
                if (File.Exists(sbpath.ToString()) == true)
                {
                    File.Delete(sbpath.ToString());
                    sbpath = null;
                }

                //get all package definitions
                ret = GetPackageDefinitionList(true, out strExpXPDL);
                // If the list lookup fails, expProcessNodes stays null and ValidateProcess
                // receives null for the existing definitions. The failure message is then
                // overwritten by the next call's result.
                if (ret == null)
                {
                    pkgDefDoc.LoadXml(strExpXPDL);
                    expProcessNodes = pkgDefDoc.DocumentElement;
                }

                // get the currency types
                ret = GetNamedHierarchyByName("Currency Types", out strCurrencyAttributes);
                // xnodPackage first holds the root of the currency hierarchy for ValidateProcess.
                // It is reassigned to the upload's Package node further down, so the validation
                // call must stay before that reassignment.
                if (ret == null)
                {
                    myXslDoc.LoadXml(strCurrencyAttributes);
                    xnodPackage = myXslDoc.DocumentElement;
                }

                // get the xpdl process node
                myXMLDoc.LoadXml(InputXPDL);
                // Finds only WorkflowProcess elements under Package/WorkflowProcesses without a
                // namespace. An upload with none, or with namespaced elements, takes the
                // no-processes error branch.
                xnodeList = myXMLDoc.SelectNodes("Package/WorkflowProcesses/WorkflowProcess");

                // validate for no processes
                if (xnodeList.Count > 0)
                {
                    // ValidateProcess returns replacement content for WorkflowProcesses. Writing
                    // it into InnerXml changes myXMLDoc itself, so the XSLT below transforms the
                    // validated processes rather than the raw upload. A null return leaves the
                    // upload unchanged.
                    strTranXML = this.ValidateProcess(xnodeList, ref IsErrorExist, ref IsWarningExist,
                        expProcessNodes, xnodPackage, InputXPDL);
                    if (strTranXML != null)
                    {
                        xnodProcessNodes = myXMLDoc.SelectSingleNode("Package/WorkflowProcesses");
                        xnodProcessNodes.InnerXml = strTranXML;
                    }
                }
                else
                {
                    // Records the localized no-processes error under the name "No Name" and sets
                    // IsErrorExist, which skips the whole import below.
                    FoundError(Welbeza.Localization.GetString("ALResource", TenantName,
                        "ERR_PD_ThereAreNoProcesses_Shared"), "No Name");
                    IsErrorExist = true;

                    //write the final upload status
                    uploadFile = new StringBuilder();
                    uploadFile.AppendFormat("{0}UploadStatus.xml", strTempPath);
                    // UploadStatus.xml must already exist in the session temp folder. Load throws
                    // if the file is missing, and a missing Status attribute makes GetNamedItem
                    // return null and the assignment throw.
                    uploadDoc.Load(uploadFile.ToString());
                    //update the package group xml node with upload status
                    XmlNode xnodUpdatePK = uploadDoc.SelectSingleNode("UPLOADSTATUS");
                    if (xnodUpdatePK != null)
                    {
                        // Marks the upload as finished in that file even though nothing is
                        // imported on this path.
                        xnodUpdatePK.Attributes.GetNamedItem("Status").Value = "Done";
                    }
                    uploadDoc.Save(uploadFile.ToString());
                    uploadFile = null;
                }

                //validate xpdl - do it when there is no exceptions
                if (IsErrorExist == false)
                {
                    strXSLTPath = ALSolutionCommon.GetXSLTPath(TenantName, "ProcessDesigner");

                    // Uses the same stylesheet as ValidateUploadedXPDL, so both paths produce the
                    // same PACKAGEDEFINITION/PACKAGE shape from an upload.
                    sbXSLTPath.AppendFormat("{0}Get_PackageXSLT.xslt", strXSLTPath);

                    myXslt.Load(sbXSLTPath.ToString());

                    //get the package definitions node
                    xnodPackage = myXMLDoc.SelectSingleNode("Package");
                    if (xnodPackage != null)
                    {
                        myXslt.Transform(xnodPackage, null, myStream);
                        myStream.Position = 0;
                        myReader = new StreamReader(myStream);

                        strTranXML = myReader.ReadToEnd();
                        myStream.Flush();
                        myReader.Close();

                        if (strTranXML != null)
                        {
                            myXMLDoc.LoadXml(strTranXML);
                            // The transform output must contain PACKAGEDEFINITION/PACKAGE. Without
                            // it, xnodPackage is null and the next line throws
                            // NullReferenceException.
                            xnodPackage = myXMLDoc.SelectSingleNode("PACKAGEDEFINITION/PACKAGE");
                            //get the process definition for import
                            xnodProcessNodes = xnodPackage.SelectSingleNode("PACKAGE_PROCESS");
                            if (xnodProcessNodes != null)
                            {
                                // load the existing xpdl and add the process nodes to it
                                expXpdl.LoadXml(ExistingXPDL);
                                // ExistingXPDL must have a PACKAGEDEFINITION root with a PACKAGE
                                // child. Otherwise expPackageNode is null and the following
                                // SelectSingleNode throws.
                                expPackageNode = expXpdl.SelectSingleNode("PACKAGEDEFINITION/PACKAGE");
                                expPackageProcessNode = expPackageNode.SelectSingleNode("PACKAGE_PROCESS");

                                // If the package_process node not exists add one.
                                if (expPackageProcessNode == null)
                                {
                                    expPackageProcessNode = expXpdl.CreateElement("PACKAGE_PROCESS");
                                    expPackageNode.AppendChild(expPackageProcessNode);
                                }

                                // Add all the process definitions to the existing package
                                xnodeList = xnodProcessNodes.SelectNodes("WORKFLOWPROCESS");
                                // Each transformed WORKFLOWPROCESS is deep-imported and appended
                                // after any processes already present. Nothing checks for an
                                // existing process with the same ID, so importing one upload twice
                                // puts two copies in the XML sent to the service.
                                foreach (XmlNode xnodChildPE in xnodeList)
                                {
                                    expPackageProcessNode.AppendChild(expXpdl.ImportNode(xnodChildPE, true));
                                }
                            }

                            // update the package with all the processes packages
                            if (expPackageNode != null)
                            {
                                // expPackageNode is set only when the transform produced
                                // PACKAGE_PROCESS. Otherwise no update is sent and ret still holds
                                // the currency lookup status.
                                strCreatePackageDef = expPackageNode.OuterXml;
                                //create package definition
                                ret = UpdatePackageDefinition(ref strCreatePackageDef);
                            }
                        }
                    }
                }
                // Returns the update status, or the currency lookup status when no update was
                // made. Validation results are reported only through the two flags.
                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #region Converting Day To Min Or Reverse
        public long ConvertDaysToMinutes(long Days)
        {
            long ret = 0;
            try
            {
                PMServiceObj.Url = GetWebServiceURL("ALProcessManagerWS");
                // The conversion is done by the service; no arithmetic happens in this class.
                ret = PMServiceObj.ConvertDaysToMinutes(Days);
                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public long ConvertMinutesToDays(long Mins, out long RemainingMins)
        {
            long ret = 0;
            try
            {
                PMServiceObj.Url = GetWebServiceURL("ALProcessManagerWS");
                // The service returns the day count and puts the minutes left over into
                // RemainingMins.
                ret = PMServiceObj.ConvertMinutesToDays(Mins, out RemainingMins);
                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
        #endregion

        #endregion
        #endregion

        #region private methods

        /// <summary>
        /// Determines whether the specified string is a positive number.
        /// </summary>
        /// <param name="strNumber">The number as string.</param>
        /// <returns>
        /// 	<c>true</c> if the string is a positive number; otherwise, <c>false</c>.
        /// </returns>
        public bool IsPositiveNumber(string strNumber)
        {
            // Rejects any character other than a digit or '.', so signs, spaces, commas and
            // exponents fail: "-3" and "1e5" both return false.
            Regex invalidChar = new Regex("[^0-9.]");
            // Requires the string to end in a digit. ".5" and "12.5" match, "12." does not, and ""
            // fails because at least one digit is needed.
            Regex validNumber = new Regex("^[.][0-9]+$|[0-9]*[.]*[0-9]+$");
            // Rejects two or more dots, such as "1.2.3" or "1..2". The second pattern above lets
            // repeated dots through, so this check is what excludes them.
            Regex invalidPatern = new Regex("[0-9]*[.][0-9]*[.][0-9]*");
            // A string passes only if all three tests agree. "0" and "0.0" pass, so zero counts as
            // positive. A null string throws ArgumentNullException from IsMatch.
            return (!invalidChar.IsMatch(strNumber) && validNumber.IsMatch(strNumber) && !invalidPatern.IsMatch(strNumber));
        }

        /// <summary>
        /// Get the loged in user name from webservice cach.
        /// </summary>
        /// <param name="TenantName">The tenant name.</param>
        /// <param name="UserID">The user ID.</param>
        /// <returns></returns>
        public string getLogedInUserName(string TenantName, string UserID)
        {
            StringBuilder sbSource = null;
            XPathDocument xDoc = null;
            XPathNavigator xpNavigator = null;
            string strLoginName = null;
            string strFirstName = null;
            string strMiddleInitial = null;
            string strLastName = null;
            string strFullName = null;

            try
            {
                sbSource = new StringBuilder();
                // Reads {data folder}{UserID}.xml for the tenant and user passed in. The
                // TenantName parameter hides the member of the same name, so any tenant can be
                // looked up, not only this session's.
                sbSource.AppendFormat("{0}{1}.xml", ALSolutionCommon.GetDataFolderPath(TenantName, UserID), UserID);
                // If the file is missing, the method returns null rather than throwing.
                if (File.Exists(sbSource.ToString()) == true)
                {
                    xDoc = new XPathDocument(sbSource.ToString());
                    xpNavigator = xDoc.CreateNavigator();
                    // All four USER elements must exist. SelectSingleNode returns null for a
                    // missing one, and .Value then throws NullReferenceException.
                    strLoginName = xpNavigator.SelectSingleNode("USER/LOGINNAME").Value;
                    strFirstName = xpNavigator.SelectSingleNode("USER/FIRSTNAME").Value;
                    strMiddleInitial = xpNavigator.SelectSingleNode("USER/MIDDLEINITIAL").Value;
                    strLastName = xpNavigator.SelectSingleNode("USER/LASTNAME").Value;
                    // All four name parts are passed, and the layout is chosen by the format from
                    // ALCommon.GetUserNameFormat().
                    strFullName = ALCommon.FormatUserName(strFirstName, strLastName, strMiddleInitial, strLoginName,
                        ALCommon.GetUserNameFormat());
                }
                return strFullName;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Fetches the process details by ID
        /// </summary>
        /// <param name="PackageDefinitionID">ID of the package definition.</param>
        /// <param name="ProcessDefinitionID">ID of the process definition.</param>
        /// <param name="ProcessDefinitionXML">The process definition XML.</param>
        /// <returns>the proces details in XML</returns>
        public string GetProcessDefinitionByID(string PackageDefinitionID, string ProcessDefinitionID,
            out string ProcessDefinitionXML)
        {
            string ret = null;
            try
            {
                PMServiceObj.Url = GetWebServiceURL("ALProcessManagerWS");
                // Only the package ID is converted to ulong, and a non-numeric value throws before
                // any request is sent. The process ID goes to the service as the string given.
                ret = PMServiceObj.GetProcessDefinitionByID(Convert.ToUInt64(PackageDefinitionID), ProcessDefinitionID, out ProcessDefinitionXML);
                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Gets the response details for each reviewers.
        /// </summary>
        /// <param name="str_ReviewFileID">The reviewer's FileID.</param>
        /// <param name="xEle_Activity">The activity.</param>
        /// <param name="bool_SummaryValueExists">if set to <c>true</c> then summary value exists.</param>
        /// <param name="str_SelectedSummaryValue">The selected summary value.</param>
        /// <param name="str_Comments">The comments.</param>
        /// <param name="str_FileReviewStatus">The file review status.</param>
        /// <param name="str_FileDownloadXML">The file download XML.</param>
        private void GetResponseDetails(string str_ReviewFileID, XElement xEle_Activity,
            bool bool_SummaryValueExists, out string str_SelectedSummaryValue, out string str_Comments,
            out string str_FileReviewStatus, ref string str_FileDownloadXML)
        {
            XElement xEle_Response = null;
            XElement xEle_OutPutFileSystem = null;            

            // The three out values start as null so they are assigned on every path, including
            // when no response matches. str_FileDownloadXML is ref instead and keeps the caller's
            // value unless a FILEWITHCOMMENTS file is found.
            str_Comments = null;
            str_SelectedSummaryValue = null;
            str_FileReviewStatus = null;

            // Picks the first RESPONSE whose process review details carry this REVIEWFILEID,
            // compared as a quoted string. For example, ID 12 builds RESPONSE[…REVIEWFILEID='12'].
            xEle_Response = xEle_Activity.XPathSelectElement(string.Format("ACTIVITY_RESPONSE/RESPONSE[RESPONSE_PROCESSREVIEWDETAILS/PROCESSREVIEWDETAILS/REVIEWFILEID='{0}']",
            str_ReviewFileID));

            if (xEle_Response != null)
            {
                // A matched response must contain RESPONSETEXT. If it is missing,
                // XPathSelectElement returns null and .Value throws.
                str_Comments = xEle_Response.XPathSelectElement("RESPONSETEXT").Value;

                // The summary value is read only when the caller says one exists and the element
                // is present; otherwise it stays null.
                if ((bool_SummaryValueExists) && (xEle_Response.XPathSelectElement
                    ("RESPONSE_ACTIVITYREVIEWDETAILS/ACTIVITYREVIEWDETAILS/SUMMARYVALUE") != null))
                {
                    str_SelectedSummaryValue = xEle_Response.XPathSelectElement
                        ("RESPONSE_ACTIVITYREVIEWDETAILS/ACTIVITYREVIEWDETAILS/SUMMARYVALUE").Value;
                }

                if (xEle_Response.XPathSelectElement("RESPONSE_ACTIVITYREVIEWDETAILS/ACTIVITYREVIEWDETAILS/FILEREVIEWSTATUS") != null)
                {
                    str_FileReviewStatus = xEle_Response.XPathSelectElement
                        ("RESPONSE_ACTIVITYREVIEWDETAILS/ACTIVITYREVIEWDETAILS/FILEREVIEWSTATUS").Value;
                }

                // Finds the FILESYSTEM element that holds a FILE whose FIELDNAME is
                // FILEWITHCOMMENTS.
                xEle_OutPutFileSystem = xEle_Response.XPathSelectElement("RESPONSE_ACTIVITYREVIEWDETAILS/ACTIVITYREVIEWDETAILS/FILESYSTEM[FILE/FIELDNAME='"
                    + "FILEWITHCOMMENTS" + "']");

                if (xEle_OutPutFileSystem != null)
                {
                    // The whole FILESYSTEM element is returned as XML text, including any other
                    // FILE children it holds.
                    str_FileDownloadXML = xEle_OutPutFileSystem.ToString();
                }
            }
        }

        
        /// <summary>
        /// Determines whether consolidation is required for the specified file for approval.
        /// </summary>
        /// <param name="XML_FileForApproval">The XML_ file file for approval.</param>
        /// <param name="PDFProcessorRequired">The PDF processor required.</param>
        /// <param name="bool_IsMediaFile">if set to <c>true</c> [BOOL_ is media file].</param>
        /// <param name="bool_IsVideoFile">if set to <c>true</c> [bool_ is video file].</param>
        /// <returns>
        /// 	<c>true</c> if consolidation is required for the specified file for approval; otherwise, <c>false</c>.
        /// </returns>
        private bool ConsolidationRequired(string XML_FileForApproval, string PDFProcessorRequired,
            ref bool bool_IsMediaFile, ref bool bool_IsVideoFile)
        {
            // Starts from true: consolidation is needed unless one of the cases below turns it
            // off.
            bool bool_ConsolidationRequired = true;

            string str_Ext = null;
            string str_FileName = null;
            string str_DisplayName = null;

            XElement xEle_File = null;

            if (!string.IsNullOrEmpty(XML_FileForApproval))
            {
                // GetExtensionForFile returns the extension and file name from the parsed file
                // element; the display name it also returns is not used here.
                xEle_File = XElement.Load(XmlReader.Create(new StringReader(XML_FileForApproval)));
                str_Ext = GetExtensionForFile(xEle_File, out str_FileName, out str_DisplayName);

                // The extension test ignores case through ToUpper, so ".pdf" and ".PDF" both
                // match. The processor values must match exactly. A PDF with either of the two
                // listed processors needs no consolidation.
                if ((!string.IsNullOrEmpty(str_Ext)) && (str_Ext.ToUpper() == ".PDF"))
                {
                    if ((PDFProcessorRequired == "WEBDAV") ||
                        (PDFProcessorRequired == "ESKO"))
                    {
                        bool_ConsolidationRequired = false;
                    }
                }

                if ((!string.IsNullOrEmpty(str_Ext)) && (!string.IsNullOrEmpty(str_FileName)))
                {
                    // The media flags are written only here, when both extension and file name are
                    // known; otherwise they keep the values the caller passed in. IsMediaFile also
                    // sets bool_IsVideoFile by ref.
                    bool_IsMediaFile = IsMediaFile(str_FileName, "Approvals", ref bool_IsVideoFile);

                    //Checks whether PDF processor is Welbeza Proprietary, and the submitted file is is media/flash file

                    if ((PDFProcessorRequired == "WELBEZA PROPRIETARY") &&
                        ((bool_IsMediaFile != false) || (bool_IsVideoFile)))
                    {
                        // With the proprietary processor, files that IsMediaFile reports as media
                        // or video skip consolidation. A non-media PDF with that processor still
                        // returns true.
                        bool_ConsolidationRequired = false;
                    }
                }
            }
            else
            {
                // Null or empty file XML means there is nothing to consolidate, so the result is
                // false and both media flags are left untouched.
                bool_ConsolidationRequired = false;
            }

            return bool_ConsolidationRequired;
        }

        /// <summary>
        /// Checks whether file exists in the input xml and checks file exists in the output xml. In latter case returns true if file is deleted
        /// </summary>
        /// <param name="xEle_BinderOutPutXML">The binder out put XML.</param>
        /// <param name="xEle_BinderInPutXML">The binder in put XML.</param>
        /// <param name="xEle_File">The xEle_File element.</param>
        /// <returns>
        /// 	<c>true</c> if [is file deleted] [the specified binder out put XML]; otherwise, <c>false</c>.
        /// </returns>
        private bool CheckForFileDeletion(XElement xEle_BinderOutPutXML, XElement xEle_BinderInPutXML, XElement xEle_File)
        {
            string str_FileID = null;
            XElement xEle_File_OutPut = null;
            XElement xEle_File_InPut = null;

            // Without a FILEID the file cannot be matched in either binder, so the method falls
            // through to false.
            if (xEle_File.XPathSelectElement("FILEID") != null)
            {
                str_FileID = xEle_File.XPathSelectElement("FILEID").Value;
            }

            if ((!string.IsNullOrEmpty(str_FileID)))
            {
                // The output binder takes precedence: when it is given, the input binder is never
                // consulted.
                if (xEle_BinderOutPutXML != null)
                {
                    // FILEID is inserted unquoted, so XPath compares it as a number: ID 42 matches
                    // <FILEID>42</FILEID> and also 042. A match counts only if its Operation
                    // attribute is DELETE in any case. A matching FILE with no Operation attribute
                    // throws NullReferenceException inside the lambda.
                    xEle_File_OutPut = xEle_BinderOutPutXML.XPathSelectElements(string.Format("BINDER/FILE[FILEID={0}]", str_FileID)).Where(i =>
                        i.Attribute("Operation").Value.ToUpper() == "DELETE").FirstOrDefault();

                    if (xEle_File_OutPut != null)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (xEle_BinderInPutXML != null)
                {
                    // Without an output binder, a file counts as deleted when it is absent from
                    // the input binder: present gives false, absent gives true.
                    xEle_File_InPut = xEle_BinderInPutXML.XPathSelectElement(string.Format("BINDER/FILE[FILEID={0}]", str_FileID));

                    if (xEle_File_InPut != null)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
            }

            // Reached when there is no FILEID or when neither binder is given.
            return false;
        }


        /// <summary>
        /// Gets the HTML for file for approval.
        /// </summary>
        /// <param name="str_DisplayFileName">Name of the display file.</param>
        /// <param name="str_FileForApprovalURL">The file for approval URL.</param>
        /// <param name="str_FileDescription">The file description.</param>
        /// <param name="str_ProcessAnnotationMethod">The process annotation method.</param>
        /// <param name="str_FileAnnotationMethod">The file annotation method.</param>
        /// <returns></returns>
        private string GetHTMLForFileForApproval(string str_DisplayFileName, string str_FileForApprovalURL,
            string str_FileDescription, string str_ProcessAnnotationMethod, string str_FileAnnotationMethod)
        {
            StringBuilder sb_HTML = null;
            string str_AnnMethodNotMatch = null;            

            sb_HTML = new StringBuilder(100);

            // The red # marker follows the name only when both annotation methods are given and
            // differ ignoring case. "Markup" and "MARKUP" add nothing, while "Markup" and "Notes"
            // add the marker. A null or empty method on either side suppresses it.
            if ((!string.IsNullOrEmpty(str_ProcessAnnotationMethod))
                && (!string.IsNullOrEmpty(str_FileAnnotationMethod))
                && (str_ProcessAnnotationMethod.ToUpper() != str_FileAnnotationMethod.ToUpper()))
            {
                str_AnnMethodNotMatch = "<sup style='color: Red;'> #</sup>";
            }

            // Chooses one of three layouts by URL. With no URL, the name is bold text with no
            // link. A URL containing "JavaScript:" (case-sensitive) becomes a link in the same
            // window. Any other URL opens in a new window through target='_blank'. Each layout
            // adds a description row only when a description is present.
            if (string.IsNullOrEmpty(str_FileForApprovalURL))
            {
                if (!string.IsNullOrEmpty(str_FileDescription))
                {
                    // The name and description go through
                    // ALSpecialCharHandling.TrimAndReplaceSpecialChars, but the URL is placed into
                    // the href as received.
                    sb_HTML.Append("<table style='width: 100%;' cellpadding='0' cellspacing='0' border='0'>"
                                            + "<tr>"
                                                + "<td style='vertical-align:top;'> "
                                                    + "<span class='TextBoldBlack'>" + ALSpecialCharHandling.TrimAndReplaceSpecialChars(str_DisplayFileName) + "</span>");

                    if (!string.IsNullOrEmpty(str_AnnMethodNotMatch))
                        sb_HTML.Append(str_AnnMethodNotMatch);

                    sb_HTML.Append("</td>"
                                            + "</tr>"
                                            + "<tr>"
                                                + "<td style='vertical-align:top;'>"
                                                    + "<span class='Text'>" + ALSpecialCharHandling.TrimAndReplaceSpecialChars(str_FileDescription) + "</span>"
                                                + "</td>"
                                            + "</tr>"
                                         + "</table>");
                }
                else
                {
                    sb_HTML.Append("<table style='width: 100%;' cellpadding='0' cellspacing='0' border='0'>"
                                            + "<tr>"
                                                + "<td style='vertical-align:top;'>"
                                                    + "<span class='TextBoldBlack'>" + ALSpecialCharHandling.TrimAndReplaceSpecialChars(str_DisplayFileName) + "</span>");

                    if (!string.IsNullOrEmpty(str_AnnMethodNotMatch))
                        sb_HTML.Append(str_AnnMethodNotMatch);

                    sb_HTML.Append("</td>"
                                            + "</tr>"
                                         + "</table>");
                }
            }
            else if (str_FileForApprovalURL.Contains("JavaScript:"))
            {
                if (!string.IsNullOrEmpty(str_FileDescription))
                {
                    sb_HTML.Append("<table style='width: 100%;' cellpadding='0' cellspacing='0' border='0'>"
                                            + "<tr>"
                                                + "<td style='vertical-align:top;'>");

                    sb_HTML.Append("<a href=\"" + str_FileForApprovalURL + "\" class='TextLinkBold'>" + ALSpecialCharHandling.TrimAndReplaceSpecialChars(str_DisplayFileName) + "</a>");

                    if (!string.IsNullOrEmpty(str_AnnMethodNotMatch))
                        sb_HTML.Append(str_AnnMethodNotMatch);

                    sb_HTML.Append("</td>"
                                            + "</tr>"
                                            + "<tr>"
                                                + "<td style='vertical-align:top;'>"
                                                    + "<span class='Text'>" + ALSpecialCharHandling.TrimAndReplaceSpecialChars(str_FileDescription) + "</span>"
                                                + "</td>"
                                            + "</tr>"
                                        + "</table>");
                }
                else
                {
                    sb_HTML.Append("<table style='width: 100%;' cellpadding='0' cellspacing='0' border='0'>"
                                            + "<tr>"
                                                + "<td style='vertical-align:top;'>");

                    sb_HTML.Append("<a href=\"" + str_FileForApprovalURL + "\" class='TextLinkBold'>" + ALSpecialCharHandling.TrimAndReplaceSpecialChars(str_DisplayFileName) + "</a>");

                    if (!string.IsNullOrEmpty(str_AnnMethodNotMatch))
                        sb_HTML.Append(str_AnnMethodNotMatch);

                    sb_HTML.Append("</td>"
                                            + "</tr>"
                                        + "</table>");
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(str_FileDescription))
                {
                    sb_HTML.Append("<table style='width: 100%;' cellpadding='0' cellspacing='0' border='0'>"
                                            + "<tr>"
                                                + "<td style='vertical-align:top;'>");

                    sb_HTML.Append("<a href=\"" + str_FileForApprovalURL + "\" target='_blank' class='TextLinkBold'>" + ALSpecialCharHandling.TrimAndReplaceSpecialChars(str_DisplayFileName) + "</a>");

                    if (!string.IsNullOrEmpty(str_AnnMethodNotMatch))
                        sb_HTML.Append(str_AnnMethodNotMatch);

                    sb_HTML.Append("</td>"
                                            + "</tr>"
                                            + "<tr>"
                                                + "<td style='vertical-align:top;'>"
                                                    + "<span class='Text'>" + ALSpecialCharHandling.TrimAndReplaceSpecialChars(str_FileDescription) + "</span>"
                                                + "</td>"
                                            + "</tr>"
                                         + "</table>");
                }
                else
                {
                    sb_HTML.Append("<table style='width: 100%;' cellpadding='0' cellspacing='0' border='0'>"
                                            + "<tr>"
                                                + "<td style='vertical-align:top;'>");
                    sb_HTML.Append("<a href=\"" + str_FileForApprovalURL + "\" target='_blank' class='TextLinkBold'>" + ALSpecialCharHandling.TrimAndReplaceSpecialChars(str_DisplayFileName) + "</a>");

                    if (!string.IsNullOrEmpty(str_AnnMethodNotMatch))
                        sb_HTML.Append(str_AnnMethodNotMatch);

                    sb_HTML.Append("</td>"
                                            + "</tr>"
                                         + "</table>");
                }
            }

            // Every branch above appends a table, so this returns the built markup.
            if (sb_HTML.Length > 0)
            {
                return sb_HTML.ToString();
            }
            
            return null;
        }

        /// <summary>
        /// Gets the HTML for file for approval_ RO.
        /// </summary>
        /// <param name="nav_ProcessReview">The nav_ process review.</param>
        /// <returns></returns>
        private string GetHTMLForFileForApproval_RO(XPathNavigator nav_ProcessReview)
        {
            string str_FileForApprovalURL = null;
            string str_FileDescription = null;
            string str_DisplayName = null;

            XPathNavigator nav_File = null;

            // Reads only the FILE whose FIELDNAME is FILEFORAPPROVAL under the review's
            // FILESYSTEM. If there is none, the method returns null.
            nav_File = nav_ProcessReview.SelectSingleNode("FILESYSTEM/FILE[FIELDNAME='" + "FILEFORAPPROVAL" + "']");
            if (nav_File != null)
            {
                // GetFileDownLoadURL receives the FILE element's outer XML and yields the link
                // target. An empty result produces the layout with no link.
                str_FileForApprovalURL = GetFileDownLoadURL(nav_File.OuterXml);

                // An empty DESCRIPTION is treated like a missing one, so no empty description row
                // is rendered.
                if ((nav_File.SelectSingleNode("DESCRIPTION") != null) && (!string.IsNullOrEmpty(nav_File.SelectSingleNode("DESCRIPTION").Value)))
                {
                    str_FileDescription = nav_File.SelectSingleNode("DESCRIPTION").Value;
                }

                if (nav_File.SelectSingleNode("DISPLAYNAME") != null)
                {
                    str_DisplayName = nav_File.SelectSingleNode("DISPLAYNAME").Value;
                }

                // The annotation methods are passed as null, so this read-only view never shows
                // the mismatch marker.
                return GetHTMLForFileForApproval(str_DisplayName, str_FileForApprovalURL, str_FileDescription, null, null);
            }

            return null;
        }

        /// <summary>
        /// Gets the selected groupID from user collection file.
        /// </summary>
        /// <param name="ActivityID">The Activity ID.</param>
        /// <param name="SelectedUserID">The selected user ID.</param>
        /// <returns></returns>
        private string getSelectedGroupIDFromFileName(string ActivityID, string SelectedUserID)
        {
            // The user collection for an activity is a per-session temp file named
            // {ActivityID}_SearchOutput_UserColl.xml. When it is missing, the result is an empty
            // string, not null.
            if (File.Exists(ALSolutionCommon.GetTempPath(SessionID) + ActivityID + "_SearchOutput_UserColl.xml"))
            {
                XDocument doc = null;
                XElement xEle_MemberUser = null;

                doc = XDocument.Load(ALSolutionCommon.GetTempPath(SessionID) + ActivityID + "_SearchOutput_UserColl.xml");

                // Single requires exactly one USER with this USERID: none or several throw
                // InvalidOperationException. A USER without a USERID element throws
                // NullReferenceException inside the predicate.
                xEle_MemberUser = doc.Element("USERCOLLECTION").Elements("USER")
                    .Single(result => result.Element("USERID").Value == SelectedUserID);

                if ((xEle_MemberUser != null) && (xEle_MemberUser.Element("GROUP_MEMBERUSER") != null))
                {
                    // Returns the GROUPID of the first GROUP under GROUP_MEMBERUSER. A
                    // GROUP_MEMBERUSER without GROUP or GROUPID throws NullReferenceException.
                    return xEle_MemberUser.Element("GROUP_MEMBERUSER").Element("GROUP").Element("GROUPID").Value;
                }
                else
                {
                    return string.Empty;
                }
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the group id list from the row.
        /// </summary>
        /// <param name="RowNode">The Row node.</param>
        /// <returns>GroupID List seperated by comma</returns>
        private string GetGroupIdListFromRow(XmlNode RowNode)
        {
            XmlNode UserNameNode = null;
            string URLParameters = null;
            string GroupIdList = null;

            string[] Params = null;

            ALSolutionCommon solCmnObj = null;

            // The group list is carried in the query string of the LOGINNAME column's Url
            // attribute. A row without that column returns null.
            UserNameNode = RowNode.SelectSingleNode("Column[@Name='LOGINNAME']");
            if (UserNameNode != null)
            {
                // GetAttribute returns an empty string when Url is absent, and that empty value
                // then flows through the strip and decrypt steps.
                URLParameters = ((XmlElement)UserNameNode).GetAttribute("Url");

                //Get the parameters qstring from the Url

                URLParameters = URLParameters.Replace("/" + TenantName + "/Common/Aspx/GetUsetList.ashx?Param=", "");

                solCmnObj = new ALSolutionCommon();
                // Once the tenant-specific handler prefix is stripped, the remaining Param value
                // is passed to DecryptURL. Its result is read as key=value pairs joined by '&'.
                URLParameters = solCmnObj.DecryptURL(URLParameters);


                // RemoveEmptyEntries drops empty parts, so "a=1&&GroupIDList=X" still yields
                // exactly two entries.
                Params = URLParameters.Split(new string[] { "&" }, StringSplitOptions.RemoveEmptyEntries);

                foreach (string URLQueryString in Params)
                {
                    //Data is group name not an ID
                    if (URLQueryString.Contains("GroupIDList="))
                    {
                        // Takes the first entry containing GroupIDList= and removes that key text,
                        // so "Mode=2&GroupIDList=Editors,Reviewers" gives "Editors,Reviewers". If
                        // no entry contains it, the result stays null.
                        GroupIdList = URLQueryString.Replace("GroupIDList=", "");
                        break;
                    }
                }
            }
            else
            {
                return null;
            }

            return GroupIdList;
        }
        #endregion
    }
}
