/*
 * Records an event and hands it on for processing. StampEvent wraps the caller's event XML in an
 * EVENTMESSAGE envelope with the type, a timestamp, the solution name and a New status. It stores
 * the envelope as an entity instance through InfrastructureEngineClass, reads the generated
 * EVENTMESSAGEID back from the stored XML, and passes the event to MediaRequestRouter. UpdateEvent
 * sends changed event XML to the same entity layer. Both return null on success; otherwise they
 * return error-collection XML from the instance's ALEngineError, so failures come back as values
 * rather than exceptions.
 */
using System;
using System.Text;
using Welbeza;


namespace Welbeza.Services.Engines.InfrastructureEngine
{    
    public class EventMessageEngine : ALBaseEngine
    {
        /// <summary>
        /// Error collector shared by every method of this instance; each failure path appends to it
        /// and returns its ErrorCollectionXML.
        /// </summary>
        private ALEngineError ALEngineErrorObj;

        /// <summary>
        /// The parameterless form sets zero user and session IDs, no solution or tenant, and
        /// English; any InfrastructureEngineClass or router built later gets these values.
        /// </summary>
        public EventMessageEngine()
            : base()
        {
            ALEngineErrorObj = new ALEngineError();
            UserID = 0;
            SessionID = 0;
            SolutionName = null;
            TenantName = null;
            Language = "ENGLISH";
        }
        
        public EventMessageEngine(ulong SessionID, ulong UserID, string Language, string TenantName)
            : base(SessionID, UserID, Language, TenantName)
        {
            ALEngineErrorObj = new ALEngineError();
        }

        /// <summary>
        /// Short form that fixes the application type to GenericEvent, which the full overload
        /// hands to the media router.
        /// </summary>
        public string StampEvent(string SolutionName, string EventType, string EventMessageXML, string EventMessageExtraInfo, out string EventID)
        {
            return StampEvent(SolutionName, "GenericEvent", EventType, EventMessageXML, EventMessageExtraInfo, out EventID);
        }

        /// <summary>
        /// The ref XML goes to UpdateEntityInstance, which receives it by reference. A non-null
        /// string from that call is taken as its error detail and wrapped under
        /// EVENTENGINE_UPDATEEVENTFAILED, so the caller gets null only when the update reports
        /// nothing.
        /// </summary>
        public string UpdateEvent(ref string EventDetailsXML)
        {
            InfrastructureEngineClass InfraEngineObj = null;
            string UpdatedEventDetailsXML = null;
            try
            {
                InfraEngineObj = new InfrastructureEngineClass(SessionID, UserID, Language, TenantName);
                UpdatedEventDetailsXML = InfraEngineObj.UpdateEntityInstance(ref EventDetailsXML);

                if (UpdatedEventDetailsXML != null)
                {
                    ALEngineErrorObj.AppendError("EVENTENGINE_UPDATEEVENTFAILED", this.GetType().ToString(), "UpdateEvent", null, UpdatedEventDetailsXML);
                    UpdatedEventDetailsXML = ALEngineErrorObj.ErrorCollectionXML;
                }
            }
            catch (Exception ex)
            {
                ALEngineErrorObj.AppendError("EVENTENGINE_UPDATEEVENTFAILED", this.GetType().ToString(), "UpdateEvent", ex, null);
                UpdatedEventDetailsXML = ALEngineErrorObj.ErrorCollectionXML;
            }
            return UpdatedEventDetailsXML;
        }

        public string StampEvent(string SolutionName, string ApplicationType, string EventType, string EventMessageXML, string EventMessageExtraInfo, out string EventID)
        {
            string ErrorXML = null;
            string EventMessageXMLAsString = null;
            InfrastructureEngineClass InfraEngineObj = null;
            StringBuilder StrBXML;
            // EventID is cleared first so every exit leaves it defined; an empty EventType or
            // EventMessageXML skips all work and returns null with EventID null.
            EventID = null;

            try
            {
                if (!string.IsNullOrEmpty(EventType) && !string.IsNullOrEmpty(EventMessageXML))
                {
                    StrBXML = new StringBuilder(20);
                    StrBXML.Append("<EVENTMESSAGE>");
                    StrBXML.AppendFormat("<EVENTTYPE>{0}</EVENTTYPE>", System.Security.SecurityElement.Escape(EventType));
                    StrBXML.AppendFormat("<STAMPEDON>{0}</STAMPEDON>", Welbeza.ALCommon.CurrentDateTimeToXml());
                    StrBXML.AppendFormat("<SOLUTIONNAME>{0}</SOLUTIONNAME>", System.Security.SecurityElement.Escape(SolutionName));
                    StrBXML.Append("<STATUS>New</STATUS>");
                    // Type and solution name are escaped as text, but the event XML and extra info
                    // are inserted as raw markup, so they must be well-formed fragments or the
                    // envelope will not parse.
                    StrBXML.AppendFormat("<EVENTMESSAGEXML><INPUTXML>{0}</INPUTXML><EXTRAINFO>{1}</EXTRAINFO></EVENTMESSAGEXML>", EventMessageXML, EventMessageExtraInfo);
                    StrBXML.Append("</EVENTMESSAGE>");
                    EventMessageXMLAsString = StrBXML.ToString();
                    InfraEngineObj = new InfrastructureEngineClass(SessionID, UserID, Language, TenantName);
                    // The envelope is passed by ref, and the next step reads EVENTMESSAGEID from
                    // whatever string comes back, so the generated ID must appear in it.
                    ErrorXML = InfraEngineObj.CreateEntityInstance(ref EventMessageXMLAsString);

                    if (ErrorXML == null)
                    {
                        EventID = Welbeza.ALCommon.GetInnerValue(ref EventMessageXMLAsString, "<EVENTMESSAGEID>", "</EVENTMESSAGEID>");

                        // Routing runs only after the store succeeded and uses the new EventID; a
                        // routing error is reported like a storage error below, although the event
                        // is already stored and EventID stays set.
                        MediaRequestRouter MediaRequestRouterObj = new MediaRequestRouter(TenantName, UserID.ToString(), SessionID.ToString(), Language, SolutionName);
                        ErrorXML = MediaRequestRouterObj.SendRequestToMediaProcessor(EventMessageXML, ApplicationType, EventID, EventMessageExtraInfo);
                    }

                    if (ErrorXML != null)
                    {
                        ALEngineErrorObj.AppendError("EVENTENGINE_STAMPEVENTFAILED", this.GetType().ToString(), "StampEvent", null, ErrorXML);
                        ErrorXML = ALEngineErrorObj.ErrorCollectionXML;
                    }
                }
            }
            catch (Exception ex)
            {
                ALEngineErrorObj.AppendError("EVENTENGINE_STAMPEVENTFAILED", this.GetType().ToString(), "StampEvent", ex, null);
                ErrorXML = ALEngineErrorObj.ErrorCollectionXML;
            }

            return ErrorXML;
        }
    }
}
