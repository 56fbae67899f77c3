/*
 * Builds the folder-and-view tree used to pick view results, and fetches view definitions and
 * segment result sets, handing each request to a Folder or ViewTemplate object and, for ad hoc
 * criteria, to Translator first. Each public method returns null on success or an error XML string
 * on failure. Data comes back through an out XmlDocument that is loaded only when the returned
 * string is null. GetViewResultsTemplateRootTree calls GetViewResultSubFolderTree, which calls
 * GetViewResultTemplateSubFloder and then GetViewList, merges their documents, and runs an XSLT
 * over the result. Exceptions are caught in every method and returned as error XML rather than
 * thrown.
 */
using System;
using System.Xml;
using System.Text;
using System.Xml.Xsl;

using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.Solutions.Facade.CampaignManagerFacade.Common;
using Welbeza.Solutions.Facade.CampaignManagerFacade.CognitoDataAccess;

namespace Welbeza.Solutions.Facade.CampaignManagerFacade.CampaignManager
{
    public class ViewResultsFacade : BaseFacade
    {
        #region --Declaratios--

        /// <summary>
        /// Prepended to any folder ID other than the root before it goes to the folder or view
        /// lookups; for example "123" becomes "F5123".
        /// </summary>
        private const string ViewResultTemplateFolderPreFix = "F5";
        /// <summary>
        /// Passed unchanged as the folder type argument of Folder.GetFolderList.
        /// </summary>
        private const string ViewResultTemplateFolderType = "5";

        /// <summary>
        /// ID of the tree's root node; it is compared case-insensitively and never gets the prefix
        /// above.
        /// </summary>
        public const string ViewResultTemplateRootFolderID = "IEWRESULT";
        public const string ViewResultTemplateRootFolderName = "All View Results";

        ViewTemplate ViewTemplateObj;

        Folder FolderObject;

        #endregion

        #region --Constructors--

        public ViewResultsFacade(string SessionID, string UserID, string TenantName, string CurrentLanguage, string SolutionName, string ThemeName) : base(SessionID, UserID, TenantName, CurrentLanguage, SolutionName, ThemeName)
        {
            // Both helpers are created only when Campaign Manager support is reported; otherwise
            // they stay null, calls that use them throw NullReferenceException, and the catch
            // blocks return that as error XML.
            if (Helper.IsCampaignManagerSupported())
            {
                ViewTemplateObj = new ViewTemplate(SessionID, UserID, TenantName, CurrentLanguage);

                FolderObject = new Folder(SessionID, UserID, TenantName, CurrentLanguage);
            }
        }

        #endregion

        #region --Methods--

        #region --Folder--

        /// <summary>
        /// Returns the status of building the whole tree, while TreeXmlDoc receives a TreeNodes
        /// document holding one fixed root node. On success the transformed subfolders and views
        /// are nested under that root; on failure TreeXmlDoc keeps only the bare root.
        /// </summary>
        public string GetViewResultsTemplateRootTree(string TreePostBackType, string TreeSelectionMode, bool ShowIcon, out XmlDocument TreeXmlDoc)
        {
            string TreeXml = null;

            StringBuilder OuterXml = null;

            XmlDocument OrgTreeXmlDoc = null;

            TreeXmlDoc = null;

            try
            {
                OuterXml = new StringBuilder(1024);

                TreeXmlDoc = new XmlDocument();

                OuterXml.Append("<TreeNodes>");

                // The root node's attributes are fixed constants, so the caller's postback and
                // selection settings reach only the child nodes, through the XSLT parameters.
                OuterXml.Append("<TreeNode Value='" + ViewResultTemplateRootFolderID + "' Text='" + ViewResultTemplateRootFolderName + "' NodeData='Folder' GetDataOnDemand='false' Selectionmode='None' PostbackType='None'/>");

                OuterXml.Append("</TreeNodes>");

                TreeXmlDoc.LoadXml(OuterXml.ToString());

                TreeXml = GetViewResultSubFolderTree(ViewResultTemplateRootFolderID, TreePostBackType, TreeSelectionMode, ShowIcon, out OrgTreeXmlDoc);

                if (TreeXml == null && OrgTreeXmlDoc != null)
                {
                    // The transformed document's first child holds the child nodes; its inner XML
                    // is copied into the root TreeNode, giving TreeNodes, then the root TreeNode,
                    // then the children.
                    TreeXmlDoc.FirstChild.ChildNodes[0].InnerXml = OrgTreeXmlDoc.FirstChild.InnerXml;
                }

                return TreeXml;
            }
            catch (Exception Ex)
            {
                return Helper.PrepareExceptionErrorXML(Ex, "GetViewResultsTemplateRootTree");
            }
        }

        /// <summary>
        /// Folders are fetched first; if that fails, its error is returned and neither the view
        /// list nor the XSLT runs.
        /// </summary>
        public string GetViewResultSubFolderTree(string ParentFolderID, string TreePostBackType, string TreeSelectionMode, bool ShowIcon, out XmlDocument TreeXmlDoc)
        {
            string OutputXmlDoc = null;

            XmlDocument FolderOutputXml = null;
            XmlDocument QueryOuterXml = null;

            string XSLTFile = null;

            XsltArgumentList XslList = null;

            TreeXmlDoc = null;

            try
            {
                OutputXmlDoc = GetViewResultTemplateSubFloder(ParentFolderID, out FolderOutputXml);

                if (OutputXmlDoc == null)
                {
                    OutputXmlDoc = GetViewList(ParentFolderID, out QueryOuterXml);

                    if (OutputXmlDoc == null)
                    {
                        if (FolderOutputXml != null && QueryOuterXml != null)
                        {
                            // Appends the first child of the view document's root, with its whole
                            // subtree, after the folder nodes already under the folder document's
                            // root.
                            FolderOutputXml.FirstChild.InnerXml += QueryOuterXml.FirstChild.FirstChild.OuterXml;
                        }
                        else if (QueryOuterXml != null)
                        {
                            // With no folder document, the view document alone is transformed.
                            FolderOutputXml = QueryOuterXml;
                        }
                    }

                    // The XSLT file is resolved per tenant and solution; UseIcons reaches it as a
                    // bool, the other parameters as strings.
                    XSLTFile = ALSolutionCommon.GetXSLTPath(TenantName, SolutionName) + "ViewResultTemplateTree.xslt";

                    XslList = new XsltArgumentList();
                    XslList.AddParam("TenantName", "", TenantName);
                    XslList.AddParam("PostbackType", "", TreePostBackType);
                    XslList.AddParam("SelectionMode", "", TreeSelectionMode);
                    XslList.AddParam("GetOnDemand", "", "true");
                    XslList.AddParam("UseIcons", "", ShowIcon);
                    XslList.AddParam("ThemeName", "", ThemeName);
                    XslList.AddParam("EnableDragDrop", "", "false");

                    // FolderOutputXml goes in by ref, the transformed tree comes back through
                    // TreeXmlDoc, and the transform's status string becomes this method's result.
                    OutputXmlDoc = Helper.XsltTransformation(ref FolderOutputXml, XSLTFile, XslList, out TreeXmlDoc);
                }
                return OutputXmlDoc;
            }
            catch (Exception ex)
            {
                return Helper.PrepareExceptionErrorXML(ex, "GetViewResultSubFolderTree");
            }
        }

        #endregion

        #region --ViewResultTemplate--

        /// <summary>
        /// Lists the subfolders of ParentFolderID. A null ParentFolderID makes ToUpper throw, and
        /// that is caught and returned as error XML.
        /// </summary>
        public string GetViewResultTemplateSubFloder(string ParentFolderID, out XmlDocument SearchOutputXmlDoc)
        {
            string OutPutXml = null;
            string SearchOutputXml = null;

            SearchOutputXmlDoc = null;

            try
            {
                //Check For Route Folder
                if (ViewResultTemplateRootFolderID.ToUpper() != ParentFolderID.ToUpper())
                {
                    ParentFolderID = ViewResultTemplateFolderPreFix + ParentFolderID;
                }

                OutPutXml = FolderObject.GetFolderList(ParentFolderID, ViewResultTemplateFolderType, out SearchOutputXml);

                if (OutPutXml == null)
                {
                    SearchOutputXmlDoc = new XmlDocument();

                    // If the search output is not well-formed XML, LoadXml throws; the error XML
                    // is returned and the out document is left created but empty.
                    SearchOutputXmlDoc.LoadXml(SearchOutputXml);
                }

                return OutPutXml;
            }
            catch (Exception Ex)
            {
                return Helper.PrepareExceptionErrorXML(Ex, "GetViewResultTemplateSubFloder");
            }
        }

        #endregion

        #region --ViewResult--

        /// <summary>
        /// Fetches one view definition; the ID is passed as given, with no folder prefix.
        /// </summary>
        public string GetViewByID(string ViewID, out XmlDocument SearchOutPutXmlDoc)
        {
            string OutputXml = null;
            string SearchOutPutXml = null;

            SearchOutPutXmlDoc = null;

            try
            {
                OutputXml = ViewTemplateObj.GetViewByID(ViewID, out SearchOutPutXml);

                if (OutputXml == null)
                {
                    SearchOutPutXmlDoc = new XmlDocument();
                    SearchOutPutXmlDoc.LoadXml(SearchOutPutXml);
                }
                return OutputXml;
            }
            catch (Exception Ex)
            {
                return Helper.PrepareExceptionErrorXML(Ex, "GetViewByID");
            }
        }

        public string GetViewList(string ParentFolderID, out XmlDocument SearchOutPutXmlDoc)
        {
            string OutputXml = null;
            string SearchOutPutXml = null;

            SearchOutPutXmlDoc = null;

            try
            {
                //Check For Route Folder
                if (ViewResultTemplateRootFolderID.ToUpper() != ParentFolderID.ToUpper())
                {
                    // Uses the same root check and prefix as GetViewResultTemplateSubFloder, so
                    // folders and views are looked up under the same ID for a given tree node.
                    ParentFolderID = ViewResultTemplateFolderPreFix + ParentFolderID;
                }

                OutputXml = ViewTemplateObj.GetViewList(ParentFolderID, out SearchOutPutXml);

                if (OutputXml == null)
                {
                    SearchOutPutXmlDoc = new XmlDocument();
                    SearchOutPutXmlDoc.LoadXml(SearchOutPutXml);
                }
                return OutputXml;
            }
            catch (Exception Ex)
            {
                return Helper.PrepareExceptionErrorXML(Ex, "GetViewList");
            }
        }

        public string ViewSegmentResultByID(string SegmentID, string TemplateID, int MaxCount, out XmlDocument SearchOutputXmlDoc)
        {
            string OutputXml = null;
            string SearchOutputXml = null;

            SearchOutputXmlDoc = null;

            try
            {
                // MaxCount is passed on unchanged, with no range check in this method.
                OutputXml = ViewTemplateObj.GetViewSetByID(SegmentID, TemplateID, MaxCount, out SearchOutputXml);

                if (OutputXml == null)
                {
                    SearchOutputXmlDoc = new XmlDocument();

                    SearchOutputXmlDoc.LoadXml(SearchOutputXml);
                }

                return OutputXml;
            }
            catch (Exception Ex)
            {
                return Helper.PrepareExceptionErrorXML(Ex, "ViewSegmentResultByID");
            }
        }

        public string ViewSegmentResultBySelection(string CriteriaXml, string TemplateID, int MaxCount, out XmlDocument SearchOutputXmlDoc)
        {
            string OutputXml = null;
            string SearchOutputXml = null;

            string NSearchOutputXml = null;

            SearchOutputXmlDoc = null; 
            
            try
            {
                // CriteriaXml is inserted without escaping, so it must be XML content that is
                // valid inside a SEGMENT element.
                NSearchOutputXml = @"<SEGMENT>" + CriteriaXml + "</SEGMENT>";

                // Translator rewrites NSearchOutputXml in place and returns null on success. The
                // query receives the rewritten text, not CriteriaXml. If translation fails, its
                // error is returned and no query runs.
                OutputXml = Translator.ConvertNSearchXmlToSegmentCriteria(ref NSearchOutputXml);

                if (OutputXml == null)
                {
                    // The template ID comes before the criteria here, the reverse of the
                    // segment-then-template order used by GetViewSetByID.
                    OutputXml = ViewTemplateObj.GetViewSetBySelection(TemplateID, NSearchOutputXml, MaxCount, out SearchOutputXml);
                
                    if (OutputXml == null)
                    {
                        SearchOutputXmlDoc = new XmlDocument();

                        SearchOutputXmlDoc.LoadXml(SearchOutputXml);
                    }
                }
                return OutputXml;
            }
            catch (Exception Ex)
            {
                return Helper.PrepareExceptionErrorXML(Ex, "ViewSegmentResultBySelection");
            }
        }
        #endregion

        #endregion
    }
}
