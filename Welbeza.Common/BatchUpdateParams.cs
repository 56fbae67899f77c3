using System;
using System.Collections.Generic;

namespace Welbeza
{
    /// <summary>
    /// What QueryProcessor.UpdateRecords needs to update every record of one type that matches a
    /// FILTERLIST: the type's table and primary key, the filter, the new field values, and the
    /// access check to apply for UserID and the groups in GroupIDs.
    /// </summary>
    public class BatchUpdateInputParam
    {
        public string TableName;
        public string PrimaryKeyName;
        public string FilterListXML;
        public string InputXML;
        /// <summary>1 lets records the user may not write be skipped (partial update); 0 forbids it.</summary>
        public uint AllowPartialAccess;
        public string UserID;
        public string GroupIDs;
        public bool AccessCheckRequired;
        public string ObjectTypeInfoXML;
        public string ObjectTypeName;
    }

    /// <summary>
    /// Result of QueryProcessor.UpdateRecords: the IDs of matching records that were not updated
    /// because write access was denied.
    /// </summary>
    public class BatchUpdateOutputParam
    {
        public List<string> AccessDeniedIDCollection = new List<string>();
    }
}
