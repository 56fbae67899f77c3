/*
 * Folder create, update, delete and lookup requests go to a tenant-specific web service through
 * one client built when the object is constructed. The constructor looks up the service URL for
 * the tenant and attaches a request header from a Helper. It throws if no URL is found, so every
 * later call can rely on the client being present. Each operation escapes the caller's values into
 * a FOLDER element inside an INPUTXML envelope that names the ENTITY object and a data method. It
 * then calls the matching service method and writes start and end profile log entries around the
 * work.
 */
using System;
using System.Runtime.Remoting.Lifetime; 
using System.Runtime.Remoting;
using System.Security;

using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.WebServices.ALICMService;
using Welbeza.Solutions.Facade.CampaignManagerFacade.Common;

namespace Welbeza.Solutions.Facade.CampaignManagerFacade.CognitoDataAccess
{
    /// <summary>
    /// The public methods report failure through the returned string, which is null on success and
    /// error XML otherwise, and pass data back through out parameters. Exceptions inside a call are
    /// caught and turned into error XML, so callers must check the return value rather than catch
    /// exceptions.
    /// </summary>
    internal class Folder : BaseFacade
    {
        string InstallationDir;
        string WebServiceUrl;
        Helper HelperObj;

        /// <summary>
        /// Created once per instance, so every call made by this object carries the header captured
        /// at construction, with the session, user, tenant and language given to the constructor.
        /// </summary>
        ALICMService ALICMWebService;

        public Folder(string SessionID, string UserID, string TenantName, string CurrentLanguage)
            : base(SessionID, UserID, TenantName, CurrentLanguage)
        {
            InstallationDir = ALSolutionCommon.GetInstallationDir();           
            HelperObj = new Helper(SessionID, UserID, TenantName, CurrentLanguage);
            

            // The lookup is keyed by tenant, so different tenants can reach different service
            // endpoints.
            WebServiceUrl = Settings.GetCampaignManagerWebserviceUrl(TenantName, Settings.ServiceName.CognitoWebService);
            // An empty URL is treated the same as a missing one.
            if (!string.IsNullOrEmpty(WebServiceUrl))
            {
                ALICMWebService = new ALICMService();
                ALICMWebService.ALICMServiceHeaderValue = HelperObj.GetRequestHeader();
                ALICMWebService.Url = WebServiceUrl;
            }
            else
            {
                throw new Exception("WebService Url Not Found in web configuration xml");
            }           
        }

        /// <summary>
        /// FolderID is set only when the service reports no error; on an error or an exception it
        /// stays null.
        /// </summary>
        public string CreateFolder(string FolderName, string ParentFolderID, string FolderType, out string FolderID)
        {
            
            string erroXml = null;
                       
            string inputXml = null;
           
            // The out parameter must be assigned before any return path, including the exception
            // path.
            FolderID = null;
            
            try
            {
                Logger.WriteProfileLog("CreateFolder", "Start");

                // SecurityElement.Escape replaces XML special characters so caller values cannot
                // break the envelope; for example a name "R&D" is sent as R&amp;D. A null argument
                // yields an empty element, because Escape returns null and string concatenation
                // treats null as empty.
                inputXml = "<INPUTXML>" +
	                            "<TRANSACTION>True</TRANSACTION>" +
	                            "<OPERATION>" +
		                            "<OBJECTNAME>ENTITY</OBJECTNAME>" +
		                            "<METHOD>CREATEDATA</METHOD>" +
		                            "<PARAM Name='INPUTXML'>" +
			                            "<FOLDER>" +
				                            "<NAME>" + SecurityElement.Escape(FolderName) + "</NAME>" +
				                            "<PARENTID>" + SecurityElement.Escape(ParentFolderID) + "</PARENTID>" +
				                            "<TYPE>" + SecurityElement.Escape(FolderType) + "</TYPE>" +
			                            "</FOLDER>" +
		                            "</PARAM>" +
	                            "</OPERATION>" +
                            "</INPUTXML>";
                // The request is passed by reference, and the service writes its response back
                // into the same variable, so the ID read next comes from the response and not from
                // the request that was sent.
                erroXml = ALICMWebService.CreateFolder(ref inputXml);
                if ( erroXml == null)
                {
                    // The ID element of the returned XML becomes the new folder's identifier.
                    Helper.GetElementValue(inputXml, "ID", out FolderID);
                }
                else
                {
                    Helper.PrepareErrorXML(erroXml, "CreateFolder");                    
                }                                   
            }
            catch (Exception ex)
            {
                // Any service result already held is replaced by error XML that describes the
                // exception.
                erroXml = Helper.PrepareExceptionErrorXML(ex, "CreateFolder");
            }
            finally
            {
                // Runs on success, on a service error and on an exception, so start and end
                // entries always stay paired.
                Logger.WriteProfileLog("CreateFolder", "End");
            }       
         
            return erroXml;
        }

        /// <summary>
        /// The folder is identified by ID and given a new name and type; unlike CreateFolder, no
        /// parent is sent, so this request cannot move a folder.
        /// </summary>
        public string UpdateFolder(string FolderID, string FolderName, string FolderType)
        {
            string erroXml = null;                      
            string inputXml = null;
            

            try
            {
                Logger.WriteProfileLog("UpdateFolder", "Start");

                inputXml = "<INPUTXML>" +
	                            "<TRANSACTION>True</TRANSACTION>" +
	                            "<OPERATION>" +
		                            "<OBJECTNAME>ENTITY</OBJECTNAME>" +
		                            "<METHOD>UPDATEDATA</METHOD>" +
		                            "<PARAM Name='INPUTXML'>" +
			                            "<FOLDER>" +
				                            "<ID>" + SecurityElement.Escape(FolderID) + "</ID>" +
				                            "<NAME>" + SecurityElement.Escape(FolderName) + "</NAME>" +
                                            "<TYPE>" + SecurityElement.Escape(FolderType) + "</TYPE>" +
			                            "</FOLDER>" +
		                            "</PARAM>" +
	                            "</OPERATION>" +
                            "</INPUTXML>";

                // A null result means the update succeeded; no other data is returned to the
                // caller.
                erroXml = ALICMWebService.UpdateFolder(ref inputXml);
                if ( erroXml != null)
                {
                    Helper.PrepareErrorXML(erroXml, "ErroXml");                    
                }                                                
            }
            catch (Exception ex)
            {
                erroXml = Helper.PrepareExceptionErrorXML(ex, "UpdateFolder");
            }
            finally
            {
                Logger.WriteProfileLog("UpdateFolder", "End");
            }

            return erroXml;
        }

        /// <summary>
        /// Deleting a folder that no longer exists counts as success, so repeated deletes of the
        /// same ID return null.
        /// </summary>
        public string DeleteFolder(string FolderID, string FolderType)
        {
            string erroXml = null;
            string inputXml = null;
            

            try
            {
                Logger.WriteProfileLog("DeleteFolder", "Start");

                inputXml = "<INPUTXML>" +
                                "<TRANSACTION>True</TRANSACTION>" +
                                "<OPERATION>" +
	                                "<OBJECTNAME>ENTITY</OBJECTNAME>" +
	                                "<METHOD>DELETEDATA</METHOD>" +
	                                "<PARAM Name='INPUTXML'>" +
		                                "<FOLDER>" +
			                                "<ID>" + SecurityElement.Escape(FolderID) + "</ID>" +
                                            "<TYPE>" + SecurityElement.Escape(FolderType) + "</TYPE>" +
		                                "</FOLDER>" +
	                                "</PARAM>" +
                                "</OPERATION>" +
                            "</INPUTXML>";

                erroXml = ALICMWebService.DeleteFolder(ref inputXml);
                if (erroXml != null)
                {
                    // This is a substring match on the whole error text, so any error that
                    // contains this code is cleared and the caller receives null.
                    if (erroXml.Contains("FOLDER_DOES_NOT_EXIST"))
                    {
                        erroXml = null;
                    }
                    else
                    {
                        Helper.PrepareErrorXML(erroXml, "DeleteFolder"); 
                    }                    
                }                
            }
            catch (Exception ex)
            {
                erroXml = Helper.PrepareExceptionErrorXML(ex, "DeleteFolder");
            }
            finally
            {
                Logger.WriteProfileLog("DeleteFolder", "End");
            }
            
            return erroXml;
        }

        /// <summary>
        /// Sends GETDATA with an ID to fetch a single folder, whose XML comes back in OutputXml.
        /// OutputXml stays null if an exception is thrown before the service responds.
        /// </summary>
        public string GetFolderByID(string FolderID, string FolderType, out string OutputXml)
        {           
            string erroXml = null;
            string inputXml = null;
           
            OutputXml = null;
            try
            {
                // Profile entries are written under the label GetFolder rather than the method
                // name, so log searches need that label.
                Logger.WriteProfileLog("GetFolder", "Start");

                inputXml = "<INPUTXML>" +
	                            "<TRANSACTION>True</TRANSACTION>" +
	                            "<OPERATION>" +
		                            "<OBJECTNAME>ENTITY</OBJECTNAME>" +
		                            "<METHOD>GETDATA</METHOD>" +
		                            "<PARAM Name='INPUTXML'>" +
			                            "<FOLDER>" +
				                            "<ID>" + SecurityElement.Escape(FolderID) + "</ID>" +
                                            "<TYPE>" + SecurityElement.Escape(FolderType.ToString()) + "</TYPE>" +
			                            "</FOLDER>" +
		                            "</PARAM>" +
	                            "</OPERATION>" +
                            "</INPUTXML>";

                erroXml = ALICMWebService.GetFolder( ref inputXml, out OutputXml);
                if (erroXml != null)
                {
                    Helper.PrepareErrorXML(erroXml, "GetFolder"); 
                }
            }
            catch (Exception ex)
            {
                erroXml = Helper.PrepareExceptionErrorXML(ex, "GetFolder");
            }
            finally
            {
                Logger.WriteProfileLog("GetFolder", "End");
            }
         
            return erroXml;
        }

        /// <summary>
        /// Uses the same GETDATA method as GetFolderByID, but the FOLDER element carries PARENTID
        /// instead of ID, which asks for the folders under that parent; the list comes back in
        /// OutputXml.
        /// </summary>
        public string GetFolderList( string ParentFolderID, string FolderType, out string OutputXml)
        {       
            string erroXml = null;
            string inputXml = null;

            OutputXml = null;
            try
            {
                Logger.WriteProfileLog("GetFolderList", "Start");

                inputXml = "<INPUTXML>" +
                                "<TRANSACTION>True</TRANSACTION>" +
                                "<OPERATION>" +
                                    "<OBJECTNAME>ENTITY</OBJECTNAME>" +
                                    "<METHOD>GETDATA</METHOD>" +
                                    "<PARAM Name='INPUTXML'>" +
                                        "<FOLDER>" +
                                            "<PARENTID>" + SecurityElement.Escape(ParentFolderID) + "</PARENTID>" +
                                            "<TYPE>" + SecurityElement.Escape(FolderType.ToString()) + "</TYPE>" +
                                        "</FOLDER>" +
                                    "</PARAM>" +
                                "</OPERATION>" +
                            "</INPUTXML>";

                // The service method called here differs from the one GetFolderByID uses, even
                // though the envelope names the same GETDATA method.
                erroXml = ALICMWebService.GetFolderList( ref inputXml, out OutputXml);
                if (erroXml != null)
                {
                    Helper.PrepareErrorXML(erroXml, "GetFolderList"); 
                }               
            }
            catch (Exception ex)
            {
                erroXml = Helper.PrepareExceptionErrorXML(ex, "GetFolderList");
            }
            finally
            {
                Logger.WriteProfileLog("GetFolderList", "End");
            }
            
            return erroXml;
        }
	}
}
