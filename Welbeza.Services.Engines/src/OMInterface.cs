using System;
using System.Data;

namespace Welbeza.Framework
{
    /// <summary>
    /// The engines' way to the data: each call hands the request on to the object manager
    /// (Welbeza.ObjectManagerClass) for the caller's user, session, language and tenant.
    /// The methods return null on success and error XML otherwise, as the object manager does.
    /// </summary>
    public class OMInterface : WelbezaBase
    {
        /// <summary>
        /// Sets no context; the caller fills UserID, SessionID, CurrentLanguage and TenantName.
        /// </summary>
        public OMInterface()
            : base()
        {
        }

        public OMInterface(ulong UserID, string CurrentLanguage, string TenantName)
            : base(UserID, CurrentLanguage, TenantName)
        {
        }

        /// <summary>
        /// Runs an operation queue (OPERATIONQUEUE XML); InputXML comes back with the object
        /// manager's changes (e.g. generated primary keys).
        /// </summary>
        public string Execute(ref string InputXML)
        {
            return CreateObjectManager().Execute(ref InputXML);
        }

        public string GetData(string SearchQueryXML, string FieldListXML, ref string OutputXML)
        {
            return CreateObjectManager().GetData(SearchQueryXML, FieldListXML, ref OutputXML);
        }

        public string GetHierarchialData(string SearchInputXML, ref string OutputXML)
        {
            return CreateObjectManager().GetHierarchialData(SearchInputXML, ref OutputXML);
        }

        public string GetHierarchialData(string SearchInputXML, ref DataSet DS_Result)
        {
            return CreateObjectManager().GetHierarchialData(SearchInputXML, ref DS_Result);
        }

        public string GetTypeData(string InputXML, ref string OutputXML)
        {
            return CreateObjectManager().GetTypeData(InputXML, ref OutputXML);
        }

        public string GetFiles(ref string InputXML)
        {
            return CreateObjectManager().GetFiles(ref InputXML);
        }

        /// <summary>
        /// An object manager working for this interface's current context.
        /// </summary>
        private ObjectManagerClass CreateObjectManager()
        {
            ObjectManagerClass ObjectManagerObj = new ObjectManagerClass(this.UserID, this.CurrentLanguage, this.TenantName, false);
            ObjectManagerObj.SessionID = this.SessionID;
            return ObjectManagerObj;
        }
    }
}
