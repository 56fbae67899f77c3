/*
 * Reshapes workflow-process and list XML into other XML, HTML or filter strings. It pulls
 * responses and completed assignment activities out of process XML, writes attachment link tables
 * into list rows, and turns UI filter XML into FILTER elements with a matching combination string.
 * It also edits the predecessor transitions held in process XML files on disk. The methods share
 * no fields of their own and read only the instance session, user, tenant, language and theme
 * values to build links and parameters. The two predecessor-editing methods load a file, change
 * its PROCESS_TRANSITION children, save it and only then pass the changed transitions and the path
 * to UpdatePredecessors, so that call sees the saved file.
 */
namespace Welbeza.Solutions.Facade.MktgWorkBenchFacade
{
	#region "Using References"

	using System;
	using System.Text;
	using System.IO;
	using System.Web;
	using System.Xml;
	using System.Xml.XPath;

	#endregion "Using References"

	public partial class MWB_Helper : Welbeza.Solutions.Facade.CommonFacade.BaseFacade
	{
		#region "FluroninInvokers"

		/// <summary>
		/// Collects every RESPONSE element found under the intermediate activities of a process and
		/// returns them inside a SEARCHOUTPUTXML/RESPONSECOLLECTION wrapper. The wrapper is always
		/// written, so input with no qualifying activities or responses gives an empty collection
		/// rather than an empty string.
		/// </summary>
		public string getAllResponsesInProcess(string InputXML)
		{
			XPathDocument WFProcessDoc = null;
			StringReader StrReader = null;
			XPathNavigator WFProcessNav = null;
			XPathNavigator ActivityNav = null;
			XPathNavigator ResponseNav = null;

			XPathNodeIterator ActivityNodes = null;
			XPathNodeIterator ResponseNodes = null;

			StringBuilder sb_GetResponse = null;

			try
			{
				//XML Variables
				StrReader = new System.IO.StringReader(InputXML);
				WFProcessDoc = new System.Xml.XPath.XPathDocument(StrReader);
				WFProcessNav = WFProcessDoc.CreateNavigator();
				sb_GetResponse = new StringBuilder();

				sb_GetResponse.AppendFormat("<SEARCHOUTPUTXML>");
				//get all the responses
				sb_GetResponse.AppendFormat("<RESPONSECOLLECTION>");

				//At Mid-Activity,but Not Start-Activity and End-Activity
				ActivityNodes = WFProcessNav.Select("descendant::PROCESS_ACTIVITY/ACTIVITY[STARTACTIVITY/text() != 'True' and ENDACTIVITY/text() != 'True']");
				// The selection above keeps only ACTIVITY elements whose STARTACTIVITY and
				// ENDACTIVITY text both differ from the exact, case-sensitive string 'True'. Under
				// XPath 1.0 a comparison against a missing element is false, so an activity that
				// lacks either child element is left out as well.
				if (ActivityNodes.Count > 0)
				{
					while (ActivityNodes.MoveNext())
					{
						ActivityNav = ActivityNodes.Current;
						ResponseNodes = ActivityNav.Select("ACTIVITY_RESPONSE/RESPONSE");
						if (ResponseNodes.Count > 0)
						{
							while (ResponseNodes.MoveNext())
							{
								ResponseNav = ResponseNodes.Current;
								// Each response is copied whole as outer XML, in document order
								// across activities and then across the responses within each
								// activity.
								sb_GetResponse.AppendFormat("{0}", ResponseNav.OuterXml);
							}
						}
					}
				}
				// The wrapper is closed after both loops, so the result is well formed even when
				// no response was appended.
				sb_GetResponse.AppendFormat("</RESPONSECOLLECTION>");
				sb_GetResponse.AppendFormat("</SEARCHOUTPUTXML>");
				return sb_GetResponse.ToString();
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// For each row of a list XML, looks up the response with the same RESPONSEID in the
		/// discussion XML. It renders that response's files as a one-cell HTML table of download
		/// links and stores the table in the row's ATTACHMENTS column. The modified list XML is
		/// returned; rows without a matching response or without a FILESYSTEM element keep their
		/// ATTACHMENTS value unchanged.
		/// </summary>
		public string InsertAttachmentHTML(string DiscussionTaskXML, string ListFacadeXML, string SolutionName)
		{
			XmlDocument ListDoc = null;
			XmlNode ListRootNode = null;
			XmlNode AttachmentNode = null;
			XmlNodeList RowNodes = null;
			string ResponseID = null;
			string ObjectID = null;
			string FieldName = null;
			string FileName = null;
			string SchemaID = null;
			string SequenceOrder = null;
			string FileID = null;
			string BinderName = null;
			string BinderID = null;
			XPathDocument DiscussionDoc = null;
			StringReader StrReader = null;
			XPathNavigator DiscussionNav = null;
			XPathNavigator ResponseNav = null;
			XPathNavigator ResponseCollectionNav = null;
			XPathNavigator FileSystemNav = null;
			XPathNavigator FileNav = null;
			XPathNodeIterator FileNodes = null;
			StringBuilder sb_Attachment = null;
			StringBuilder sb_DownloadURL = null;
			StringBuilder sb_Params = null;
			ALSolutionCommon objSolutionCommon = null;
			int FileCount = 0;
			string DisplayName = null;
			string ReturnXML = null;

			try
			{
				objSolutionCommon = new ALSolutionCommon();
				ListDoc = new XmlDocument();
				// With no resolver, LoadXml does not fetch any external resources that the list
				// XML refers to.
				ListDoc.XmlResolver = null;
				//XML Variables
				StrReader = new System.IO.StringReader(DiscussionTaskXML);
				DiscussionDoc = new System.Xml.XPath.XPathDocument(StrReader);
				DiscussionNav = DiscussionDoc.CreateNavigator();
				// Only the first RESPONSECOLLECTION in the discussion XML is used, and every row
				// is matched against its direct RESPONSE children.
				ResponseCollectionNav = DiscussionNav.SelectSingleNode("descendant::RESPONSECOLLECTION");
				ListDoc.LoadXml(ListFacadeXML);
				ListRootNode = ListDoc.DocumentElement;
				RowNodes = ListRootNode.SelectNodes("Data/Group/Row");
				if (RowNodes.Count > 0)
				{
					foreach (XmlNode RowNode in RowNodes)
					{
						// Each row is expected to carry a Column element named RESPONSEID; its
						// text is placed directly inside the XPath predicate that finds the
						// response.
						ResponseID = RowNode.SelectSingleNode("Column[@Name='RESPONSEID']").InnerText;
						ResponseNav = ResponseCollectionNav.SelectSingleNode("RESPONSE[RESPONSEID/text()='" + ResponseID + "']");
						if (ResponseNav != null)
						{
							FileSystemNav = ResponseNav.SelectSingleNode("FILESYSTEM");
							if (FileSystemNav != null)
							{
								if (FileSystemNav.SelectSingleNode("BINDER") != null)
								{
									// BinderName is declared outside the row loop. When this
									// FILESYSTEM has no BINDER, the links reuse the name taken
									// from the last earlier row that had one, or null if none did.
									BinderName = FileSystemNav.SelectSingleNode("BINDER/NAME").Value;
								}
								sb_Attachment = new StringBuilder();
								sb_Attachment.AppendFormat("<table cellspacing=\"0\" cellpadding=\"0\" border=\"0\" width=\"100%\">");
								sb_Attachment.AppendFormat("<tr>");
								sb_Attachment.AppendFormat("<td valign=\"top\">");
								FileNodes = FileSystemNav.Select("descendant::FILE");
								// The total is taken before iterating so the loop can tell when it
								// reaches the last file and leave off the trailing separator.
								FileCount = FileNodes.Count;
								while (FileNodes.MoveNext())
								{
									FileNav = FileNodes.Current;
									FieldName = FileNav.SelectSingleNode("FIELDNAME").Value;
									ObjectID = FileNav.SelectSingleNode("OBJECTID").Value;
									FileName = FileNav.SelectSingleNode("NAME").Value;
									DisplayName = FileNav.SelectSingleNode("DISPLAYNAME").Value;
									SchemaID = FileNav.SelectSingleNode("SCHEMAID").Value;
									SequenceOrder = FileNav.SelectSingleNode("SEQUENCEORDER").Value;
									FileID = FileNav.SelectSingleNode("FILEID").Value;
									BinderID = FileNav.SelectSingleNode("BINDERID").Value;
									sb_DownloadURL = new StringBuilder();
									sb_Params = new StringBuilder();
									// The file name is URL-encoded and used twice, as FileName and
									// as DownloadFileName. The session, tenant and file
									// identifiers are inserted as they are, and AddBinder is fixed
									// to Yes.
									sb_Params.AppendFormat("SessionID={0}&UserID={1}&TenantName={2}&SolutionName={3}&Language={4}&ObjectID={5}&FieldName={6}&SchemaID={7}&FileName={8}&DownloadFileName={8}&SequenceOrder={9}&FileID={10}&AddBinder=Yes&BinderName={11}&BinderID={12}",
										this.SessionID, this.UserID, this.TenantName, SolutionName, this.CurrentLanguage, ObjectID, FieldName, SchemaID, HttpUtility.UrlEncode(FileName), SequenceOrder, FileID, BinderName, BinderID);
									// The whole parameter string is passed through EncryptURL, and
									// the result becomes the single Param value of the relative
									// download page URL.
									sb_DownloadURL.AppendFormat("../../Common/ASPX/FileDownload.aspx?Param={0}", objSolutionCommon.EncryptURL(sb_Params.ToString()));
									// The URL is attribute-encoded for the href, and the display
									// name is HTML-encoded for the link text.
									sb_Attachment.AppendFormat("<a href=\"{0}\" target=\"_blank\" class=\"TextLink\">{1}</a>", HttpUtility.HtmlAttributeEncode(sb_DownloadURL.ToString()), HttpUtility.HtmlEncode(DisplayName));
									// CurrentPosition is 1-based after MoveNext. With three files
									// it runs 1, 2, 3 against a FileCount of 3, so commas follow
									// only the first two links and the output reads "a, b, c".
									if (FileCount != FileNodes.CurrentPosition)
									{
										sb_Attachment.AppendFormat(", ");
									}
									sb_Params = null;
									sb_DownloadURL = null;
								}
								sb_Attachment.AppendFormat("</td>");
								sb_Attachment.AppendFormat("</tr>");
								sb_Attachment.AppendFormat("</table>");
								AttachmentNode = RowNode.SelectSingleNode("Column[@Name='ATTACHMENTS']");
								// Because the table is assigned as InnerText, its markup is stored
								// as escaped text (for example &lt;table&gt;) when the document is
								// serialized.
								AttachmentNode.InnerText = sb_Attachment.ToString();
								sb_Attachment = null;
							}
						}
					}
				}
				// The whole list document is returned, including rows that were left untouched.
				ReturnXML = ListDoc.OuterXml;
			}
			catch (Exception ex)
			{
				throw ex;
			}
			return ReturnXML;
		}

		/// <summary>
		/// Appends prepared filter markup inside the SEARCH/TARGETENTITY element of a search XML
		/// and returns the result. An empty string is returned when either the filter or the search
		/// input is null or empty after preparation.
		/// </summary>
		public string GetPerformListSearchXML(string Ps_FilterXML, string xml_SerchInput)
		{						
			StringBuilder sb_PerformItemXML = null;
			XmlDocument doc = null;
			XmlNode Xnode = null;

			try
			{
				// Variables creation for PerformList
				sb_PerformItemXML = new StringBuilder(100);

				// SEARCH Xml Creation for PerformList 
				if (Ps_FilterXML != null)
				{
					// PrepareFilterCombination receives the filter by reference for the
					// "PerformList" case, and whatever it leaves in Ps_FilterXML is what gets
					// appended below.
					PrepareFilterCombination(ref Ps_FilterXML, "PerformList");
				}

				// Both strings are checked after preparation. A filter that becomes empty here, or
				// a missing search input, skips the document work and leaves the builder empty.
				if (!String.IsNullOrEmpty(Ps_FilterXML) && !String.IsNullOrEmpty(xml_SerchInput))
				{
					doc = new XmlDocument();
					doc.XmlResolver = null;
					doc.LoadXml(xml_SerchInput);
					Xnode = doc.SelectSingleNode("SEARCH/TARGETENTITY");
					// Adding to InnerXml re-parses the element's existing content together with
					// the new filter text, so the filter must be well-formed XML fragments. If
					// TARGETENTITY is not present, the search XML is returned unchanged.
					if (Xnode != null)
						Xnode.InnerXml += Ps_FilterXML;

					// The returned text is the full re-serialized search document, not just the
					// filter part.
					sb_PerformItemXML.Append(doc.OuterXml);
				}

				// Return XML for Search Method
				return sb_PerformItemXML.ToString();
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Converts the Filter elements of a UI filter XML into a string of FILTER elements and a
		/// combination string that refers to them by numbered FILTERID. Numbering starts one past
		/// TotalFilterCount and rises by one for each FILTER emitted. Both outputs are null when no
		/// filter XML is given.
		/// </summary>
		public void GetFilterCombination(string Ps_FilterXML, int TotalFilterCount, out string ReturnFilterCombination, out string FilterList)
		{
			StringBuilder sb_Filter = null;
			StringBuilder sb_Combination = null;
			XmlDocument xmlDoc = null;
			string UIType = null;

			XmlNodeList FilterNodes = null;

			try
			{
				// Create an XMLDocument instance
				xmlDoc = new XmlDocument();
				xmlDoc.XmlResolver = null;
				
				//Create a StringBuilder for Filter Combinaion
				sb_Combination = new StringBuilder();
				// TotalFilterCount is passed by value, so numbering here does not change the
				// caller's count. For example, a caller passing 2 gets first id 3, and two emitted
				// filters use ids 3 and 4.
				TotalFilterCount = TotalFilterCount + 1;
				if (Ps_FilterXML != null)
				{
					//Create a StringBuilder for Filter List
					sb_Filter = new StringBuilder();
					//Load the HTML Filter Xml to XMLDocument Instances
					xmlDoc.LoadXml(Ps_FilterXML);					

					//Select all the nodes with tag name Filter
					FilterNodes = xmlDoc.SelectNodes("descendant::Filter");

					//Iterate the Node List and validate each filter
					foreach (XmlNode filternode in FilterNodes)
					{
						// GetAttribute returns an empty string when UIType is missing, and such a
						// filter falls to the default case and is ignored.
						UIType = ((XmlElement)filternode).GetAttribute("UIType");
						switch (UIType.ToUpper())
						{
							case "DATERANGE":
								// A date range counts only when its FilterValue has child nodes,
								// and it adds AND(n) to the combination.
								if (filternode.SelectSingleNode("FilterValueList/FilterValue").HasChildNodes == true)
								{
									//Filter Combination String
									sb_Combination.AppendFormat("AND({0})", TotalFilterCount.ToString());
									//Filter String
									sb_Filter.AppendFormat("<FILTER>");
									sb_Filter.AppendFormat("<FILTERID>{0}</FILTERID>", TotalFilterCount.ToString());
									//Filter Expression
									sb_Filter.AppendFormat("<EXPRESSION>{0}</EXPRESSION>", ((XmlElement)filternode).GetAttribute("Name"));

									//Filter Operator
									sb_Filter.AppendFormat("<OPERATOR>{0}</OPERATOR>", ((XmlElement)filternode).GetAttribute("Operator"));

									//Filter Value
									sb_Filter.AppendFormat("<EXPRESSIONVALUE>");

									// The start and end dates are taken as inner XML, upper-cased,
									// and written as ordered values 1 and 2 of a single
									// expression.
									sb_Filter.AppendFormat("<VALUE Order='1'>{0}</VALUE>", filternode.SelectSingleNode("FilterValueList/FilterValue/StartDate").InnerXml.ToUpper());
									sb_Filter.AppendFormat("<VALUE Order='2'>{0}</VALUE>", filternode.SelectSingleNode("FilterValueList/FilterValue/EndDate").InnerXml.ToUpper());

									sb_Filter.AppendFormat("</EXPRESSIONVALUE>");

									sb_Filter.AppendFormat("<ISCASESENSITIVE>False</ISCASESENSITIVE>");
									sb_Filter.AppendFormat("</FILTER>");

									TotalFilterCount++;
								}
								break;
							case "LISTBOX":
								// The comparison with "All" is case-sensitive, so only that exact
								// value skips the filter; the switch below compares the
								// upper-cased value instead.
								if (filternode.SelectSingleNode("FilterValueList/FilterValue").HasChildNodes == true
									&& filternode.SelectSingleNode("FilterValueList/FilterValue/Value").InnerText != "All")
								{
									// Three values expand into fixed status lists joined by OR;
									// any other value becomes a single AND filter.
									switch (filternode.SelectSingleNode("FilterValueList/FilterValue/Value").InnerText.ToUpper())
									{
										// With n = 5, this case adds "(5)OR(6)" to the combination
										// and two FILTERs with the values Completed and Cancelled.
										case "INACTIVE":
											//Filter Combination String
											sb_Combination.AppendFormat("({0})", TotalFilterCount.ToString());
											//Filter String
											sb_Filter.AppendFormat("<FILTER>");
											sb_Filter.AppendFormat("<FILTERID>{0}</FILTERID>", TotalFilterCount.ToString());
											//Filter Expression
											sb_Filter.AppendFormat("<EXPRESSION>{0}</EXPRESSION>", ((XmlElement)filternode).GetAttribute("Name"));

											//Filter Operator
											sb_Filter.AppendFormat("<OPERATOR>{0}</OPERATOR>", ((XmlElement)filternode).GetAttribute("Operator"));

											//Filter Value
											sb_Filter.AppendFormat("<EXPRESSIONVALUE>Completed</EXPRESSIONVALUE>");

											sb_Filter.AppendFormat("<ISCASESENSITIVE>False</ISCASESENSITIVE>");
											sb_Filter.AppendFormat("</FILTER>");

											TotalFilterCount++;

											sb_Combination.AppendFormat("OR({0})", TotalFilterCount.ToString());
											//Filter String
											sb_Filter.AppendFormat("<FILTER>");
											sb_Filter.AppendFormat("<FILTERID>{0}</FILTERID>", TotalFilterCount.ToString());
											//Filter Expression
											sb_Filter.AppendFormat("<EXPRESSION>{0}</EXPRESSION>", ((XmlElement)filternode).GetAttribute("Name"));

											//Filter Operator
											sb_Filter.AppendFormat("<OPERATOR>{0}</OPERATOR>", ((XmlElement)filternode).GetAttribute("Operator"));

											//Filter Value
											sb_Filter.AppendFormat("<EXPRESSIONVALUE>Cancelled</EXPRESSIONVALUE>");

											sb_Filter.AppendFormat("<ISCASESENSITIVE>False</ISCASESENSITIVE>");
											sb_Filter.AppendFormat("</FILTER>");

											TotalFilterCount++;
											break;
										// This case works like the inactive one, but with the
										// values Project Completed and Project Cancelled.
										case "INACTIVEBRIEFS":
											//Filter Combination String
											sb_Combination.AppendFormat("({0})", TotalFilterCount.ToString());
											//Filter String
											sb_Filter.AppendFormat("<FILTER>");
											sb_Filter.AppendFormat("<FILTERID>{0}</FILTERID>", TotalFilterCount.ToString());
											//Filter Expression
											sb_Filter.AppendFormat("<EXPRESSION>{0}</EXPRESSION>", ((XmlElement)filternode).GetAttribute("Name"));

											//Filter Operator
											sb_Filter.AppendFormat("<OPERATOR>{0}</OPERATOR>", ((XmlElement)filternode).GetAttribute("Operator"));

											//Filter Value
											sb_Filter.AppendFormat("<EXPRESSIONVALUE>Project Completed</EXPRESSIONVALUE>");

											sb_Filter.AppendFormat("<ISCASESENSITIVE>False</ISCASESENSITIVE>");
											sb_Filter.AppendFormat("</FILTER>");

											TotalFilterCount++;

											sb_Combination.AppendFormat("OR({0})", TotalFilterCount.ToString());
											//Filter String
											sb_Filter.AppendFormat("<FILTER>");
											sb_Filter.AppendFormat("<FILTERID>{0}</FILTERID>", TotalFilterCount.ToString());
											//Filter Expression
											sb_Filter.AppendFormat("<EXPRESSION>{0}</EXPRESSION>", ((XmlElement)filternode).GetAttribute("Name"));

											//Filter Operator
											sb_Filter.AppendFormat("<OPERATOR>{0}</OPERATOR>", ((XmlElement)filternode).GetAttribute("Operator"));

											//Filter Value
											sb_Filter.AppendFormat("<EXPRESSIONVALUE>Project Cancelled</EXPRESSIONVALUE>");

											sb_Filter.AppendFormat("<ISCASESENSITIVE>False</ISCASESENSITIVE>");
											sb_Filter.AppendFormat("</FILTER>");

											TotalFilterCount++;
											break;
										// This case emits six consecutive filters, from DRAFT to
										// ASSIGNED TO PROJECT. With n = 1 the combination gets
										// "(1)OR(2)OR(3)OR(4)OR(5)OR(6)", and TotalFilterCount
										// ends at 7.
										case "ACTIVEBRIEFS":
											//Filter Combination String
											sb_Combination.AppendFormat("({0})", TotalFilterCount.ToString());
											//Filter String
											sb_Filter.AppendFormat("<FILTER>");
											sb_Filter.AppendFormat("<FILTERID>{0}</FILTERID>", TotalFilterCount.ToString());
											//Filter Expression
											sb_Filter.AppendFormat("<EXPRESSION>{0}</EXPRESSION>", ((XmlElement)filternode).GetAttribute("Name"));

											//Filter Operator
											sb_Filter.AppendFormat("<OPERATOR>{0}</OPERATOR>", ((XmlElement)filternode).GetAttribute("Operator"));

											//Filter Value
											sb_Filter.AppendFormat("<EXPRESSIONVALUE>DRAFT</EXPRESSIONVALUE>");

											sb_Filter.AppendFormat("<ISCASESENSITIVE>False</ISCASESENSITIVE>");
											sb_Filter.AppendFormat("</FILTER>");

											TotalFilterCount++;

											sb_Combination.AppendFormat("OR({0})", TotalFilterCount.ToString());
											//Filter String
											sb_Filter.AppendFormat("<FILTER>");
											sb_Filter.AppendFormat("<FILTERID>{0}</FILTERID>", TotalFilterCount.ToString());
											//Filter Expression
											sb_Filter.AppendFormat("<EXPRESSION>{0}</EXPRESSION>", ((XmlElement)filternode).GetAttribute("Name"));

											//Filter Operator
											sb_Filter.AppendFormat("<OPERATOR>{0}</OPERATOR>", ((XmlElement)filternode).GetAttribute("Operator"));

											//Filter Value
											sb_Filter.AppendFormat("<EXPRESSIONVALUE>REVIEW CLOSED</EXPRESSIONVALUE>");

											sb_Filter.AppendFormat("<ISCASESENSITIVE>False</ISCASESENSITIVE>");
											sb_Filter.AppendFormat("</FILTER>");

											TotalFilterCount++;

											sb_Combination.AppendFormat("OR({0})", TotalFilterCount.ToString());
											//Filter String
											sb_Filter.AppendFormat("<FILTER>");
											sb_Filter.AppendFormat("<FILTERID>{0}</FILTERID>", TotalFilterCount.ToString());
											//Filter Expression
											sb_Filter.AppendFormat("<EXPRESSION>{0}</EXPRESSION>", ((XmlElement)filternode).GetAttribute("Name"));

											//Filter Operator
											sb_Filter.AppendFormat("<OPERATOR>{0}</OPERATOR>", ((XmlElement)filternode).GetAttribute("Operator"));

											//Filter Value
											sb_Filter.AppendFormat("<EXPRESSIONVALUE>SUBMITTED FOR REVIEW</EXPRESSIONVALUE>");

											sb_Filter.AppendFormat("<ISCASESENSITIVE>False</ISCASESENSITIVE>");
											sb_Filter.AppendFormat("</FILTER>");

											TotalFilterCount++;

											sb_Combination.AppendFormat("OR({0})", TotalFilterCount.ToString());
											//Filter String
											sb_Filter.AppendFormat("<FILTER>");
											sb_Filter.AppendFormat("<FILTERID>{0}</FILTERID>", TotalFilterCount.ToString());
											//Filter Expression
											sb_Filter.AppendFormat("<EXPRESSION>{0}</EXPRESSION>", ((XmlElement)filternode).GetAttribute("Name"));

											//Filter Operator
											sb_Filter.AppendFormat("<OPERATOR>{0}</OPERATOR>", ((XmlElement)filternode).GetAttribute("Operator"));

											//Filter Value
											sb_Filter.AppendFormat("<EXPRESSIONVALUE>SUBMITTED</EXPRESSIONVALUE>");

											sb_Filter.AppendFormat("<ISCASESENSITIVE>False</ISCASESENSITIVE>");
											sb_Filter.AppendFormat("</FILTER>");

											TotalFilterCount++;

											sb_Combination.AppendFormat("OR({0})", TotalFilterCount.ToString());
											//Filter String
											sb_Filter.AppendFormat("<FILTER>");
											sb_Filter.AppendFormat("<FILTERID>{0}</FILTERID>", TotalFilterCount.ToString());
											//Filter Expression
											sb_Filter.AppendFormat("<EXPRESSION>{0}</EXPRESSION>", ((XmlElement)filternode).GetAttribute("Name"));

											//Filter Operator
											sb_Filter.AppendFormat("<OPERATOR>{0}</OPERATOR>", ((XmlElement)filternode).GetAttribute("Operator"));

											//Filter Value
											sb_Filter.AppendFormat("<EXPRESSIONVALUE>REJECTED</EXPRESSIONVALUE>");

											sb_Filter.AppendFormat("<ISCASESENSITIVE>False</ISCASESENSITIVE>");
											sb_Filter.AppendFormat("</FILTER>");

											TotalFilterCount++;

											sb_Combination.AppendFormat("OR({0})", TotalFilterCount.ToString());
											//Filter String
											sb_Filter.AppendFormat("<FILTER>");
											sb_Filter.AppendFormat("<FILTERID>{0}</FILTERID>", TotalFilterCount.ToString());
											//Filter Expression
											sb_Filter.AppendFormat("<EXPRESSION>{0}</EXPRESSION>", ((XmlElement)filternode).GetAttribute("Name"));

											//Filter Operator
											sb_Filter.AppendFormat("<OPERATOR>{0}</OPERATOR>", ((XmlElement)filternode).GetAttribute("Operator"));

											//Filter Value
											sb_Filter.AppendFormat("<EXPRESSIONVALUE>ASSIGNED TO PROJECT</EXPRESSIONVALUE>");

											sb_Filter.AppendFormat("<ISCASESENSITIVE>False</ISCASESENSITIVE>");
											sb_Filter.AppendFormat("</FILTER>");

											TotalFilterCount++;
											break;
										// The chosen list value is written as its raw inner text,
										// without escaping.
										default:

											//Filter Combination String
											sb_Combination.AppendFormat("AND({0})", TotalFilterCount.ToString());
											//Filter String
											sb_Filter.AppendFormat("<FILTER>");
											sb_Filter.AppendFormat("<FILTERID>{0}</FILTERID>", TotalFilterCount.ToString());
											//Filter Expression
											sb_Filter.AppendFormat("<EXPRESSION>{0}</EXPRESSION>", ((XmlElement)filternode).GetAttribute("Name"));

											//Filter Operator
											sb_Filter.AppendFormat("<OPERATOR>{0}</OPERATOR>", ((XmlElement)filternode).GetAttribute("Operator"));

											//Filter Value
											sb_Filter.AppendFormat("<EXPRESSIONVALUE>{0}</EXPRESSIONVALUE>", filternode.SelectSingleNode("FilterValueList/FilterValue/Value").InnerText);

											sb_Filter.AppendFormat("<ISCASESENSITIVE>False</ISCASESENSITIVE>");
											sb_Filter.AppendFormat("</FILTER>");

											TotalFilterCount++;
											break;
									}
								}
								else
								{
									ReturnFilterCombination = null;
									FilterList = null;
								}
								break;
							case "EDITBOX":
								if (filternode.SelectSingleNode("FilterValueList/FilterValue").InnerText != "")
								{
									//Filter Combination String
									sb_Combination.AppendFormat("({0})", TotalFilterCount.ToString());
									//Filter String
									sb_Filter.AppendFormat("<FILTER>");
									// An edit box is emitted only when its FilterValue text is
									// non-empty. It adds "(n)" with no AND or OR prefix, and its
									// value is XML-escaped by SecurityElement.Escape.
									sb_Filter.AppendFormat("<FILTERID>{0}</FILTERID>", TotalFilterCount.ToString());
									//Filter Expression
									sb_Filter.AppendFormat("<EXPRESSION>{0}</EXPRESSION>", ((XmlElement)filternode).GetAttribute("Name"));

									//Filter Operator
									sb_Filter.AppendFormat("<OPERATOR>{0}</OPERATOR>", ((XmlElement)filternode).GetAttribute("Operator"));

									//Filter Value
									sb_Filter.AppendFormat("<EXPRESSIONVALUE>{0}</EXPRESSIONVALUE>", System.Security.SecurityElement.Escape(filternode.SelectSingleNode("FilterValueList/FilterValue").InnerText));

									sb_Filter.AppendFormat("<ISCASESENSITIVE>False</ISCASESENSITIVE>");
									sb_Filter.AppendFormat("</FILTER>");

									TotalFilterCount++;
								}
								break;
							default:
								break;
						}
					}

					// The combination pieces are simply concatenated in filter order. For example,
					// a date range followed by an edit box, starting from 0, gives "AND(1)(2)".
					ReturnFilterCombination = sb_Combination.ToString();
					FilterList = sb_Filter.ToString();
				}
				else
				{
					//Filter Combination String
					sb_Combination.AppendFormat(")");
					// With no filter XML, both outputs come back null.
					ReturnFilterCombination = null;
					FilterList = null;
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		#region "Assignment Tasks"

		/// <summary>
		/// Builds a WORKFLOWPROCESSCOLLECTION that holds every completed "Assignment" sub-flow
		/// process. Each one carries its completed activities that have non-empty ACTIVITY_ITEM
		/// content, walked from just before the end activity down to sequence number 2.
		/// </summary>
		public string GetCatalogedTaskXML(string InputXML)
		{
			XPathDocument WFProcessDoc = null;
			StringReader StrReader = null;
			XPathNavigator WFProcessNav = null;
			XPathNavigator SubFlowNav = null;
			XPathNavigator EndActivityNav = null;
			XPathNavigator ActivityNav = null;
			XPathNavigator ActivityItemNav = null;
			XPathNodeIterator WFPNodes = null;
			StringBuilder sb_CatTasks = null;

			string EndSequenceNumber = null;
			string ActivityStatus = null;
			Int32 EndSequenceNum = 0;

			try
			{
				sb_CatTasks = new StringBuilder();
				//XML Variables
				StrReader = new System.IO.StringReader(InputXML);
				WFProcessDoc = new System.Xml.XPath.XPathDocument(StrReader);
				WFProcessNav = WFProcessDoc.CreateNavigator();
				sb_CatTasks.AppendFormat("<WORKFLOWPROCESSCOLLECTION>");
				// Only WORKFLOWPROCESS elements that sit directly under a SUBFLOWACTIVITY, and
				// whose sub-category text is exactly 'Assignment', are considered.
				WFPNodes = WFProcessNav.Select("descendant::SUBFLOWACTIVITY/WORKFLOWPROCESS[WORKFLOWPROCESS_WORKFLOWINFORMATION/WORKFLOWINFORMATION/WORKFLOWSUBCATEGORY = 'Assignment']");
				while (WFPNodes.MoveNext())
				{
					SubFlowNav = WFPNodes.Current;
					// The node() test picks the first ACTIVITY_ITEM anywhere below this process
					// that has any child node, so nested content can also satisfy it.
					ActivityItemNav = SubFlowNav.SelectSingleNode("descendant::PROCESS_ACTIVITY/ACTIVITY/ACTIVITY_ITEM[node()]");
					// The process STATUS is compared case-insensitively. A process is skipped
					// unless it is completed and has at least one filled activity item.
					if (SubFlowNav.SelectSingleNode("STATUS").Value.ToUpper() == "COMPLETED" && ActivityItemNav != null && ActivityItemNav.HasChildren == true)
					{
						EndActivityNav = SubFlowNav.SelectSingleNode("PROCESS_ACTIVITY/ACTIVITY[ENDACTIVITY = 'True']");

						EndSequenceNumber = EndActivityNav.SelectSingleNode("SEQUENCENUMBER").Value;
						// The walk starts one below the end activity's sequence number; an end
						// activity numbered 5 gives a start value of 4.
						EndSequenceNum = (Convert.ToInt32(EndSequenceNumber) - 1);
						sb_CatTasks.AppendFormat("<WORKFLOWPROCESS>\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t<WORKFLOWPROCESSID>{0}</WORKFLOWPROCESSID>\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t<PROCESSNAME>{1}</PROCESSNAME>\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t<PROCESS_ACTIVITY>",
							SubFlowNav.SelectSingleNode("WORKFLOWPROCESSID").Value,
							Welbeza.ALCommon.TrimAndReplaceSpecialChars(SubFlowNav.SelectSingleNode("PROCESSNAME").Value));
						// The loop stops before 1, so with an end of 5 it checks sequence numbers
						// 4, 3 and 2, in that descending order. Each completed activity with item
						// content is appended in that order.
						while (EndSequenceNum > 1)
						{
							ActivityNav = SubFlowNav.SelectSingleNode("PROCESS_ACTIVITY/ACTIVITY[SEQUENCENUMBER = '" + EndSequenceNum.ToString() + "']");
							// A sequence number with no matching activity gives an empty status,
							// so that number is skipped instead of failing.
							ActivityStatus = ActivityNav != null ? ActivityNav.SelectSingleNode("STATUS").Value : "";
							ActivityItemNav = ActivityNav != null ? ActivityNav.SelectSingleNode("ACTIVITY_ITEM") : null;
							if (ActivityStatus.ToUpper() == "COMPLETED" && ActivityItemNav != null && ActivityItemNav.HasChildren == true)
							{
								sb_CatTasks.AppendFormat("{0}", ActivityNav.OuterXml);
								EndSequenceNum = EndSequenceNum - 1;
							}
							else
							{
								EndSequenceNum = EndSequenceNum - 1;
							}
						}
						// The process wrapper is closed even when no activity qualified, leaving
						// an empty PROCESS_ACTIVITY element.
						sb_CatTasks.AppendFormat("</PROCESS_ACTIVITY>");
						sb_CatTasks.AppendFormat("</WORKFLOWPROCESS>");
						EndSequenceNum = 0;
					}
				}
				sb_CatTasks.AppendFormat("</WORKFLOWPROCESSCOLLECTION>");
				return sb_CatTasks.ToString();
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		#endregion "Assignment Tasks"

		#endregion "FluroninInvokers"

		#region "Deletes,Add/Edit"

		/// <summary>
		/// Returns one table row of HTML: the title text followed by a close icon whose link calls
		/// hideContentDiv with the given client id and an empty second argument.
		/// </summary>
		public string GetHeaderHTML(string Title, string Div_ClientID)
		{
			StringBuilder sb_HTML = null;
			try
			{
				sb_HTML = new StringBuilder();
				sb_HTML.AppendFormat("<tr class=\"PageTitleBar\"><td style=\"width: 3px;\"></td><td class=\"PageTitleText\">{0}</td><td align=\"right\"><a href=\"javascript:hideContentDiv('{1}','');\">", Title, Div_ClientID);
				// The icon path is built from the tenant and theme names, as
				// /tenant/App_Themes/theme/Images/ico_Delete_Small.gif.
				sb_HTML.AppendFormat("<img alt=\"Close...\" src=\"/{0}/App_Themes/{1}/Images/ico_Delete_Small.gif\" style=\"border:0\"/></a></td></tr>", this.TenantName, this.ThemeName);
				return sb_HTML.ToString();
			} catch (Exception ex) {
				throw ex;
			}
		}

		/// <summary>
		/// Returns a PROCESS_ACTIVITY element holding copies of the activities that have a
		/// transition into ActivityID. Transitions marked as deleted and start activities are left
		/// out.
		/// </summary>
		public string GetPredecessors(XmlNode WFProcessNode, string ActivityID)
		{
			XmlNode Activitys = null;
			XmlNode Transition = null;
			XmlNode FromActivity = null;
			XmlNode Operation = null;
			XmlNodeList Transitions = null;
			string FromActivityID = null;
			StringBuilder sb_Activity = null;
			string ReturnXML = null;

			try
			{
				sb_Activity = new StringBuilder();
				sb_Activity.AppendFormat("<PROCESS_ACTIVITY>");
				Activitys = WFProcessNode.SelectSingleNode("PROCESS_ACTIVITY");
				Transition = WFProcessNode.SelectSingleNode("PROCESS_TRANSITION");
				// Transitions are matched on the ACTIVITYID of their target activity. A source
				// activity with two such transitions is copied twice.
				Transitions = Transition.SelectNodes("TRANSITION[TOACTIVITY/ACTIVITY/ACTIVITYID='" + ActivityID + "']");
				foreach (XmlNode TransitionNode in Transitions)
				{
					Operation = TransitionNode.Attributes.GetNamedItem("Operation");
					// The condition amounts to "not marked DELETED": a transition passes when it
					// has no Operation attribute, or when the attribute's value differs from
					// DELETED in any letter case.
					if ((Operation != null && Operation.InnerText.ToUpper() != "DELETED") || Operation == null)
					{
						FromActivityID = TransitionNode.SelectSingleNode("FROMACTIVITY/ACTIVITY/ACTIVITYID").InnerText;
						FromActivity = Activitys.SelectSingleNode("ACTIVITY[ACTIVITYID/text()='" + FromActivityID + "']");
						// The source activity is looked up in the same process by id and must
						// exist there. It is skipped only when its STARTACTIVITY text equals TRUE
						// in any case.
						if (FromActivity.SelectSingleNode("STARTACTIVITY").InnerText.ToUpper() != "TRUE")
						{
							sb_Activity.AppendFormat("{0}", FromActivity.OuterXml);
						}
					}
				}
				sb_Activity.AppendFormat("</PROCESS_ACTIVITY>");
				ReturnXML = sb_Activity.ToString();
			} catch (Exception ex) {
				throw ex;
			}
			return ReturnXML;
		}

		/// <summary>
		/// Removes, from the process file at FilePath, the transitions that lead from each selected
		/// predecessor into the activity holding sub-flow ProcessID. The file is saved, and the
		/// removed transitions, each marked Operation="Deleted", are handed to UpdatePredecessors.
		/// Through the ref parameters, the caller gets the sub-flow activity id and the
		/// WORKFLOWPROCESS node of the document that was just edited.
		/// </summary>
		public string DeletePredecessors(string FilePath, string[] SelectedPredecessorIDList, string ParentID, string ProcessID, ref string ReturnActivityID, ref XmlNode WFProcessNode)
		{
			//Declare Local Variables
			string ReturnXml = null;
			XmlDocument doc_RO = null;
			XmlDocument doc_TransitionFilter = null;
			XmlNode Xnode_Actvity = null;
			XmlNode Xnode_Transition = null;
			XmlNode XnodeSource = null;
			XmlNode XnodeClone = null;
			XmlNode XnodeTranistionCol = null;
			string SubFlowActivityid = null;
			Int32 SelectTransitions = 0;
			try
			{
				doc_RO = new XmlDocument();
				doc_TransitionFilter = new XmlDocument();
				doc_RO.Load(FilePath);
				SelectTransitions = SelectedPredecessorIDList.Length;
				WFProcessNode = doc_RO.SelectSingleNode("WORKFLOWPROCESS");
				// The target activity is the one whose SUBFLOWACTIVITY holds the process id; its
				// ACTIVITYID is what the transitions below must point to.
				Xnode_Actvity = WFProcessNode.SelectSingleNode("PROCESS_ACTIVITY/ACTIVITY[SUBFLOWACTIVITY/WORKFLOWPROCESS/WORKFLOWPROCESSID/text()= '" + ProcessID + "']");
				SubFlowActivityid = Xnode_Actvity.SelectSingleNode("ACTIVITYID").InnerText;
				ReturnActivityID = SubFlowActivityid;
				// The removed transitions are collected under a PROCESS_TRANSITION element owned
				// by a separate document that is never saved.
				XnodeTranistionCol = doc_TransitionFilter.CreateElement("PROCESS_TRANSITION");
				Xnode_Transition = WFProcessNode.SelectSingleNode("PROCESS_TRANSITION");
				for (int iCounter = 0; iCounter < SelectTransitions; iCounter++)
				{
					// Only the first transition matching each pair is removed per selected id; a
					// repeated id in the list removes the next matching transition, if there is
					// one.
					XnodeSource = Xnode_Transition.SelectSingleNode("TRANSITION[FROMACTIVITY/ACTIVITY/ACTIVITYID/text() = '" + SelectedPredecessorIDList[iCounter] + "' and TOACTIVITY/ACTIVITY/ACTIVITYID/text() = '" + SubFlowActivityid + "']");
					if (XnodeSource != null)
					{
						// The copy is marked, not the original. It must be imported before
						// appending, because a node cannot be appended to a different document's
						// element.
						XnodeClone = XnodeSource.CloneNode(true);
						((XmlElement)XnodeClone).SetAttribute("Operation","Deleted");
						XnodeTranistionCol.AppendChild(doc_TransitionFilter.ImportNode(XnodeClone, true));
						// The original leaves the loaded document, so the save below writes the
						// file without it.
						Xnode_Transition.RemoveChild(XnodeSource);
					}
				}
				// Saving before UpdatePredecessors means that call reads a file in which the
				// transitions are already gone.
				doc_RO.Save(FilePath);
				ReturnXml = UpdatePredecessors(XnodeTranistionCol, ParentID, FilePath);
				return ReturnXml;
			} catch (Exception ex) {
				throw ex;
			}
		}

		/// <summary>
		/// Replaces the PROCESS_TRANSITION element of the process file with the root element of the
		/// transition file. Transitions marked Deleted are dropped and New ones are kept with all
		/// their attributes stripped. The file is saved, and UpdatePredecessors receives the
		/// transition set as it was before those changes.
		/// </summary>
		public string SelectPredecessor_OK_Click(string TransitionXMLPath, string ROXMLPath, string ParentID, ref string ReturnActivityID, ref XmlNode WFProcessNode)
		{
			//Declare Local Variables
			string ReturnXml = null;
			XmlDocument doc_RO = null;
			XmlDocument doc_TransitionFilter = null;
			XmlNode Xnode_Actvity = null;
			XmlNode ParentNode = null;
			XmlNodeList Xnodes_Transition = null;
			try
			{
				doc_RO = new XmlDocument();
				doc_TransitionFilter = new XmlDocument();
				//Load RO File
				doc_RO.Load(ROXMLPath);
				WFProcessNode = doc_RO.SelectSingleNode("WORKFLOWPROCESS");
				Xnode_Actvity = WFProcessNode.SelectSingleNode("PROCESS_TRANSITION");
				// The old transition element is removed first, so the imported one below replaces
				// it and is appended as the last child of WORKFLOWPROCESS.
				WFProcessNode.RemoveChild(Xnode_Actvity);
				doc_TransitionFilter.Load(TransitionXMLPath);
				Xnode_Actvity = doc_TransitionFilter.DocumentElement;
				// The clone is taken before any change, so UpdatePredecessors still sees every
				// Operation marker. The transition file itself is never saved.
				XmlNode Xnode_Temp = Xnode_Actvity.Clone();
				// The attribute values must match 'Deleted' or 'New' exactly to be selected, even
				// though the checks below compare them in upper case.
				Xnodes_Transition = Xnode_Actvity.SelectNodes("TRANSITION[@Operation='Deleted' or @Operation='New']");
				if (Xnodes_Transition.Count > 0)
				{
					foreach (XmlNode Node in Xnodes_Transition)
					{
						if (Node.Attributes.GetNamedItem("Operation").InnerText.ToUpper() ==  "DELETED")
						{
							ParentNode = Node.ParentNode;
							ParentNode.RemoveChild(Node);
						} else if (Node.Attributes.GetNamedItem("Operation").InnerText.ToUpper() ==  "NEW") {
							// RemoveAll strips every attribute of a new transition, not only
							// Operation.
							Node.Attributes.RemoveAll();
						}
					}
				}
				// The transition file's root is imported under its own element name, so that
				// file's root is expected to be PROCESS_TRANSITION.
				WFProcessNode.AppendChild(doc_RO.ImportNode(Xnode_Actvity, true));
				doc_RO.Save(ROXMLPath);
				// UpdatePredecessors runs after the save, using the same file path and the
				// untouched clone of the transitions.
				ReturnXml = UpdatePredecessors(Xnode_Temp, ParentID, ROXMLPath);
				return ReturnXml;
			} catch (Exception ex) {
				throw ex;
			}
		}

		#endregion "Deletes,Add/Edit"
	}
}
