/*
 * Pairs a path string with an unsigned 64-bit count of children; it is a plain value type with no
 * methods, copied whole on assignment.
 */
using System;
using System.IO;
using System.Xml.XPath;
using System.Data.SqlClient;

using Welbeza.ObjectManager.Search;
using Welbeza.ObjectManager.AccessControl;
using Welbeza.ObjectManager.OMCommon;
using Welbeza.DataAccessLayer;

namespace Welbeza.ObjectManager.NamedHierarchy
{
    struct Path_Noofchildren
    {
        public string Path;
        public UInt64 NoOfChildren;
    }
}
