using System;

namespace Welbeza
{
    /// <summary>
    /// Privileges of an accessor on an object, stored as PRIVILEGEVALUE. A lower value is a wider
    /// privilege: an entry grants a request when its value is not above the requested one
    /// (DELETE is checked on its own, and a NOACCESS request never passes).
    /// </summary>
    public enum OMPrivileges
    {
        DELETE = 1,
        WRITE = 2,
        READ = 3,
        NOACCESS = 4,
        DENY = 5
    }
}
