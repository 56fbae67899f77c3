/*
 * Supplies helper calls for planner screens. The constructors turn the caller's session, user,
 * tenant and language into a header on the planner web-service proxy. The other methods read and
 * build XML strings: they read the solution configuration, turn named-hierarchy values into item
 * markup for form, list or search controls, stamp the current time into an XML element, and build
 * association markup from a facet list or form file. They also build a semicolon-delimited
 * relationship list and turn a predefined-search control's output into FILTERLIST XML. Several
 * methods return null and hand their real result back through a ref parameter, so callers must
 * read that parameter.
 */
using System;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using System.IO;
using System.Xml.Linq;

using Welbeza;
using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.Solutions.Facade.TMSFacade;
using Welbeza.WebServices.ALStrategicPlannerWS;
using Welbeza.CustomControls;


namespace Welbeza.Solutions.Facade.StrategicPlannerFacade
{
	public partial class StrategicPlanner_Helper : BaseFacade
	{
		/// <summary>
		/// Proxy for the planner web service. Each constructor creates it and attaches
		/// RequestHeader, so every call made through it carries the session, user, tenant and
		/// language given at construction.
		/// </summary>
		Welbeza.WebServices.ALStrategicPlannerWS.ALStrategicPlannerWS PlannerServiceObj;
		/// <summary>
		/// Built once per instance from the constructor arguments. SessionID and UserID are stored
		/// as unsigned 64-bit numbers, not strings.
		/// </summary>
		Welbeza.WebServices.ALStrategicPlannerWS.ALServiceHeader RequestHeader;
		/// <summary>
		/// URL returned by GetWebServiceURL for the service name. A null value leaves the proxy's
		/// default Url in place.
		/// </summary>
		string PlannerWSURL;

        /// <summary>
        /// Starts false, as any bool field does, until a caller sets it.
        /// </summary>
        public bool FetchObsoleteValues;
		#region Constructor

		/// <summary>
		/// Passes the identity values to the base, then builds the header. SessionID and UserID
		/// must be decimal strings within the ulong range: Convert.ToUInt64 throws FormatException
		/// for non-numeric text and OverflowException for values such as "-1", while a null string
		/// converts to 0.
		/// </summary>
		public StrategicPlanner_Helper(string SessionID, string UserID, string TenantName, string CurrentLanguage)
			: base(SessionID, UserID, TenantName, CurrentLanguage)
		{
			RequestHeader = new Welbeza.WebServices.ALStrategicPlannerWS.ALServiceHeader();
			RequestHeader.SessionID = System.Convert.ToUInt64(SessionID);
			RequestHeader.UserID = System.Convert.ToUInt64(UserID);
			RequestHeader.TenantName = TenantName;
			RequestHeader.Language = CurrentLanguage;
            // Looked up before the proxy exists. The value is applied only after the proxy is
            // created below, and only when it is not null.
            PlannerWSURL = GetWebServiceURL("ALStrategicPlannerWS");

			PlannerServiceObj = new Welbeza.WebServices.ALStrategicPlannerWS.ALStrategicPlannerWS();

			//if the web service is stored in db while installing solution and the path it represents is not null then set the Url
			//else it will look for the Url in the config file
			if (PlannerWSURL != null)
			{
				PlannerServiceObj.Url = PlannerWSURL;
			}
			// Attached last, so the proxy sends this header whichever Url it ends up using.
			PlannerServiceObj.ALServiceHeaderValue = RequestHeader;
		}

		/// <summary>
		/// Does the same setup as the four-argument constructor. The only difference is that
		/// SolutionName is also handed to the base constructor.
		/// </summary>
		public StrategicPlanner_Helper(string SessionID, string UserID, string TenantName, string CurrentLanguage, string SolutionName)
			: base(SessionID, UserID, TenantName, CurrentLanguage,SolutionName)  
		{
			RequestHeader = new Welbeza.WebServices.ALStrategicPlannerWS.ALServiceHeader();
			RequestHeader.SessionID = System.Convert.ToUInt64(SessionID);
			RequestHeader.UserID = System.Convert.ToUInt64(UserID);
			RequestHeader.TenantName = TenantName;
			RequestHeader.Language = CurrentLanguage;
            PlannerWSURL = GetWebServiceURL("ALStrategicPlannerWS");

			PlannerServiceObj = new Welbeza.WebServices.ALStrategicPlannerWS.ALStrategicPlannerWS();
			//if the web service is stored in db while installing solution and the path it represents is not null then set the Url
			//else it will look for the Url in the config file
			if (PlannerWSURL != null)
			{
				PlannerServiceObj.Url = PlannerWSURL;
			}
			PlannerServiceObj.ALServiceHeaderValue = RequestHeader;
		}
		#endregion

		#region SOLUTION CONFIG METHODS
		/// <summary>
		/// This function to (get solution configuration xml nav).
		/// </summary>
		/// <returns>XPathNavigator.</returns>
		public XPathNavigator GetSolutionConfigNav()
		{
			string Path = null;
			XPathDocument XPathDoc = null;
			XPathNavigator xpNav_SolutionConfig = null;
			
			// Resolves the tenant's SolutionConfiguration file for the StrategicPlanner solution.
			// The empty third argument is passed through as is.
			Path = ALSolutionCommon.GetConfigurationXMLPath(this.TenantName, "StrategicPlanner", ""
			    , "SolutionConfiguration");
			// XPathDocument loads the whole file as a read-only tree. A missing or malformed file
			// throws here and reaches the caller.
			XPathDoc = new XPathDocument(Path);
			xpNav_SolutionConfig = XPathDoc.CreateNavigator();
			return xpNav_SolutionConfig;
		}

		/// <summary>
		/// Expects a navigator such as the one GetSolutionConfigNav returns. The answer defaults to
		/// true and becomes false only when FISCALYEARREQUIRED holds NO, so a missing node, YES, or
		/// an empty value all give true.
		/// </summary>
		public bool IsFiscalYrRequired(XPathNavigator xpNav_SolutionConfig)
		{
			XPathNavigator FiscalYrNav = null;
			string FiscalYrRequiredValue = null;
			bool blnIsFiscalYrRequired = true;

			FiscalYrNav = xpNav_SolutionConfig.SelectSingleNode("SolutionConfiguration/FISCALYEARREQUIRED");
			if (FiscalYrNav != null)
			{
				// InnerXml is compared rather than plain text, so any markup inside the node makes
				// the comparison fail and keeps the default of true.
				FiscalYrRequiredValue = FiscalYrNav.InnerXml;
				// The comparison ignores letter case, so "no", "No" and "NO" all turn the flag
				// off.
				if (FiscalYrRequiredValue.ToUpper().Equals("NO")) blnIsFiscalYrRequired = false;
			}

			return blnIsFiscalYrRequired;
		}


		#endregion

		#region PUBLIC METHODS
		/// <summary>
		/// This function to (get action bar XML path).
		/// </summary>
		/// <param name="ScreenName">Name of the screen.	</param>
		/// <param name="XMLFileName">Name of the xml file.	</param>
		/// <returns>string.</returns>
		public string GetActionBarXMLPath(string ScreenName, string XMLFileName)
		{
			// Forwards to ALSolutionCommon with the StrategicPlanner solution name and this
			// instance's tenant. The catch rethrows, so any exception still reaches the caller.
			try
			{
				return ALSolutionCommon.GetActionBarXMLPath(ScreenName, "StrategicPlanner",
				      this.TenantName, XMLFileName);
			}
			catch (Exception ex)
			{
			    throw ex;
			}

		}
		/// <summary>
		/// This function to (get named hierarchy value).
		/// </summary>
		/// <param name="NamedHierarchyName">Name of the named hierarchy.	</param>
		/// <param name="ControlType">Type of the control.	</param>
		/// <returns>string.</returns>
		public string GetNamedHierarchyValue(string NamedHierarchyName, string ControlType) {
			StringBuilder stbBuilder;
			string NamedHierarchyValuesXML;
			XPathDocument xmlDocument;
			XPathNavigator xpNavNamedHierarchy;
			XPathNodeIterator xpNodeIter;
			NHFacade objField;
			string strReturnValue;

			try {
				stbBuilder = null;
				NamedHierarchyValuesXML = null;
				xmlDocument = null;
				xpNavNamedHierarchy = null;
				xpNodeIter = null;

				// A new NHFacade is created on every call, built from this instance's identity
				// values.
				objField = new NHFacade(this.SessionID, this.UserID, this.TenantName, this.CurrentLanguage);
				// Fetches the values for the named hierarchy. The two false flags are passed as
				// is, and the XML comes back through the out parameter.
				objField.GetNamedHierarchyValues(NamedHierarchyName, false, false, out NamedHierarchyValuesXML);


				// The reply is parsed from a string. A null reply makes StringReader throw
				// ArgumentNullException.
				xmlDocument = new XPathDocument(new StringReader(NamedHierarchyValuesXML));
				xpNavNamedHierarchy = xmlDocument.CreateNavigator();
				// Each NAMEDHIERARCHYVALUE under ROOT/NAMEDHIERARCHYVALUECOLLECTION becomes at
				// most one item. An empty collection gives an empty string.
				xpNodeIter = xpNavNamedHierarchy.Select("ROOT/NAMEDHIERARCHYVALUECOLLECTION/NAMEDHIERARCHYVALUE");

				stbBuilder = new StringBuilder();
				while (xpNodeIter.MoveNext())
				{
					// ControlType is upper-cased once per node. A null ControlType therefore
					// throws only when at least one value exists. Any type other than FORM, LIST
					// or PREDEFINEDSEARCH adds nothing, and the result is an empty string.
					switch (ControlType.ToUpper())
					{
						case ("FORM"):
						  // FORM writes element-style items. For example, name Region and id 12
						  // give
						  // <Item><DisplayValue>Region</DisplayValue><Value>12</Value></Item>.
						  // Both values pass through TrimAndReplaceSpecialChars first, and a node
						  // lacking NAME or NAMEDHIERARCHYID throws NullReferenceException.
						  stbBuilder.Append("<Item><DisplayValue>" + ALSpecialCharHandling.TrimAndReplaceSpecialChars(xpNodeIter.Current.SelectSingleNode("NAME").Value) + "</DisplayValue><Value>" +ALSpecialCharHandling.TrimAndReplaceSpecialChars( xpNodeIter.Current.SelectSingleNode("NAMEDHIERARCHYID").Value) + "</Value></Item>");
						  break;
						case ("LIST"):
							// LIST puts the same two values into the Text and Value attributes of
							// a self-closing Item.
							stbBuilder.Append("<Item Text=\"" +ALSpecialCharHandling.TrimAndReplaceSpecialChars( xpNodeIter.Current.SelectSingleNode("NAME").Value) + "\" Value=\"" + ALSpecialCharHandling.TrimAndReplaceSpecialChars(xpNodeIter.Current.SelectSingleNode("NAMEDHIERARCHYID").Value) + "\"/>");
							break;
						case ("PREDEFINEDSEARCH"):
							// PREDEFINEDSEARCH uses the name for both Value and DisplayValue,
							// because {0} appears twice in the format. The id is never read in
							// this case.
							stbBuilder.AppendFormat("<FilterValue><Value>{0}</Value><DisplayValue>{0}</DisplayValue></FilterValue>", ALSpecialCharHandling.TrimAndReplaceSpecialChars(xpNodeIter.Current.SelectSingleNode("NAME").Value));
						break;
					}
				}
				strReturnValue = stbBuilder.ToString();

			}
			catch(Exception ex)
			{
			    throw ex; 
			}

			// The catch always rethrows, so this line runs only after the loop has finished.
			return strReturnValue;
		}
	
        
		#endregion

        #region Common Methods

        //(GENERAL PURPOSE READERS/WRITERS OF XML DATA)
        /// <summary>
        /// this function to (append current date node).
        /// </summary>
        /// <param name="XMLDoc">The XML doc.</param>
        /// <param name="ParentNode">The parent node.</param>
        public void AppendCurrentDateNode(ref XmlDocument XMLDoc, ref XmlElement ParentNode)
        {
            DateTime cldDateTime;
            XmlElement DayNode = null;
            XmlElement MonthNode = null;
            XmlElement YearNode = null;
            XmlElement HourNode = null;
            XmlElement MinuteNode = null;
            XmlElement SecondNode = null;

            try
            {
                // DateTime.Now is read once, and that single value feeds all six nodes. They
                // therefore describe one moment even if the clock ticks while the method runs.
                cldDateTime = new DateTime();
                cldDateTime = DateTime.Now;

                // Each part reuses an existing direct child of ParentNode when there is one, and
                // creates and appends it otherwise. Calling the method twice updates the same six
                // nodes rather than adding duplicates.
                DayNode = (XmlElement)ParentNode.SelectSingleNode("DAY");
                // XMLDoc must be the document that owns ParentNode, because AppendChild throws
                // ArgumentException for a node created by a different document.
                if (DayNode == null) { DayNode = XMLDoc.CreateElement("DAY"); ParentNode.AppendChild(DayNode); }
                // Values are written without padding. For example, day 5 at 09:07:03 gives DAY 5,
                // HOUR 9, MINUTE 7 and SECOND 3.
                DayNode.InnerText = cldDateTime.Day.ToString();

                MonthNode = (XmlElement)ParentNode.SelectSingleNode("MONTH");
                if (MonthNode == null) { MonthNode = XMLDoc.CreateElement("MONTH"); ParentNode.AppendChild(MonthNode); }
                MonthNode.InnerText = cldDateTime.Month.ToString();

                YearNode = (XmlElement)ParentNode.SelectSingleNode("YEAR");
                if (YearNode == null) { YearNode = XMLDoc.CreateElement("YEAR"); ParentNode.AppendChild(YearNode); }
                YearNode.InnerText = cldDateTime.Year.ToString();

                HourNode = (XmlElement)ParentNode.SelectSingleNode("HOUR");
                if (HourNode == null) { HourNode = XMLDoc.CreateElement("HOUR"); ParentNode.AppendChild(HourNode); }
                // Hour uses the 24-hour 0 to 23 value, so 3 pm is written as 15.
                HourNode.InnerText = cldDateTime.Hour.ToString();

                MinuteNode = (XmlElement)ParentNode.SelectSingleNode("MINUTE");
                if (MinuteNode == null) { MinuteNode = XMLDoc.CreateElement("MINUTE"); ParentNode.AppendChild(MinuteNode); }
                MinuteNode.InnerText = cldDateTime.Minute.ToString();

                SecondNode = (XmlElement)ParentNode.SelectSingleNode("SECOND");
                if (SecondNode == null) { SecondNode = XMLDoc.CreateElement("SECOND"); ParentNode.AppendChild(SecondNode); }
                SecondNode.InnerText = cldDateTime.Second.ToString();

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// This function to (get association XML).
        /// </summary>
        /// <param name="FacetList">The FacetList.</param>
        /// <param name="FormXMLPath">The FormXMLPath.</param>
        /// <returns>string.</returns>
        public string GetAssociationXML(string FacetList, string FormXMLPath,ref string AssociationXML)
        {
            StringBuilder strOutputXML = null;
            XPathDocument XPathDoc = null;
            XPathNavigator XPathNav = null;
            XPathNodeIterator XPathNodeIterator_Entity = null;
            XPathNodeIterator XPathNodeIterator_L1Entity = null;
            XPathNodeIterator XPathNodeIterator_L2Entity = null;

            string strReturnValue = null;
            
            try
            {
                // The markup comes from exactly one of two sources, never both.
                strOutputXML = new StringBuilder();
                // A non-empty FacetList takes priority, and FormXMLPath is then never opened.
                if (!string.IsNullOrEmpty(FacetList))
                {
                    // The list is split on semicolons and empty entries are dropped. For example,
                    // "A;;B;" gives <A Type='RELATION'/><B Type='RELATION'/>. Each name is used as
                    // an element name as is, so it must already be a valid XML name.
                    string[] strArrFacet = FacetList.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string strFacetName in strArrFacet)
                    {
                        strOutputXML.AppendFormat("<{0} Type='RELATION'/>", strFacetName);
                    }
                    // The result leaves through AssociationXML; the return value carries nothing.
                    AssociationXML = strOutputXML.ToString();
                }
                else
                {
                    // Otherwise the form definition file is loaded and its RELATEDFACETS tree is
                    // walked to a depth of three levels.
                    XPathDoc = new XPathDocument(FormXMLPath);
                    XPathNav = XPathDoc.CreateNavigator();

                    XPathNodeIterator_Entity = null;
                    XPathNodeIterator_L1Entity = null;
                    XPathNodeIterator_L2Entity = null;


                    // Absent paths yield an empty iterator rather than null, so a form without
                    // RELATEDFACETS gives an empty string.
                    XPathNodeIterator_Entity = XPathNav.Select("Form/RELATEDFACETS/FACET");

                    if (XPathNodeIterator_Entity != null)
                    {
                        while (XPathNodeIterator_Entity.MoveNext())
                        {
                            // Each facet opens an element named by its RELATIONSHIPNAME attribute,
                            // which is closed after its children, so the output nests like the
                            // form. For example, X containing Y containing Z gives <X
                            // Type='RELATION'><Y Type='RELATION'><Z Type='RELATION'/></Y></X>, and
                            // a childless X gives <X Type='RELATION'></X>.
                            strOutputXML.AppendFormat("<{0} Type='RELATION'>", XPathNodeIterator_Entity.Current.GetAttribute("RELATIONSHIPNAME", ""));
                            XPathNodeIterator_L1Entity = XPathNodeIterator_Entity.Current.Select("RELATEDFACETS/FACET");

                            // Count evaluates the child selection up front. An empty set skips
                            // straight to the closing tag.
                            if (XPathNodeIterator_L1Entity != null && XPathNodeIterator_L1Entity.Count > 0)
                            {
                                while (XPathNodeIterator_L1Entity.MoveNext())
                                {
                                    strOutputXML.AppendFormat("<{0} Type='RELATION'>", XPathNodeIterator_L1Entity.Current.GetAttribute("RELATIONSHIPNAME", ""));
                                    XPathNodeIterator_L2Entity = XPathNodeIterator_L1Entity.Current.Select("RELATEDFACETS/FACET");
                                    if (XPathNodeIterator_L2Entity != null && XPathNodeIterator_L2Entity.Count > 0)
                                    {
                                        while (XPathNodeIterator_L2Entity.MoveNext())
                                        {
                                            // Third-level facets are written self-closed, and
                                            // anything nested below them is not visited.
                                            strOutputXML.AppendFormat("<{0} Type='RELATION'/>", XPathNodeIterator_L2Entity.Current.GetAttribute("RELATIONSHIPNAME", ""));
                                        }
                                    }
                                    // Closes the second-level facet with the same attribute its
                                    // opening tag used.
                                    strOutputXML.AppendFormat("</{0}>", XPathNodeIterator_L1Entity.Current.GetAttribute("RELATIONSHIPNAME", ""));
                                }
                            }
                            strOutputXML.AppendFormat("</{0}>", XPathNodeIterator_Entity.Current.GetAttribute("RELATIONSHIPNAME", ""));
                        }
                    }

                    AssociationXML = strOutputXML.ToString();
                }

                

                // The return value is always null, so callers must read AssociationXML.
                strReturnValue = null;
            }
            catch (Exception ex)
            {
                throw ex;
            }


            return strReturnValue;
        }

        /// <summary>
        /// This function to (get relationship list).
        /// </summary>
        /// <param name="SolutionXML">The SolutionXML.</param>
        /// <param name="EntityType">Type of the entity.</param>
        /// <param name="Type">Type.</param>
        /// <param name="Level">Level.</param>
        /// <returns>string.</returns>
        public string GetRelationshipList(string SolutionXML, string EntityType, string Type, string Level, ref string RelationShipList)
        {

            try
            {
                XPathDocument XDocSolution = null;
                XPathNavigator NavSolution = null;
                XPathNavigator NavSolutionConfig = null;
                StringBuilder InfoStrBuilder = null;

                // SolutionXML may be a file path, a URI or the XML text itself. Loading it as a
                // location is tried first; on any failure it is parsed as a string, and a failure
                // there propagates to the caller.
                try { XDocSolution = new XPathDocument(SolutionXML); }
                catch
                {
                    try { XDocSolution = new XPathDocument(new StringReader(SolutionXML)); }
                    catch (Exception ex) { throw ex; }
                }

                InfoStrBuilder = new StringBuilder();
                // The list always begins with MARKETINGACTIVITY_FINANCIALSUMMARY, whatever the
                // configuration holds. Every name is preceded by a semicolon.
                InfoStrBuilder.Append(";MARKETINGACTIVITY_FINANCIALSUMMARY");

                NavSolution = XDocSolution.CreateNavigator();
                // The root is kept so the second search can start from the document again after
                // the first search sets NavSolution to null.
                XPathNavigator NavSolutionRoot = NavSolution;


                // The // search finds the first SolutionConfiguration element at any depth. The
                // all-capitals spelling is tried only when the mixed-case one is absent.
                NavSolution = NavSolution.SelectSingleNode("//SolutionConfiguration");
                if (NavSolution == null)
                    NavSolution = NavSolutionRoot.SelectSingleNode("//SOLUTIONCONFIGURATION");

                if (NavSolution != null)
                {
                    // EntityType is placed between double quotes in the XPath, so it must not
                    // itself contain a double quote. When no RELATIONSHIPINFO matches, only the
                    // fixed first name is returned.
                    NavSolutionConfig = NavSolution.SelectSingleNode("RELATIONSHIPINFO[@TYPE=\"" + EntityType + "\"]");
                    if (NavSolutionConfig != null)
                    {
                        XPathNodeIterator IterRelationship = null;

                        // Names are gathered in a fixed order: common names first, then those for
                        // Type, then those for Level.
                        IterRelationship = NavSolutionConfig.Select("COMMONINFO/RELATIONSHIPNAME");
                        while (IterRelationship.MoveNext())
                        {
                            // InnerXml is appended, so any markup or escaped characters inside a
                            // RELATIONSHIPNAME are copied through unchanged.
                            InfoStrBuilder.AppendFormat(";{0}", IterRelationship.Current.InnerXml);
                        }

                        // Type is quoted by ALXmlUtil.GetXpathValueString rather than by literal
                        // quotes, unlike EntityType and Level.
                        IterRelationship = NavSolutionConfig.Select("SPECIFICINFO[@TYPE=" + ALXmlUtil.GetXpathValueString(Type) + "]/RELATIONSHIPNAME");
                        while (IterRelationship.MoveNext())
                        {
                            InfoStrBuilder.AppendFormat(";{0}", IterRelationship.Current.InnerXml);
                        }



                        // Level-specific names are added only when Level is non-empty. A null or
                        // empty Level skips them.
                        if (!string.IsNullOrEmpty(Level))
                        {
                            IterRelationship = NavSolutionConfig.Select("LEVELWISEINFO/RELATIONSHIPINFO[@LEVEL=\"" + Level + "\"]/RELATIONSHIPNAME");
                            while (IterRelationship.MoveNext())
                            {
                                InfoStrBuilder.AppendFormat(";{0}", IterRelationship.Current.InnerXml);
                            }
                        }
                    }
                }
                // The trailing semicolon leaves every name between two semicolons. For example,
                // common A and specific B give ";MARKETINGACTIVITY_FINANCIALSUMMARY;A;B;", so
                // searching for ";A;" matches only the whole name.
                InfoStrBuilder.Append(";");

                RelationShipList = InfoStrBuilder.ToString();


                // Always returns null; the list is handed back through RelationShipList.
                return null;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// This function to (get n filter XML XML.
        /// </summary>
        /// <param name="SearchControlObj">The search control obj.</param>
        /// <param name="PredefinedFilterID">The predefined filter ID.</param>
        /// <param name="FilterXML">The filter XML.</param>
        /// <returns>String.</returns>
        public String GetNSearchFilterXML(PredefinedSearch SearchControlObj, String PredefinedFilterID, ref String FilterXML)
        {
            XPathDocument xpOutsearch = null;
            XPathNavigator xpNavOutSearch = null;
            XPathNodeIterator xpNodeIterOutSearch = null;
            XPathNodeIterator xpNodeIterOSFilter = null;
            XPathNavigator xpSearchValueNav = null;

            XPathDocument xpDocFieldType = null;
            XPathNavigator xpNavFieldType = null;
            XPathNavigator xpNavFilterField = null;

            XPathNavigator xpNavDefSearch = null;
            XPathNavigator xpNavDefSFilter = null;
            XPathNavigator xpNavDefSChildValues = null;

            String uiType = null;
            StringBuilder stbFilterBuilder = null;
            StringBuilder stbOutputBuilder = null;

            String filterOperator = null;
            String fieldType = null;
            String searchValue = null;
            bool isValidNode = true;

            MarketingActivityFacade ObjMAFacade = null;
            // Created on every call. It is used only to look up hierarchy paths for values of
            // ACTIVITYTYPE filters.
            ObjMAFacade = new MarketingActivityFacade(this.SessionID, this.UserID, this.TenantName,
               this.CurrentLanguage);

            StringBuilder strILRelationshipXMLPath = null;

            XPathDocument ILRelationshipXMLDoc = null;
            XPathNavigator ILRelationshipXMLNav = null;
            XPathNavigator ILRelationshipValueNav = null;
            XPathNavigator ILRelationshipDisplayValueNav = null;

            try
            {
               

                stbFilterBuilder = new StringBuilder();
                stbOutputBuilder = new StringBuilder();

                // The control's OutPutXML property is parsed first. If that fails, for example
                // because it is null or not XML, GetOutPutXML() is called and its result is parsed
                // instead.
                try { xpOutsearch = new XPathDocument(new StringReader(SearchControlObj.OutPutXML)); }
                catch
                {
                    xpOutsearch = new XPathDocument(new StringReader(SearchControlObj.GetOutPutXML()));
                }


                // XMLDataSource may hold XML text or a file path. Parsing it as text is tried
                // first; if that fails, it is loaded as a path.
                try { xpDocFieldType = new XPathDocument(new StringReader(SearchControlObj.XMLDataSource)); }
                catch
                {
                    xpDocFieldType = new XPathDocument(SearchControlObj.XMLDataSource);
                }

                xpNavOutSearch = xpOutsearch.CreateNavigator();
                xpNavFieldType = xpDocFieldType.CreateNavigator();
                // Finds the chosen predefined filter's definition, with PredefinedFilterID placed
                // between double quotes in the XPath. When no definition is found, the filters are
                // still written, but without EXPRESSION, RELATIONSHIPNAME or ISCASESENSITIVE
                // elements.
                xpNavDefSearch = xpNavFieldType.SelectSingleNode("//PredefinedSearch/PredefinedFilters/PredefinedFilter[@ID=\""
                                + PredefinedFilterID + "\"]");

                // Each Filter in the search output yields at most one FILTER inside FILTERLIST.
                xpNodeIterOutSearch = xpNavOutSearch.Select("//PredefinedSearch/Filter");
                stbOutputBuilder.Append("<FILTERLIST>");

                //For each filter			
                while (xpNodeIterOutSearch.MoveNext())
                {
                    // Reset for every filter, and only a LISTBOX filter whose value is NONE clears
                    // it. The filter buffer is also emptied below, so each pass starts with no
                    // leftover text.
                    isValidNode = true;
                    //remove the 1st filter xml writtenin case of multiple filters

                    stbFilterBuilder.Remove(0, stbFilterBuilder.Length);

                    XPathNavigator xpNavfilterVal = null;
                    // Holds all values of this filter. The IN branch consumes every item; the
                    // other branches read only the first.
                    xpNodeIterOSFilter = xpNodeIterOutSearch.Current.Select("FilterValueList/FilterValue");
                    // A filter counts as having a value when its first FilterValue has a child
                    // element, or, failing that, non-empty inner content.
                    xpNavfilterVal = xpNodeIterOutSearch.Current.SelectSingleNode("FilterValueList/FilterValue/*");

                    // a filter value without child nodes is used as long as it is not empty
                    if (xpNavfilterVal == null)
                    {
                        xpNavfilterVal = xpNodeIterOutSearch.Current.SelectSingleNode("FilterValueList/FilterValue");

                        if (xpNavfilterVal != null && string.IsNullOrEmpty(xpNavfilterVal.InnerXml))
                        {
                            xpNavfilterVal = null;
                        }
                    }

                    // Without a value the buffer stays empty, so this filter adds nothing to the
                    // output.
                    if (xpNavfilterVal != null)
                    {

                        stbFilterBuilder.Append("<FILTER>");
                        // FILTERID copies the output filter's FilterID attribute, and is empty
                        // when the attribute is absent.
                        stbFilterBuilder.AppendFormat("<FILTERID>{0}</FILTERID>", xpNodeIterOutSearch.Current.GetAttribute("FilterID", ""));
                        if (xpNavDefSearch != null)
                        {

                            // The definition entry is matched by the Name attribute of the output
                            // filter.
                            xpNavDefSFilter = xpNavDefSearch.SelectSingleNode("Filter[@Name=\"" + xpNodeIterOutSearch.Current.GetAttribute("Name", "") + "\"]");

                            if (xpNavDefSFilter != null)
                            {
                                // Each optional element is written only when its definition
                                // attribute is non-empty.
                                if (!string.IsNullOrEmpty(xpNavDefSFilter.GetAttribute("FIELDNAME", "")))
                                {
                                    stbFilterBuilder.AppendFormat("<EXPRESSION>{0}</EXPRESSION>", xpNavDefSFilter.GetAttribute("FIELDNAME", ""));
                                }
                                if (!string.IsNullOrEmpty(xpNavDefSFilter.GetAttribute("RELATIONSHIPNAME", "")))
                                {
                                    stbFilterBuilder.AppendFormat("<RELATIONSHIPNAME>{0}</RELATIONSHIPNAME>",
                                                 xpNavDefSFilter.GetAttribute("RELATIONSHIPNAME", ""));
                                }
                                if (!string.IsNullOrEmpty(xpNavDefSFilter.GetAttribute("ISCASESENSITIVE", "")))
                                {
                                    stbFilterBuilder.AppendFormat("<ISCASESENSITIVE>{0}</ISCASESENSITIVE>", xpNavDefSFilter.GetAttribute("ISCASESENSITIVE", ""));
                                }


                                // These four attributes decide how values are written below.
                                // XPathNavigator.GetAttribute returns an empty string, not null,
                                // for a missing attribute.
                                uiType = xpNavDefSFilter.GetAttribute("UIType", "");
                                filterOperator = xpNavDefSFilter.GetAttribute("Operator", "");
                                fieldType = xpNavDefSFilter.GetAttribute("FieldType", "");
                                searchValue = xpNavDefSFilter.GetAttribute("SEARCHVALUE", "");

                                // For a LISTBOX whose first Value reads NONE in any letter case,
                                // the FILTER is still built but is not appended, so it drops out
                                // of the list.
                                if (!string.IsNullOrEmpty(uiType) && uiType.ToUpper().Equals("LISTBOX"))
                                {
                                    XPathNavigator FitlerValueVal = null;
                                    FitlerValueVal = xpNodeIterOutSearch.Current.SelectSingleNode("FilterValueList/FilterValue/Value");
                                    if (FitlerValueVal != null && FitlerValueVal.InnerXml.ToUpper().Equals("NONE"))
                                    {
                                        isValidNode = false;
                                    }
                                }


                                // For NAMEDHIERARCHY filters, a hierarchy file is looked for in
                                // the session's temp folder. When it exists, it later supplies
                                // child ids for any selected id that has no ChildValues.
                                if (!string.IsNullOrEmpty(uiType) && uiType.ToUpper().Equals("NAMEDHIERARCHY"))
                                {
                                    strILRelationshipXMLPath = new StringBuilder(50);
                                    // The file name joins three definition attributes. For
                                    // example, temp folder T, ObjectName O, Name N and
                                    // NamedHierarchyID 7 give T\O_N_7.xml.
                                    strILRelationshipXMLPath.AppendFormat("{0}\\{1}_{2}_{3}.xml",
                                                                    ALSolutionCommon.GetTempPath(SessionID),
                                                                    xpNavDefSFilter.GetAttribute("ObjectName", ""),
                                                                    xpNavDefSFilter.GetAttribute("Name", ""),
                                                                    xpNavDefSFilter.GetAttribute("NamedHierarchyID", ""));

                                    if (File.Exists(strILRelationshipXMLPath.ToString()))
                                    {
                                        ILRelationshipXMLDoc = new XPathDocument(strILRelationshipXMLPath.ToString());
                                        ILRelationshipXMLNav = ILRelationshipXMLDoc.CreateNavigator();
                                    }
                                }
                            }
                        }

                        // IN filters write all selected values into one parenthesised,
                        // comma-separated EXPRESSIONVALUE. The branch is chosen by the
                        // definition's Operator, but the OPERATOR text written is copied from the
                        // output filter.
                        if (!string.IsNullOrEmpty(filterOperator) && filterOperator.ToUpper().Equals("IN"))
                        {
                            stbFilterBuilder.AppendFormat("<OPERATOR>{0}</OPERATOR>", xpNodeIterOutSearch.Current.GetAttribute("Operator", ""));

                            stbFilterBuilder.Append("<EXPRESSIONVALUE>(");
                            // Values lacking a Value child add nothing to the list.
                            while (xpNodeIterOSFilter.MoveNext())
                            {
                                xpSearchValueNav = xpNodeIterOSFilter.Current.SelectSingleNode("Value");
                                String SearchVal = null;
                                if (xpSearchValueNav != null)
                                {
                                    SearchVal = xpSearchValueNav.Value;
                                    // The raw text is decoded in place before any quoting or path
                                    // lookup.
                                    ALSpecialCharHandling.DecodeSpecialCharacters(ref SearchVal);
                                    //comma accomodated in multivalue filters
                                    if (xpNodeIterOSFilter.CurrentPosition != 1)
                                    {
                                        // Each value is written one of three ways, checked in
                                        // order. A STRING field type is single-quoted with inner
                                        // quotes doubled, so O'Neil becomes 'O''Neil'. A
                                        // SEARCHVALUE of TRUE writes the text unquoted. Anything
                                        // else writes the FilterValue's ID attribute and its child
                                        // ids.
                                        if (!string.IsNullOrEmpty(fieldType) && fieldType.ToUpper().Equals("STRING"))
                                        {
                                            // For ACTIVITYTYPE, the value is replaced by its
                                            // MARKETINGACTIVITYTYPE hierarchy path when GetNHPath
                                            // returns one, and is kept as is when the path comes
                                            // back empty.
                                            if (xpNodeIterOutSearch.Current.GetAttribute("Name", "").ToUpper().Equals("ACTIVITYTYPE"))
                                            {
                                                string strReturnValue = null;
                                                string strActiviyPath = null;
                                                // getPathForSelectedActivityType is called only
                                                // here, for STRING values after the first. It writes
                                                // into the same strReturnValue that GetNHPath is
                                                // then given.
                                                getPathForSelectedActivityType(SearchVal, ref strActiviyPath, ref strReturnValue);
                                                ObjMAFacade.GetNHPath("MARKETINGACTIVITYTYPE", ALSpecialCharHandling.TrimAndReplaceSpecialChars(SearchVal), ref strReturnValue);
                                                if (!string.IsNullOrEmpty(strReturnValue))
                                                {
                                                    stbFilterBuilder.AppendFormat(",'{0}'", ALSpecialCharHandling.TrimAndReplaceSpecialChars(strReturnValue.Replace("'", "''")));
                                                }
                                                else
                                                {
                                                    stbFilterBuilder.AppendFormat(",'{0}'", ALSpecialCharHandling.TrimAndReplaceSpecialChars(SearchVal.Replace("'", "''")));
                                                }
                                            }
                                            else
                                            {
                                                stbFilterBuilder.AppendFormat(",'{0}'", ALSpecialCharHandling.TrimAndReplaceSpecialChars(SearchVal.Replace("'", "''")));
                                            }
                                        }

                                        else if (!string.IsNullOrEmpty(searchValue) && searchValue.ToUpper().Equals("TRUE"))
                                        {
                                            // With SEARCHVALUE TRUE, a path found for ACTIVITYTYPE
                                            // is still quoted, while the fallback text is written
                                            // without quotes.
                                            if (xpNodeIterOutSearch.Current.GetAttribute("Name", "").ToUpper().Equals("ACTIVITYTYPE"))
                                            {
                                                string strReturnValue = null;
                                                ObjMAFacade.GetNHPath("MARKETINGACTIVITYTYPE", ALSpecialCharHandling.TrimAndReplaceSpecialChars(SearchVal), ref strReturnValue);
                                                if (!string.IsNullOrEmpty(strReturnValue))
                                                {
                                                    stbFilterBuilder.AppendFormat(",'{0}'", ALSpecialCharHandling.TrimAndReplaceSpecialChars(strReturnValue.Replace("'", "''")));
                                                }
                                                else
                                                {
                                                    stbFilterBuilder.AppendFormat(",{0}", ALSpecialCharHandling.TrimAndReplaceSpecialChars(SearchVal.Replace("'", "''")));
                                                }
                                            }
                                            else
                                            {
                                                stbFilterBuilder.AppendFormat(",{0}", ALSpecialCharHandling.TrimAndReplaceSpecialChars(SearchVal.Replace("'", "''")));
                                            }
                                        }
                                        else
                                        {
                                            // In the id-based case the FilterValue's ID attribute
                                            // is written. It is followed by its ChildValues text
                                            // when that is non-empty, or else by whatever
                                            // AddChildFilterValues adds from the hierarchy file.
                                            stbFilterBuilder.AppendFormat(",{0}", xpNodeIterOSFilter.Current.GetAttribute("ID", ""));
                                            xpNavDefSChildValues = xpNodeIterOSFilter.Current.SelectSingleNode("ChildValues");
                                            if (xpNavDefSChildValues != null && !string.IsNullOrEmpty(xpNavDefSChildValues.InnerXml))
                                            {
                                                // ChildValues inner XML is copied as is after a
                                                // comma. For example, ID 4 with ChildValues "5,6"
                                                // adds ",4,5,6".
                                                stbFilterBuilder.AppendFormat(",{0}", xpNavDefSChildValues.InnerXml);
                                            }
                                            else if (ILRelationshipXMLNav != null)
                                            {
                                                // The builder is passed by reference, so whatever
                                                // AddChildFilterValues writes lands directly after
                                                // the ID.
                                                AddChildFilterValues(xpNodeIterOSFilter.Current.GetAttribute("ID", ""), ILRelationshipXMLNav, ref stbFilterBuilder);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // The first value follows the same three cases as above,
                                        // but without a leading comma.
                                        if (!string.IsNullOrEmpty(fieldType) && fieldType.ToUpper().Equals("STRING"))
                                        {
                                            if (xpNodeIterOutSearch.Current.GetAttribute("Name", "").ToUpper().Equals("ACTIVITYTYPE"))
                                            {
                                                string strReturnValue = null;
                                                ObjMAFacade.GetNHPath("MARKETINGACTIVITYTYPE", ALSpecialCharHandling.TrimAndReplaceSpecialChars(SearchVal), ref strReturnValue);
                                                if (!string.IsNullOrEmpty(strReturnValue))
                                                {
                                                    stbFilterBuilder.AppendFormat("'{0}'", ALSpecialCharHandling.TrimAndReplaceSpecialChars(strReturnValue.Replace("'", "''")));
                                                }
                                                else
                                                {
                                                    stbFilterBuilder.AppendFormat("'{0}'", ALSpecialCharHandling.TrimAndReplaceSpecialChars(SearchVal.Replace("'", "''")));
                                                }
                                            }
                                            else
                                            {
                                                stbFilterBuilder.AppendFormat("'{0}'", ALSpecialCharHandling.TrimAndReplaceSpecialChars(SearchVal.Replace("'", "''")));
                                            }
                                        }
                                        else if (!string.IsNullOrEmpty(searchValue) && searchValue.ToUpper().Equals("TRUE"))
                                        {
                                            if (xpNodeIterOutSearch.Current.GetAttribute("Name", "").ToUpper().Equals("ACTIVITYTYPE"))
                                            {
                                                string strReturnValue = null;
                                                ObjMAFacade.GetNHPath("MARKETINGACTIVITYTYPE", ALSpecialCharHandling.TrimAndReplaceSpecialChars(SearchVal), ref strReturnValue);
                                                if (!string.IsNullOrEmpty(strReturnValue))
                                                {
                                                    stbFilterBuilder.AppendFormat("'{0}'", ALSpecialCharHandling.TrimAndReplaceSpecialChars(strReturnValue.Replace("'", "''")));
                                                }
                                                else
                                                {
                                                    stbFilterBuilder.AppendFormat("{0}", ALSpecialCharHandling.TrimAndReplaceSpecialChars(SearchVal.Replace("'", "''")));
                                                }
                                            }
                                            else
                                            {
                                                stbFilterBuilder.AppendFormat("{0}", ALSpecialCharHandling.TrimAndReplaceSpecialChars(SearchVal.Replace("'", "''")));
                                            }
                                        }
                                        else
                                        {
                                            // For example, ids 4 and then 9 with no child values
                                            // give "(4,9)".
                                            stbFilterBuilder.AppendFormat("{0}", xpNodeIterOSFilter.Current.GetAttribute("ID", ""));
                                            xpNavDefSChildValues = xpNodeIterOSFilter.Current.SelectSingleNode("ChildValues");
                                            if (xpNavDefSChildValues != null && !string.IsNullOrEmpty(xpNavDefSChildValues.InnerXml))
                                            {
                                                stbFilterBuilder.AppendFormat(",{0}", xpNavDefSChildValues.InnerXml);
                                            }
                                            else if (ILRelationshipXMLNav != null)
                                            {
                                                AddChildFilterValues(xpNodeIterOSFilter.Current.GetAttribute("ID", ""), ILRelationshipXMLNav, ref stbFilterBuilder);
                                            }
                                        }
                                    }


                                }

                            }
                            // Closes the list. For example, two STRING values A and B give
                            // <EXPRESSIONVALUE>('A','B')</EXPRESSIONVALUE>.
                            stbFilterBuilder.Append(")</EXPRESSIONVALUE>");
                        }

                        else
                        {
                            // Filters not using IN read only the first FilterValue. An empty
                            // UIType is routed to the default branch.
                            if (string.IsNullOrEmpty(uiType))
                                uiType = "default";

                            switch (uiType.ToUpper())
                            {
                                // DATERANGE chooses the operator from which dates are present.
                                // Both dates give INRANGE, with the end date marked Order='2'.
                                // Only an end date gives LESSTHANEQUALTO, only a start date gives
                                // GREATERTHANEQUALTO, and neither writes no OPERATOR or
                                // EXPRESSIONVALUE.
                                case "DATERANGE":
                                    XPathNavigator xpStartDateNav = null;
                                    XPathNavigator xpEndDateNav = null;
                                    if (xpNodeIterOSFilter.MoveNext())
                                    {
                                        xpSearchValueNav = xpNodeIterOSFilter.Current;
                                        if (xpSearchValueNav != null)
                                        {
                                            xpStartDateNav = xpSearchValueNav.SelectSingleNode("StartDate");
                                            xpEndDateNav = xpSearchValueNav.SelectSingleNode("EndDate");
                                            if (xpStartDateNav != null && xpEndDateNav != null)
                                            {
                                                stbFilterBuilder.AppendFormat("<OPERATOR>{0}</OPERATOR>", "INRANGE");
                                                stbFilterBuilder.Append("<EXPRESSIONVALUE>");
                                                // Day, Month and Year must all exist under each
                                                // date, because their InnerXml is read without a
                                                // null check. The verbatim string keeps its line
                                                // breaks and indentation inside VALUE.
                                                stbFilterBuilder.AppendFormat(@"<VALUE>
                                                                            <DAY>{0}</DAY>
                                                                            <MONTH>{1}</MONTH>
                                                                            <YEAR>{2}</YEAR>
                                                                        </VALUE>", xpStartDateNav.SelectSingleNode("Day").InnerXml, xpStartDateNav.SelectSingleNode("Month").InnerXml, xpStartDateNav.SelectSingleNode("Year").InnerXml);
                                                stbFilterBuilder.AppendFormat(@"<VALUE Order='2'>
                                                                            <DAY>{0}</DAY>
                                                                            <MONTH>{1}</MONTH>
                                                                            <YEAR>{2}</YEAR>
                                                                        </VALUE>", xpEndDateNav.SelectSingleNode("Day").InnerXml, xpEndDateNav.SelectSingleNode("Month").InnerXml, xpEndDateNav.SelectSingleNode("Year").InnerXml);
                                                stbFilterBuilder.Append("</EXPRESSIONVALUE>");
                                            }
                                            else if (xpEndDateNav != null)
                                            {
                                                stbFilterBuilder.AppendFormat("<OPERATOR>{0}</OPERATOR>", "LESSTHANEQUALTO");
                                                stbFilterBuilder.Append("<EXPRESSIONVALUE>");
                                                stbFilterBuilder.AppendFormat(@"<VALUE>
                                                                            <DAY>{0}</DAY>
                                                                            <MONTH>{1}</MONTH>
                                                                            <YEAR>{2}</YEAR>
                                                                        </VALUE>", xpEndDateNav.SelectSingleNode("Day").InnerXml, xpEndDateNav.SelectSingleNode("Month").InnerXml, xpEndDateNav.SelectSingleNode("Year").InnerXml);
                                                stbFilterBuilder.Append("</EXPRESSIONVALUE>");
                                            }
                                            else if (xpStartDateNav != null)
                                            {
                                                stbFilterBuilder.AppendFormat("<OPERATOR>{0}</OPERATOR>", "GREATERTHANEQUALTO");
                                                stbFilterBuilder.Append("<EXPRESSIONVALUE>");
                                                stbFilterBuilder.AppendFormat(@"<VALUE>
                                                                            <DAY>{0}</DAY>
                                                                            <MONTH>{1}</MONTH>
                                                                            <YEAR>{2}</YEAR>
                                                                        </VALUE>", xpStartDateNav.SelectSingleNode("Day").InnerXml, xpStartDateNav.SelectSingleNode("Month").InnerXml, xpStartDateNav.SelectSingleNode("Year").InnerXml);
                                                stbFilterBuilder.Append("</EXPRESSIONVALUE>");
                                            }
                                        }



                                    }

                                    break;
                                // DATE writes the definition's Operator together with the first
                                // value's Date parts. A FilterValue without a Date child throws
                                // NullReferenceException.
                                case "DATE":
                                    if (xpNodeIterOSFilter.MoveNext())
                                    {
                                        xpSearchValueNav = xpNodeIterOSFilter.Current.SelectSingleNode("Date");
                                        stbFilterBuilder.AppendFormat("<OPERATOR>{0}</OPERATOR>", filterOperator);
                                        stbFilterBuilder.Append("<EXPRESSIONVALUE>");
                                        stbFilterBuilder.AppendFormat(@"<VALUE>
                                                                        <DAY>{0}</DAY>
                                                                        <MONTH>{1}</MONTH>
                                                                        <YEAR>{2}</YEAR>
                                                                    </VALUE>", xpSearchValueNav.SelectSingleNode("Day").InnerXml, xpSearchValueNav.SelectSingleNode("Month").InnerXml, xpSearchValueNav.SelectSingleNode("Year").InnerXml);
                                        stbFilterBuilder.Append("</EXPRESSIONVALUE>");
                                    }
                                    break;
                                // The default branch copies OPERATOR from the output filter. The
                                // value is the first Value text, or the whole FilterValue text
                                // when there is no Value child, trimmed and escaped by
                                // TrimAndReplaceSpecialChars.
                                default:
                                    stbFilterBuilder.AppendFormat("<OPERATOR>{0}</OPERATOR>", xpNodeIterOutSearch.Current.GetAttribute("Operator", ""));
                                    if (xpNodeIterOSFilter.MoveNext())
                                    {
                                        xpSearchValueNav = xpNodeIterOSFilter.Current.SelectSingleNode("Value");
                                        if (xpSearchValueNav != null)
                                        {
                                            stbFilterBuilder.AppendFormat("<EXPRESSIONVALUE>{0}</EXPRESSIONVALUE>",ALSpecialCharHandling.TrimAndReplaceSpecialChars( xpSearchValueNav.Value));
                                        }
                                        else
                                        {
                                            stbFilterBuilder.AppendFormat("<EXPRESSIONVALUE>{0}</EXPRESSIONVALUE>", ALSpecialCharHandling.TrimAndReplaceSpecialChars(xpNodeIterOSFilter.Current.Value));
                                        }
                                    }
                                    break;

                            }
                        }


                        stbFilterBuilder.Append("</FILTER>");

                    }

                    // A filter that had no value leaves an empty buffer, so appending it here adds
                    // nothing.
                    if (isValidNode)
                    {
                        stbOutputBuilder.Append(stbFilterBuilder.ToString());
                    }

                }
                stbOutputBuilder.Append("</FILTERLIST>");

                FilterXML = stbOutputBuilder.ToString();
                // The assembled list is passed through UpdateFilterXML_AddActivityNoFilters, and
                // that result is what the caller receives in FilterXML.
                FilterXML = UpdateFilterXML_AddActivityNoFilters(FilterXML);
                // Always returns null; FilterXML carries the result.
                return null;
            }
            catch (Exception e)
            {
                throw e;
            }
      
        }

        //this function is to get the named hierarchy value for the list(based on NH Id)
        /// <summary>
        /// This function to (get named hierarchy value by ID).
        /// </summary>
        /// <param name="NamedHierarchyID">The named hierarchy ID.</param>
        /// <param name="ControlType">Type of the control.</param>
        /// <returns>string.</returns>
        public string GetNamedHierarchyValueByID(string NamedHierarchyID, string ControlType)
        {
            try
            {
                StringBuilder stbBuilder = null;
                string NamedHierarchyValuesXML = null;
                XPathDocument xmlDocument = null;
                XPathNavigator xpNavNamedHierarchy = null;
                XPathNodeIterator xpNodeIter = null;


                // A fresh NHFacade is created on every call, built from this instance's identity
                // values.
                NHFacade objField = new NHFacade(this.SessionID, this.UserID, this.TenantName,
                this.CurrentLanguage);

                stbBuilder = new StringBuilder();

                // Uses the overload that takes the id, a single flag and a ref string, unlike the
                // name-based call in GetNamedHierarchyValue.
                objField.GetNamedHierarchyValues(NamedHierarchyID, false, ref NamedHierarchyValuesXML);

                // A null or empty reply is accepted here and gives an empty string instead of a
                // parse error.
                if (!string.IsNullOrEmpty(NamedHierarchyValuesXML))
                {
                    xmlDocument = new XPathDocument(new StringReader(NamedHierarchyValuesXML));
                    xpNavNamedHierarchy = xmlDocument.CreateNavigator();
                    xpNodeIter = xpNavNamedHierarchy.Select("ROOT/NAMEDHIERARCHYVALUECOLLECTION/NAMEDHIERARCHYVALUE");

                    while (xpNodeIter.MoveNext())
                    {
                        // Only FORM and LIST are handled; any other ControlType, PREDEFINEDSEARCH
                        // included, gives an empty string. A null ControlType throws only once at
                        // least one value exists.
                        if (ControlType.ToUpper().Equals("FORM"))
                        {
                            // InnerXml is copied without TrimAndReplaceSpecialChars, so the text
                            // keeps its XML escaping; for example, A&amp;B stays A&amp;B. A value
                            // missing NAME or NAMEDHIERARCHYID throws NullReferenceException.
                            stbBuilder.Append("<Item><DisplayValue>" + xpNodeIter.Current.SelectSingleNode("NAME").InnerXml
                               + "</DisplayValue><Value>" + xpNodeIter.Current.SelectSingleNode("NAMEDHIERARCHYID").InnerXml
                               + "</Value></Item>");
                        }
                        else if (ControlType.ToUpper().Equals("LIST"))
                        {
                            // Writes the same two values as FORM, placed in the Text and Value
                            // attributes of a self-closing Item.
                            stbBuilder.Append("<Item Text=\"" + xpNodeIter.Current.SelectSingleNode("NAME").InnerXml
                                + "\" Value=\"" + xpNodeIter.Current.SelectSingleNode("NAMEDHIERARCHYID").InnerXml + "\"/>");
                        }
                    }
                }

                // An empty reply, an unmatched ControlType or a collection with no values all
                // return an empty string, not null.
                return stbBuilder.ToString();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion
    }
}
