using System;
using Microsoft.Win32;
using Welbeza.Framework;
using Xunit;

namespace Welbeza.Tests.InfrastructureEngine
{
    /// <summary>
    /// Points "Installed Path" at the PostgreSQL tenant of setup-tenant.sh (WELBEZA_TEST_TENANT in
    /// WELBEZA_HOME) for the tests that run against that database.
    /// </summary>
    public abstract class DatabaseTenant : IDisposable
    {
        protected static readonly string Tenant = Environment.GetEnvironmentVariable("WELBEZA_TEST_TENANT") ?? "WelbezaTest";
        readonly object m_OldInstalledPath;

        protected DatabaseTenant()
        {
            string home = Environment.GetEnvironmentVariable("WELBEZA_HOME") ?? "/opt/welbeza/";
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\WELBEZA"))
            {
                m_OldInstalledPath = key.GetValue("Installed Path");
                key.SetValue("Installed Path", home.EndsWith("/") ? home : home + "/");
            }
        }

        public void Dispose()
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\WELBEZA"))
            {
                if (m_OldInstalledPath == null) key.DeleteValue("Installed Path", false);
                else key.SetValue("Installed Path", m_OldInstalledPath);
            }
        }

        /// <summary>A unique ID that fits the tables' integer keys.</summary>
        protected static ulong NewID()
        {
            ulong id = 0;
            ALCommon.GenerateUniqueID(ref id);
            return id % 1000000000000UL;
        }

        /// <summary>One field of a type's FIELDCOLLECTION; the key field is mandatory.</summary>
        protected static string Field(ulong typeID, string objectType, string name, string type, bool key) =>
            "<FIELD><SCHEMAID>" + NewID() + "</SCHEMAID><OBJECTTYPEID>" + typeID + "</OBJECTTYPEID><OBJECTTYPE>" + objectType + "</OBJECTTYPE><FIELDNAME>" + name +
            "</FIELDNAME><FIELDTYPE>" + type + "</FIELDTYPE><ISMANDATORY>" + key.ToString().ToUpper() + "</ISMANDATORY><ISPRIMARYKEY>" + key.ToString().ToUpper() + "</ISPRIMARYKEY><ISNAMEDHIERARCHY>FALSE</ISNAMEDHIERARCHY></FIELD>";

        /// <summary>Runs one operation through the object manager as user 101; null or "" means success.</summary>
        protected static string Execute(string operation)
        {
            string input = "<INPUTXML><OPERATION>" + operation + "</OPERATION></INPUTXML>";
            return new ObjectManagerClass(101, "en-US", Tenant, false).Execute(ref input);
        }

        /// <summary>Creates a user through OMInterface and returns its ID.</summary>
        protected static ulong CreateUser(string loginName, string password)
        {
            ulong id = NewID();
            string input = "<INPUTXML><OPERATION><OBJECTNAME>ENTITY</OBJECTNAME><METHOD>CREATEDATA</METHOD><PARAM Name=\"INPUTXML\"><USER><USERID>" + id +
                "</USERID><LOGINNAME>" + loginName + "</LOGINNAME><FIRSTNAME>Test</FIRSTNAME><LASTNAME>User</LASTNAME><PASSWORD>" + password + "</PASSWORD></USER></PARAM></OPERATION></INPUTXML>";
            string error = new OMInterface(101, "en-US", Tenant).Execute(ref input);
            Assert.True(error == null, error);
            return id;
        }
    }
}
