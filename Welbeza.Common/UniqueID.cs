using System;

namespace Welbeza
{
    /// <summary>
    /// Hands out the IDs of new records (primary keys, schema and assembly IDs); unique within
    /// the process, and increasing, as ALCommon.GenerateUniqueID gives them.
    /// </summary>
    public static class UniqueID
    {
        /// <returns>null on success, as the object manager's methods do</returns>
        public static OMError Read(ref ulong ID)
        {
            ALCommon.GenerateUniqueID(ref ID);
            return null;
        }
    }
}
