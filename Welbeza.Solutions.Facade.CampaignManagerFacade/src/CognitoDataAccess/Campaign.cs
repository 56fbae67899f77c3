/*
 * Wraps the campaign calls of a remote XML web service. Each public method builds an INPUTXML
 * request string by hand, escaping scalar values with SecurityElement.Escape, and sends it through
 * the single service proxy that the constructor sets up for the tenant, with Start and End profile
 * log entries around the call. All methods share one result convention: null means the service
 * reported nothing back as an error, and non-null is either the service's own text or error XML
 * built from a caught exception. Read operations hand their data back through an out parameter,
 * and CreateCampaign reads the new ID from the request string after the service has had it by
 * reference.
 */
using System;
using System.Xml.XPath;
using System.Security;
using System.IO;
using Welbeza.Solutions.Facade.CampaignManagerFacade.Common;
using Welbeza.Solutions.Facade.CommonFacade;

namespace Welbeza.Solutions.Facade.CampaignManagerFacade.CognitoDataAccess
{
    /// <summary>
    /// Every call on an instance goes through the same proxy and the same request header. Both are
    /// set once in the constructor, so a new instance is needed to pick up a different tenant,
    /// session or header.
    /// </summary>
    internal class Campaign : BaseFacade
    {
        private string InstallationDir;
        /// <summary>
        /// Per-tenant service address looked up in the constructor. A null or empty value stops
        /// construction, so it is never empty on a live instance.
        /// </summary>
        private string WebServiceUrl;
        private Manager ManagerObj;
        /// <summary>
        /// Must exist before the proxy is configured, because the proxy's request header is taken
        /// from it.
        /// </summary>
        private Helper HelperObj;
        /// <summary>
        /// Assigned only on the branch where a URL was found; the other branch throws. Any instance
        /// that reaches a method therefore has a non-null proxy with its Url and header already
        /// set.
        /// </summary>
        private Welbeza.WebServices.ALICMService.ALICMService ALICMWebService;

        /// <summary>
        /// Passes the four session values to BaseFacade, then builds the helpers and the proxy.
        /// Unlike the public methods below, nothing here is caught: a settings failure or the
        /// missing-URL exception reaches whoever calls new, and no instance is produced.
        /// </summary>
        public Campaign(string SessionID, string UserID, string TenantName, string CurrentLanguage)
            : base(SessionID, UserID, TenantName, CurrentLanguage)
        {
            InstallationDir = ALSolutionCommon.GetInstallationDir();
            ManagerObj = new Manager(SessionID, UserID, TenantName, CurrentLanguage);
            // Created ahead of the proxy block because GetRequestHeader is called on it there.
            // Moving this line below the if would leave HelperObj null at that point and throw.
            HelperObj = new Helper(SessionID, UserID, TenantName, CurrentLanguage);
            

            // The lookup is keyed by TenantName and the Cognito service name, so two tenants can
            // point the same class at different service addresses.
            WebServiceUrl = Common.Settings.GetCampaignManagerWebserviceUrl(TenantName, Common.Settings.ServiceName.CognitoWebService);

            // String.IsNullOrEmpty treats both a null and an empty setting as missing, so both end
            // in the exception below.
            if (string.IsNullOrEmpty(WebServiceUrl) == false)
            {
                ALICMWebService = new Welbeza.WebServices.ALICMService.ALICMService();
                // The header is attached to the proxy once and then goes out with every service
                // call this instance makes.
                ALICMWebService.ALICMServiceHeaderValue = HelperObj.GetRequestHeader();
                ALICMWebService.Url = WebServiceUrl;
            }
            else
            {
                // Thrown as a plain Exception, so a caller can only catch it by that base type,
                // and no half-configured object is returned.
                throw new Exception("WebService Url Not Found in web configuration xml");
            }
        }

        /// <summary>
        /// Sends a CREATEDATA request for a new campaign. On a null result from the service,
        /// CampaignID is read out of the request string as it stands after the call, and the method
        /// returns null. On any other result, CampaignID stays null and the error text is returned.
        /// CampaignDetails is declared ref, but this method only reads it.
        /// </summary>
        public string CreateCampaign(string CampaignName, string CampaignDescription, string CampaignCode, CampaignManager.CampaignFacade.CampaignIndividualsInclusionRule CampaignIndividualsInclusionRule, string FolderID, ref string CampaignDetails, out string CampaignID)
        {
            XPathDocument doc = null;
            XPathNavigator nav = null;
            string InpuFormatedtXML = null;
            string OutputXml = null;
            // The out parameter has to be assigned on every path. Setting it to null first covers
            // both the service-error branch and the catch block.
            CampaignID = null;

            try
            {
                Logger.WriteProfileLog("CreateCampaign", "Start");

                // Name, description, code and folder are escaped, so a name such as A&B is sent as
                // A&amp;B. SecurityElement.Escape returns null for null input, and concatenating
                // null yields an empty element. TRIGGER, TYPEID and STATUS are fixed at 0, and the
                // three id elements take Helper.CognitoAdminID whatever UserID the constructor
                // received. The inclusion rule goes out as its numeric value via Convert.ToInt16,
                // so a member with underlying value 2 is written as 2; a value outside the Int16
                // range throws OverflowException, which the catch turns into error XML. The string
                // is deliberately left open inside CAMPAIGN.
                InpuFormatedtXML = "<INPUTXML>\r\n\t                            <TRANSACTION>True</TRANSACTION>\r\n\t                            <OPERATION>\r\n\t\t                            <OBJECTNAME>ENTITY</OBJECTNAME>\r\n\t\t                            <METHOD>CREATEDATA</METHOD>\r\n\t\t                            <PARAM Name='INPUTXML'>\r\n\t\t\t                            <CAMPAIGN>\r\n\t\t\t\t                            <NAME>" + SecurityElement.Escape(CampaignName) + "</NAME>\r\n\t\t\t\t                            <DESCRIPTION>" + SecurityElement.Escape(CampaignDescription) + "</DESCRIPTION>\r\n                                            <CODE>" + SecurityElement.Escape(CampaignCode) + "</CODE>\r\n    \t\t\t                            <TRIGGER>0</TRIGGER>\r\n\t\t\t\t                            <RESTRICTIONS>" + Convert.ToString(Convert.ToInt16(CampaignIndividualsInclusionRule)) + "</RESTRICTIONS>\r\n\t\t\t\t                            <CAMPAIGNMANAGERID>" + Helper.CognitoAdminID + "</CAMPAIGNMANAGERID>\r\n\t\t\t\t                            <BUDGETMANAGERID>" + Helper.CognitoAdminID + "</BUDGETMANAGERID>\r\n\t\t\t\t                            <TYPEID>0</TYPEID>\r\n\t\t\t\t                            <FOLDERID>" + SecurityElement.Escape(FolderID) + "</FOLDERID>\r\n\t\t\t\t                            <USERID>" + Helper.CognitoAdminID + "</USERID>\r\n\t\t\t\t                            <STATUS>0</STATUS>";

                // CampaignDetails is appended without escaping. It must already be well-formed XML
                // elements that belong inside CAMPAIGN; a stray angle bracket or ampersand would
                // make the whole request malformed. Null or empty adds nothing.
                if (!string.IsNullOrEmpty(CampaignDetails))
                {
                    InpuFormatedtXML = InpuFormatedtXML + CampaignDetails;
                }

                // Closes CAMPAIGN, PARAM, OPERATION and INPUTXML in reverse order of opening. It
                // must come after the details append; otherwise the details would land outside
                // CAMPAIGN.
                InpuFormatedtXML = InpuFormatedtXML + "</CAMPAIGN>\r\n\t\t                            </PARAM>\r\n\t                            </OPERATION>\r\n                            </INPUTXML>";

                // The request is passed by ref, so the service can replace the string's contents.
                // The null branch below depends on that, because it parses this variable, not the
                // text that was sent.
                OutputXml = ALICMWebService.CreateCampaign(ref InpuFormatedtXML);

                // A null reply is the success case for this service call.
                if (OutputXml == null)
                {
                    // Parses the request variable as it is after the call. The select path is
                    // relative to the root, so INPUTXML must be the document element. If the text
                    // is not well-formed XML, XPathDocument throws XmlException. If no ID element
                    // exists, SelectSingleNode returns null and reading Value throws
                    // NullReferenceException. In both cases the catch below returns error XML and
                    // CampaignID stays null.
                    doc = new XPathDocument(new StringReader(InpuFormatedtXML));
                    nav = doc.CreateNavigator();

                    CampaignID = nav.SelectSingleNode("INPUTXML/OPERATION/PARAM/CAMPAIGN/ID").Value;
                }
                else
                {
                    // Receives the service text and the operation name. Its return value is not
                    // assigned, so the caller gets the service's own text through the return
                    // value.
                    Helper.PrepareErrorXML(OutputXml, "CreateCampaign");
                }
            }
            catch (Exception exp)
            {
                // Any exception from building the string, the service call or the parse replaces
                // OutputXml with error XML. A caller that only tests for null still sees the
                // failure.
                OutputXml = Helper.PrepareExceptionErrorXML(exp, "CreateCampaign");
            }
            finally
            {
                // Runs on every path, so each Start entry is paired with an End entry even when an
                // exception was caught.
                Logger.WriteProfileLog("CreateCampaign", "End");
            }

            return OutputXml;
        }

        /// <summary>
        /// Same request layout as CreateCampaign, with METHOD UPDATEDATA and the campaign ID as the
        /// first child. A null return means success; nothing is read back from the request, and
        /// CampaignDetails is only read here too.
        /// </summary>
        public string UpdateCampaign(string CampaignID, string CampaignName, string CampaignDescription, string CampaignCode, CampaignManager.CampaignFacade.CampaignIndividualsInclusionRule CampaignIndividualsInclusionRule, string FolderID, ref string CampaignDetails)
        {
            // Stays null only if the service call returns null. Every other path sets it to
            // service text or to exception XML.
            string OutputXml = null;
            
            string InpuFormatedtXML = null;
            try
            {
                Logger.WriteProfileLog("UpdateCampaign", "Start");

                // Besides the METHOD value and the leading escaped ID, the fields match
                // CreateCampaign's: TRIGGER, TYPEID and STATUS are sent as 0 again, and the three
                // id elements again carry Helper.CognitoAdminID. A null CampaignID produces an
                // empty ID element rather than an exception at this point.
                InpuFormatedtXML = "<INPUTXML>\r\n\t                            <TRANSACTION>True</TRANSACTION>\r\n\t                            <OPERATION>\r\n\t\t                            <OBJECTNAME>ENTITY</OBJECTNAME>\r\n\t\t                            <METHOD>UPDATEDATA</METHOD>\r\n\t\t                            <PARAM Name='INPUTXML'>\r\n                                        <CAMPAIGN>\r\n                                            <ID>" + SecurityElement.Escape(CampaignID) + "</ID>\r\n                                            <NAME>" + SecurityElement.Escape(CampaignName) + "</NAME>\r\n\t\t\t\t                            <DESCRIPTION>" + SecurityElement.Escape(CampaignDescription) + "</DESCRIPTION>\r\n                                          <CODE>" + SecurityElement.Escape(CampaignCode) + "</CODE>\r\n    \t\t\t                            <TRIGGER>0</TRIGGER>\r\n\t\t\t\t                            <RESTRICTIONS>" + Convert.ToString(Convert.ToInt16(CampaignIndividualsInclusionRule)) + "</RESTRICTIONS>\r\n\t\t\t\t                            <CAMPAIGNMANAGERID>" + Helper.CognitoAdminID + "</CAMPAIGNMANAGERID>\r\n\t\t\t\t                            <BUDGETMANAGERID>" + Helper.CognitoAdminID + "</BUDGETMANAGERID>\r\n\t\t\t\t                            <TYPEID>0</TYPEID>\r\n\t\t\t\t                            <FOLDERID>" + SecurityElement.Escape(FolderID) + "</FOLDERID>\r\n\t\t\t\t                            <USERID>" + Helper.CognitoAdminID + "</USERID>\r\n\t\t\t\t                            <STATUS>0</STATUS>";

                // Raw append, same precondition as in CreateCampaign: the text must be valid child
                // elements of CAMPAIGN; null or empty is skipped.
                if (!string.IsNullOrEmpty(CampaignDetails))
                {
                    InpuFormatedtXML = InpuFormatedtXML + CampaignDetails;
                }

                // Closing tags must follow the details append so the details stay inside CAMPAIGN.
                InpuFormatedtXML = InpuFormatedtXML + "</CAMPAIGN>\r\n                                    </PARAM>\r\n\t                            </OPERATION>\r\n                            </INPUTXML>";
                
                // The request goes by ref, as the service signature requires. Any change the
                // service makes to it is ignored by this method.
                OutputXml = ALICMWebService.UpdateCampaign(ref InpuFormatedtXML);

                // Only a non-null reply goes to the error helper; the reply itself is what the
                // method returns.
                if (OutputXml != null)
                {
                    Helper.PrepareErrorXML(OutputXml, "UpdateCampaign");
                }

            }
            catch (Exception exp)
            {
                // An exception anywhere above, including an overflowing enum conversion, becomes
                // the returned error XML.
                OutputXml = Helper.PrepareExceptionErrorXML(exp, "UpdateCampaign");
            }
            finally
            {
                Logger.WriteProfileLog("UpdateCampaign", "End");
            }

            return OutputXml;
        }

        /// <summary>
        /// Sends a DELETEDATA request for one campaign. DeleteHistory is sent as a flag, and the
        /// result follows the null-on-success convention.
        /// </summary>
        public string DeleteCampaign(string CampaignID, bool DeleteHistory)
        {
            string InpuFormatedtXML = null;
            string OutputXml = null;
            try
            {
                Logger.WriteProfileLog("DeleteCampaign", "Start");

                // Convert.ToInt16 on a bool gives 1 for true and 0 for false, so DELETEHISTORY is
                // always the digit 1 or 0. The ID is escaped; a null ID yields an empty element.
                InpuFormatedtXML = "<INPUTXML>\r\n                                <TRANSACTION>True</TRANSACTION>\r\n                                <OPERATION>\r\n\t                                <OBJECTNAME>ENTITY</OBJECTNAME>\r\n\t                                <METHOD>DELETEDATA</METHOD>\r\n\t                                <PARAM Name='INPUTXML'>\r\n\t\t                                <CAMPAIGN>\r\n\t\t\t                                <ID>" + SecurityElement.Escape(CampaignID) + "</ID>\r\n                                            <DELETEHISTORY>" + Convert.ToString(Convert.ToInt16(DeleteHistory)) + "</DELETEHISTORY>\r\n\t\t                                </CAMPAIGN>\r\n\t                                </PARAM>\r\n                                </OPERATION>\r\n                            </INPUTXML>";

                // The request is passed by ref; its value after the call is not used.
                OutputXml = ALICMWebService.DeleteCampaign(ref InpuFormatedtXML);

                if (OutputXml != null)
                {
                    // Only a non-null reply reaches the helper; that same reply is returned
                    // unchanged.
                    Helper.PrepareErrorXML(OutputXml, "DeleteCampaign");
                }
            }
            catch (Exception exp)
            {
                // An exception, for example from the proxy or network, becomes the returned error
                // XML.
                OutputXml = Helper.PrepareExceptionErrorXML(exp, "DeleteCampaign");
            }
            finally
            {
                Logger.WriteProfileLog("DeleteCampaign", "End");
            }

            return OutputXml;
        }

        /// <summary>
        /// Builds an UPDATEDATA request that carries only the ID and APPROVALCYCLE set to 0, and
        /// sends it through the proxy's CancelCampaign method, not UpdateCampaign. Null return
        /// means success.
        /// </summary>
        public string CancelCampaign(string CampaignID)
        {
            string InpuFormatedtXML = null;
            string OutputXml = null;
            try
            {
                Logger.WriteProfileLog("CancelCampaign", "Start");

                // Unlike UpdateCampaign, no name, description or other campaign fields are sent;
                // the request has exactly two children under CAMPAIGN.
                InpuFormatedtXML = "<INPUTXML>\r\n                                <TRANSACTION>True</TRANSACTION>\r\n                                <OPERATION>\r\n\t                                <OBJECTNAME>ENTITY</OBJECTNAME>\r\n\t                                <METHOD>UPDATEDATA</METHOD>\r\n\t                                <PARAM Name='INPUTXML'>\r\n\t\t                                <CAMPAIGN>\r\n\t\t\t                                <ID>" + SecurityElement.Escape(CampaignID) + "</ID>\r\n                                            <APPROVALCYCLE>0</APPROVALCYCLE>\r\n\t\t                                </CAMPAIGN>\r\n\t                                </PARAM>\r\n                                </OPERATION>\r\n                            </INPUTXML>";

                // The request goes by ref; the service's copy of it is not read afterwards.
                OutputXml = ALICMWebService.CancelCampaign(ref InpuFormatedtXML);

                if (OutputXml != null)
                {
                    // A non-null reply is the failure case and is returned to the caller as is.
                    Helper.PrepareErrorXML(OutputXml, "CancelCampaign");
                }
            }
            catch (Exception exp)
            {
                // Exceptions are folded into the returned error XML, so this method does not throw
                // for service or network failures.
                OutputXml = Helper.PrepareExceptionErrorXML(exp, "CancelCampaign");
            }
            finally
            {
                Logger.WriteProfileLog("CancelCampaign", "End");
            }

            return OutputXml;
        }

        /// <summary>
        /// Read operation: the campaign data arrives in the out parameter OutputXml, while the
        /// return value carries only errors, null meaning none. Callers should check the return
        /// value before trusting OutputXml.
        /// </summary>
        public string GetCampaignByID(string CampaignID, out string OutputXml)
        {
            string InpuFormatedtXML = null;
            string XmlString = null;

            // Assigned before the try so the out parameter has a value on every path, including
            // when building the request throws before the service is reached.
            OutputXml = null;
            try
            {
                Logger.WriteProfileLog("GetCampaignByID", "Start");

                // The request contains only the escaped ID under CAMPAIGN with METHOD GETDATA.
                // Several analytics methods below send this same shape to other service methods.
                InpuFormatedtXML = "<INPUTXML>\r\n                                <TRANSACTION>True</TRANSACTION>\r\n                                <OPERATION>\r\n                                    <OBJECTNAME>ENTITY</OBJECTNAME>\r\n                                    <METHOD>GETDATA</METHOD>\r\n                                    <PARAM Name='INPUTXML'>\r\n\t                                    <CAMPAIGN>\r\n\t\t                                    <ID>" + SecurityElement.Escape(CampaignID) + "</ID>\r\n\t                                    </CAMPAIGN>\r\n                                    </PARAM>\r\n                                </OPERATION>\r\n                            </INPUTXML>";

                // The proxy writes the campaign data straight into the caller's OutputXml through
                // the out argument and returns its error text separately.
                XmlString = ALICMWebService.GetCampaignByID(ref InpuFormatedtXML, out OutputXml);

                if (XmlString != null)
                {
                    // Reached only when the service returned error text; the data in OutputXml is
                    // then left as the service set it.
                    Helper.PrepareErrorXML(XmlString, "GetCampaignByID");
                }
            }
            catch (Exception exp)
            {
                // OutputXml is not cleared here, so after an exception the return value is the
                // only dependable signal.
                XmlString = Helper.PrepareExceptionErrorXML(exp, "GetCampaignByID");
            }
            finally
            {
                Logger.WriteProfileLog("GetCampaignByID", "End");
            }

            return XmlString;
        }

        /// <summary>
        /// Reads several campaigns in one call. The whole CampaignIDList string is placed in a
        /// single ID element; no splitting or per-item checking happens here, so the list must
        /// already be in whatever form the service accepts.
        /// </summary>
        public string GetCampaignListByIDs(string CampaignIDList, out string OutputXml)
        {
            string InpuFormatedtXML = null;
            string XmlString = null;

            // Set before the try so the out value is defined even if escaping or concatenation
            // throws.
            OutputXml = null;
            try
            {
                Logger.WriteProfileLog("GetCampaignListByIDs", "Start");

                // The list is escaped as one value, so any separator characters in it pass through
                // unchanged unless they are XML special characters.
                InpuFormatedtXML = "<INPUTXML>\r\n                                <TRANSACTION>True</TRANSACTION>\r\n                                <OPERATION>\r\n                                    <OBJECTNAME>ENTITY</OBJECTNAME>\r\n                                    <METHOD>GETDATA</METHOD>\r\n                                    <PARAM Name='INPUTXML'>\r\n\t                                    <CAMPAIGN>\r\n\t\t                                    <ID>" + SecurityElement.Escape(CampaignIDList) + "</ID>\r\n\t                                    </CAMPAIGN>\r\n                                    </PARAM>\r\n                                </OPERATION>\r\n                            </INPUTXML>";

                // The result list arrives in OutputXml; the return value carries errors only.
                XmlString = ALICMWebService.GetCampaignListByIDs(ref InpuFormatedtXML, out OutputXml);

                if (XmlString != null)
                {
                    Helper.PrepareErrorXML(XmlString, "GetCampaignListByIDs");
                }
            }
            catch (Exception exp)
            {
                // Exception text replaces the return value; OutputXml keeps whatever value it
                // already had.
                XmlString = Helper.PrepareExceptionErrorXML(exp, "GetCampaignListByIDs");
            }
            finally
            {
                Logger.WriteProfileLog("GetCampaignListByIDs", "End");
            }

            return XmlString;
        }

        /// <summary>
        /// Lists campaigns under one parent folder, capped by MaxCount. Data comes back in
        /// OutputXml; the return value is null on success.
        /// </summary>
        public string GetCampaignList(string CampaignParentFolderID, int MaxCount, out string OutputXml)
        {
            string InpuFormatedtXML = null;
            string XmlString = null;

            // Defined up front so the out parameter is assigned even if the request cannot be
            // built.
            OutputXml = null;
            try
            {
                Logger.WriteProfileLog("GetCampaignList", "Start");

                // Negative counts are clamped, so -5 is sent as 0. Any non-negative value,
                // including 0, is sent unchanged; what 0 means is left to the service.
                if (MaxCount < 0)
                {
                    MaxCount = 0;
                }

                // MaxCount is written with int.ToString, so 25 is sent as 25; the folder ID is
                // escaped and becomes an empty element when null.
                InpuFormatedtXML = "<INPUTXML>\r\n                                <TRANSACTION>True</TRANSACTION>\r\n                                <OPERATION>\r\n                                    <OBJECTNAME>ENTITY</OBJECTNAME>\r\n                                    <METHOD>GETDATA</METHOD>\r\n                                    <PARAM Name='INPUTXML'>\r\n                                        <CAMPAIGN>\r\n                                            <FOLDERID>" + SecurityElement.Escape(CampaignParentFolderID) + "</FOLDERID>\r\n                                            <MAXIMUM>" + MaxCount.ToString() + "</MAXIMUM>\r\n                                        </CAMPAIGN>\r\n                                    </PARAM>\r\n                                 </OPERATION>\r\n                            </INPUTXML>";

                // The folder's campaigns arrive through the out argument.
                XmlString = ALICMWebService.GetCampaignList(ref InpuFormatedtXML, out OutputXml);

                if (XmlString != null)
                {
                    Helper.PrepareErrorXML(XmlString, "GetCampaignList");
                }
            }
            catch (Exception exp)
            {
                // Any failure, including a proxy exception, becomes the returned error XML.
                XmlString = Helper.PrepareExceptionErrorXML(exp, "GetCampaignList");
            }
            finally
            {
                Logger.WriteProfileLog("GetCampaignList", "End");
            }

            return XmlString;

        }

        /// <summary>
        /// Sends a schedule for one campaign as a CREATEDATA request. ScheduleType and
        /// ScheduleCycle go out as numbers, Weekdays is reduced to a seven-character mask,
        /// StartDateTime gives both a start date and a start time, and EndtDate gives only a date.
        /// Service data comes back in OutputXml.
        /// </summary>
        public string ScheduleCampaign(string CampaignID, CampaignManager.CampaignFacade.CampaignScheduleType ScheduleType, CampaignManager.CampaignFacade.CampaignScheduleCycle ScheduleCycle, long RunFrequency, string Weekdays, DateTime StartDateTime, DateTime EndtDate, out string OutputXml)
        {
            string InpuFormatedtXML = null;
            string XMLString = null;
            
            // Fixes the mask order: position one is SUNDAY and position seven is SATURDAY.
            // Reordering this array changes the meaning of every mask sent.
            string[] WeekdayArray = { "SUNDAY", "MONDAY", "TUESDAY", "WEDNESDAY", "THURSDAY", "FRIDAY", "SATURDAY" };
            // Starts empty and gains exactly one character per array entry, so a non-null Weekdays
            // always produces seven characters.
            string FormattedWeekdays = "";

            OutputXml = null;
            try
            {
                Logger.WriteProfileLog("ScheduleCampaign", "Start");

                // A null Weekdays is sent as all zeros; an empty string also ends up as all zeros
                // through the loop, because it contains no day name.
                if (Weekdays == null)
                {
                    FormattedWeekdays = "0000000";
                }
                else
                {
                    // Upper-casing makes matching case-insensitive for the English names, so
                    // monday and Monday both match MONDAY.
                    Weekdays = Weekdays.ToUpper();
                    foreach (string WeekName in WeekdayArray)
                    {
                        // Matching is by substring over full day names, so "Monday, friday"
                        // becomes "0100010", a repeated day still sets a single position, and
                        // abbreviations such as "Mon" set nothing. Separators in the input are
                        // irrelevant.
                        if (Weekdays.Contains(WeekName))
                        {
                            FormattedWeekdays = FormattedWeekdays + "1";
                        }
                        else
                        {
                            FormattedWeekdays = FormattedWeekdays + "0";
                        }
                    }
                }

                // Both enums pass through Convert.ToInt16, so an underlying value outside the
                // Int16 range throws OverflowException and ends in the catch. RunFrequency is
                // written as plain digits. Dates use the dd-MMM-yyyy pattern, whose month
                // abbreviation follows the current culture. STARTTIME uses 24-hour HH:mm, so
                // 14:30:59 is sent as 14:30 and the seconds are dropped; EndtDate's time of day is
                // not sent at all. WEEKDAYS needs no escaping because it holds only 0 and 1.
                InpuFormatedtXML = "<INPUTXML>\r\n\t                            <TRANSACTION>True</TRANSACTION>\r\n\t                            <OPERATION>\r\n\t\t                            <OBJECTNAME>ENTITY</OBJECTNAME>\r\n\t\t                            <METHOD>CREATEDATA</METHOD>\r\n\t\t                            <PARAM Name='INPUTXML'>\r\n\t\t\t                            <CAMPAIGN>\r\n\t\t\t\t                            <ID>" + SecurityElement.Escape(CampaignID) + "</ID>\r\n\t\t\t\t                            <USERID>" + Helper.CognitoAdminID + "</USERID>\r\n                                            <SCHEDULETYPE>" + Convert.ToString(Convert.ToInt16(ScheduleType)) + "</SCHEDULETYPE>\r\n                                            <SCHEDULEINTERVAL>" + Convert.ToString(Convert.ToInt16(ScheduleCycle)) + "</SCHEDULEINTERVAL>\r\n                                            <SCHEDULEFREQUENCY>" + RunFrequency.ToString() + "</SCHEDULEFREQUENCY>\r\n\t\t\t\t                            <STARTDATE>" + StartDateTime.ToString("dd-MMM-yyyy") + "</STARTDATE>\r\n                                            <ENDDATE>" + EndtDate.ToString("dd-MMM-yyyy") + "</ENDDATE>\r\n\t\t\t\t                            <STARTTIME>" + StartDateTime.ToString("HH:mm") + "</STARTTIME>\r\n                                            <WEEKDAYS>" + FormattedWeekdays + "</WEEKDAYS>\r\n\t\t\t                            </CAMPAIGN>\r\n\t\t                            </PARAM>\r\n\t                            </OPERATION>\r\n                            </INPUTXML>";

                // Any reply data is written into the caller's OutputXml; the return value signals
                // errors.
                XMLString = ALICMWebService.ScheduleCampaign(ref InpuFormatedtXML, out OutputXml);

                if (XMLString != null)
                {
                    // A non-null reply marks failure and is returned as is.
                    Helper.PrepareErrorXML(XMLString, "ScheduleCampaign");
                }
            }
            catch (Exception exp)
            {
                // Covers conversion overflow, formatting and service failures alike by returning
                // error XML.
                XMLString = Helper.PrepareExceptionErrorXML(exp, "ScheduleCampaign");
            }
            finally
            {
                Logger.WriteProfileLog("ScheduleCampaign", "End");
            }

            return XMLString;
        }

        /// <summary>
        /// Fetches the execution tasks of one campaign for a given approval cycle. Data comes back
        /// in OutputXml, and null is returned when no error is reported.
        /// </summary>
        public string GetCampaignExecutionTaskList(string CampaignID, string ApprovalCycleNumber, out string OutputXml)
        {
            string InpuFormatedtXML = null;
            string XMLString = null;

            OutputXml = null;
            try
            {
                Logger.WriteProfileLog("GetCampaignExecutionTaskList", "Start");

                // ApprovalCycleNumber is a string and is only escaped, not parsed, so non-numeric
                // text reaches the service unchanged; a null value becomes an empty element.
                InpuFormatedtXML = "<INPUTXML>\r\n                                <TRANSACTION>True</TRANSACTION>\r\n                                <OPERATION>\r\n\t                                <OBJECTNAME>ENTITY</OBJECTNAME>\r\n\t                                <METHOD>GETDATA</METHOD>\r\n\t                                <PARAM Name='INPUTXML'>\r\n\t\t                                <CAMPAIGN>\r\n\t\t\t                                <ID>" + SecurityElement.Escape(CampaignID) + "</ID>\r\n                                        \t<APPROVALCYCLENUMBER>" + SecurityElement.Escape(ApprovalCycleNumber) + "</APPROVALCYCLENUMBER>\r\n\t\t                                </CAMPAIGN>\r\n\t                                </PARAM>\r\n                                </OPERATION>\r\n                            </INPUTXML>";

                // The task list arrives through the out argument.
                XMLString = ALICMWebService.GetCampaignExecutionTaskList(ref InpuFormatedtXML, out OutputXml);

                if (XMLString != null)
                {
                    Helper.PrepareErrorXML(XMLString, "GetCampaignExecutionTaskList");
                }
            }
            catch (Exception exp)
            {
                // Exceptions become the returned error XML and OutputXml is left as it was.
                XMLString = Helper.PrepareExceptionErrorXML(exp, "GetCampaignExecutionTaskList");
            }
            finally
            {
                Logger.WriteProfileLog("GetCampaignExecutionTaskList", "End");
            }

            return XMLString;
        }

        /// <summary>
        /// Passes Key straight to the service's GetPath without building any request XML. It
        /// returns whatever the service returns, without the null check or error helper used
        /// elsewhere, and the path comes back through CognitoTreatmentContentPath.
        /// </summary>
        public string GetFolderPath(string Key, out string CognitoTreatmentContentPath)
        {
            string OutputXml = null;
            // Out parameters must be assigned before any return. Setting it to null covers the
            // exception path, where no path comes back from the service.
            CognitoTreatmentContentPath = null;
            try
            {
                Logger.WriteProfileLog("GetFolderPath", "Start");

                // Both the path and the service's reply text come straight from the proxy.
                OutputXml = ALICMWebService.GetPath(Key, out CognitoTreatmentContentPath);
                
                 // Returning inside the try still runs the finally block, so the End entry is
                 // written before the value reaches the caller.
                 return OutputXml;
            }
            catch (Exception exp)
            {
                 // On an exception the method returns error XML, and the path out parameter stays
                 // null unless the proxy had already set it.
                 return Helper.PrepareExceptionErrorXML(exp, "GetFolderPath");
            }
            finally
            {
                Logger.WriteProfileLog("GetFolderPath", "End");
            }
            
        }

       
        /// <summary>
        /// Uses the same ID-only GETDATA request as GetCampaignByID. ExcludeUnsubscribed is not
        /// written into the XML; it is passed to the service as a separate argument. Dashboard data
        /// arrives in OutputXml.
        /// </summary>
        public string GetCampaignAnalyticalDashboardData(string CampaignID, bool ExcludeUnsubscribed, out string OutputXml)
        {
            string InpuFormatedtXML = null;
            string XmlString = null;

            // Set before the try so the out parameter is defined on every path.
            OutputXml = null;
            try
            {
                Logger.WriteProfileLog("GetCampaignAnalyticalDashboardData", "Start");

                InpuFormatedtXML = "<INPUTXML>\r\n                                <TRANSACTION>True</TRANSACTION>\r\n                                <OPERATION>\r\n                                    <OBJECTNAME>ENTITY</OBJECTNAME>\r\n                                    <METHOD>GETDATA</METHOD>\r\n                                    <PARAM Name='INPUTXML'>\r\n\t                                    <CAMPAIGN>\r\n\t\t                                    <ID>" + SecurityElement.Escape(CampaignID) + "</ID>\r\n\t                                    </CAMPAIGN>\r\n                                    </PARAM>\r\n                                </OPERATION>\r\n                            </INPUTXML>";

                // The bool travels as a call argument, so its encoding is up to the proxy rather
                // than this string.
                XmlString = ALICMWebService.GetCampaignAnalyticalDashboardData(ref InpuFormatedtXML, ExcludeUnsubscribed, out OutputXml);

                if (XmlString != null)
                {
                    Helper.PrepareErrorXML(XmlString, "GetCampaignAnalyticalDashboardData");
                }
            }
            catch (Exception exp)
            {
                // Exceptions are returned as error XML, while OutputXml keeps its earlier value.
                XmlString = Helper.PrepareExceptionErrorXML(exp, "GetCampaignAnalyticalDashboardData");
            }
            finally
            {
                Logger.WriteProfileLog("GetCampaignAnalyticalDashboardData", "End");
            }

            return XmlString;
        }

        /// <summary>
        /// Same request and flag handling as the dashboard method, sent to the per-segment analysis
        /// service method; results arrive in OutputXml.
        /// </summary>
        public string GetCampaignAnalysisDataBySegment(string CampaignID, bool ExcludeUnsubscribed, out string OutputXml)
        {
            string InpuFormatedtXML = null;
            string XmlString = null;

            OutputXml = null;
            try
            {
                Logger.WriteProfileLog("GetCampaignAnalysisDataBySegment", "Start");

                InpuFormatedtXML = "<INPUTXML>\r\n                                <TRANSACTION>True</TRANSACTION>\r\n                                <OPERATION>\r\n                                    <OBJECTNAME>ENTITY</OBJECTNAME>\r\n                                    <METHOD>GETDATA</METHOD>\r\n                                    <PARAM Name='INPUTXML'>\r\n\t                                    <CAMPAIGN>\r\n\t\t                                    <ID>" + SecurityElement.Escape(CampaignID) + "</ID>\r\n\t                                    </CAMPAIGN>\r\n                                    </PARAM>\r\n                                </OPERATION>\r\n                            </INPUTXML>";

                // ExcludeUnsubscribed goes alongside the request, not inside it.
                XmlString = ALICMWebService.GetCampaignAnalysisDataBySegment(ref InpuFormatedtXML, ExcludeUnsubscribed, out OutputXml);

                if (XmlString != null)
                {
                    Helper.PrepareErrorXML(XmlString, "GetCampaignAnalysisDataBySegment");
                }
            }
            catch (Exception exp)
            {
                // Any exception becomes the returned error XML.
                XmlString = Helper.PrepareExceptionErrorXML(exp, "GetCampaignAnalysisDataBySegment");
            }
            finally
            {
                Logger.WriteProfileLog("GetCampaignAnalysisDataBySegment", "End");
            }

            return XmlString;
        }

        /// <summary>
        /// Sends the ID-only request and receives the unsubscribe reason details in OutputXml. This
        /// method takes no exclusion flag.
        /// </summary>
        public string GetCampaignUnsubscribeResonsDetails(string CampaignID, out string OutputXml)
        {
            string InpuFormatedtXML = null;
            string XmlString = null;

            OutputXml = null;
            try
            {
                Logger.WriteProfileLog("GetCampaignUnsubscribeResonsDetails", "Start");

                InpuFormatedtXML = "<INPUTXML>\r\n                                <TRANSACTION>True</TRANSACTION>\r\n                                <OPERATION>\r\n                                    <OBJECTNAME>ENTITY</OBJECTNAME>\r\n                                    <METHOD>GETDATA</METHOD>\r\n                                    <PARAM Name='INPUTXML'>\r\n\t                                    <CAMPAIGN>\r\n\t\t                                    <ID>" + SecurityElement.Escape(CampaignID) + "</ID>\r\n\t                                    </CAMPAIGN>\r\n                                    </PARAM>\r\n                                </OPERATION>\r\n                            </INPUTXML>";

                // Service method names, including this one, must match the proxy exactly, so they
                // are kept as spelled.
                XmlString = ALICMWebService.GetCampaignUnsubscribeResonsDetails(ref InpuFormatedtXML, out OutputXml);

                if (XmlString != null)
                {
                    Helper.PrepareErrorXML(XmlString, "GetCampaignUnsubscribeResonsDetails");
                }
            }
            catch (Exception exp)
            {
                // Exceptions are folded into the returned error XML.
                XmlString = Helper.PrepareExceptionErrorXML(exp, "GetCampaignUnsubscribeResonsDetails");
            }
            finally
            {
                Logger.WriteProfileLog("GetCampaignUnsubscribeResonsDetails", "End");
            }

            return XmlString;
        }

        
        /// <summary>
        /// Same ID-only request plus a separate ExcludeUnsubscribed argument, aimed at the URL
        /// click and domain details service method.
        /// </summary>
        public string GetCampaignURLClicksAndDomainDetails(string CampaignID, bool ExcludeUnsubscribed, out string OutputXml)
        {
            string InpuFormatedtXML = null;
            string XmlString = null;

            OutputXml = null;
            try
            {
                Logger.WriteProfileLog("GetCampaignURLClicksAndDomainDetails", "Start");

                InpuFormatedtXML = "<INPUTXML>\r\n                                <TRANSACTION>True</TRANSACTION>\r\n                                <OPERATION>\r\n                                    <OBJECTNAME>ENTITY</OBJECTNAME>\r\n                                    <METHOD>GETDATA</METHOD>\r\n                                    <PARAM Name='INPUTXML'>\r\n\t                                    <CAMPAIGN>\r\n\t\t                                    <ID>" + SecurityElement.Escape(CampaignID) + "</ID>\r\n\t                                    </CAMPAIGN>\r\n                                    </PARAM>\r\n                                </OPERATION>\r\n                            </INPUTXML>";

                // The flag is passed to the proxy directly, and click and domain data arrive
                // through the out argument.
                XmlString = ALICMWebService.GetCampaignURLClicksAndDomainDetails(ref InpuFormatedtXML, ExcludeUnsubscribed, out OutputXml);

                if (XmlString != null)
                {
                    Helper.PrepareErrorXML(XmlString, "GetCampaignURLClicksAndDomainDetails");
                }
            }
            catch (Exception exp)
            {
                // Any exception becomes the returned error XML.
                XmlString = Helper.PrepareExceptionErrorXML(exp, "GetCampaignURLClicksAndDomainDetails");
            }
            finally
            {
                Logger.WriteProfileLog("GetCampaignURLClicksAndDomainDetails", "End");
            }

            return XmlString;
        }

        /// <summary>
        /// Per-treatment sent counts: the request carries the campaign ID, the treatment ID and the
        /// segment ID, each escaped. Data comes back in OutputXml.
        /// </summary>
        public string GetCampaignEmailSentByTreatment(string CampaignID, string TreatmentID, string CampaignSegmentID, out string OutputXml)
        {
            string InpuFormatedtXML = null;
            string XmlString = null;

            OutputXml = null;
            try
            {
                Logger.WriteProfileLog("GetCampaignEmailSentByTreatment", "Start");

                // The segment element is sent as CAMPAIGNTREAMENTSEGMENTID, exactly as spelled
                // here; renaming it would change the request the service receives. The same
                // three-element shape is reused by the open, not-open, unsubscribe, link-click and
                // FTF methods below.
                InpuFormatedtXML = "<INPUTXML>\r\n                                <TRANSACTION>True</TRANSACTION>\r\n                                <OPERATION>\r\n                                    <OBJECTNAME>ENTITY</OBJECTNAME>\r\n                                    <METHOD>GETDATA</METHOD>\r\n                                    <PARAM Name='INPUTXML'>\r\n\t                                    <CAMPAIGN>\r\n\t\t                                    <ID>" + SecurityElement.Escape(CampaignID) + "</ID>\r\n                                            <TREATMENTID>" + SecurityElement.Escape(TreatmentID) + "</TREATMENTID>\r\n                                            <CAMPAIGNTREAMENTSEGMENTID>" + SecurityElement.Escape(CampaignSegmentID) + "</CAMPAIGNTREAMENTSEGMENTID>\r\n\t                                    </CAMPAIGN>\r\n                                    </PARAM>\r\n                                </OPERATION>\r\n                            </INPUTXML>";

                // Sent-email data arrives through the out argument.
                XmlString = ALICMWebService.GetCampaignEmailSentByTreatment(ref InpuFormatedtXML, out OutputXml);

                if (XmlString != null)
                {
                    Helper.PrepareErrorXML(XmlString, "GetCampaignEmailSentByTreatment");
                }
            }
            catch (Exception exp)
            {
                // Exceptions become the returned error XML.
                XmlString = Helper.PrepareExceptionErrorXML(exp, "GetCampaignEmailSentByTreatment");
            }
            finally
            {
                Logger.WriteProfileLog("GetCampaignEmailSentByTreatment", "End");
            }

            return XmlString;
        }

        /// <summary>
        /// Same three-identifier request as the sent-count method, routed to the email-open service
        /// method.
        /// </summary>
        public string GetCampaignEmailOpenByTreatment(string CampaignID, string TreatmentID, string CampaignSegmentID, out string OutputXml)
        {
            string InpuFormatedtXML = null;
            string XmlString = null;

            OutputXml = null;
            try
            {
                Logger.WriteProfileLog("GetCampaignEmailOpenByTreatment", "Start");

                InpuFormatedtXML = "<INPUTXML>\r\n                                <TRANSACTION>True</TRANSACTION>\r\n                                <OPERATION>\r\n                                    <OBJECTNAME>ENTITY</OBJECTNAME>\r\n                                    <METHOD>GETDATA</METHOD>\r\n                                    <PARAM Name='INPUTXML'>\r\n\t                                    <CAMPAIGN>\r\n\t\t                                    <ID>" + SecurityElement.Escape(CampaignID) + "</ID>\r\n                                            <TREATMENTID>" + SecurityElement.Escape(TreatmentID) + "</TREATMENTID>\r\n                                            <CAMPAIGNTREAMENTSEGMENTID>" + SecurityElement.Escape(CampaignSegmentID) + "</CAMPAIGNTREAMENTSEGMENTID>\r\n\t                                    </CAMPAIGN>\r\n                                    </PARAM>\r\n                                </OPERATION>\r\n                            </INPUTXML>";

                // Open data arrives through the out argument.
                XmlString = ALICMWebService.GetCampaignEmailOpenByTreatment(ref InpuFormatedtXML, out OutputXml);

                if (XmlString != null)
                {
                    Helper.PrepareErrorXML(XmlString, "GetCampaignEmailOpenByTreatment");
                }
            }
            catch (Exception exp)
            {
                // Any failure becomes the returned error XML.
                XmlString = Helper.PrepareExceptionErrorXML(exp, "GetCampaignEmailOpenByTreatment");
            }
            finally
            {
                Logger.WriteProfileLog("GetCampaignEmailOpenByTreatment", "End");
            }

            return XmlString;
        }

        /// <summary>
        /// Same request shape, routed to the not-opened service method.
        /// </summary>
        public string GetCampaignEmailNotOpenByTreatment(string CampaignID, string TreatmentID, string CampaignSegmentID, out string OutputXml)
        {
            string InpuFormatedtXML = null;
            string XmlString = null;

            OutputXml = null;
            try
            {
                Logger.WriteProfileLog("GetCampaignEmailNotOpenByTreatment", "Start");

                InpuFormatedtXML = "<INPUTXML>\r\n                                <TRANSACTION>True</TRANSACTION>\r\n                                <OPERATION>\r\n                                    <OBJECTNAME>ENTITY</OBJECTNAME>\r\n                                    <METHOD>GETDATA</METHOD>\r\n                                    <PARAM Name='INPUTXML'>\r\n\t                                    <CAMPAIGN>\r\n\t\t                                    <ID>" + SecurityElement.Escape(CampaignID) + "</ID>\r\n                                            <TREATMENTID>" + SecurityElement.Escape(TreatmentID) + "</TREATMENTID>\r\n                                            <CAMPAIGNTREAMENTSEGMENTID>" + SecurityElement.Escape(CampaignSegmentID) + "</CAMPAIGNTREAMENTSEGMENTID>\r\n\t                                    </CAMPAIGN>\r\n                                    </PARAM>\r\n                                </OPERATION>\r\n                            </INPUTXML>";

                // Not-opened data arrives through the out argument.
                XmlString = ALICMWebService.GetCampaignEmailNotOpenByTreatment(ref InpuFormatedtXML, out OutputXml);

                if (XmlString != null)
                {
                    Helper.PrepareErrorXML(XmlString, "GetCampaignEmailNotOpenByTreatment");
                }
            }
            catch (Exception exp)
            {
                // Failures are returned as error XML.
                XmlString = Helper.PrepareExceptionErrorXML(exp, "GetCampaignEmailNotOpenByTreatment");
            }
            finally
            {
                Logger.WriteProfileLog("GetCampaignEmailNotOpenByTreatment", "End");
            }

            return XmlString;
        }

        /// <summary>
        /// Adds a GETRESULTBYBOUNCECATEGORY flag to the three-identifier request. Bounce data comes
        /// back in OutputXml.
        /// </summary>
        public string GetCampaignEmailBounceByTreatment(string CampaignID, string TreatmentID, string CampaignSegmentID, bool GetResultByBounceCategory, out string OutputXml)
        {
            string InpuFormatedtXML = null;
            string XmlString = null;

            OutputXml = null;
            try
            {
                Logger.WriteProfileLog("GetCampaignEmailBounceByTreatment", "Start");

                // bool.ToString writes True or False, unlike DeleteCampaign, where the flag
                // becomes 1 or 0. Changing one to match the other changes what the service
                // receives.
                InpuFormatedtXML = "<INPUTXML>\r\n                                <TRANSACTION>True</TRANSACTION>\r\n                                <OPERATION>\r\n                                    <OBJECTNAME>ENTITY</OBJECTNAME>\r\n                                    <METHOD>GETDATA</METHOD>\r\n                                    <PARAM Name='INPUTXML'>\r\n\t                                    <CAMPAIGN>\r\n\t\t                                    <ID>" + SecurityElement.Escape(CampaignID) + "</ID>\r\n                                            <TREATMENTID>" + SecurityElement.Escape(TreatmentID) + "</TREATMENTID>\r\n                                            <CAMPAIGNTREAMENTSEGMENTID>" + SecurityElement.Escape(CampaignSegmentID) + "</CAMPAIGNTREAMENTSEGMENTID>\r\n                                            <GETRESULTBYBOUNCECATEGORY>" + GetResultByBounceCategory.ToString() + "</GETRESULTBYBOUNCECATEGORY>\r\n\t                                    </CAMPAIGN>\r\n                                    </PARAM>\r\n                                </OPERATION>\r\n                            </INPUTXML>";

                // Bounce data arrives through the out argument.
                XmlString = ALICMWebService.GetCampaignEmailBounceByTreatment(ref InpuFormatedtXML, out OutputXml);

                if (XmlString != null)
                {
                    Helper.PrepareErrorXML(XmlString, "GetCampaignEmailBounceByTreatment");
                }
            }
            catch (Exception exp)
            {
                // Exceptions become the returned error XML.
                XmlString = Helper.PrepareExceptionErrorXML(exp, "GetCampaignEmailBounceByTreatment");
            }
            finally
            {
                Logger.WriteProfileLog("GetCampaignEmailBounceByTreatment", "End");
            }

            return XmlString;
        }

        /// <summary>
        /// Bounce data for one email domain within a campaign. The domain name is escaped and sent
        /// next to the campaign ID.
        /// </summary>
        public string GetCampaignEmailBounceByDomainName(string CampaignID, string EmailDomainName, out string OutputXml)
        {
            string InpuFormatedtXML = null;
            string XmlString = null;

            OutputXml = null;
            try
            {
                Logger.WriteProfileLog("GetCampaignEmailBounceByDomainName", "Start");

                // A null domain name escapes to null and is sent as an empty EMAILDOMAINNAME
                // element.
                InpuFormatedtXML = "<INPUTXML>\r\n                                <TRANSACTION>True</TRANSACTION>\r\n                                <OPERATION>\r\n                                    <OBJECTNAME>ENTITY</OBJECTNAME>\r\n                                    <METHOD>GETDATA</METHOD>\r\n                                    <PARAM Name='INPUTXML'>\r\n\t                                    <CAMPAIGN>\r\n\t\t                                    <ID>" + SecurityElement.Escape(CampaignID) + "</ID>\r\n                                            <EMAILDOMAINNAME>" + SecurityElement.Escape(EmailDomainName) + "</EMAILDOMAINNAME>\r\n\t                                    </CAMPAIGN>\r\n                                    </PARAM>\r\n                                </OPERATION>\r\n                            </INPUTXML>";

                // Domain bounce data arrives through the out argument.
                XmlString = ALICMWebService.GetCampaignEmailBounceByDomainName(ref InpuFormatedtXML, out OutputXml);

                if (XmlString != null)
                {
                    Helper.PrepareErrorXML(XmlString, "GetCampaignEmailBounceByDomainName");
                }
            }
            catch (Exception exp)
            {
                // Any failure becomes the returned error XML.
                XmlString = Helper.PrepareExceptionErrorXML(exp, "GetCampaignEmailBounceByDomainName");
            }
            finally
            {
                Logger.WriteProfileLog("GetCampaignEmailBounceByDomainName", "End");
            }

            return XmlString;
        }

        /// <summary>
        /// Same three-identifier request, routed to the per-treatment unsubscribe service method.
        /// </summary>
        public string GetCampaignEmailUnSubscribeByTreatment(string CampaignID, string TreatmentID, string CampaignSegmentID, out string OutputXml)
        {
            string InpuFormatedtXML = null;
            string XmlString = null;

            OutputXml = null;
            try
            {
                Logger.WriteProfileLog("GetCampaignEmailUnSubscribeByTreatment", "Start");

                InpuFormatedtXML = "<INPUTXML>\r\n                                <TRANSACTION>True</TRANSACTION>\r\n                                <OPERATION>\r\n                                    <OBJECTNAME>ENTITY</OBJECTNAME>\r\n                                    <METHOD>GETDATA</METHOD>\r\n                                    <PARAM Name='INPUTXML'>\r\n\t                                    <CAMPAIGN>\r\n\t\t                                    <ID>" + SecurityElement.Escape(CampaignID) + "</ID>\r\n                                            <TREATMENTID>" + SecurityElement.Escape(TreatmentID) + "</TREATMENTID>\r\n                                            <CAMPAIGNTREAMENTSEGMENTID>" + SecurityElement.Escape(CampaignSegmentID) + "</CAMPAIGNTREAMENTSEGMENTID>\r\n\t                                    </CAMPAIGN>\r\n                                    </PARAM>\r\n                                </OPERATION>\r\n                            </INPUTXML>";

                // Unsubscribe data arrives through the out argument.
                XmlString = ALICMWebService.GetCampaignEmailUnSubscribeByTreatment(ref InpuFormatedtXML, out OutputXml);

                if (XmlString != null)
                {
                    Helper.PrepareErrorXML(XmlString, "GetCampaignEmailUnSubscribeByTreatment");
                }
            }
            catch (Exception exp)
            {
                // Exceptions become the returned error XML.
                XmlString = Helper.PrepareExceptionErrorXML(exp, "GetCampaignEmailUnSubscribeByTreatment");
            }
            finally
            {
                Logger.WriteProfileLog("GetCampaignEmailUnSubscribeByTreatment", "End");
            }

            return XmlString;
        }

        /// <summary>
        /// Same three-identifier request, routed to the per-treatment link-click service method.
        /// </summary>
        public string GetCampaignEmailLinkClicksByTreatment(string CampaignID, string TreatmentID, string CampaignSegmentID, out string OutputXml)
        {
            string InpuFormatedtXML = null;
            string XmlString = null;

            OutputXml = null;
            try
            {
                Logger.WriteProfileLog("GetCampaignEmailLinkClicksByTreatment", "Start");

                InpuFormatedtXML = "<INPUTXML>\r\n                                <TRANSACTION>True</TRANSACTION>\r\n                                <OPERATION>\r\n                                    <OBJECTNAME>ENTITY</OBJECTNAME>\r\n                                    <METHOD>GETDATA</METHOD>\r\n                                    <PARAM Name='INPUTXML'>\r\n\t                                    <CAMPAIGN>\r\n\t\t                                    <ID>" + SecurityElement.Escape(CampaignID) + "</ID>\r\n                                            <TREATMENTID>" + SecurityElement.Escape(TreatmentID) + "</TREATMENTID>\r\n                                            <CAMPAIGNTREAMENTSEGMENTID>" + SecurityElement.Escape(CampaignSegmentID) + "</CAMPAIGNTREAMENTSEGMENTID>\r\n\t                                    </CAMPAIGN>\r\n                                    </PARAM>\r\n                                </OPERATION>\r\n                            </INPUTXML>";

                // Click data arrives through the out argument.
                XmlString = ALICMWebService.GetCampaignEmailLinkClicksByTreatment(ref InpuFormatedtXML, out OutputXml);

                if (XmlString != null)
                {
                    Helper.PrepareErrorXML(XmlString, "GetCampaignEmailLinkClicksByTreatment");
                }
            }
            catch (Exception exp)
            {
                // Failures are returned as error XML.
                XmlString = Helper.PrepareExceptionErrorXML(exp, "GetCampaignEmailLinkClicksByTreatment");
            }
            finally
            {
                Logger.WriteProfileLog("GetCampaignEmailLinkClicksByTreatment", "End");
            }

            return XmlString;
        }

        /// <summary>
        /// Same three-identifier request, routed to the per-treatment FTF service method.
        /// </summary>
        public string GetCampaignEmailFTFByTreatment(string CampaignID, string TreatmentID, string CampaignSegmentID, out string OutputXml)
        {
            string InpuFormatedtXML = null;
            string XmlString = null;

            OutputXml = null;
            try
            {
                Logger.WriteProfileLog("GetCampaignEmailFTFByTreatment", "Start");

                InpuFormatedtXML = "<INPUTXML>\r\n                                <TRANSACTION>True</TRANSACTION>\r\n                                <OPERATION>\r\n                                    <OBJECTNAME>ENTITY</OBJECTNAME>\r\n                                    <METHOD>GETDATA</METHOD>\r\n                                    <PARAM Name='INPUTXML'>\r\n\t                                    <CAMPAIGN>\r\n\t\t                                    <ID>" + SecurityElement.Escape(CampaignID) + "</ID>\r\n                                            <TREATMENTID>" + SecurityElement.Escape(TreatmentID) + "</TREATMENTID>\r\n                                            <CAMPAIGNTREAMENTSEGMENTID>" + SecurityElement.Escape(CampaignSegmentID) + "</CAMPAIGNTREAMENTSEGMENTID>\r\n\t                                    </CAMPAIGN>\r\n                                    </PARAM>\r\n                                </OPERATION>\r\n                            </INPUTXML>";

                // FTF data arrives through the out argument.
                XmlString = ALICMWebService.GetCampaignEmailFTFByTreatment(ref InpuFormatedtXML, out OutputXml);

                if (XmlString != null)
                {
                    Helper.PrepareErrorXML(XmlString, "GetCampaignEmailFTFByTreatment");
                }
            }
            catch (Exception exp)
            {
                // Exceptions become the returned error XML.
                XmlString = Helper.PrepareExceptionErrorXML(exp, "GetCampaignEmailFTFByTreatment");
            }
            finally
            {
                Logger.WriteProfileLog("GetCampaignEmailFTFByTreatment", "End");
            }

            return XmlString;
        }

        /// <summary>
        /// Looks up FTF data for one outbound communication. OutBoundID goes into an OUTBOUNDID
        /// element next to the campaign ID, and the proxy method called is
        /// GetEmailFTFByCommunicationID, whose name differs from this method's.
        /// </summary>
        public string GetCampaignEmailFTFByCommunicationID(string CampaignID, string OutBoundID, out string OutputXml)
        {
            string InpuFormatedtXML = null;
            string XmlString = null;

            OutputXml = null;
            try
            {
                Logger.WriteProfileLog("GetCampaignEmailFTFByCommunicationID", "Start");

                // Both identifiers are escaped; a null OutBoundID becomes an empty element.
                InpuFormatedtXML = "<INPUTXML>\r\n                                <TRANSACTION>True</TRANSACTION>\r\n                                <OPERATION>\r\n                                    <OBJECTNAME>ENTITY</OBJECTNAME>\r\n                                    <METHOD>GETDATA</METHOD>\r\n                                    <PARAM Name='INPUTXML'>\r\n\t                                    <CAMPAIGN>\r\n\t\t                                    <ID>" + SecurityElement.Escape(CampaignID) + "</ID>\r\n                                            <OUTBOUNDID>" + SecurityElement.Escape(OutBoundID) + "</OUTBOUNDID>\r\n\t                                    </CAMPAIGN>\r\n                                    </PARAM>\r\n                                </OPERATION>\r\n                            </INPUTXML>";

                // Data arrives through the out argument; the return value carries errors.
                XmlString = ALICMWebService.GetEmailFTFByCommunicationID(ref InpuFormatedtXML, out OutputXml);

                if (XmlString != null)
                {
                    Helper.PrepareErrorXML(XmlString, "GetCampaignEmailFTFByCommunicationID");
                }
            }
            catch (Exception exp)
            {
                // Any exception becomes the returned error XML.
                XmlString = Helper.PrepareExceptionErrorXML(exp, "GetCampaignEmailFTFByCommunicationID");
            }
            finally
            {
                Logger.WriteProfileLog("GetCampaignEmailFTFByCommunicationID", "End");
            }

            return XmlString;
        }

        /// <summary>
        /// Uses the same campaign-plus-OUTBOUNDID request as the FTF lookup, sent to the link-click
        /// service method keyed by outbound ID.
        /// </summary>
        public string GetCampaignEmailLinkClicksByOutBoundID(string CampaignID, string OutBoundID, out string OutputXml)
        {
            string InpuFormatedtXML = null;
            string XmlString = null;

            OutputXml = null;
            try
            {
                Logger.WriteProfileLog("GetCampaignEmailLinkClicksByOutBoundID", "Start");

                InpuFormatedtXML = "<INPUTXML>\r\n                                <TRANSACTION>True</TRANSACTION>\r\n                                <OPERATION>\r\n                                    <OBJECTNAME>ENTITY</OBJECTNAME>\r\n                                    <METHOD>GETDATA</METHOD>\r\n                                    <PARAM Name='INPUTXML'>\r\n\t                                    <CAMPAIGN>\r\n\t\t                                    <ID>" + SecurityElement.Escape(CampaignID) + "</ID>\r\n                                            <OUTBOUNDID>" + SecurityElement.Escape(OutBoundID) + "</OUTBOUNDID>\r\n\t                                    </CAMPAIGN>\r\n                                    </PARAM>\r\n                                </OPERATION>\r\n                            </INPUTXML>";

                // Click data arrives through the out argument.
                XmlString = ALICMWebService.GetCampaignEmailLinkClicksByOutBoundID(ref InpuFormatedtXML, out OutputXml);

                if (XmlString != null)
                {
                    Helper.PrepareErrorXML(XmlString, "GetCampaignEmailLinkClicksByOutBoundID");
                }
            }
            catch (Exception exp)
            {
                // Failures are returned as error XML, and OutputXml keeps its earlier value.
                XmlString = Helper.PrepareExceptionErrorXML(exp, "GetCampaignEmailLinkClicksByOutBoundID");
            }
            finally
            {
                Logger.WriteProfileLog("GetCampaignEmailLinkClicksByOutBoundID", "End");
            }

            return XmlString;
        }

       
    }
}
