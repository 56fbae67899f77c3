/*
 * Static wrappers around the infrastructure web service proxy. Each of the four service methods
 * creates a new InfrastructureService proxy and points it at the URL from
 * ALCommon.GetWebServiceURL("ALInfrastructureWS"). It then makes one call and returns the
 * service's error string, which callers treat as success when null. Exceptions are rethrown to the
 * caller. SystemConnect yields the token that ImpersonateUser consumes. SignOut and IsSessionValid
 * instead identify the session through an ALServiceHeader carrying user, session, tenant and
 * language. DeleteFolder delegates to SASMOMDirectory with a Context.
 */
using System;
using Welbeza.IOProxy;
using Welbeza.WebServices.ALInfrastructureWS;

namespace Welbeza.Services.WindowsService
{
    public class Infrastructure
    {
		/// <summary>
		/// Both callers pass credentials already encrypted with ALCommon.Encrypt. The service
		/// writes the token through the ref parameter.
		/// </summary>
		public static string SystemConnect(
			string SystemUserName,
			string SystemUserPassword,
			ref string ImpersonationToken)
		{
			string strError = null;
			
			Welbeza.WebServices.ALInfrastructureWS.InfrastructureService
				objInfrastructure=null;


			try
			{
				objInfrastructure = new Welbeza.WebServices.ALInfrastructureWS.InfrastructureService();
				

				objInfrastructure.Url = ALCommon.GetWebServiceURL("ALInfrastructureWS");
				strError = objInfrastructure.SystemConnect(SystemUserName, SystemUserPassword, ref ImpersonationToken);
				
				return strError;
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// ImpersonationToken comes from SystemConnect. On return the service has filled SessionID
		/// and UserXML through the ref parameters.
		/// </summary>
		public static string ImpersonateUser(
			string LoginName, 
			string TenantName,
			string ImpersonationToken,
			string CallerIdentity,
			ref UInt64 SessionID,
			ref string UserXML)
		{
			string strError = null;
			
			Welbeza.WebServices.ALInfrastructureWS.InfrastructureService
				objInfrastructure=null;


			try
			{
				objInfrastructure = new Welbeza.WebServices.ALInfrastructureWS.InfrastructureService();
				

				objInfrastructure.Url = ALCommon.GetWebServiceURL("ALInfrastructureWS");

				// Adds the local machine's IP address and the literal "INTERNAL" to the request
				// next to the caller's identity.
				strError = objInfrastructure.ImpersonateUser(LoginName, TenantName,ImpersonationToken, ALCommon.GetLocalMachineIPAddress(), 
					"INTERNAL", CallerIdentity, ref SessionID, ref UserXML);
				
				return strError;
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// This call takes no session arguments, so the header built below is what tells the
		/// service which session to end.
		/// </summary>
		public static string SignOut(UInt64 UserID, UInt64 SessionID, String Language, String TenantName)
		{
			string strError = null;

			Welbeza.WebServices.ALInfrastructureWS.ALServiceHeader
				objRequestHeader=null;
			
			Welbeza.WebServices.ALInfrastructureWS.InfrastructureService
				objInfrastructure=null;

			try
			{
				objInfrastructure = new Welbeza.WebServices.ALInfrastructureWS.InfrastructureService();

				objRequestHeader = new Welbeza.WebServices.ALInfrastructureWS.ALServiceHeader();

					objRequestHeader.UserID = UserID;
					objRequestHeader.SessionID = SessionID;
					objRequestHeader.TenantName = TenantName;
					objRequestHeader.Language = Language;
					// The header must be attached before the call, because the service reads the
					// session only from it.
					objInfrastructure.ALServiceHeaderValue = objRequestHeader;
				
				objInfrastructure.Url = ALCommon.GetWebServiceURL("ALInfrastructureWS");
				strError = objInfrastructure.SignOut();
				
				return strError;
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// IsValid is written by the service through ref. The returned string is the service's
		/// error, if any.
		/// </summary>
		public static string IsSessionValid(UInt64 UserID, UInt64 SessionID, String Language, String TenantName, ref bool IsValid)
		{
			string strError = null;

			Welbeza.WebServices.ALInfrastructureWS.ALServiceHeader
				objRequestHeader=null;
			
			Welbeza.WebServices.ALInfrastructureWS.InfrastructureService
				objInfrastructure=null;

			try
			{
				objInfrastructure = new Welbeza.WebServices.ALInfrastructureWS.InfrastructureService();

				objRequestHeader = new Welbeza.WebServices.ALInfrastructureWS.ALServiceHeader();

					objRequestHeader.UserID = UserID;
					objRequestHeader.SessionID = SessionID;
					objRequestHeader.TenantName = TenantName;
					objRequestHeader.Language = Language;
					objInfrastructure.ALServiceHeaderValue = objRequestHeader;
				
				objInfrastructure.Url = ALCommon.GetWebServiceURL("ALInfrastructureWS");
				strError = objInfrastructure.IsSessionValid(ref IsValid);
				
				return strError;
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

        /// <summary>
        /// Delete a location
        /// </summary>
        public static Boolean DeleteFolder(string FolderPath, Boolean Recurrisive, 
            UInt64 UserID, UInt64 SessionID, String Language, String TenantName,
            string AdditionalInfo, string SolutionName)
        {
            // The Context is built from user, session, tenant, solution and additional info. The
            // result is whatever SASMOMDirectory.DeleteFolder returns.
            Context objContext = new Context(UserID, SessionID, TenantName, 
                SolutionName, AdditionalInfo);

            return SASMOMDirectory.DeleteFolder(FolderPath, Recurrisive, objContext);
        }
	}
}
