using System;
using System.IO;
using System.Xml.XPath;
using System.Data.SqlClient;

using Welbeza.ObjectManager.Search;
using Welbeza.ObjectManager.ALCommon;
using Welbeza.ObjectManager.AccessControl;
using Welbeza.ObjectManager.Filestructure;
using Welbeza.ObjectManager.OMCommon;
using Welbeza.ALTypeConversion;
using Welbeza.Common;
using Welbeza.DataAccessLayer;
using Welbeza.FileSystemManager;
using Welbeza.XMLManager;
using Welbeza.SystemFramework;
using XMLManager;
using Welbeza.ALException;

namespace Welbeza.ObjectManager.NamedHierarchy
{
    struct Path_Noofchildren
    {
        public string Path;
        public UInt64 NoOfChildren;
    }
}
