/*
 * Gives a campaign UI XML views of a customer data warehouse, built from the folder, table and
 * column lists that the DatawareHouse and Folder objects return. Each public method returns a
 * status string: null on success, otherwise the lower layer's status or error XML from
 * Helper.PrepareExceptionErrorXML, which every catch block uses. The tree methods first call a
 * matching Get... method for the raw list, load it into an XmlDocument, then transform it with the
 * tenant's DataWareHouseTree.xslt. The root tree wraps one fixed root node around the subfolder
 * tree of that root. GetTableColumnDetails keeps each table's column XML in an instance cache, so
 * repeated lookups on the same facade skip the data call.
 */
using System;
using System.Xml;
using System.Web;
using System.Text;
using System.Collections;
using System.Xml.Xsl;

using Welbeza.Solutions.Facade.CampaignManagerFacade.Common;
using Welbeza.Solutions.Facade.CampaignManagerFacade.CognitoDataAccess;

namespace Welbeza.Solutions.Facade.CampaignManagerFacade.CampaignManager
{
	/// <summary>
	/// Holds one DatawareHouse and one Folder object per instance, bound to the session, user,
	/// tenant and language given to the constructor.
	/// </summary>
	public class DataWareHouseFacade : Welbeza.Solutions.Facade.CommonFacade.BaseFacade 
	{
		#region Data Members

        /// <summary>
        /// Put in front of every folder ID except the root before it goes to the data layer, so a
        /// caller's "57" is sent as "F257".
        /// </summary>
        private const string DataWareHouseFolderPreFix = "F2";
        /// <summary>
        /// Passed as the folder type filter on each GetFolderList call.
        /// </summary>
        private const string DataWareHouseFolderType = "2";
        /// <summary>
        /// The root folder is sent to the data layer without the prefix, so callers pass this value
        /// to list the top level.
        /// </summary>
        public const string DataWareHouseTreeRootFolderID = "A1000119";
        public const string DataWareHouseTreeRootFolderName = "Customer Data"; 

		/// <summary>
		/// Stays null when the campaign manager check in the constructor fails; any method that
		/// uses it then hits a NullReferenceException, which its catch turns into error XML.
		/// </summary>
		private DatawareHouse DataWareHouseObject;
        private Folder FolderObject;

        /// <summary>
        /// Created on first use; keys are the table part of a column's full name and values are
        /// that table's column XmlDocument. Entries are never removed and live as long as the
        /// facade.
        /// </summary>
        private Hashtable TableDetailsCache;

		#endregion Data Members

        #region constructor

        public DataWareHouseFacade( string SessionID,
                                    string UserID, 
                                    string TenantName, 
                                    string CurrentLanguage,
									string SolutionName,
									string ThemeName ) :
                                    base ( SessionID,
	                                    UserID, 
	                                    TenantName, 
	                                    CurrentLanguage,
										SolutionName,
										ThemeName )
        {
            // The data objects are created only when this check passes; otherwise both fields stay
            // null.
            if (Common.Helper.IsCampaignManagerSupported())
            {
                DataWareHouseObject = new DatawareHouse(SessionID, UserID, TenantName, CurrentLanguage);
                FolderObject = new Folder(SessionID, UserID, TenantName, CurrentLanguage);
            }
        }

        #endregion

        #region Treee Construction

        /// <summary>
        /// Same as the full overload with icons and drag-and-drop both off.
        /// </summary>
        public string GetDataWareHouseFolderRootTree(string TreePostBackType, string TreeSelectionMode,
            out XmlDocument TreeXmlDoc)
        {
            return GetDataWareHouseFolderRootTree(TreePostBackType, TreeSelectionMode, false, false, out TreeXmlDoc);
        }
        /// <summary>
        /// Builds a one-node tree for the root folder, then moves the transformed subfolder tree
        /// inside that node.
        /// </summary>
        public string GetDataWareHouseFolderRootTree(string TreePostBackType, string TreeSelectionMode, bool ShowIcons, bool EnableDragDrop, 
            out XmlDocument TreeXmlDoc)
        {
            string strStauts = null;
            StringBuilder TreeXml = null;
            XmlDocument RootNodeInXmlDoc = null;

            TreeXmlDoc = null;
            try
            {
                TreeXml = new StringBuilder(1024);
                TreeXmlDoc = new XmlDocument();

                TreeXml.Append("<TreeNodes>");
                // The root node's attributes are fixed: it is always selectable with a Select
                // postback, whatever TreePostBackType and TreeSelectionMode say; those two
                // arguments reach only the child nodes. GetDataOnDemand is false because its
                // children are filled in below.
                TreeXml.Append("<TreeNode Value='" + DataWareHouseTreeRootFolderID + "' Text='" + DataWareHouseTreeRootFolderName + "' NodeData='" + "Folder"
                    + "' GetDataOnDemand='" + "false"
                    + "' Selectionmode='" + "Select"
                    + "' PostbackType='" + "Select" + "'/>");
                TreeXml.Append("</TreeNodes>");

                // Parsed now so that the children can be placed under the root node as XML.
                TreeXmlDoc.LoadXml(TreeXml.ToString());

                strStauts = GetDataWareHouseSubFolderTree(DataWareHouseTreeRootFolderID, TreePostBackType, TreeSelectionMode, ShowIcons, EnableDragDrop,
                    out RootNodeInXmlDoc);

                // If the subfolder call fails, its status is returned and TreeXmlDoc still holds
                // the bare root node with no children.
                if (strStauts == null && RootNodeInXmlDoc != null)
                {
                    // FirstChild is the TreeNodes element and Item(0) its only TreeNode, so the
                    // transformed nodes become the root's children.
                    TreeXmlDoc.FirstChild.ChildNodes.Item(0).InnerXml = RootNodeInXmlDoc.FirstChild.InnerXml;
                }

                return strStauts;
            }
            catch (Exception err)
            {
                // TreeXmlDoc is not reset here, so after an exception it keeps whatever was built
                // before the failure.
                return (Common.Helper.PrepareExceptionErrorXML(err, "GetDataWareHouseFolderTreeRoot"));
            }
        }
        /// <summary>
        /// Same as the full overload with icons and drag-and-drop both off.
        /// </summary>
        public string GetDataWareHouseSubFolderTree(	string ParentFolderID, string TreePostBackType, 
            string TreeSelectionMode, 
            out XmlDocument TreeXmlDoc)
        {
            return GetDataWareHouseSubFolderTree(ParentFolderID, TreePostBackType, TreeSelectionMode, false, false, out TreeXmlDoc);
        }
        /// <summary>
        /// Turns the folder list under ParentFolderID into tree XML; the XSLT runs only when the
        /// list was fetched and parsed.
        /// </summary>
        public string GetDataWareHouseSubFolderTree(string ParentFolderID, string TreePostBackType,
            string TreeSelectionMode, 
            bool ShowIcons, bool EnableDragDrop, 
            out XmlDocument TreeXmlDoc)
		{
			string strStauts				= null;
			XmlDocument SearchOutputXmlDoc	= null;
            string strXSLTPath				= null;
			XsltArgumentList objArgumentList= null;

            TreeXmlDoc = null;
			try
			{
                strStauts = GetDataWareHouseSubFolder(ParentFolderID, out SearchOutputXmlDoc);

                if (strStauts == null)
                {
                    // The stylesheet folder depends on tenant and solution; the folder, table and
                    // column trees all use this one file.
                    strXSLTPath = ALSolutionCommon.GetXSLTPath(TenantName, SolutionName)
                        + "DataWareHouseTree.xslt";

					objArgumentList = new XsltArgumentList();
					objArgumentList.AddParam("TenantName", "", TenantName);
					objArgumentList.AddParam("PostbackType", "", TreePostBackType);
					objArgumentList.AddParam("SelectionMode", "", TreeSelectionMode);
					// Folder trees pass "true" here, while the column tree passes "false".
					objArgumentList.AddParam("GetOnDemand", "", "true");
					// bool.ToString yields "True" or "False" with a capital letter, so the
					// stylesheet sees those exact strings.
					objArgumentList.AddParam("UseIcons", "", ShowIcons.ToString());
					objArgumentList.AddParam("ThemeName", "", ThemeName);

                    objArgumentList.AddParam("EnableDragDrop", "", EnableDragDrop.ToString());
					
					// On failure the transformation's status is returned as it is.
					strStauts = Helper.XsltTransformation( ref SearchOutputXmlDoc, strXSLTPath, 
                        objArgumentList,
                        out TreeXmlDoc);
                }

				return strStauts;
			}
			catch(Exception ex)
			{
				return (Common.Helper.PrepareExceptionErrorXML( ex, "GetDataWareHouseSubFolderTree"));
			}
		}
        /// <summary>
        /// Lists the child folders of ParentFolderID and parses the result; SearchOutputXmlDoc
        /// stays null unless the status is null.
        /// </summary>
        public string GetDataWareHouseSubFolder(string ParentFolderID,
			out XmlDocument SearchOutputXmlDoc) 
		{
			string strStauts = null;
			string strSearchOutputXml = null;
            SearchOutputXmlDoc = null;
			try
			{
                // Compared without regard to case, so "a1000119" is still treated as the root and
                // gets no prefix. A null ParentFolderID throws here and comes back as error XML.
                if (DataWareHouseTreeRootFolderID.ToUpper() != ParentFolderID.ToUpper())
				{
					ParentFolderID = DataWareHouseFolderPreFix + ParentFolderID;
				}

				strStauts = FolderObject.GetFolderList(ParentFolderID, DataWareHouseFolderType, out strSearchOutputXml);

				if (strStauts == null) 
				{
					SearchOutputXmlDoc	= new XmlDocument();
					// Malformed XML from the data layer throws XmlException, which the catch below
					// turns into error XML.
					SearchOutputXmlDoc.LoadXml(strSearchOutputXml);
				}
				return(strStauts);
			}
			catch(Exception ex)
			{
				return(Common.Helper.PrepareExceptionErrorXML(ex, "GetDataWareHouseSubFolder"));
			}
		}
        /// <summary>
        /// Same as the full overload with icons and drag-and-drop both off.
        /// </summary>
        public string GetDataWareHouseTableTree(string ParentFolderID, string TreePostBackType,
           string TreeSelectionMode,
           out XmlDocument TreeXmlDoc)
        {
            return GetDataWareHouseTableTree(ParentFolderID, TreePostBackType, TreeSelectionMode, false, false, out TreeXmlDoc);
        }
        /// <summary>
        /// Same steps as the folder tree, but the source list is the tables under the folder rather
        /// than its subfolders.
        /// </summary>
        public string GetDataWareHouseTableTree(string ParentFolderID, string TreePostBackType,
            string TreeSelectionMode, 
            bool ShowIcons, bool EnableDragDrop, 
            out XmlDocument TreeXmlDoc)
        {
            string strStauts = null;
            XmlDocument SearchOutputXmlDoc = null;
            string strXSLTPath = null;
            XsltArgumentList objArgumentList = null;
            TreeXmlDoc = null;
            try
            {
                strStauts = GetDataWareHouseTables(ParentFolderID, out SearchOutputXmlDoc);

                if (strStauts == null)
                {
                    strXSLTPath = ALSolutionCommon.GetXSLTPath(TenantName, SolutionName)
                        + "DataWareHouseTree.xslt";

                    objArgumentList = new XsltArgumentList();
                    objArgumentList.AddParam("TenantName", "", TenantName);
                    objArgumentList.AddParam("PostbackType", "", TreePostBackType);
                    objArgumentList.AddParam("SelectionMode", "", TreeSelectionMode);
                    objArgumentList.AddParam("GetOnDemand", "", "true");
                    objArgumentList.AddParam("UseIcons", "", ShowIcons.ToString());
                    objArgumentList.AddParam("ThemeName", "", ThemeName);

                    objArgumentList.AddParam("EnableDragDrop", "", EnableDragDrop.ToString());

                    strStauts = Helper.XsltTransformation(ref SearchOutputXmlDoc, strXSLTPath,
                        objArgumentList,
                        out TreeXmlDoc);
                }

                return strStauts;
            }
            catch (Exception ex)
            {
                return (Common.Helper.PrepareExceptionErrorXML(ex, "GetDataWareHouseSubFolderTree"));
            }
        }

        /// <summary>
        /// Lists the tables of a folder, using the same prefix rule as GetDataWareHouseSubFolder.
        /// </summary>
        public string GetDataWareHouseTables(string ParentFolderID,
			out XmlDocument SearchOutputXmlDoc)
		{
			string strStauts = null;
			string strSearchOutputXml = null;
			SearchOutputXmlDoc = null;
			try
			{
                // This comparison is case-sensitive, so "a1000119" is not seen as the root here
                // and is sent on as "F2a1000119".
                if (ParentFolderID != DataWareHouseTreeRootFolderID)
				{
					ParentFolderID = DataWareHouseFolderPreFix + ParentFolderID;
				}

                strStauts = DataWareHouseObject.GetWareHouseSourceTables(ParentFolderID, out strSearchOutputXml);

				if (strStauts == null) 
				{
					SearchOutputXmlDoc	= new XmlDocument();
					SearchOutputXmlDoc.LoadXml(strSearchOutputXml);
				}
				return(strStauts);
			}
			catch (Exception ex)
			{
                return (Common.Helper.PrepareExceptionErrorXML(ex, "GetDataWareHouseTables"));
			}
		}

        /// <summary>
        /// Passes empty postback and selection mode strings and turns icons and drag-and-drop off.
        /// </summary>
        public string GetDataWareHouseColumnsTree(string TableName, out XmlDocument TreeXmlDoc)
        {
            return GetDataWareHouseColumnsTree(TableName, string.Empty, string.Empty, false, false, out TreeXmlDoc);
        }
        /// <summary>
        /// Column nodes are leaves, so on-demand loading is turned off, and the table name goes to
        /// the stylesheet as an extra parameter.
        /// </summary>
        public string GetDataWareHouseColumnsTree(string TableName, string TreePostBackType,
           string TreeSelectionMode,
           bool ShowIcons, bool EnableDragDrop,
           out XmlDocument TreeXmlDoc)
        {
            string strStauts = null;
            XmlDocument SearchOutputXmlDoc = null;
            string strXSLTPath = null;
            XsltArgumentList objArgumentList = null;
            TreeXmlDoc = null;
            try
            {
                strStauts = GetDataWareHouseColumns(TableName, out SearchOutputXmlDoc);

                if (strStauts == null)
                {
                    strXSLTPath = ALSolutionCommon.GetXSLTPath(TenantName, SolutionName)
                        + "DataWareHouseTree.xslt";

                    objArgumentList = new XsltArgumentList();
                    objArgumentList.AddParam("TenantName", "", TenantName);
                    objArgumentList.AddParam("PostbackType", "", TreePostBackType);
                    objArgumentList.AddParam("SelectionMode", "", TreeSelectionMode);
                    objArgumentList.AddParam("GetOnDemand", "", "false");
                    objArgumentList.AddParam("UseIcons", "", ShowIcons.ToString());
                    objArgumentList.AddParam("ThemeName", "", ThemeName);

                    objArgumentList.AddParam("EnableDragDrop", "", EnableDragDrop.ToString());
                    objArgumentList.AddParam("TableName", "", TableName);

                    strStauts = Helper.XsltTransformation(ref SearchOutputXmlDoc, strXSLTPath,
                        objArgumentList,
                        out TreeXmlDoc);
                }

                return strStauts;
            }
            catch (Exception ex)
            {
                return (Common.Helper.PrepareExceptionErrorXML(ex, "GetDataWareHouseSubFolderTree"));
            }
        }

        /// <summary>
        /// TableName is passed to the data layer as it is, with no folder prefix; the parsed
        /// document is also the form that GetTableColumnDetails caches.
        /// </summary>
        public string GetDataWareHouseColumns(string TableName,
			out XmlDocument SearchOutputXmlDoc)
		{
			string strStauts = null;
			string strSearchOutputXml = null;
			SearchOutputXmlDoc = null;
			try
			{
                strStauts = DataWareHouseObject.GetWareHouseSourceTableColumns(TableName, out strSearchOutputXml);

				if (strStauts == null) 
				{
					SearchOutputXmlDoc	= new XmlDocument();
					SearchOutputXmlDoc.LoadXml(strSearchOutputXml);
				}
				return(strStauts);
			}
			catch (Exception ex)
			{
                return (Common.Helper.PrepareExceptionErrorXML(ex, "GetDataWareHouseColumns"));
			}
		}

		/// <summary>
		/// Returns the primary table name straight from the data layer; PrimaryTableName stays null
		/// if an exception is caught.
		/// </summary>
		public string GetPrimaryTable(out string PrimaryTableName)
		{
			string strStatus = null;
			PrimaryTableName = null;
			
			try
			{
				strStatus = DataWareHouseObject.GetPrimaryTable(out PrimaryTableName);
			
				return(strStatus);
			}
			catch(Exception ex)
			{
				return(Common.Helper.PrepareExceptionErrorXML(ex, "GetPrimaryTable"));
			}
		}
		/// <summary>
		/// Returns the primary column name straight from the data layer; PrimaryColumnName stays
		/// null if an exception is caught.
		/// </summary>
		public string GetPrimaryColumn(out string PrimaryColumnName)
		{
			string strStatus = null;
			PrimaryColumnName = null;
			
			try
			{
				strStatus = DataWareHouseObject.GetPrimaryColumn(out PrimaryColumnName);
			
				return(strStatus);
			}
			catch(Exception ex)
			{
				return(Common.Helper.PrepareExceptionErrorXML(ex, "GetPrimaryColumn"));
			}

		}
		/// <summary>
		/// Fetches the translations kept for one column and parses them; the document is set only
		/// when the status is null.
		/// </summary>
		public string GetColumnValues(string ColumnID, out XmlDocument SearchOutputXmlDoc )
		{
 			string strStatus = null;
			string strSearchOutputXml = null;
			SearchOutputXmlDoc = null;
			
			try
			{
				strStatus = DataWareHouseObject.GetDataColumnTranslations(ColumnID, out strSearchOutputXml);
			
				if(strStatus == null)
				{
					SearchOutputXmlDoc	= new XmlDocument();
					SearchOutputXmlDoc.LoadXml(strSearchOutputXml);
				}
				return( strStatus );
			}
			catch(Exception ex)
			{
				return (Common.Helper.PrepareExceptionErrorXML(ex, "GetColumnValues"));
			}

		}

		/// <summary>
		/// Unlike the list methods, the hierarchy comes back as a raw string and is not parsed.
		/// </summary>
		public string GetDefaultAudienceHierarchy(out string OutputXml )
		{
 			string strStatus = null;
			OutputXml = null;
			
			try
			{
				strStatus = DataWareHouseObject.GetDefaultAudienceHierarchy(out OutputXml);
			
				return( strStatus );
			}
			catch(Exception ex)
			{
                return (Common.Helper.PrepareExceptionErrorXML(ex, "GetDefaultAudienceHierarchy"));
			}
		}

        /// <summary>
        /// Looks up ID, data type and display text of one column from a "TABLE.COLUMN" name,
        /// reading the table's columns from the cache or the data layer.
        /// </summary>
        public string GetTableColumnDetails(string ColumnFullName, out string ColumnID, 
            out string ColumnDisplayText, out string ColumnDataType)
        {
            string strStatus = null;
            string[] strTableColumnFullName = null;
            XmlDocument TableXmlDoc = null;
            XmlNode ColumnDetailsNode = null;

            ColumnID = null;
            ColumnDisplayText = null;
            ColumnDataType = null;

            try
            {
                // Table Name is like - Biz_AL_PERSON.FIRST_NAME
                
                strTableColumnFullName = ColumnFullName.Split('.');

                // A table name with no dot gives a one-element array, and the index [1] below
                // throws, which comes back as error XML; parts after a second dot are ignored.
                if (TableDetailsCache == null)
                {
                    TableDetailsCache = new Hashtable();
                }

                // On a cache hit strStatus stays null, so the lookup below runs against the cached
                // document.
                if (TableDetailsCache.ContainsKey(strTableColumnFullName[0]))
                {
                    TableXmlDoc = (XmlDocument) TableDetailsCache[strTableColumnFullName[0]];
                }
                else
                {
                    strStatus = GetDataWareHouseColumns(strTableColumnFullName[0], out TableXmlDoc);

                    if (strStatus == null)
                    {
                        // Only loads that succeed are cached, so a failed table is fetched again
                        // on the next call. Hashtable keys compare case-sensitively, so
                        // "biz_al_person" and "Biz_AL_PERSON" are separate entries.
                        TableDetailsCache.Add(strTableColumnFullName[0], TableXmlDoc);
                    }
                }

                if (strStatus == null)
                {
                    // translate upper-cases each NAME's text and the wanted name is upper-cased
                    // too, so "first_name" matches a NAME of "FIRST_NAME"; only ASCII letters are
                    // folded this way.
                    ColumnDetailsNode = TableXmlDoc.SelectSingleNode("TABLECOLLECTION/COLUMN[NAME[(translate(text(), " + "'abcdefghijklmnopqrstuvwxyz', " + @"'ABCDEFGHIJKLMNOPQRSTUVWXYZ'))" + " = '" + strTableColumnFullName[1].ToUpper() + "' ]]");

                    // When no column matches, the method still returns null status and all three
                    // out values stay null.
                    if (ColumnDetailsNode != null)
                    {
                        // ID, DATATYPENAME and DISPLAYNAME must all exist under the column; if one
                        // is missing, SelectSingleNode returns null, the InnerText read throws,
                        // and the catch returns error XML.
                        ColumnID = ColumnDetailsNode.SelectSingleNode("ID").InnerText;
                        ColumnDataType = ColumnDetailsNode.SelectSingleNode("DATATYPENAME").InnerText;
                        ColumnDisplayText = ColumnDetailsNode.SelectSingleNode("DISPLAYNAME").InnerText;

                        // An empty DISPLAYNAME falls back to the column's NAME, so the caller
                        // always gets some text for a found column.
                        if (string.IsNullOrEmpty(ColumnDisplayText))
                        {
                            ColumnDisplayText = ColumnDetailsNode.SelectSingleNode("NAME").InnerText;
                        }

                        
                    }
                }

                return (strStatus);
            }
            catch (Exception ex)
            {
                return (Common.Helper.PrepareExceptionErrorXML(ex, "GetDefaultAudienceHierarchy"));
            }
            
        }

        /// <summary>
        /// Fetches the customer database connection string straight from the data layer; the out
        /// value stays null when an exception is caught.
        /// </summary>
        public string GetCustomerDBConnectionString(out string CustomerDBConnectionString)
        {
            string strStatus = null;
            CustomerDBConnectionString = null;

            try
            {
                strStatus = DataWareHouseObject.GetCustDBConnectionString(out CustomerDBConnectionString);

                return (strStatus);
            }
            catch (Exception ex)
            {
                return (Common.Helper.PrepareExceptionErrorXML(ex, "GetCustomerDBConnectionString"));
            }
        }

        /// <summary>
        /// Looks up a table's display name in the data layer; the name passed in is used unchanged,
        /// without the prefix rule used for folders.
        /// </summary>
        public string GetCustomerTableDisplayName(string CoustomerTableName, out string CustomerTableDisplayName)
        {
            string strStatus = null;
            CustomerTableDisplayName = null;

            try
            {
                strStatus = DataWareHouseObject.GetCustomerTableDisplayName(CoustomerTableName, out CustomerTableDisplayName);

                return (strStatus);
            }
            catch (Exception ex)
            {
                return (Common.Helper.PrepareExceptionErrorXML(ex, "GetCustomerTableDisplayName"));
            }
        }

        #endregion

    }
}
