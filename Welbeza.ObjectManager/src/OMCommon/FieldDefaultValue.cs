/*
 * Holds a field value and a field type as two strings in one value type. It has no methods, so
 * assignment copies both members, and a default instance has both set to null.
 */
using System;
using System.Data.SqlClient;
using System.Net.Sockets;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Security.Cryptography;
using Microsoft.VisualBasic;
using Microsoft.Win32;

using Welbeza.DataAccessLayer;
using Welbeza.ObjectManager.Search;
using Welbeza.ObjectManager.AccessControl;
using Welbeza.Diagnostic;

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
