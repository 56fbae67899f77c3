/*
 * Takes workflow events and review data and turns them into PDF markup and object-manager updates
 * for the partial ProcessManagerClass. Annotation records held in Hashtables are drawn onto PDF
 * pages through a PdfStamper as boxes, highlight marks or strike-out marks, each carrying its
 * first comment. Comment XML is renumbered per annotation by timestamp. WSDL registrations are
 * created, updated and deleted through the object manager. Working-day durations are converted
 * using the tenant's working hours. Activity and process status changes are cascaded to
 * subprocesses, successors and start activities. Object-manager and hierarchy calls report success
 * as null and failure as an error XML string; the status-change and WSDL methods also catch
 * exceptions and return them as error XML instead of throwing.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Xml.XPath;
using Welbeza.Framework;

//component references

using Welbeza.Services.Engines;

//Other .Net references
using System.Collections;
using System.Collections.Specialized;
using System.Configuration;

using Welbeza.Diagnostic;
//PDF Annotation
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.annotations;
using iTextSharp.text.pdf.codec;
using Procurios.Public;
using System.Net.Mail;
using System.Drawing;
using log4net;
using log4net.Config;
using Rectangle = iTextSharp.text.Rectangle;


namespace Welbeza.ProcessManager
{
    /// <summary>
    /// This is the processManager which initializes all events raised by Work Flow.
    /// </summary>
    public partial class ProcessManagerClass : WelbezaBase
    {
        #region AddAreaAnnotation
        /// <summary>
        /// Draws a one-point box in the annotation's colour on the page's over-content layer. It
        /// then adds a rectangle annotation over the same area, carrying the first comment's
        /// author, text and time, and passes that annotation on to AddComments. annotationData must
        /// hold PageNo, x, y, width, height and color. comments must hold a Hashtable under the
        /// integer key 0 with authorName, content and lastModified; otherwise the casts, lookups or
        /// parsing throw.
        /// </summary>
        private void AddAreaAnnotation(Hashtable annotationData, Hashtable comments, PdfStamper stamper, PdfReader reader)
        {
            // PageNo goes through Convert.ToInt16, so values above 32767 throw OverflowException
            // before the value is widened to Int32. The PdfReader and PdfStamper calls that follow
            // count pages from 1.
            Int32 pageNo = Convert.ToInt16(annotationData["PageNo"]);

            // The size is read from the page dictionary itself. pageWidth and pageHeight are then
            // handed to getBounds together with each rectangle to translate.
            Rectangle pageSize = PdfReader.GetPageSize(reader.GetPageNRelease(pageNo));
            float pageWidth = pageSize.Width;
            float pageHeight = pageSize.Height;

            // The incoming box is given as its x, y corner plus width and height, and the
            // constructor receives x, y + height, x + width, y. For x=10, y=20, width=100,
            // height=30 the rectangle is built from 10, 50, 110, 20.
            Rectangle reqLocation = new Rectangle(float.Parse(annotationData["x"].ToString()),
               float.Parse(annotationData["y"].ToString()) + float.Parse(annotationData["height"].ToString()),
               float.Parse(annotationData["x"].ToString()) + float.Parse(annotationData["width"].ToString()),
               float.Parse(annotationData["y"].ToString())); //l b r t


            // calculate the distance to translate the rectangle to iTextCoOrdinate
            Rectangle reqLocationBounds = getBounds(stamper, pageNo, pageWidth, pageHeight, reqLocation);

            // This is how you get the original content layer

            PdfContentByte cb = stamper.GetOverContent(pageNo);

            // color is one packed ARGB integer, and Color.FromArgb splits it into bytes. For
            // example, 16711680 (0x00FF0000) gives R=255, G=0, B=0.
            Color requestColor = Color.FromArgb(Convert.ToInt32(annotationData["color"]));
            // The stroke colour is set on the content byte before the path is added and stroked.
            // The same colour is reused for the rectangle's border and for the annotation, so the
            // drawn box and the annotation match.
            cb.SetRgbColorStroke(requestColor.R, requestColor.G, requestColor.B);
            reqLocationBounds.Border = Rectangle.BOX;
            reqLocationBounds.BorderWidth = 1f;
            reqLocationBounds.BorderColor = new iTextSharp.text.BaseColor(requestColor);
            cb.Rectangle(reqLocationBounds);
            cb.Stroke();

            //text annot to edit the comment
            PdfRectAnnotation annot = new PdfRectAnnotation(stamper.Writer);
            // The annotation covers exactly the drawn box. reqLocationBounds is shared by the
            // drawing, the annotation and AddComments.
            annot.Rectangle = reqLocationBounds;
            annot.Color = new iTextSharp.text.BaseColor(requestColor);
            // The author goes into the T entry, the annotation's title in PDF, as a Unicode PDF
            // string so that names beyond Latin-1 keep their characters.
            annot.Put(PdfName.T, new PdfString(Convert.ToString((comments[0] as Hashtable)["authorName"]), PdfObject.TEXT_UNICODE));
            annot.Contents = Convert.ToString((comments[0] as Hashtable)["content"]);
            annot.Open = true;
            // "GMT" is removed so the remaining text lines up with the ParseExact pattern of
            // weekday, month, day, time, offset and year. With a null provider the current
            // culture's day and month names apply, and any other layout throws FormatException
            // before the annotation is added.
            string strDate = Convert.ToString((comments[0] as Hashtable)["lastModified"]).Replace("GMT", "");
            annot.DateTime = DateTime.ParseExact(strDate, "ddd MMM dd HH:mm:ss zzzz yyyy", null);
            // The annotation is added to pageNo first. AddComments then receives the annotation
            // together with the same bounds and page number.
            stamper.AddAnnotation(annot, pageNo);
            AddComments(annot, reqLocationBounds, comments, stamper, pageNo);
        }
        #endregion


        #region AddHighlightAnnotation
        /// <summary>
        /// Adds a highlight annotation covering each sub-rectangle in annotationData["rectangles"];
        /// with no rectangles nothing is added, not even the outer box.
        /// </summary>
        private void AddHighlightAnnotation(Hashtable annotationData, Hashtable comments, PdfStamper stamper, PdfReader reader)
        {

            // Page lookup and outer-box construction match the area annotation. Here the outer box
            // only becomes the annotation's Rect, while the marked areas come from the rectangles
            // list.
            Int32 pageNo = Convert.ToInt16(annotationData["PageNo"]);

            Rectangle pageSize = PdfReader.GetPageSize(reader.GetPageNRelease(pageNo));
            float pageWidth = pageSize.Width;
            float pageHeight = pageSize.Height;

            Rectangle reqLocation = new Rectangle(float.Parse(annotationData["x"].ToString()),
               float.Parse(annotationData["y"].ToString()) + float.Parse(annotationData["height"].ToString()),
               float.Parse(annotationData["x"].ToString()) + float.Parse(annotationData["width"].ToString()),
               float.Parse(annotationData["y"].ToString())); //l b r t


            // calculate the distance to translate the rectangle to iTextCoOrdinate
            Rectangle reqLocationBounds = getBounds(stamper, pageNo, pageWidth, pageHeight, reqLocation);
            // The 'as' cast yields null when the key is missing or holds another type, and the
            // check below then skips the annotation entirely.
            ArrayList rectangles = annotationData["rectangles"] as ArrayList;

            // This is how you get the original content layer
            PdfContentByte cb = stamper.GetOverContent(pageNo);

            Color requestColor = Color.FromArgb(Convert.ToInt32(annotationData["color"]));

            // Filled inside the loop with eight numbers per sub-rectangle, then stored under
            // QuadPoints once every sub-rectangle has been added.
            PdfArray quadPoints = new PdfArray();

            if (rectangles != null && rectangles.Count > 0)
            {

                // Unlike the area case, the author also goes into Subject, and no box is stroked
                // on the content layer; the highlight relies on the annotation alone.
                PdfHighlightAnnotation annot = new PdfHighlightAnnotation(stamper.Writer);
                annot.Rectangle = reqLocationBounds;


                annot.Subject = Convert.ToString((comments[0] as Hashtable)["authorName"]);
                annot.Put(PdfName.T, new PdfString(Convert.ToString((comments[0] as Hashtable)["authorName"]), PdfObject.TEXT_UNICODE));
                annot.Contents = Convert.ToString((comments[0] as Hashtable)["content"]);
                annot.Open = true;
                //set the color
                annot.Color = new iTextSharp.text.BaseColor(requestColor);
                Rectangle rect;
                Rectangle translatedRect;
                // Each list item must be a Hashtable with x, y, width and height keys. Any other
                // element type makes the foreach cast throw InvalidCastException.
                foreach (Hashtable recthshitem in rectangles)
                {

                    // Each sub-rectangle is built the same way as the outer box and translated by
                    // getBounds with the same page size, so the sub-rectangles and Rect share one
                    // coordinate system.
                    rect = new Rectangle(float.Parse(recthshitem["x"].ToString()),
                     float.Parse(recthshitem["y"].ToString()) + float.Parse(recthshitem["height"].ToString()),
                     float.Parse(recthshitem["x"].ToString()) + float.Parse(recthshitem["width"].ToString()),
                     float.Parse(recthshitem["y"].ToString()));

                    translatedRect = getBounds(stamper, pageNo, pageWidth, pageHeight, rect);

                    //QuardPoints
                    quadPoints.Add(new PdfNumber(translatedRect.GetLeft(0)));
                    // The corners go in the order top-left, top-right, bottom-left, bottom-right,
                    // each as x then y, read with margin 0. Two sub-rectangles therefore give a
                    // 16-number array.
                    quadPoints.Add(new PdfNumber(translatedRect.GetTop(0)));
                    quadPoints.Add(new PdfNumber(translatedRect.GetRight(0)));
                    quadPoints.Add(new PdfNumber(translatedRect.GetTop(0)));
                    quadPoints.Add(new PdfNumber(translatedRect.GetLeft(0)));
                    quadPoints.Add(new PdfNumber(translatedRect.GetBottom(0)));
                    quadPoints.Add(new PdfNumber(translatedRect.GetRight(0)));
                    quadPoints.Add(new PdfNumber(translatedRect.GetBottom(0)));
                }
                //quadpoints
                string strDate = Convert.ToString((comments[0] as Hashtable)["lastModified"]).Replace("GMT", "");
                annot.DateTime = DateTime.ParseExact(strDate, "ddd MMM dd HH:mm:ss zzzz yyyy", null);
                // QuadPoints is stored only after the loop, so the array holds every sub-rectangle
                // before the annotation is placed on the page.
                annot.Put(PdfName.Quadpoints, quadPoints);
                stamper.AddAnnotation(annot, pageNo);
                // AddComments receives the outer bounds, not any of the sub-rectangles.
                AddComments(annot, reqLocationBounds, comments, stamper, pageNo);
            }
        }
        #endregion


        #region AddStrikeoutAnnotation
        /// <summary>
        /// Mirrors the highlight method with a strike-out annotation. Nothing is added unless
        /// annotationData["rectangles"] is a non-empty list. Rect is the outer box, and the author
        /// fills both T and Subject. Each sub-rectangle adds its four corners to QuadPoints before
        /// the annotation is added to the page and handed to AddComments.
        /// </summary>
        private void AddStrikeoutAnnotation(Hashtable annotationData, Hashtable comments, PdfStamper stamper, PdfReader reader)
        {

            Int32 pageNo = Convert.ToInt16(annotationData["PageNo"]);

            Rectangle pageSize = PdfReader.GetPageSize(reader.GetPageNRelease(pageNo));
            float pageWidth = pageSize.Width;
            float pageHeight = pageSize.Height;

            Rectangle reqLocation = new Rectangle(float.Parse(annotationData["x"].ToString()),
               float.Parse(annotationData["y"].ToString()) + float.Parse(annotationData["height"].ToString()),
               float.Parse(annotationData["x"].ToString()) + float.Parse(annotationData["width"].ToString()),
               float.Parse(annotationData["y"].ToString())); //l b r t


            // calculate the distance to translate the rectangle to iTextCoOrdinate
            Rectangle reqLocationBounds = getBounds(stamper, pageNo, pageWidth, pageHeight, reqLocation);
            ArrayList rectangles = annotationData["rectangles"] as ArrayList;

            // This is how you get the original content layer
            PdfContentByte cb = stamper.GetOverContent(pageNo);

            Color requestColor = Color.FromArgb(Convert.ToInt32(annotationData["color"]));
            PdfArray quadPoints = new PdfArray();

            // With a missing or empty rectangles list, the method ends without creating or adding
            // an annotation.
            if (rectangles != null && rectangles.Count > 0)
            {

                PdfStrikeoutAnnotation annot = new PdfStrikeoutAnnotation(stamper.Writer);
                annot.Rectangle = reqLocationBounds;

                annot.Subject = Convert.ToString((comments[0] as Hashtable)["authorName"]);
                annot.Put(PdfName.T, new PdfString(Convert.ToString((comments[0] as Hashtable)["authorName"]), PdfObject.TEXT_UNICODE));
                annot.Contents = Convert.ToString((comments[0] as Hashtable)["content"]);
                annot.Open = true;
                //set the color
                annot.Color = new iTextSharp.text.BaseColor(requestColor);
                Rectangle rect;
                Rectangle translatedRect;
                // As in the highlight case, every item must be a Hashtable carrying x, y, width
                // and height.
                foreach (Hashtable recthshitem in rectangles)
                {

                    rect = new Rectangle(float.Parse(recthshitem["x"].ToString()),
                     float.Parse(recthshitem["y"].ToString()) + float.Parse(recthshitem["height"].ToString()),
                     float.Parse(recthshitem["x"].ToString()) + float.Parse(recthshitem["width"].ToString()),
                     float.Parse(recthshitem["y"].ToString()));

                    translatedRect = getBounds(stamper, pageNo, pageWidth, pageHeight, rect);

                    //QuardPoints
                    quadPoints.Add(new PdfNumber(translatedRect.GetLeft(0)));
                    // The corner order matches the highlight case: top-left, top-right,
                    // bottom-left, bottom-right, eight numbers per sub-rectangle.
                    quadPoints.Add(new PdfNumber(translatedRect.GetTop(0)));
                    quadPoints.Add(new PdfNumber(translatedRect.GetRight(0)));
                    quadPoints.Add(new PdfNumber(translatedRect.GetTop(0)));
                    quadPoints.Add(new PdfNumber(translatedRect.GetLeft(0)));
                    quadPoints.Add(new PdfNumber(translatedRect.GetBottom(0)));
                    quadPoints.Add(new PdfNumber(translatedRect.GetRight(0)));
                    quadPoints.Add(new PdfNumber(translatedRect.GetBottom(0)));
                }
                //quadpoints
                string strDate = Convert.ToString((comments[0] as Hashtable)["lastModified"]).Replace("GMT", "");
                // A lastModified value that does not fit the pattern throws here, after the quad
                // points are built but before anything is added to the stamper.
                annot.DateTime = DateTime.ParseExact(strDate, "ddd MMM dd HH:mm:ss zzzz yyyy", null);
                annot.Put(PdfName.Quadpoints, quadPoints);
                stamper.AddAnnotation(annot, pageNo);
                AddComments(annot, reqLocationBounds, comments, stamper, pageNo);
            }
        }
        #endregion


        #region OrderCommentsAccordingToDate
        /// <summary>
        /// This Method is used to add the Orderindex number to attributes for Orderby date attribute
        /// </summary>
        /// <Params>postXml</Params>
        /// <ERROR>None</Error>
        private void OrderCommentsAccordingToDateTime(ref string PostXml)
        {
            // A null or empty PostXml is left as it is. Otherwise the whole document is written
            // back into PostXml at the very end, so an exception midway leaves the caller's string
            // unchanged.
            if (!string.IsNullOrEmpty(PostXml))
            {
                XmlDocument TempDoc = new XmlDocument();
                System.Text.UTF8Encoding enc = new System.Text.UTF8Encoding();
                TempDoc.LoadXml(PostXml);
                // First pass: each comment's base64 data attribute is decoded as UTF-8 JSON, and
                // four of its fields are copied onto the element as plain attributes. This lets
                // the XPath below filter and sort on them.
                foreach (XmlNode node in TempDoc.SelectNodes("POST/comments/*"))
                {

                    // Every comment element needs a data attribute holding base64 text for a JSON
                    // object with annoId, orderIndex, guid and lastModified. A missing attribute,
                    // bad base64, a non-object or a missing key throws.
                    XmlAttribute data = node.Attributes["data"];
                    string comment = enc.GetString(Convert.FromBase64String(data.Value));
                    Hashtable decodedObj = (Hashtable)JSON.JsonDecode(comment);
                    //Setting the Attribute to Hashtable
                    XmlElement ParentElement = (XmlElement)node;
                    ParentElement.SetAttribute("annoId", decodedObj["annoId"].ToString());
                    ParentElement.SetAttribute("orderIndex", decodedObj["orderIndex"].ToString());
                    ParentElement.SetAttribute("guid", decodedObj["guid"].ToString());
                    // lastModified loses "GMT", is parsed with the offset pattern, and is written
                    // with the "u" format (year-month-day hour:minute:second followed by Z). Every
                    // value then has the same fixed-width shape.
                    ParentElement.SetAttribute("DateTime", string.Format("{0:u}", DateTime.ParseExact(Convert.ToString(decodedObj["lastModified"]).Replace("GMT", ""), "ddd MMM dd HH:mm:ss zzzz yyyy", null)));


                }
                // Second pass: each annotation's guid selects the comments whose annoId matches.
                // Those comments are numbered from 0 in sort order, and the index restarts at 0
                // for every annotation.
                foreach (XmlNode node in TempDoc.SelectNodes("POST/annotations/*"))
                {
                    XmlAttribute data = node.Attributes["data"];
                    string comment = enc.GetString(Convert.FromBase64String(data.Value));
                    Hashtable decodedObj = (Hashtable)JSON.JsonDecode(comment);
                    string Selectedguid = decodedObj["guid"].ToString();

                    XPathNavigator xpathNavigator = TempDoc.CreateNavigator();
                    // The guid is placed inside single quotes in the XPath text, so a guid
                    // containing an apostrophe would not form a valid expression.
                    XPathExpression expression = xpathNavigator.Compile("POST/comments/*[@annoId='" + Selectedguid + "']");
                    XPathExpression dateTimeSortKey = xpathNavigator.Compile("@DateTime");
                    // The sort key is the DateTime attribute written in the first pass, compared
                    // with DateTimeComparer, so the second pass depends on the first having run.
                    expression.AddSort(dateTimeSortKey, new DateTimeComparer());
                    XPathNodeIterator selectedCommentOrder = xpathNavigator.Select(expression);
                    int index = 0;
                    while (selectedCommentOrder.MoveNext())
                    {
                        // The sorted iterator only supplies the order. The element to change is
                        // looked up again in the XmlDocument by annoId and guid so it can be
                        // edited as an XmlElement.
                        XmlNode commentNode = TempDoc.SelectSingleNode("POST/comments/*[@annoId='" + Selectedguid + "' and @guid='" + selectedCommentOrder.Current.GetAttribute("guid", "") + "']");
                        if (commentNode != null)
                        {
                            XmlElement commentElement = (XmlElement)commentNode;

                            // The four helper attributes are removed so they do not reach PostXml.
                            // Comments whose annoId matches no annotation guid are never visited
                            // here and keep them.
                            commentElement.RemoveAttribute("orderIndex");
                            commentElement.RemoveAttribute("annoId");
                            commentElement.RemoveAttribute("guid");
                            commentElement.RemoveAttribute("DateTime");

                            // data is decoded afresh and only orderIndex is replaced; three
                            // comments of one annotation get 0, 1 and 2 in comparer order. The
                            // object is then re-encoded as JSON, UTF-8 and base64 back into data.
                            XmlAttribute tempNode = commentNode.Attributes["data"];
                            string tempComment = enc.GetString(Convert.FromBase64String(tempNode.Value));
                            Hashtable decodedTempObj = (Hashtable)JSON.JsonDecode(tempComment);
                            decodedTempObj["orderIndex"] = index;
                            ((XmlElement)commentNode).SetAttribute("data", Convert.ToBase64String(Encoding.UTF8.GetBytes(JSON.JsonEncode(decodedTempObj))));
                            index++;
                        }
                    }
                }


                PostXml = TempDoc.OuterXml;
            }
        }
        #endregion


        #region UpdateProcessReviewDetails
        /// <summary>
        /// Sets STATUS to ReviewFileStatus on every process review detail in the iterator, in one
        /// transactional OM batch. Returns null on success or error XML built by ALEngineError.
        /// Each node must have a REVIEWFILEID child, otherwise SelectSingleNode yields null and
        /// reading Value throws. An empty iterator sends nothing and returns null.
        /// </summary>
        private string UpdateProcessReviewDetails(XPathNodeIterator xpNodeIte_ReviewFiles, string ReviewFileStatus)
        {
            Framework.OMInterface objOM = new Framework.OMInterface(UserID, CurrentLanguage, TenantName);
            StringBuilder strbld_Temp = new StringBuilder(100);
            string str_Error = null;//Indicates the error in updating Review Files.
            // Count works on a clone of the iterator, so the foreach below still starts from the
            // first node.
            if (xpNodeIte_ReviewFiles.Count > 0)
            {
                strbld_Temp.Append("<INPUTXML>");
                foreach (IXPathNavigable nav in xpNodeIte_ReviewFiles)
                {
                    XPathNavigator item = (XPathNavigator)nav;
                    // One OPERATION is added per review file: a FACET UPDATE with a
                    // PROCESSREVIEWDETAILS element marked MODIFIED, carrying the file ID and the
                    // status text as given.
                    strbld_Temp.Append(@"<OPERATION>
                                        <OBJECTNAME>FACET</OBJECTNAME>
                                        <METHOD>UPDATE</METHOD>
                                        <PARAM Name='INPUTXML'>
                                            <PROCESSREVIEWDETAILS MODIFIED='TRUE'>
                                                <REVIEWFILEID>" + item.SelectSingleNode("REVIEWFILEID").Value + @"</REVIEWFILEID>
                                                <STATUS>" + ReviewFileStatus + @"</STATUS>
                                            </PROCESSREVIEWDETAILS>
                                        </PARAM>
                                    </OPERATION>");
                }
                // TRANSACTION is appended once, after all operations, so it applies to the batch
                // as a whole.
                strbld_Temp.Append(@"<TRANSACTION>TRUE</TRANSACTION>
                                  </INPUTXML>");
                string str_Input = strbld_Temp.ToString();
                // Execute returns null on success. Any other value is the OM's error, which is
                // wrapped together with the full input XML and a message under
                // WORKFLOWPROCESS_REVIEWUPDATE_FAILED.
                str_Error = objOM.Execute(ref str_Input);
                if (str_Error != null)
                {
                    StringDictionary errorInfo = new StringDictionary();
                    errorInfo.Add("INPUTXML", str_Input);
                    errorInfo.Add("MOREINFO", "Error while updating Process Review File Status.");
                    ALEngineError ErrorObj = new ALEngineError();
                    ErrorObj.AppendError("WORKFLOWPROCESS_REVIEWUPDATE_FAILED",
                        GetType().ToString(), "UpdateProcessReviewDetails()", null, errorInfo, null, str_Error);
                    str_Error = ErrorObj.ErrorCollectionXML;
                    return str_Error;
                }
            }
            return str_Error;//This will be null now
        }

        #endregion

        #region StartNextProcess
        /// <summary>
        /// Looks up an activity with its parent workflow process and, when the process node has
        /// children, has StartNextActivities start what follows this activity. Returns null when
        /// the lookup succeeds and either nothing is found or the successors start. Otherwise it
        /// returns the error XML from GetHierarchialData or StartNextActivities. Exceptions are not
        /// caught here.
        /// </summary>
        private string StartNextProcess(string str_ActivityID)
        {
            // get the workflow process through START_ACTIVITY
            Welbeza.Framework.OMInterface omInterface = null;
            string outputXml = null;
            string searchXml = null;
            string hierarchyXml = null;

            #region XMLVariables
            XPathDocument xpDoc_ProcessHierarchy = null;
            XPathNavigator xpNav_ActivityNode = null;
            XPathNavigator xpNav_ProcessNode = null;
            #endregion

            searchXml = getSearchXMLForActivity(str_ActivityID);
            omInterface = new Welbeza.Framework.OMInterface(UserID, CurrentLanguage, TenantName);
            hierarchyXml = omInterface.GetHierarchialData(searchXml, ref outputXml);

            // GetHierarchialData returns null on success and fills outputXml. hierarchyXml doubles
            // as the result, so a lookup failure is returned unchanged.
            if (hierarchyXml == null)
            {
                xpDoc_ProcessHierarchy = new XPathDocument(new StringReader(outputXml));
                xpNav_ActivityNode = xpDoc_ProcessHierarchy.CreateNavigator();
                // Only the first ACTIVITY is used. A missing activity or process node ends the
                // method with a null result.
                xpNav_ActivityNode = xpNav_ActivityNode.SelectSingleNode("ACTIVITYCOLLECTION/ACTIVITY");
                if (xpNav_ActivityNode != null)
                {
                    xpNav_ProcessNode = xpNav_ActivityNode.SelectSingleNode("PROCESS_ACTIVITY/WORKFLOWPROCESS");
                    if (xpNav_ProcessNode != null)
                    {
                        string processID = xpNav_ProcessNode.SelectSingleNode("WORKFLOWPROCESSID").Value;
                        if (xpNav_ProcessNode.HasChildren)
                        {
                            // str_ActivityID must be an unsigned decimal number here, since
                            // Convert.ToUInt64 throws FormatException or OverflowException
                            // otherwise.
                            hierarchyXml = StartNextActivities(Convert.ToUInt64(str_ActivityID), xpNav_ProcessNode);
                        }
                    }
                }

            }
            return hierarchyXml;
        }

        #endregion

        #region AppendLog
        /// <summary>
        /// This method helps to append error messages to a log file.
        /// </summary>
        /// <param name="LogXML">XML string containing the error to be logged.</param>
        private void AppendLog(string LogXML)
        {
            // Error XML is written at Info level, not Error, through the ProcessManager_LogObj
            // member.
            ProcessManager_LogObj.Info(LogXML);
        }
        #endregion

        #region PrepareErrorXML
        /// <summary>
        /// This method prepares an XML Error msg from the arguments passed.
        /// </summary>
        /// <param name="InstanceID">String for Instance ID</param>
        /// <param name="InstanceType">String for Instance Type</param>
        /// <param name="ExcepObj">Exception Msg</param>
        /// <param name="ErrorXML">Error msg as XML</param>
        /// <returns></returns>
        private string PrepareErrorXML(string InstanceID, string InstanceType, Exception ExcepObj, string ErrorXML)
        {
            StringBuilder strbldError = new StringBuilder(200);
            string StackTrace = string.Empty;
            // Without an exception the type is ERROR and the stack trace stays empty. With one the
            // type is EXCEPTION and its StackTrace text is copied.
            string ErrorType = ExcepObj == null ? "ERROR" : "EXCEPTION";
            if (ExcepObj != null)
            {
                StackTrace = ExcepObj.StackTrace;
            }
            // All six values are inserted verbatim, so markup in ErrorXML becomes child content of
            // ADDITIONALINFO, and a null argument prints as empty. For example,
            // PrepareErrorXML("12", "ACTIVITY", null, null) gives ERRORTYPE ERROR with empty
            // ADDITIONALINFO and STACKTRACE.
            strbldError.AppendFormat(@"<ERRORINFO>
                                        <TENANTNAME>{0}</TENANTNAME>
                                        <ERRORTYPE>{1}</ERRORTYPE>
                                        <INSTANCETYPE>{2}</INSTANCETYPE>
                                        <INSTANCEID>{3}</INSTANCEID>
                                        <ADDITIONALINFO>{4}</ADDITIONALINFO>                                        
                                        <STACKTRACE>{5}</STACKTRACE>
                                    </ERRORINFO>", TenantName, ErrorType, InstanceType, InstanceID, ErrorXML, StackTrace);
            return strbldError.ToString();
        }
        #endregion

        #region WSDL

        #region CreateWSDL
        /// <summary>
        /// This method will Create the WSDL accoring to the parameter supplied
        /// </summary>
        /// <param name="InputXML">
        /// <OPERATION>
        ///<OBJECTNAME>REGISTEREDWSDL</OBJECTNAME>
        ///<METHOD>CREATEDATA</METHOD>
        ///<PARAM Name='INPUTXML'>
        ///<REGISTEREDWSDL MODIFIED='TRUE'>
        ///<PRIVATEKEY>123456781234567812345678123456781234567</PRIVATEKEY>
        ///<HEADERVALIDATIONCODE>csharp:insert.remove(System.Convert.ToInt32(IN1),System.Convert.ToInt32(IN2))</HEADERVALIDATIONCODE>
        ///<HEADERREQUIRED>true</HEADERREQUIRED>
        ///<UNQUALIFIEDWSDLNAME>Client</UNQUALIFIEDWSDLNAME>
        ///<NAME>SampleClient</NAME>
        ///<WSDLTYPE>JSP</WSDLTYPE>
        ///<TRANSFORMATIONSHEETPATH>XSLTFiles\Tracker\TrackerScript.xml</TRANSFORMATIONSHEETPATH>
        ///<REQUESTSCHEMAPATH>XSDFiles\Tracker\TrackerProcess.xml</REQUESTSCHEMAPATH>
        ///<RESPONSESCHEMAPATH>XSDFiles\Tracker\TrackerProcessStatus.xml</RESPONSESCHEMAPATH>
        ///<ALLOWDTDS>true</ALLOWDTDS>
        ///<URLMAPPER>WEBSERVICES/DEFAULT.ASPX</URLMAPPER>
        ///<SSLENABLED>false</SSLENABLED>
        ///</REGISTEREDWSDL>
        ///</PARAM>
        ///</OPERATION>
        /// </param>
        /// <returns>
        /// NULL if success else error XML.
        /// </returns>

        public string CreateWSDL(ref string InputXML)
        {
            string output = null;
            ALEngineError ErrorObj = null;
            try
            {
                // CreateAndUpdateData is called with CREATEDATA on the REGISTEREDWSDL operation in
                // InputXML. A null result means success and is returned as is.
                output = CreateAndUpdateData(ref InputXML, "CREATEDATA", UserID, CurrentLanguage, TenantName);
                // A returned error is wrapped as CREATE_WSDL_FAILED with the original text
                // attached. This path is not sent to ExceptionTracing; only the exception path
                // below is.
                if (output != null)
                {
                    ErrorObj = new ALEngineError();
                    ErrorObj.AppendError("CREATE_WSDL_FAILED",
                        GetType().ToString(), "CreateWSDL()", null, output);
                    output = ErrorObj.ErrorCollectionXML;
                }

                return output;
            }
            catch (Exception e)
            {
                // Any exception becomes the same error code with the exception attached, is logged
                // for the tenant, and is returned instead of thrown.
                ErrorObj = new ALEngineError();
                ErrorObj.AppendError("CREATE_WSDL_FAILED",
                GetType().ToString(), "CreateWSDL()", e, null);
                output = ErrorObj.ErrorCollectionXML;
                ExceptionTracing.LogError(TenantName, output);
                return output;
            }
        }

        #endregion

        #region UpdateWSDL
        /// <summary>
        /// This method will Update the WSDL accoring to the parameter supplied
        /// </summary>
        /// <param name="InputXML">
        /// <OPERATION>
        ///<OBJECTNAME>REGISTEREDWSDL</OBJECTNAME>
        ///<METHOD>UPDATE</METHOD>
        ///<PARAM Name='INPUTXML'>
        ///<REGISTEREDWSDL MODIFIED='TRUE'>
        ///<REGISTEREDWSDLID>10000067</REGISTEREDWSDLID>
        ///<PRIVATEKEY>123456781234567812345678123456781234567</PRIVATEKEY>
        ///<HEADERVALIDATIONCODE>csharp:insert.remove(System.Convert.ToInt32(IN1),System.Convert.ToInt32(IN2))</HEADERVALIDATIONCODE>
        ///<HEADERREQUIRED>true</HEADERREQUIRED>
        ///<UNQUALIFIEDWSDLNAME>Client</UNQUALIFIEDWSDLNAME>
        ///<NAME>SampleClient</NAME>
        ///<WSDLTYPE>JSP</WSDLTYPE>
        ///<TRANSFORMATIONSHEETPATH>XSLTFiles\Tracker\TrackerScript.xml</TRANSFORMATIONSHEETPATH>
        ///<REQUESTSCHEMAPATH>XSDFiles\Tracker\TrackerProcess.xml</REQUESTSCHEMAPATH>
        ///<RESPONSESCHEMAPATH>XSDFiles\Tracker\TrackerProcessStatus.xml</RESPONSESCHEMAPATH>
        ///<ALLOWDTDS>true</ALLOWDTDS>
        ///<URLMAPPER>WEBSERVICES/DEFAULT.ASPX</URLMAPPER>
        ///<SSLENABLED>false</SSLENABLED>
        ///</REGISTEREDWSDL>
        ///</PARAM>
        ///</OPERATION>
        /// </param>
        /// <returns>
        /// NULL if success else error XML.
        /// </returns>
        public string UpdateWSDL(ref string InputXML)
        {
            string output = null;
            ALEngineError ErrorObj = null;
            try
            {
                // Same flow as CreateWSDL but with UPDATEDATA, and both returned errors and
                // exceptions are reported as UPDATE_WSDL_FAILED.
                output = CreateAndUpdateData(ref InputXML, "UPDATEDATA", UserID, CurrentLanguage, TenantName);
                if (output != null)
                {
                    ErrorObj = new ALEngineError();
                    ErrorObj.AppendError("UPDATE_WSDL_FAILED",
                    GetType().ToString(), "UpdateWSDL()", null, output);
                    output = ErrorObj.ErrorCollectionXML;
                }

                return output;
            }
            catch (Exception e)
            {
                // Only exceptions are logged through ExceptionTracing; an error returned by
                // CreateAndUpdateData is wrapped and returned without logging.
                ErrorObj = new ALEngineError();
                ErrorObj.AppendError("UPDATE_WSDL_FAILED",
                GetType().ToString(), "UpdateWSDL()", e, null);
                output = ErrorObj.ErrorCollectionXML;
                ExceptionTracing.LogError(TenantName, output);
                return output;
            }
        }

        #endregion

        #region DeleteWSDL
        /// <summary>
        /// This method will Delete the WSDL accoring to the parameter supplied
        /// </summary>
        /// <param name="WSDLID">
        /// <OPERATION>
        ///<OBJECTNAME>ENTITY</OBJECTNAME>
        ///<METHOD>DELETE</METHOD>
        ///<PARAM Name='INPUTXML'>
        ///<ENTITYID>10000019</ENTITYID>
        ///<ENTITYTYPENAME>REGISTEREDWSDL</ENTITYTYPENAME>        
        ///</PARAM>
        ///</OPERATION>
        /// </param>
        /// <returns>
        /// NULL if success else error XML.
        /// </returns>
        public string DeleteWSDL(ulong WSDLID)
        {
            string output = null;
            ALEngineError ErrorObj = null;
            OperationQueue oprQue = null;
            Operation opr = null;
            string queueXML = null;
            OMInterface OmIface = null;

            try
            {
                // The delete is sent as a one-operation queue: an ENTITY DELETE naming the ID and
                // the entity type REGISTEREDWSDL, serialised through oprQue.Xml before it reaches
                // the OM.
                oprQue = new OperationQueue(false);
                opr = new Operation("ENTITY", "DELETE");
                opr.AddParameter("ENTITYID", WSDLID.ToString());
                opr.AddParameter("ENTITYTYPENAME", "REGISTEREDWSDL");
                oprQue.AddOperation(opr);
                queueXML = oprQue.Xml;
                //Call to OM
                OmIface = new OMInterface(UserID, CurrentLanguage, TenantName);
                // Execute returns null on success, and any error is wrapped as DELETE_WSDL_FAILED.
                // Exceptions are logged and returned under the same code.
                output = OmIface.Execute(ref queueXML);
                if (output != null)
                {
                    ErrorObj = new ALEngineError();
                    ErrorObj.AppendError("DELETE_WSDL_FAILED",
                        GetType().ToString(), "DeleteWSDL()", null, output);
                    output = ErrorObj.ErrorCollectionXML;
                }
                return output;

            }
            catch (Exception e)
            {
                ErrorObj = new ALEngineError();
                ErrorObj.AppendError("DELETE_WSDL_FAILED",
                        GetType().ToString(), "DeleteWSDL()", e, null);
                output = ErrorObj.ErrorCollectionXML;
                ExceptionTracing.LogError(TenantName, output);
                return output;
            }

        }
        #endregion

        #endregion

        #region Duration
        /// <summary>
        /// Minutes in a working day: the tenant configuration's CONFIGURATION/DATECALCULATION/WORKINGHOURS
        /// (8 where missing or empty) times 60.
        /// </summary>
        private long MinutesInADay()
        {
            XmlNode hoursNode = null;
            ALCommon.GetTenantSettingNode(TenantName, "CONFIGURATION/DATECALCULATION/WORKINGHOURS", ref hoursNode);
            // A missing or empty WORKINGHOURS gives 8 * 60 = 480, and a value of 9 gives 540. The
            // text must be a whole number, because Convert.ToInt64 throws FormatException on a
            // value such as 7.5.
            return (hoursNode == null || hoursNode.InnerText == "" ? 8 : Convert.ToInt64(hoursNode.InnerText)) * 60;
        }

        /// <summary>
        /// Multiplies by the working-day length, not by 1440. With 8 working hours, 3 days give 3 *
        /// 480 = 1440 minutes. The tenant setting is looked up again on every call.
        /// </summary>
        public long ConvertDaysToMinutes(long Days)
        {
            return Days * MinutesInADay();
        }

        /// <summary>
        /// The whole working days in Mins; RemainingMins gets the minutes left over.
        /// </summary>
        public long ConvertMinutesToDays(long Mins, out long RemainingMins)
        {
            // Both results use the same day length, read once. Integer division truncates toward
            // zero: 1000 minutes at 480 per day give 2 days with 40 remaining, and -100 gives 0
            // days with -100 remaining. A WORKINGHOURS of 0 makes the division throw
            // DivideByZeroException.
            long minutesInADay = MinutesInADay();
            RemainingMins = Mins % minutesInADay;
            return Mins / minutesInADay;
        }
        #endregion

        #region "Methods"

        #region ActivityStatusChanged
        /// <summary>
        /// This method triggers the status of the activity
        /// </summary>
        /// <param name="str_ActivityID">ID of the activity for which the status is to be changed.</param>
        /// <param name="str_PrevStatus">Current status of this activity.</param>
        /// <param name="str_NewStatus">Status to which this activity has to change.</param>
        /// <param name="TransferData">Boolean indicating whether to transfer data.</param>
        /// <returns>An XML string indicating the success or failure of the activity.</returns>
        public string ActivityStatusChanged(string str_ActivityID, string str_PrevStatus, string str_NewStatus, bool TransferData)
        {
            // get the workflow process through START_ACTIVITY
            Welbeza.Framework.OMInterface omInterface = null;
            // Null means success throughout: hierarchyXml first holds the lookup result, then each
            // cascade step overwrites it, and whatever it holds when the switch ends is returned.
            string outputXml = null;
            string searchXml = null;
            string hierarchyXml = null;

            #region XMLVariables
            XPathDocument xpDoc_ProcessHierarchy = null;
            XPathNavigator xpNav_ActivityNode = null;
            XPathNavigator xpNav_ProcessNode = null;
            #endregion

            // Set by CheckWhetherSubflowActivity: whether the activity is a subflow step and, if
            // so, the subprocess ID and status used to cascade the change.
            bool SubflowActivity = false;
            string SubProcessID = null;
            string SubProcessStatus = null;
            string ProcessID = null;
            bool EndActivity = false;
            bool ProcessFinishMode = false;
            ALEngineError ErrorObj = null;
            ALError TempAlError = null;
            StringBuilder TempErrMsg = null;

            try
            {
                omInterface = new Welbeza.Framework.OMInterface(UserID, CurrentLanguage, TenantName);
                #region Getting input Activity XML
                searchXml = getSearchXMLForActivity(str_ActivityID);
                hierarchyXml = omInterface.GetHierarchialData(searchXml, ref outputXml);
                #endregion

                // The cascade runs only when the activity lookup succeeded and found an ACTIVITY.
                // Otherwise the lookup error, or null, is returned with no change made.
                if (hierarchyXml == null)
                {
                    xpDoc_ProcessHierarchy = new XPathDocument(new StringReader(outputXml));
                    xpNav_ActivityNode = xpDoc_ProcessHierarchy.CreateNavigator();
                    xpNav_ActivityNode = xpNav_ActivityNode.SelectSingleNode("ACTIVITYCOLLECTION/ACTIVITY");
                    if (xpNav_ActivityNode != null)
                    {
                        // ProcessID stays null when the activity has no parent process node. It is
                        // only read when a completed end activity closes the process.
                        xpNav_ProcessNode = xpNav_ActivityNode.SelectSingleNode("PROCESS_ACTIVITY/WORKFLOWPROCESS");
                        if (xpNav_ProcessNode != null)
                        {
                            //Getting ProcessID for which the activity belongs.
                            ProcessID = xpNav_ProcessNode.SelectSingleNode("WORKFLOWPROCESSID").Value;
                        }

                        #region ActivityStateChange
                        // Only two previous-status groups act: NEW, DRAFT or SUBMISSION IN
                        // PROGRESS, and ACTIVE. Both statuses are compared upper-cased, and any
                        // other pair matches no case and returns null.
                        switch (str_PrevStatus.ToUpper())
                        {
                            case "NEW":
                            case "DRAFT":
                            case "SUBMISSION IN PROGRESS":
                                #region NewToOthers
                                switch (str_NewStatus.ToUpper())
                                {
                                    case "ACTIVE":
                                    case "SUBMISSION IN PROGRESS":
                                        #region NewToActive
                                        //The state of the Activity is changing from New to Active, DRAFT to SUBMISSION IN PROGRESS, NEW to SUBMISSION IN PROGRESS
                                        //1. Check whether this activity is a Subflow step. 
                                        SubflowActivity = CheckWhetherSubflowActivity(xpNav_ActivityNode, out SubProcessID, out SubProcessStatus);
                                        // The subprocess receives str_NewStatus exactly as passed
                                        // in. A non-subflow activity changes nothing on this path.
                                        if (SubflowActivity == true)
                                        {
                                            //2. Change the status of subflow(subprocess) to be active.
                                            hierarchyXml = ChangeProcessState(Convert.ToUInt64(SubProcessID), str_NewStatus, true, TransferData);
                                        }
                                        //else do nothing.
                                        #endregion

                                        break;

                                    case "CANCELLED":
                                        #region NewToCancelled
                                        //The state of the Activity is changing from New to Cancelled.
                                        //1. Check whether this activity is a Subflow step. 
                                        SubflowActivity = CheckWhetherSubflowActivity(xpNav_ActivityNode, out SubProcessID, out SubProcessStatus);
                                        // A subflow step is cascaded only when it reports a
                                        // subprocess ID, and a subprocess that is already
                                        // cancelled is not changed again.
                                        if ((SubflowActivity == true) && (SubProcessID != null))
                                        {
                                            if (SubProcessStatus.ToUpper() != "CANCELLED")
                                            {
                                                //2. Change the status of subflow(sunprocess) to be Cancelled.
                                                hierarchyXml = ChangeProcessState(Convert.ToUInt64(SubProcessID), "Cancelled", true, TransferData);
                                                if (hierarchyXml != null)//Error processing should be introduced.
                                                {
                                                    // This break only leaves the inner switch.
                                                    // Successors are therefore not started, and the raw
                                                    // subprocess error is what the method returns.
                                                    break;
                                                }
                                            }
                                        }

                                        //Check whether cancelled activity is the last activity of the parent process
                                        EndActivity = CheckEndActivity(xpNav_ActivityNode);
                                        //Goto the successor if cancelled activity is other than the last activity
                                        if (EndActivity == false)
                                        {
                                            // When the cancelled activity is not the end, its
                                            // successors start even though it never became active.
                                            // An end activity is cancelled with no further action
                                            // here.
                                            if (xpNav_ProcessNode.HasChildren)
                                            {
                                                hierarchyXml = StartNextActivities(Convert.ToUInt64(str_ActivityID), xpNav_ProcessNode);
                                            }
                                        }
                                        #endregion

                                        break;
                                }
                                #endregion
                                break;

                            case "ACTIVE":
                                #region ActiveToOthers
                                switch (str_NewStatus.ToUpper())
                                {
                                    case "COMPLETED":
                                        #region ActiveToCompleted
                                        //The state of the Activity is changing from Active to Completed.
                                        //1. Check whether this activity is a Subflow step. 
                                        SubflowActivity = CheckWhetherSubflowActivity(xpNav_ActivityNode, out SubProcessID, out SubProcessStatus);

                                        // For ACTIVE to COMPLETED, a plain activity first updates
                                        // its successors and its own completed duration and finish
                                        // dates, while a subflow step completes its subprocess
                                        // instead.
                                        if (SubflowActivity == false)
                                        {
                                            //5. update the actual end date and completed duration of the successors.
                                            UpdateSuccessors(str_ActivityID, xpNav_ProcessNode);

                                            //calculate the completed duration, earlyfinishdate and latefinishdate.
                                            CalculateTimeLineForCompletedActivity(str_ActivityID);

                                        }

                                        if ((SubflowActivity == true) && (SubProcessID != null))
                                        {
                                            // A subprocess that is already COMPLETED is left
                                            // alone. Otherwise a failure is wrapped as
                                            // ACTIVITY_MODIFICATION_FAILED and stops the cascade,
                                            // whereas the cancel paths return the raw error.
                                            if (SubProcessStatus.ToUpper() != "COMPLETED")
                                            {
                                                //2. Change the status of subflow(sunprocess) to be Completed.
                                                hierarchyXml = ChangeProcessState(Convert.ToUInt64(SubProcessID), "Completed", true, TransferData);

                                                if (hierarchyXml != null)//Error processing should be introduced.
                                                {
                                                    ErrorObj = new ALEngineError();
                                                    ErrorObj.AppendError("ACTIVITY_MODIFICATION_FAILED",
                                                        GetType().ToString(), "ChangeProcessState()", null, hierarchyXml);
                                                    hierarchyXml = ErrorObj.ErrorCollectionXML;
                                                    break;
                                                }
                                            }
                                        }

                                        //2. Check whether the completed activity is the end.
                                        EndActivity = CheckEndActivity(xpNav_ActivityNode);

                                        // A non-end activity starts its successors. The end
                                        // activity instead asks CheckProcessFinishMode and, when
                                        // it returns true, completes the parent process identified
                                        // by ProcessID.
                                        if (EndActivity == false)
                                        {
                                            //3. Goto the next activity.
                                            if (xpNav_ProcessNode.HasChildren)
                                            {
                                                hierarchyXml = StartNextActivities(Convert.ToUInt64(str_ActivityID), xpNav_ProcessNode);
                                            }

                                        }
                                        else
                                        {
                                            //4. Check for the process level finish mode.
                                            ProcessFinishMode = CheckProcessFinishMode(xpNav_ProcessNode);
                                            if (ProcessFinishMode == true)//manual process end.
                                            {
                                                hierarchyXml = ChangeProcessState(Convert.ToUInt64(ProcessID), "Completed", true, TransferData);
                                            }
                                        }
                                        #endregion

                                        break;
                                    case "CANCELLED":
                                        #region ActiveToCancelled
                                        //The state of the Activity is changing from Active to Cancelled.
                                        //1. Check whether this activity is a Subflow step. 
                                        SubflowActivity = CheckWhetherSubflowActivity(xpNav_ActivityNode, out SubProcessID, out SubProcessStatus);
                                        // ACTIVE to CANCELLED repeats the completed path's
                                        // timeline updates for plain activities, so a cancelled
                                        // activity still updates its successors and its completed
                                        // duration.
                                        if (SubflowActivity == false)
                                        {
                                            //2. update the actual end date and completed duration of the successors.
                                            UpdateSuccessors(str_ActivityID, xpNav_ProcessNode);

                                            //3. calculate the completed duration, earlyfinishdate and latefinishdate.
                                            CalculateTimeLineForCompletedActivity(str_ActivityID);

                                        }

                                        // The three checks share one condition, and &&
                                        // short-circuits, so SubProcessStatus is upper-cased only
                                        // once a subprocess ID is known.
                                        if ((SubflowActivity == true) && (SubProcessID != null) && (SubProcessStatus.ToUpper() != "CANCELLED"))
                                        {
                                            //4. Change the status of subflow(sunprocess) to be Cancelled.
                                            hierarchyXml = ChangeProcessState(Convert.ToUInt64(SubProcessID), "Cancelled", true, TransferData);
                                            if (hierarchyXml != null)//Error processing should be introduced.
                                            {
                                                break;
                                            }
                                        }

                                        //2. Check whether cancelled activity is the last activity of the parent process
                                        EndActivity = CheckEndActivity(xpNav_ActivityNode);

                                        //3.Goto the successor if cancelled activity is other than the last activity 
                                        if (EndActivity == false)
                                        {
                                            // Unlike the completed path, an end activity here
                                            // never checks the process finish mode, so cancelling
                                            // the last activity leaves the parent process as it
                                            // is.
                                            if (xpNav_ProcessNode.HasChildren)
                                            {
                                                hierarchyXml = StartNextActivities(Convert.ToUInt64(str_ActivityID), xpNav_ProcessNode);

                                                // A failure from StartNextActivities is kept as the
                                                // result. This break has the same effect as the one
                                                // after the region.
                                                if (hierarchyXml != null)
                                                {
                                                    break;
                                                }
                                            }
                                        }
                                        #endregion
                                        break;
                                }
                                #endregion
                                break;
                        }

                        #endregion
                    }
                }

                return hierarchyXml;
            }
            catch (Exception exp)
            {
                // Any exception, including a failed ID conversion or a missing node, becomes an
                // ALError with DataNotAvailableOrInvalid and the activity ID as extra text. It is
                // logged for the tenant and returned, not thrown.
                TempErrMsg = new StringBuilder(10);
                TempErrMsg.Append("ActivityID = " + str_ActivityID);
                TempAlError = new ALError(ErrorCodes.DataNotAvailableOrInvalid, "Exception in Activity Status Change.".ToString(),
                    ErrorObjectType.EngineMethod, "Entity",
                    ErrorType.WelbezaException, exp, TempErrMsg.ToString());
                hierarchyXml = TempAlError.Serialize();
                ExceptionTracing.LogError(TenantName, hierarchyXml);
                return hierarchyXml;
            }

        }
        #endregion

        #region ProcessStatusChanged
        /// <summary>
        /// This method gets triggered when the status of the workflow process is changed.
        /// </summary>
        /// <param name="str_ProcessID">ID of the workflow process for which the status has been changed.</param>
        /// <param name="str_PrevStatus">The previous status of the process.</param>
        /// <param name="str_NewStatus">The new status of the process.</param>
        /// <returns>An XML string indicating the success or failure of the method.</returns>
        public string ProcessStatusChanged(string str_ProcessID, string str_PrevStatus, string str_NewStatus)
        {
            // As in ActivityStatusChanged, hierarchyXml carries both the lookup error and the
            // final result, with null meaning success.
            string hierarchyXml = null;
            // get the workflow process through START_ACTIVITY                                       
            string outputXml = null;
            string searchXml = null;

            #region XMLVariables
            Welbeza.Framework.OMInterface omInterface = null;
            XPathDocument xpDoc_ProcessHierarchy = null;
            XPathNavigator xpNav_ProcessNode = null;
            XPathNavigator xpNav_StartActivityNode = null;
            #endregion

            string strStartActivityID = null;
            bool hasStart = false;
            bool IsAmStart = false;
            ALError TempAlError = null;
            StringBuilder TempErrMsg = null;

            try
            {
                searchXml = getSearchXMLforProcessStatusChanged(str_ProcessID);
                omInterface = new Welbeza.Framework.OMInterface(UserID, CurrentLanguage, TenantName);
                hierarchyXml = omInterface.GetHierarchialData(searchXml, ref outputXml);

                if (hierarchyXml == null)
                {
                    xpDoc_ProcessHierarchy = new XPathDocument(new StringReader(outputXml));
                    xpNav_ProcessNode = xpDoc_ProcessHierarchy.CreateNavigator();
                    // Only the first WORKFLOWPROCESS in the collection is used. If none is found
                    // the method returns null.
                    xpNav_ProcessNode = xpNav_ProcessNode.SelectSingleNode("WORKFLOWPROCESSCOLLECTION/WORKFLOWPROCESS");

                    if (xpNav_ProcessNode != null)
                    {
                        // The only handled change is from NEW, DRAFT or SUBMISSION IN PROGRESS to
                        // ACTIVE. Every other pair returns null with no action.
                        switch (str_PrevStatus.ToUpper())
                        {
                            case "NEW":
                            case "DRAFT":
                            case "SUBMISSION IN PROGRESS":
                                #region NewToOthers
                                switch (str_NewStatus.ToUpper())
                                {
                                    case "ACTIVE":
                                        #region NewToActive
                                        //The process is going to be modified NEW to ACTIVE, DRAFT to ACTIVE, SUBMISSION IN PROGRESS to ACTIVE.
                                        //1. Get the start activity for the workflow process.

                                        hasStart = GetStartActivity(xpNav_ProcessNode, ref xpNav_StartActivityNode);
                                        // GetStartActivity reports through its return value and
                                        // fills the ref navigator. Without a start activity
                                        // nothing happens.
                                        if (hasStart == true)
                                        {
                                            //2.Check the Activity start mode.
                                            IsAmStart = CheckActivityStartMode(xpNav_StartActivityNode, out strStartActivityID);
                                            // The start activity is changed only when
                                            // CheckActivityStartMode returns true.
                                            if (IsAmStart == true)
                                            {
                                                // The ID from CheckActivityStartMode is replaced by
                                                // the node's ACTIVITYID child. The start activity
                                                // then receives str_NewStatus as given, with the
                                                // fourth argument fixed to false.
                                                strStartActivityID = xpNav_StartActivityNode.SelectSingleNode("ACTIVITYID").Value;
                                                //3. Change the status of the start activity to Active.
                                                hierarchyXml = ChangeActivityState(Convert.ToUInt64(strStartActivityID), str_NewStatus, true, false);
                                            }
                                        }
                                        #endregion

                                        break;
                                }
                                #endregion

                                break;
                        }

                    }
                }
                return hierarchyXml;
            }
            catch (Exception exp)
            {
                TempErrMsg = new StringBuilder(10);
                TempErrMsg.Append("ProcessID = " + str_ProcessID);
                // Exceptions here use SystemError and ProcessEngineMethod, unlike the activity
                // handler, and carry the process ID as extra text. They are logged and returned,
                // not thrown.
                TempAlError = new ALError(ErrorCodes.SystemError, "Exception in Process Status Change.".ToString(),
                    ErrorObjectType.ProcessEngineMethod, "Entity",
                    ErrorType.WelbezaException, exp, TempErrMsg.ToString());
                hierarchyXml = TempAlError.Serialize();
                ExceptionTracing.LogError(TenantName, hierarchyXml);
                return hierarchyXml;
            }

        }
        #endregion

        #endregion
    }
}
