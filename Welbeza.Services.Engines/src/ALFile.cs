/*
 * Fetches file data for a user, language and tenant. GetFile passes the request XML to a new
 * OMInterface and returns what GetFiles returns, or null when that is null.
 */
using System;
using Welbeza.Framework;

namespace Welbeza.Services.Engines
{
    public class ALFile:ALBaseEngine
    {
         public ALFile()
        {
            
        }
         public ALFile(UInt64 UserID, string Language, string TenantName)
            : base(UserID, Language, TenantName)
        {
        }
         /// <summary>
         /// FileXML is passed to GetFiles by reference, so any change GetFiles makes to it reaches
         /// the caller. Exceptions are rethrown to the caller.
         /// </summary>
         public string GetFile(ref string FileXML)
         {
             OMInterface FrameworkObj = null;
             string XMLData = null;

             try
             {
                 FrameworkObj = new OMInterface(UserID, Language, TenantName);

                 //get file data
                 if ((XMLData = FrameworkObj.GetFiles(ref FileXML)) != null)
                 {
                     return XMLData;
                 }

             }
             catch (Exception e)
             {
                 throw e;
             
             }
             return null;
         }

    }
}
