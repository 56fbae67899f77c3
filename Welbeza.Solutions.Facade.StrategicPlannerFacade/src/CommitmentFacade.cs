using System;
using System.Xml.Serialization;
using Welbeza.WebServices.ALStrategicPlannerWS;
using Welbeza.Solutions.Facade.CommonFacade;
using ASB = Welbeza.ALSandbox;

namespace Welbeza.Solutions.Facade.StrategicPlannerFacade
{
    /// <summary>
    /// This class is used to place requests to commitment WebMethods in ALStrategicPlannerWS
    /// </summary>
    public class CommitmentFacade : BaseFacade
    {
        #region declarations

        /// <summary>
        /// One proxy per facade instance; every call below goes through it and carries the header
        /// built in the constructor.
        /// </summary>
        ALStrategicPlannerWS PlannerServiceObj;
        ALServiceHeader RequestHeader;
        string PlannerWSURL;

        #endregion declarations
        #region constructor

        public CommitmentFacade(string SessionID, string UserID, string TenantName, string CurrentLanguage)
            : base(SessionID, UserID, TenantName, CurrentLanguage)
        {
            RequestHeader = new ALServiceHeader();
            // Convert.ToUInt64 throws FormatException for non-numeric text and OverflowException
            // for negative or too-large values, so a bad session or user ID fails construction. A
            // null string converts to 0.
            RequestHeader.SessionID = Convert.ToUInt64(SessionID);
            RequestHeader.UserID = Convert.ToUInt64(UserID);
            RequestHeader.TenantName = TenantName;
            RequestHeader.Language = CurrentLanguage;

            // When no URL is configured the proxy keeps the default Url it was generated with.
            PlannerWSURL = GetWebServiceURL("ALStrategicPlannerWS");
            PlannerServiceObj = new ALStrategicPlannerWS();
            if (PlannerWSURL != null)
            {
                PlannerServiceObj.Url = PlannerWSURL;
            }
            // The header is attached once here, so a later change to RequestHeader fields affects
            // every subsequent call.
            PlannerServiceObj.ALServiceHeaderValue = RequestHeader;
        }
        #endregion constructor

        #region Webmethods
        #region CreateCommitment
        /// <summary>
        /// This function is used to call the CreateCommitment webmethod
        /// </summary>
        /// <param name="CommitmentXML">CommitmentXML</param>
        /// <returns>string</returns>        
        public string CreateCommitment(ref string CommitmentXML)
        {
            // The service's returned string is passed back unchanged; this facade does not
            // interpret it.
            string result = null;
            try
            {
                // CommitmentXML is passed by reference, so the caller's string may be replaced
                // with the XML the service sends back.
                result = PlannerServiceObj.CreateCommitment(ref CommitmentXML);
                return result;
            }
            catch (Exception ex)
            {
                // Rethrowing with "throw ex" resets the stack trace to this line, so the original
                // throw site inside the proxy is lost.
                throw ex;
            }
        }
        #endregion CreateCommitment

        #region DeleteCommitment
        /// <summary>
        /// This function is used to call the deletecommitment webmethod
        /// </summary>
        /// <param name="CommitmentID">CommitmentID</param>  
        /// <returns>string</returns>        
        public string DeleteCommitment(UInt64 CommitmentID)
        {
            string result = null;
            try
            {
                result = PlannerServiceObj.DeleteCommitment(CommitmentID);
                return result;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion DeleteCommitment

        #region GetCommitment
        /// <summary>
        /// This webmethod is used to place a request to the webmethod GetCommitment(UInt64, string, string, out string) 
        /// present in ALStrategicPlannerWebService.asmx.cs
        /// </summary>
        public string GetCommitment(UInt64 SourceEntityID, string CommitmentAttributesXML, string AssociationListXML, out string ReturnCommitmentDetailsXML)
        {
            string result = null;
            try
            {
                // ReturnCommitmentDetailsXML is assigned only by the proxy call; if the call
                // throws, the exception propagates and the out value is never observed.
                result = PlannerServiceObj.GetCommitment(SourceEntityID, CommitmentAttributesXML, AssociationListXML, out ReturnCommitmentDetailsXML);
                return result;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion GetCommitment

        #region GetCommitmentList
        /// <summary>        
        /// This function handles a request( method ) to get a set of commitments       
        /// </summary>
        /// <param name="InputFilterXML">Input Filter XML</param>
        /// <param name="CommitmentAttributesXML">CommitmentAttributesXML</param>
        /// <param name="AssociationListXML">AssociationListXML</param>
        /// <param name="ReturnCommitmentDetailsXML">ReturnCommitmentDetailsXML</param>
        /// <returns>string</returns>        
        public string GetCommitmentList(string InputFilterXML, string CommitmentAttributesXML, string AssociationListXML, out string ReturnCommitmentDetailsXML)
        {
            string result = null;
            try
            {
                result = PlannerServiceObj.GetCommitmentList(InputFilterXML, CommitmentAttributesXML, AssociationListXML, out ReturnCommitmentDetailsXML);
                return result;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion GetCommitmentList

        #region UpdateCommitment
        /// <summary>
        /// This function handles a request( method ) to update a commitment
        /// </summary>
        /// <param name="CommitmentXML">CommitmentXML</param>
        /// <returns>string</returns>        
        public string UpdateCommitment(ref string CommitmentXML)
        {
            string result = null;
            try
            {
                // As with create, the caller's CommitmentXML may come back altered by the service.
                result = PlannerServiceObj.UpdateCommitment(ref CommitmentXML);
                return result;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion UpdateCommitment

        #region GetCommitmentEx
        public string GetCommitmentEx(string FilterXML, out string CommitmentXML)
        {
            string result = null;
            try
            {
                result = PlannerServiceObj.GetCommitmentEx(FilterXML, out CommitmentXML);
                return result;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion GetCommitmentEx

        #region GetCommitmentProcess
        /// <summary>
        /// This function is used to get the commitment process
        /// </summary>
        public string GetCommitmentProcess(string PackageName, out string CommitmentProcessList)
        {
            string result = null;
            // Assigned before the call so the out parameter is definitely set even on paths the
            // compiler cannot see through; the proxy call then overwrites it.
            CommitmentProcessList = null;
            try
            {
                result = PlannerServiceObj.GetCommitmentProcess(PackageName, out CommitmentProcessList);
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion GetCommitmentProcess

        #region MarkCommitmentAsVoid
        /// <summary>
        /// This method is used to mark a commitment as void
        /// </summary>
        /// <param name="CommitmentXML">Commitment XML</param> 
        /// <returns>string</returns>
        public string MarkCommitmentAsVoid(string CommitmentXML)
        {
            string result = null;
            try
            {
                // Unlike create and update, the XML is passed by value, so nothing the service
                // returns reaches the caller except the result string.
                result = PlannerServiceObj.MarkCommitmentAsVoid(CommitmentXML);
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion MarkCommitmentAsVoid

        #region UpdateCommitmentFields
        /// <summary>
        /// This method is used to update specific fields of a commitment
        /// </summary>
        /// <param name="CommitmentXML">Commitment XML</param> 
        /// <returns>string</returns>
        public string UpdateCommitmentFields(ref string CommitmentXML)
        {
            string result = null;
            try
            {
                // Passed by reference, so the caller sees whatever XML the service writes back
                // after the partial update.
                result = PlannerServiceObj.UpdateCommitmentFields(ref CommitmentXML);
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion UpdateCommitmentFields
        #endregion Webmethods
    }
}
