using System;
using System.Data.SqlClient;
using System.Net.Sockets;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Security.Cryptography;
using Microsoft.VisualBasic;
using Microsoft.Win32;

using Welbeza.DataAccessLayer;
using Welbeza.ObjectManager.ALCommon;
using Welbeza.ObjectManager.Filestructure.ALSchema;
using Welbeza.ObjectManager.Filestructure;
using Welbeza.ObjectManager.Search;
using Welbeza.ObjectManager.AccessControl;
using Welbeza.Common;
using Welbeza.FileSystemManager;
using Welbeza.Diagnostic;
using Welbeza.XMLManager;
using Welbeza.ALException;
using Welbeza.ALTypeConversion;
using Welbeza.SystemFramework;

using System.Xml.Serialization;
using System.Transactions;

namespace Welbeza.ObjectManager.OMCommon
{
    /// <summary>
    /// Stores Field Default Value and Field Type.
    /// </summary>
    public struct FieldDefaultValue
    {
        public string FieldValue;
        public string FieldType;
    }
}
