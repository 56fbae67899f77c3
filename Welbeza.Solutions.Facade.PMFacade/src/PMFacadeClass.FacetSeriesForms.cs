/*
 * Builds and removes facet-series entries in form-configuration XML. CreateForm walks the selected
 * facet types in order. For each one it either calls AddFacetSeries at level "1", which adds a new
 * section with a list field, or it fetches the type's additional facets, appends a prepared
 * section and calls AddFacetSeries at level "2" for each related type, so their list fields land
 * in that section. Both methods change the caller's XmlDocument in place, return failures as error
 * text and rethrow exceptions. deleteForm works on saved files: it strips a facet type's entry and
 * section from each matching form's configuration, renumbers the later sections, deletes series
 * configuration and Excel files, and rewrites the main FormConfiguration file.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using System.ComponentModel;
using System.Xml.Schema;
using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.Solutions.Facade.TMSFacade;

namespace Welbeza.Solutions.Facade.PMFacade
{
	/// <summary>
	/// This class exposes all methods to PF Layer, as a facade for accessing information.
	/// </summary>
	public partial class PMFacadeClass : BaseFacade
	{		
		#region PUBLIC METHODS

		/// <summary>
		/// This method is used for Add Facet Series as a property to the Entity/Activity/Project/Workflow Forms
		/// </summary>
		public string AddFacetSeries (string str_RelatedObjectTypeName, string str_FacetTypeName, string RelObjectName, XmlDocument xmlDoc_StdFormDoc, int i_NumberofSection, string str_RelationshipName, string str_StdFormName, string SolutionName, string str_Level, string str_PrimaryKey, XPathNavigator xpTypeInfoNav, string str_InBuiltActionMode, bool b_LabelVisible, string str_ScrollHeight, string str_ScrollWidth, string str_ColumnWidth, bool b_IsComponent)
		{
			// Adds one facet series to the form in xmlDoc_StdFormDoc and returns null, or the
			// error text from the type lookup. At level "1" it appends a new section and a
			// top-level FACET entry, taking the primary key and type navigator from a fresh
			// lookup. At any other level it adds or updates a FACET nested under the RelObjectName
			// facet, using the str_PrimaryKey and xpTypeInfoNav passed in. Either way it then adds
			// a ListControl field to the section whose Order equals i_NumberofSection.
			string _str_Error = null;
            XmlElement _xmlElementfacetdNode = null;
			// Source element for copying to the new form
            XmlNode _xmlNode = null;
			
			string _str_FacetTypeName = str_FacetTypeName;
			string _str_FacetTypeInfo = null;
			
			TMFacade objTMFacade = null;
			XPathDocument _xpathDoc_Typeinfo = null;
			XmlElement xmlEle_section = null;
			XmlElement xmlEle_Column = null;
			XmlElement xmlEle_newField = null;
			int i_FieldOrder = 1;
            int i_ColumnLayoutValue = 0;   //1- Single Column Layout, Else - Double Column Layout
			StringBuilder stringB_AppendToInnerXML = null;
			XmlNode xmlNode_relatedFacet = null;
			XmlElement _xmlEle_FormFacetstart = null;
			XmlElement _xmlEle_relatedfacets = null;
			XmlNode _xmlNode_FormNode = null;

			FacetSeries_Form objFacetSeriesListForm = null;

			try
			{
				// The helper is created with the instance's session, user, tenant and language,
				// and is used at the end to fill the new field's child XML.
				objFacetSeriesListForm = new FacetSeries_Form(SessionID, UserID, TenantName, this.CurrentLanguage);
                                                                                
                // The level is compared as a string: exactly "1" takes the top-level path, and any
                // other value, null included, takes the nested path.
                if (str_Level == "1") // FORM LEVEL
                {
                    _xmlNode_FormNode = xmlDoc_StdFormDoc.SelectSingleNode("Form");
                    objTMFacade = new TMFacade(SessionID, UserID, TenantName, this.CurrentLanguage);

                    // The section is appended before the type lookup, so it is already in the
                    // caller's document if an error is returned below.
                    _xmlNode = xmlDoc_StdFormDoc.CreateElement("Section");
                    ((XmlElement)_xmlNode).SetAttribute("Heading",_str_FacetTypeName);
                    // The parameter is raised so that the section lookup after this branch finds
                    // this new section; a caller passing 3 gets Order "4" here.
                    i_NumberofSection = i_NumberofSection + 1;
                    ((XmlElement)_xmlNode).SetAttribute("Order", i_NumberofSection.ToString());
                    ((XmlElement)_xmlNode).SetAttribute("ColumnLayout", "1");
                    ((XmlElement)_xmlNode).SetAttribute("SectionVisibleMode", "Both");
                    ((XmlElement)_xmlNode).SetAttribute("DisplaySectionHeadingOnDetailPage", "True");
                    ((XmlElement)_xmlNode).SetAttribute("DisplaySectionHeadingOnEditPage", "True");
                    ((XmlElement)_xmlNode).SetAttribute("DisplaySectionBorder", "True");
                    _xmlNode_FormNode.AppendChild(_xmlNode);

                    // Copy Selected FacetType Info into the new form
                    _str_Error = objTMFacade.GetTypeInfobyName("FACET", _str_FacetTypeName, ref _str_FacetTypeInfo);
                    // Only a null result counts as success here; an empty string is returned as
                    // is, and CreateForm also treats that as success.
                    if (_str_Error == null)
                    {
                        // The type info must be XML with a TYPE root; the navigator passed in is
                        // replaced, so the caller's value is ignored at this level.
                        _xpathDoc_Typeinfo = new XPathDocument(new StringReader(_str_FacetTypeInfo));
                        xpTypeInfoNav = _xpathDoc_Typeinfo.CreateNavigator();
                        xpTypeInfoNav = xpTypeInfoNav.SelectSingleNode("TYPE");

                        // PRIMARYKEY, TYPENAME, DESCRIPTION and OBJECTTYPE are read through Value
                        // directly, so each must be present.
                        str_PrimaryKey = xpTypeInfoNav.SelectSingleNode("PRIMARYKEY").Value; // used to populate the "FIELDNAME" in the FormConfiguration.xml

                        stringB_AppendToInnerXML = new System.Text.StringBuilder(200);
                        // The FACET element is built as text with single-quoted attributes, and
                        // the description passes through
                        // ALSolutionCommon.TrimAndReplaceSpecialChars first. RELATEDOBJECTTYPE is
                        // fixed to ENTITY and the relationship to COMPOSITION.
                        stringB_AppendToInnerXML.Append("<FACET TYPENAME='" + xpTypeInfoNav.SelectSingleNode("TYPENAME").Value + "'  ");
                        stringB_AppendToInnerXML.Append("TYPEDESCRIPTION='" + ALSolutionCommon.TrimAndReplaceSpecialChars(xpTypeInfoNav.SelectSingleNode("DESCRIPTION").Value) + "' ");
                        stringB_AppendToInnerXML.Append("OBJECTTYPE='" + xpTypeInfoNav.SelectSingleNode("OBJECTTYPE").Value + "'  ");
                        stringB_AppendToInnerXML.Append("PRIMARYKEY='" + str_PrimaryKey + "' ");
                        stringB_AppendToInnerXML.Append("RELATIONSHIPNAME='" + str_RelationshipName + "'  ");
                        stringB_AppendToInnerXML.Append("RELATEDOBJECTTYPE='ENTITY' ");
                        stringB_AppendToInnerXML.Append("RELATEDOBJECTNAME='" + str_RelatedObjectTypeName + "'  ");
                        stringB_AppendToInnerXML.Append("RELATIONSHIPTYPE='COMPOSITION' IsSeries='YES' SORTCOLUMN='' SORTORDER=''");
                        stringB_AppendToInnerXML.Append(" />");
                        // The form must already contain a RELATEDFACETS element for the next line
                        // to work.
                        xmlNode_relatedFacet = _xmlNode_FormNode.SelectSingleNode("RELATEDFACETS");
                        // Reassigning InnerXml reparses the existing children together with the
                        // new text, so the FACET ends up last and earlier references to the old
                        // children are no longer in the document.
                        xmlNode_relatedFacet.InnerXml = xmlNode_relatedFacet.InnerXml + stringB_AppendToInnerXML.ToString();
                    }
                    else
                    {
                        return _str_Error;
                    }
                }
                else
                {
                    _xmlNode_FormNode = xmlDoc_StdFormDoc.SelectSingleNode("Form");
                    // Looks for the facet already nested under its parent, e.g.
                    // RELATEDFACETS/FACET[@TYPENAME='ORDER']/RELATEDFACETS/FACET[@TYPENAME='LINE'];
                    // a repeated call with the same pair reuses that element instead of adding a
                    // second one.
                    _xmlElementfacetdNode = (XmlElement)_xmlNode_FormNode.SelectSingleNode("RELATEDFACETS/FACET [@TYPENAME='" + RelObjectName + "']/RELATEDFACETS/FACET [@TYPENAME='" + str_FacetTypeName + "']");
                    if (_xmlElementfacetdNode == null)
                    {
                        _xmlElementfacetdNode = xmlDoc_StdFormDoc.CreateElement("FACET");
                        // The parent facet's own RELATEDFACETS wrapper is created on first use;
                        // the parent FACET must already sit under the form's RELATEDFACETS.
                        _xmlEle_FormFacetstart = (XmlElement)_xmlNode_FormNode.SelectSingleNode("RELATEDFACETS/FACET [@TYPENAME='" + RelObjectName + "']/RELATEDFACETS");
                        if (_xmlEle_FormFacetstart == null)
                        {
                            _xmlEle_FormFacetstart = xmlDoc_StdFormDoc.CreateElement("RELATEDFACETS");
                            _xmlEle_relatedfacets = (XmlElement)_xmlNode_FormNode.SelectSingleNode("RELATEDFACETS/FACET [@TYPENAME='" + RelObjectName + "']");
                            _xmlEle_relatedfacets.AppendChild(_xmlEle_FormFacetstart);
                        }
                        _xmlEle_FormFacetstart.AppendChild(_xmlElementfacetdNode);
                    }
                    // These attributes are set on new and reused elements alike, so they reflect
                    // the latest call; RELATEDOBJECTTYPE is FACET because the parent is a facet.
                    _xmlElementfacetdNode.SetAttribute("IsSeries", "YES");
                    _xmlElementfacetdNode.SetAttribute("TYPENAME", str_FacetTypeName);
                    _xmlElementfacetdNode.SetAttribute("OBJECTTYPE", "FACET");
                    _xmlElementfacetdNode.SetAttribute("RELATIONSHIPNAME", str_RelationshipName);
                    _xmlElementfacetdNode.SetAttribute("RELATIONSHIPTYPE", "COMPOSITION");
                    _xmlElementfacetdNode.SetAttribute("RELATEDOBJECTTYPE", "FACET");
                    _xmlElementfacetdNode.SetAttribute("RELATEDOBJECTNAME", RelObjectName);
                    _xmlElementfacetdNode.SetAttribute("PRIMARYKEY", str_PrimaryKey);
                }

				// Find the section in which the editable grid is to be added
				xmlEle_section = (XmlElement)_xmlNode_FormNode.SelectSingleNode ("Section [@Order='" + i_NumberofSection + "']");
				// When no section has the wanted Order, no field is added and the method still
				// returns null.
				if (xmlEle_section != null)
				{
					// ColumnLayout must parse as an integer, and a missing attribute makes
					// int.Parse throw.
					i_ColumnLayoutValue = int.Parse (xmlEle_section.GetAttribute ("ColumnLayout"));
					// The field always goes into the section's first column, which is created when
					// absent.
					xmlEle_Column = (XmlElement)xmlEle_section.SelectSingleNode ("Column [@Order='1']");
					if (xmlEle_Column == null)
					{
						xmlEle_Column = xmlDoc_StdFormDoc.CreateElement ("Column");
						xmlEle_Column.SetAttribute ("Order", "1");
						xmlEle_section.AppendChild (xmlEle_Column);
					}
					else
					{
						// The new field continues the column's numbering: a column with 2 Field
						// elements gives Order 3, and an empty or new column keeps 1.
						XmlNodeList nodeList_AllFields = xmlEle_Column.SelectNodes ("Field");
						if (nodeList_AllFields != null)
						{
							if (nodeList_AllFields.Count > 0)
								i_FieldOrder = nodeList_AllFields.Count + 1;
						}
					}
						
					xmlEle_newField = xmlDoc_StdFormDoc.CreateElement ("Field");
					xmlEle_Column.AppendChild (xmlEle_newField);

					// Name and Label derive from the facet type: "ADDRESS" gives Name
					// "ADDRESSSERIES" and Label "ADDRESS List".
					xmlEle_newField.SetAttribute ("Name", str_FacetTypeName + "SERIES");
					xmlEle_newField.SetAttribute ("Order", i_FieldOrder.ToString ());
					xmlEle_newField.SetAttribute ("FIELDCONTENTTYPE", "DATAFIELD");
					xmlEle_newField.SetAttribute ("Label", str_FacetTypeName + " List");
					xmlEle_newField.SetAttribute ("FIELDNAME", str_PrimaryKey);	// it SHOULD be the sameas that of the PK of the FacetType : i.e. "<FACETNAME> ID"
					xmlEle_newField.SetAttribute ("OBJECTTYPE", "FACET");
					xmlEle_newField.SetAttribute ("OBJECTTYPENAME", str_FacetTypeName);
					xmlEle_newField.SetAttribute ("RELATIONSHIPTYPE", "COMPOSITION");
					xmlEle_newField.SetAttribute ("RELATIONSHIPNAME", str_RelationshipName);
					xmlEle_newField.SetAttribute ("UIType", "ListControl");
					xmlEle_newField.SetAttribute ("LabelCssClass", "LabelText");
					xmlEle_newField.SetAttribute ("LabelAlign", "right");
					xmlEle_newField.SetAttribute ("LabelValign", "top");
					// bool.ToString writes "True" or "False".
					xmlEle_newField.SetAttribute ("LabelVisible", b_LabelVisible.ToString ());
					xmlEle_newField.SetAttribute ("Align", "left");
					xmlEle_newField.SetAttribute ("Valign", "top");
					xmlEle_newField.SetAttribute ("IsMandatory", "No");
					xmlEle_newField.SetAttribute ("DataType", "STRING");

                    // A standard form gets a fixed width of 1000, while a component form is sized
                    // by its editable columns.
                    if (!b_IsComponent)
                        xmlEle_newField.SetAttribute("SectionWidth", "1000");
                    else
                    {
                        // For Component Form, using 100 px per field.
                        int localfieldcount = xpTypeInfoNav.Select(
                                            "FIELDCOLLECTION/FIELD [(FIELDNAME/text() != '" + str_PrimaryKey + "') and (FIELDUITYPE/text() = 'EDITBOX' or FIELDUITYPE/text() = 'TEXTAREA' or FIELDUITYPE/text() = 'DROPDOWNLIST' or FIELDUITYPE/text() = 'CALENDAR' or FIELDUITYPE/text() = 'TREEVIEW') and (FIELDTYPE/text() != 'BOOLEAN')]").Count;

                        // Width is 100 per counted field. Counted are the type's FIELD entries
                        // other than the primary key that have one of the five listed UI types and
                        // are not BOOLEAN, so 4 such fields give "400". The navigator must sit on
                        // the TYPE node for the relative path to match.
                        xmlEle_newField.SetAttribute("SectionWidth", System.Convert.ToString(localfieldcount * 100));
                    }
                    xmlEle_newField.SetAttribute("EditPopupTitle", Localization.GetString("ALResource", TenantName, "PD_AddFacetSeries_EditRecord"));
					
					// The mode is matched case-insensitively, and the caller's spelling is kept.
					// Any other value, including the "Editable" passed by CreateForm, is stored as
					// ReadOnly with the multi-row popup size, while PrepareListConfiguration below
					// still receives the original mode.
					if (String.Compare (str_InBuiltActionMode, "Popup", true) == 0)
					{
						// Depending on Whether READONLY mode or EDITABLE mode was selected, these attribute values WILL DIFFER
						xmlEle_newField.SetAttribute ("InBuiltActionMode", str_InBuiltActionMode);
						xmlEle_newField.SetAttribute ("PopupWidth", "600");	// for adding one row (both readonly and editable)
						xmlEle_newField.SetAttribute ("PopupHeight", "300");	// for adding one row (both readonly and editable)
						xmlEle_newField.SetAttribute ("AddPopupTitle", Localization.GetString ("ALResource", TenantName, "PD_AddFacetSeries_AddRecords"));
					}
					else
					{
						xmlEle_newField.SetAttribute ("InBuiltActionMode", "ReadOnly");
						xmlEle_newField.SetAttribute ("PopupWidth", "850");	// for adding multiple rows
						xmlEle_newField.SetAttribute ("PopupHeight", "600");	// for adding multiple rows
						xmlEle_newField.SetAttribute ("AddPopupTitle", Localization.GetString ("ALResource", TenantName, "PD_AddFacetSeries_AddRecord"));
					}

					xmlEle_newField.SetAttribute ("EnableExcelTemplateLink", "true");	// By default, Import-Export will be enabled
					xmlEle_newField.SetAttribute ("UseAllColumnsForImportExport", "false");	// By default, only those fields that are in FACETCOLLECTION are imported-exported. Otherwise ALL the fields in that FACET will be actually included for i-e

					// A null or empty height falls back to 200 for both layouts; a given value is
					// copied as it is.
					if (String.IsNullOrEmpty (str_ScrollHeight))
					{
						if (i_ColumnLayoutValue == 1)
							xmlEle_newField.SetAttribute ("ROScrollHeight", "200");
						else
							xmlEle_newField.SetAttribute ("ROScrollHeight", "200");
					}
					else
					{
						xmlEle_newField.SetAttribute ("ROScrollHeight", str_ScrollHeight);
					}
					
					// A null or empty width falls back by layout: ColumnLayout 1 gives 633 and any
					// other value gives 333. CreateForm passes "1030" for component forms, so
					// there the default applies only to standard forms.
					if (String.IsNullOrEmpty (str_ScrollWidth))
					{
						if (i_ColumnLayoutValue == 1)
							xmlEle_newField.SetAttribute ("ROScrollWidth", "633");
						else
							xmlEle_newField.SetAttribute ("ROScrollWidth", "333");
					}
					else
					{
						xmlEle_newField.SetAttribute ("ROScrollWidth", str_ScrollWidth);
					}
					xmlEle_newField.SetAttribute ("EditableScrollWidth", "1200");	// Always use this. This is not depending on the 'str_ScrollWidth'
					xmlEle_newField.SetAttribute ("EditableScrollHeight", "500");
                    // Component forms align the iterator on both sides, other forms on the right.
                    if (b_IsComponent)
                        xmlEle_newField.SetAttribute("IteratorAlignment", "Both");
                    else
                        xmlEle_newField.SetAttribute("IteratorAlignment", "Right");
					
					// The field's child XML comes from PrepareListConfiguration, built from the
					// facet type, relationship, key, navigator, form name, original action mode
					// and column width.
					xmlEle_newField.InnerXml = objFacetSeriesListForm.PrepareListConfiguration (str_FacetTypeName, str_RelationshipName, str_PrimaryKey, ref xpTypeInfoNav, str_StdFormName, str_InBuiltActionMode, str_ColumnWidth);
				}

				// Success is reported as null; callers test the result with String.IsNullOrEmpty.
				return null;
			}
			catch (Exception exp)
			{
				throw exp;
			}
		}

        /// <summary>
        /// Adds a facet series or an additional-facet section to xmlDoc_StdFormDoc for each
        /// selected facet type, in iterator order, and returns the first error text met.
        /// i_containerCount starts at the number of existing sections and rises by one for each
        /// section added, so a form with 2 sections numbers its new ones 3, then 4.
        /// </summary>
        public string CreateForm(ref XmlDocument xmlDoc_StdFormDoc, XPathNodeIterator xpathNodeIter_SelectedFacetTypes, string str_StdFormName, string SolutionName, bool b_IsComponent, string str_RelatedObjectTypeName, string str_PackageName)
		{
			TMFacade objTMFacade = null;
		
			int i_containerCount = 0;

			string _str_FacetTypeId = null;
			string _str_FacetTypeName = null;
			string _str_RelationshipName = null;
			string _str_DisplayName = null;
			string _str_Level = null;
			string _str_IsFacetSeries = null;
			string _str_LocalError = null;
			
			StringBuilder _stringB_LocalErrors = null;
			StringBuilder _stringB_LocalSection = null;

			XmlDocument _xmldoc_AdditionalFacetTypes = null;
			XmlDocument _xmldoc_LocalForm = null;

			XmlNode _xmlNode_SubFacetType = null;
			XmlNode _xmlNode_FormNode = null;
			XmlNodeList _xmlNodeList_FacetTypes = null;
			string _str_AdditionalFacetsInfoXML = null;
			XmlNodeList _xmlNodeList_Types = null;
			XPathNavigator _xPNav_SubNode = null;
			string _str_AdminLabel = null;
			string _str_SeriesPrimaryKey = null;
			string _str_ParentFacetTypeName = null;
			string _str_SubFacetTypeName = null;
			string xmlFormat = null;

            string _str_ActionMode = null, _str_ScrollHeight = null, _str_ScrollWidth = null, _str_ColumnWidth = null;
            bool b_LabelVisible = false;

			try 
			{
                    // Without a Form root nothing is added and null is returned.
                    _xmlNode_FormNode = xmlDoc_StdFormDoc.SelectSingleNode("Form");
                    if (_xmlNode_FormNode != null)
                    {
                        _xmlNodeList_FacetTypes = xmlDoc_StdFormDoc.SelectNodes("Form/Section");
                        if (_xmlNodeList_FacetTypes.Count > 0)
                        {
                            // New sections are numbered after this count, which equals the last
                            // Order only when the existing sections run from 1 to n.
                            i_containerCount = _xmlNodeList_FacetTypes.Count;
                        }
                        objTMFacade = new TMFacade(SessionID, UserID, TenantName, this.CurrentLanguage);

                        // With no selected types the form is left unchanged and null is returned.
                        if (xpathNodeIter_SelectedFacetTypes.Count > 0)
                        {
                            _stringB_LocalErrors = new StringBuilder(300);

                            // Display settings are chosen once and shared by every series added in
                            // this call. Component forms get scroll width 1030, column width 100
                            // and hidden labels. Their scroll height depends on the package name,
                            // compared case-insensitively: Task Package gives 250, Deliverable
                            // Package gives 500, and any other package leaves it null, so
                            // AddFacetSeries uses 200.
                            if (b_IsComponent)
                            {
                                if (String.Compare(str_PackageName, "Task Package", true) == 0)
                                {
                                    _str_ScrollHeight = "250";
                                }
                                else if (String.Compare(str_PackageName, "Deliverable Package", true) == 0)
                                {
                                    _str_ScrollHeight = "500";
                                }

                                _str_ActionMode = "Editable";
                                _str_ColumnWidth = "100";
                                _str_ScrollWidth = "1030";
                                b_LabelVisible = false;
                            }
                            else
                            {
                                // Standard forms pass no sizes, so AddFacetSeries uses its own
                                // defaults, and labels stay visible.
                                _str_ActionMode = "Editable";
                                _str_ColumnWidth = null;
                                _str_ScrollHeight = null;
                                _str_ScrollWidth = null;
                                b_LabelVisible = true;
                            }

                            while (xpathNodeIter_SelectedFacetTypes.MoveNext())
                            {
                                // Each child is read through Value directly, so a selected node
                                // missing any of the five elements throws rather than being
                                // skipped.
                                _str_FacetTypeId = xpathNodeIter_SelectedFacetTypes.Current.SelectSingleNode("FACETTYPEID").Value;
                                _str_FacetTypeName = xpathNodeIter_SelectedFacetTypes.Current.SelectSingleNode("FACETTYPENAME").Value;     // used to get the FacetType's Info
                                _str_RelationshipName = xpathNodeIter_SelectedFacetTypes.Current.SelectSingleNode("RELATIONSHIPNAME").Value; // used to get the FacetType's Info
                                _str_DisplayName = xpathNodeIter_SelectedFacetTypes.Current.SelectSingleNode("DISPLAYNAME").Value;
                                _str_IsFacetSeries = xpathNodeIter_SelectedFacetTypes.Current.SelectSingleNode("ISFACETSERIES").Value;

                                // Only TRUE, in any letter case, marks a facet series; any other
                                // value takes the additional-facet path.
                                if (_str_IsFacetSeries.ToUpper() == "TRUE")
                                {
                                    _str_Level = "1";
                                    // AddFacetSeries numbers its new section one above the count
                                    // passed, so on success the count is raised to match. Level
                                    // "1" ignores the empty key and null navigator and fetches its
                                    // own.
                                    _str_LocalError = AddFacetSeries(str_RelatedObjectTypeName, _str_FacetTypeName, "", xmlDoc_StdFormDoc, i_containerCount, _str_RelationshipName, str_StdFormName, SolutionName, _str_Level, "", null, _str_ActionMode, b_LabelVisible, _str_ScrollHeight, _str_ScrollWidth, _str_ColumnWidth, b_IsComponent);
                                    if (String.IsNullOrEmpty(_str_LocalError))
                                        i_containerCount = i_containerCount + 1;
                                    else
                                    {
                                        // The first failing type stops the loop; sections already
                                        // added stay in the document.
                                        return _str_LocalError;
                                    }
                                }
                                else
                                {
                                    // Get the Additional FacetTypes that are related to this required FacetType
                                    _xmlNode_SubFacetType = null;
                                    // On success the additional-facet info comes back as XML text
                                    // through the out parameter.
                                    _str_LocalError = objTMFacade.GetAssociatedAdditionalFacets("FACET", _str_FacetTypeName, "FACET", out _str_AdditionalFacetsInfoXML);

                                    // An empty result with no error skips building the section
                                    // and the loop over related types below.
                                    if (String.IsNullOrEmpty(_str_LocalError) && !String.IsNullOrEmpty(_str_AdditionalFacetsInfoXML))
                                    {
                                        _xmldoc_AdditionalFacetTypes = new XmlDocument();
                                        _xmldoc_AdditionalFacetTypes.XmlResolver = null;
                                        _xmldoc_AdditionalFacetTypes.LoadXml(_str_AdditionalFacetsInfoXML);

                                        // Without a TYPE root, _xmlNode_SubFacetType stays null
                                        // and the check below skips this type.
                                        _xmlNode_SubFacetType = _xmldoc_AdditionalFacetTypes.SelectSingleNode("TYPE");
                                        if (_xmlNode_SubFacetType != null)
                                        {
                                            ((XmlElement)_xmlNode_SubFacetType).SetAttribute("RelationshipName", _str_RelationshipName);
                                            ((XmlElement)_xmlNode_SubFacetType).SetAttribute("RelationshipDisplayName", _str_RelationshipName);
                                            ((XmlElement)_xmlNode_SubFacetType).SetAttribute("RelationshipType", "COMPOSITION");
                                            if (String.IsNullOrEmpty(_str_DisplayName))
                                                _str_DisplayName = _str_FacetTypeName;

                                            // Only Activity and Workflowprocess, matched
                                            // case-insensitively, call
                                            // PrepareFormConfigXmlforFacetAssociation. Each call
                                            // passes its uppercase object type and ID key name,
                                            // the TYPE node with the relationship attributes set
                                            // above, and the form node.
                                            if (!String.IsNullOrEmpty(str_RelatedObjectTypeName) && String.Compare(str_RelatedObjectTypeName, "Activity", true) == 0)
                                                xmlFormat = PrepareFormConfigXmlforFacetAssociation(_xmlNode_SubFacetType, "ACTIVITY", "ACTIVITYID", "2", SolutionName, _str_DisplayName, out _str_AdminLabel, SolutionName, _xmlNode_FormNode);
                                            else if (!String.IsNullOrEmpty(str_RelatedObjectTypeName) && String.Compare(str_RelatedObjectTypeName, "Workflowprocess", true) == 0)
                                                xmlFormat = PrepareFormConfigXmlforFacetAssociation(_xmlNode_SubFacetType, "WORKFLOWPROCESS", "WORKFLOWPROCESSID", "2", SolutionName, _str_DisplayName, out _str_AdminLabel, SolutionName, _xmlNode_FormNode);

                                            if (!String.IsNullOrEmpty(xmlFormat))
                                            {
                                                _xmldoc_LocalForm = new XmlDocument();
                                                _xmldoc_LocalForm.XmlResolver = null;
                                                // The prepared text must be well-formed XML; only a
                                                // Section root turns it into a new form section.
                                                _xmldoc_LocalForm.LoadXml(xmlFormat);

                                                _stringB_LocalErrors.Append(_str_AdminLabel);

                                                if (_xmldoc_LocalForm.SelectSingleNode("Section") != null)
                                                {
                                                    // The count is raised before Order is set, so with 3
                                                    // existing sections this one becomes Order 4, and
                                                    // the level-2 series below are placed in it.
                                                    i_containerCount = i_containerCount + 1;
                                                    ((XmlElement)_xmldoc_LocalForm.SelectSingleNode("Section")).SetAttribute("Order", i_containerCount.ToString());

                                                    _stringB_LocalSection = new System.Text.StringBuilder(1000);
                                                    _stringB_LocalSection.Append(_xmldoc_LocalForm.OuterXml);
                                                    // Appending through InnerXml rebuilds every child of
                                                    // Form from text, so node references taken earlier
                                                    // no longer point into the document. AddFacetSeries
                                                    // selects its nodes afresh on each call, so it works
                                                    // on the rebuilt tree.
                                                    _xmlNode_FormNode.InnerXml += _stringB_LocalSection.ToString();
                                                }
                                            }
                                        }
                                    }
                                    else if (!String.IsNullOrEmpty(_str_LocalError))
                                    {
                                        return _str_LocalError;
                                    }


                                    // Reached with a null node when the lookup returned nothing or
                                    // had no TYPE root; such a type adds nothing more.
                                    if (_xmlNode_SubFacetType == null)
                                        continue;

                                    // Do not show the Additional facets as separate tabs within the Main form.
                                    _xmlNodeList_Types = _xmlNode_SubFacetType.SelectNodes("RELATEDFACETTYPECOLLECTION/TYPE");
                                    // Level "2" makes AddFacetSeries nest each related facet under
                                    // the current facet type instead of adding a section.
                                    _str_Level = "2";

                                    // i_containerCount does not change inside this loop, so every
                                    // related type's list field goes into the section whose Order
                                    // equals it. Each TYPE needs a RelationshipName attribute and
                                    // TYPENAME and PRIMARYKEY children.
                                    foreach (XmlNode _xmlNode_SubTypeFacet in _xmlNodeList_Types)         // To Loop Through Additional/Sub/Synchronous FacetTypes
                                    {
                                        _str_ParentFacetTypeName = _str_FacetTypeName;
                                        _str_RelationshipName = _xmlNode_SubTypeFacet.Attributes.GetNamedItem("RelationshipName").Value;
                                        _str_SubFacetTypeName = _xmlNode_SubTypeFacet.SelectSingleNode("TYPENAME").InnerText;
                                        _str_SeriesPrimaryKey = _xmlNode_SubTypeFacet.SelectSingleNode("PRIMARYKEY").InnerText;
                                        // The navigator starts at this TYPE node, as the relative
                                        // FIELDCOLLECTION query in AddFacetSeries expects for
                                        // component forms.
                                        _xPNav_SubNode = _xmlNode_SubTypeFacet.CreateNavigator();

                                        // The related type's own relationship name and primary key
                                        // replace the selected type's values for this call.
                                        _str_LocalError = AddFacetSeries(str_RelatedObjectTypeName, _str_SubFacetTypeName, _str_ParentFacetTypeName, xmlDoc_StdFormDoc, i_containerCount, _str_RelationshipName, str_StdFormName, SolutionName, _str_Level, _str_SeriesPrimaryKey, _xPNav_SubNode, _str_ActionMode, b_LabelVisible, _str_ScrollHeight, _str_ScrollWidth, _str_ColumnWidth, b_IsComponent);
                                        if (!String.IsNullOrEmpty(_str_LocalError))
                                        {
                                            return _str_LocalError;
                                        }
                                    }
                                }
                            }
                        }
                    }
				
				// On every path that reaches here this holds null or an empty string.
				return _str_LocalError;
			}
			catch(Exception exp)
			{
				throw exp;
			}
		}

		/// <summary>
		/// This method is used for delete Facet Series from the Entity/Activity/Project/Workflow Forms
		/// </summary>
		public void deleteForm (String str_FacetTypeName, String str_SolutionName, string str_Category, string str_SubCategory, string str_FormNamePrefix, bool b_DeleteFormConfig, String str_PackageName, bool b_IsAdditionalFacetType)
		{
			// Removes a facet type from saved form configurations. Matching forms are the
			// non-built-in entries of the main FormConfiguration file whose Category equals the
			// uppercased category, whose SubCategory contains the uppercased subcategory and whose
			// Name starts with the prefix. For each match it edits or deletes the form's own file
			// and deletes the series files of the facet and its nested series. With
			// b_DeleteFormConfig it also drops the entry from the main file, which is rewritten at
			// the end.
			string str_formName = null;
			string str_strFacetTypeName = null;
			string str_strFacetTypenameforExcel = null;
			string[] str_arr = null;
			string[] arr_XlsFileNameDelimiter = new string[] { "$AL$" };
			StringBuilder stringBuilder_facettypename = null;
			StringBuilder stringB_formconfig = null;
			StringBuilder stringB_facetSeriesConfig = null;
			StringBuilder stringBuilderExcelImportTemplate = null; 
			StringBuilder stringBuilderExcelExportTemplate = null; 
			StringBuilder stringBuilderFolderPath = null;

			XmlDocument _XmlDoc_FormConfig = null;
			XmlDocument xmldoc_localForm = null;
			XmlNode _xmlnode_formconfigNode = null;
			XmlNodeList _xmlnodelist_Forms = null;
			XmlNode _xmlnode_FormStartNode = null;
			XmlNode _xmlnode_RelatedFacet = null;
			XmlNode _xmlnode_section = null;
			XmlNode _xmlnode_nextSection = null;
			XmlNode _xmlnode_fieldNode = null;
			XPathNodeIterator _xPathNodeIter_additionalFacettypes = null;
			int i_Sectioncount = 0;
			int i_Order = 0;
			bool b_FacetSeries = false;

			try 
			{
				arr_XlsFileNameDelimiter = new string[] { "$AL$" };

				//Construct FormConfig File Path
				stringBuilder_facettypename = new System.Text.StringBuilder(150);
				stringBuilder_facettypename.Append(ALSolutionCommon.GetFormConfigurationXMLPath(TenantName, str_SolutionName, "FormConfiguration"));
				stringBuilderFolderPath = new System.Text.StringBuilder(150);
				// Excel templates live in the FormBuilder folder under the solution's
				// configuration path.
				stringBuilderFolderPath.AppendFormat(ALSolutionCommon.GetConfigurationPath(TenantName ,str_SolutionName) + "FormBuilder\\");

				_XmlDoc_FormConfig = new XmlDocument();
				_XmlDoc_FormConfig.XmlResolver = null;
				// The main configuration file is loaded without an existence check, so it must
				// exist.
				_XmlDoc_FormConfig.Load(stringBuilder_facettypename.ToString());

				_xmlnode_formconfigNode = _XmlDoc_FormConfig.SelectSingleNode("FormConfiguration");
				// Category and SubCategory are uppercased before matching, so the stored
				// attributes must be uppercase; the name prefix is matched with its case as given.
				_xmlnodelist_Forms = _xmlnode_formconfigNode.SelectNodes("Form[@IsBuiltIn='FALSE' and @Category='" + str_Category.ToUpper() + "' and contains(@SubCategory,'" + str_SubCategory.ToUpper() + "') and starts-with(@Name,'" + str_FormNamePrefix + "')]");

				foreach (XmlNode _xmlnode_Form in _xmlnodelist_Forms)
				{
					// Reset for each form so that a flag or nested names from an earlier form
					// cannot cause deletions for this one.
					b_FacetSeries = false;
					str_strFacetTypenameforExcel = null;
					str_formName = ((XmlElement)_xmlnode_Form).GetAttribute("Name");
					// Forms of any category other than Workflowprocess are always processed. For
					// Workflowprocess, str_PackageName must be non-null. A form whose name starts
					// with the prefix plus "_Component" is skipped when b_IsAdditionalFacetType is
					// true and the package is Deliverable Package in any case, so prefix "WF" then
					// skips "WF_Component1".
					if (String.Compare(str_Category, "Workflowprocess", true) != 0 || (b_IsAdditionalFacetType || !str_PackageName.ToUpper().Equals("DELIVERABLE PACKAGE") || str_formName.StartsWith(str_FormNamePrefix)) && (!b_IsAdditionalFacetType || !str_PackageName.ToUpper().Equals("DELIVERABLE PACKAGE") || !str_formName.StartsWith(str_FormNamePrefix + "_Component")))
					{
						stringB_formconfig = new System.Text.StringBuilder(50);
						stringB_formconfig.Append(ALSolutionCommon.GetFormConfigurationXMLPath(TenantName, str_SolutionName, str_formName + "_FormConfiguration"));

						// A form without its own configuration file skips these edits but can
						// still be removed from the main file below.
						if (System.IO.File.Exists (stringB_formconfig.ToString()))
						{
							xmldoc_localForm = new System.Xml.XmlDocument();
							xmldoc_localForm.XmlResolver = null;
							xmldoc_localForm.Load (stringB_formconfig.ToString());
                                  
							_xmlnode_FormStartNode = xmldoc_localForm.SelectSingleNode ("Form");
							// The form file must contain RELATEDFACETS; only a top-level FACET
							// with this type name is removed, together with its nested entries.
							_xmlnode_RelatedFacet = _xmlnode_FormStartNode.SelectSingleNode ("RELATEDFACETS");
							_xmlnode_fieldNode = _xmlnode_RelatedFacet.SelectSingleNode ("FACET[@TYPENAME = '" + str_FacetTypeName + "']");
							
							if (_xmlnode_fieldNode != null)
							{
								// Compared case-insensitively, so the "YES" written by
								// AddFacetSeries matches.
								if (String.Compare (((XmlElement)_xmlnode_fieldNode).GetAttribute ("IsSeries"), "Yes", true) == 0)
								{
									b_FacetSeries = true;
								}
								// Nested series must have IsSeries exactly 'YES'. Their names are
								// joined with "$AL$", so nested ADDRESS and PHONE give
								// "ADDRESS$AL$PHONE", which is split again below to delete their
								// files.
								_xPathNodeIter_additionalFacettypes = _xmlnode_fieldNode.CreateNavigator().Select("RELATEDFACETS/FACET[@IsSeries='YES']");

								while (_xPathNodeIter_additionalFacettypes.MoveNext())
								{
									str_strFacetTypeName = _xPathNodeIter_additionalFacettypes.Current.GetAttribute("TYPENAME", "");
									if (String.IsNullOrEmpty(str_strFacetTypenameforExcel))
									{
										str_strFacetTypenameforExcel = str_strFacetTypeName;
									}
									else
									{
										str_strFacetTypenameforExcel = str_strFacetTypenameforExcel + "$AL$" + str_strFacetTypeName;
									}
								}

								_xmlnode_RelatedFacet.RemoveChild (_xmlnode_fieldNode);
							}

							// The section is found by a Heading equal to the facet type name,
							// which is how AddFacetSeries level 1 labels it.
							_xmlnode_section = _xmlnode_FormStartNode.SelectSingleNode ("Section[@Heading = '" + str_FacetTypeName + "']");
							if ( _xmlnode_section != null)
							{
								// Later sections move down by one until the first missing Order.
								// With Orders 1 to 5 and section 3 removed, 4 becomes 3 and 5
								// becomes 4, and the lookup for 6 ends the loop. Lookups only move
								// upward, so no renumbered section is visited twice. Order must
								// parse as an integer.
								i_Order = int.Parse(((XmlElement) _xmlnode_section).GetAttribute ("Order"));
								i_Order ++;
								_xmlnode_nextSection = _xmlnode_FormStartNode.SelectSingleNode ("Section[@Order='" + i_Order + "']");
								while ( _xmlnode_nextSection != null)
								{
									i_Sectioncount = int.Parse(((XmlElement) _xmlnode_nextSection).GetAttribute ("Order"));
									i_Sectioncount --;
									((XmlElement) _xmlnode_nextSection).SetAttribute ("Order", i_Sectioncount.ToString ());
									i_Order ++;
									_xmlnode_nextSection = _xmlnode_FormStartNode.SelectSingleNode ("Section[@Order='" + i_Order + "']");
								}
								// Removed after renumbering; until then it shares its Order with
								// the section that moved down, a value no lookup asks for.
								_xmlnode_FormStartNode.RemoveChild (_xmlnode_section);
							}

							if (b_FacetSeries)
							{
								// For a series facet, the form F1 and facet ADDRESS give the files
								// F1_ADDRESS_FacetSeries_FormConfiguration,
								// F1_ADDRESS_FacetSeries_ImportExcelTemplate.xls and
								// F1_ADDRESS_FacetSeries_DataExport.xls; each is deleted only if
								// present.
								stringB_facetSeriesConfig = new System.Text.StringBuilder(50);
								stringB_facetSeriesConfig.Append(ALSolutionCommon.GetFormConfigurationXMLPath(TenantName, str_SolutionName, str_formName + "_" + str_FacetTypeName + "_FacetSeries" + "_FormConfiguration"));
								stringBuilderExcelImportTemplate = new System.Text.StringBuilder(50);
								stringBuilderExcelImportTemplate.Append(stringBuilderFolderPath.ToString() + str_formName + "_" + str_FacetTypeName + "_FacetSeries" + "_ImportExcelTemplate" + ".xls");
								stringBuilderExcelExportTemplate = new System.Text.StringBuilder(50);
								stringBuilderExcelExportTemplate.Append(stringBuilderFolderPath.ToString() + str_formName + "_" + str_FacetTypeName + "_FacetSeries" + "_DataExport" + ".xls");

								if (System.IO.File.Exists (stringB_facetSeriesConfig.ToString()))
								{
									System.IO.File.Delete (stringB_facetSeriesConfig.ToString());
								}
								if (System.IO.File.Exists (stringBuilderExcelImportTemplate.ToString()))
								{
									System.IO.File.Delete (stringBuilderExcelImportTemplate.ToString());
								}
								if (System.IO.File.Exists (stringBuilderExcelExportTemplate.ToString()))
								{
									System.IO.File.Delete (stringBuilderExcelExportTemplate.ToString());
								}
							}

											
							// The form file is either deleted or saved back without the FACET and
							// section; OuterXml is written without indentation.
							if (b_DeleteFormConfig)
								System.IO.File.Delete (stringB_formconfig.ToString());
							else
								System.IO.File.WriteAllText (stringB_formconfig.ToString(), xmldoc_localForm.OuterXml);
						}

						// The nested names are set only when the form file existed and held the
						// facet, so otherwise nothing is deleted here.
						if (!String.IsNullOrEmpty(str_strFacetTypenameforExcel))
						{
							str_arr = str_strFacetTypenameforExcel.Split(arr_XlsFileNameDelimiter, StringSplitOptions.RemoveEmptyEntries);
							// i_Order is reused as the loop index because its section value is no
							// longer needed.
							for (i_Order = 0; i_Order < str_arr.Length; i_Order = i_Order + 1)
							{
								stringB_facetSeriesConfig = new System.Text.StringBuilder(50);
								stringB_facetSeriesConfig.Append(ALSolutionCommon.GetFormConfigurationXMLPath(TenantName, str_SolutionName, str_formName + "_" + str_arr[i_Order] + "_FacetSeries" + "_FormConfiguration"));
								stringBuilderExcelImportTemplate = new System.Text.StringBuilder(50);
								stringBuilderExcelImportTemplate.Append(stringBuilderFolderPath.ToString() + str_formName + "_" + str_arr[i_Order] + "_FacetSeries" + "_ImportExcelTemplate" + ".xls");
								stringBuilderExcelExportTemplate = new System.Text.StringBuilder(50);
								stringBuilderExcelExportTemplate.Append(stringBuilderFolderPath.ToString() + str_formName + "_" + str_arr[i_Order] + "_FacetSeries" + "_DataExport" + ".xls");

								if (System.IO.File.Exists (stringB_facetSeriesConfig.ToString()))
								{
									System.IO.File.Delete (stringB_facetSeriesConfig.ToString());
								}
								if (System.IO.File.Exists (stringBuilderExcelImportTemplate.ToString()))
								{
									System.IO.File.Delete (stringBuilderExcelImportTemplate.ToString());
								}
								if (System.IO.File.Exists (stringBuilderExcelExportTemplate.ToString()))
								{
									System.IO.File.Delete (stringBuilderExcelExportTemplate.ToString());
								}
							}
						}

						// This removal from the main document takes effect on disk through the
						// write after the loop.
						if (b_DeleteFormConfig)
							_xmlnode_formconfigNode.RemoveChild (_xmlnode_Form);
					}

				}

				// The main file is written back on every call that gets this far, even when no
				// entry was removed.
				System.IO.File.WriteAllText (stringBuilder_facettypename.ToString(), _XmlDoc_FormConfig.OuterXml);
			}
			catch(Exception exp)
			{
				// File and XML errors reach the caller through this rethrow.
				throw exp;
			}
		}
		#endregion PUBLIC_Methods

	}
}
