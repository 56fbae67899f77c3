using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Schema;

namespace Welbeza.ALSandbox
{
    /// <summary>
    /// A budget/forecast reallocation sandbox: the data-structure XML file
    /// (DatastructXMLPath) of the sandbox SandboxName, checked against its schema (XSDPath).
    /// </summary>
    public class BudgetForecastSandbox
    {
        public BudgetForecastSandbox(string SessionID, string UserID, string TenantName, string Language, string SolutionName)
        {
            this.SessionID = SessionID;
            this.UserID = UserID;
            this.TenantName = TenantName;
            this.Language = Language;
            this.SolutionName = SolutionName;
        }

        public string SessionID { get; private set; }
        public string UserID { get; private set; }
        public string TenantName { get; private set; }
        public string Language { get; private set; }
        public string SolutionName { get; private set; }

        public string SandboxName { get; set; }

        public string XSDPath { get; set; }

        public string DatastructXMLPath { get; set; }

        /// <summary>
        /// Runs an operation on the sandbox. VALIDATE checks the data-structure XML against the
        /// schema and adds each problem to Result (a Dictionary of string to BFRValidateError),
        /// keyed "line:position".
        /// </summary>
        public void Perform(string InputXML, string Operation, ref object Result, object Options)
        {
            if (Operation != "VALIDATE")
                throw new System.NotSupportedException("Unknown sandbox operation " + Operation);
            Dictionary<string, BFRValidateError> dicErrors = (Dictionary<string, BFRValidateError>)Result;
            XmlReaderSettings objSettings = new XmlReaderSettings();
            objSettings.ValidationType = ValidationType.Schema;
            objSettings.Schemas.Add(null, XSDPath);
            objSettings.ValidationEventHandler += delegate (object sender, ValidationEventArgs e)
            {
                string strKey = e.Exception.LineNumber + ":" + e.Exception.LinePosition;
                if (!dicErrors.ContainsKey(strKey))
                    dicErrors.Add(strKey, new BFRValidateError { ErrorMessage = e.Message, LineNumber = e.Exception.LineNumber, LinePosition = e.Exception.LinePosition });
            };
            using (XmlReader objReader = XmlReader.Create(DatastructXMLPath, objSettings))
            {
                while (objReader.Read())
                {
                }
            }
        }

        public string GetDataStructureXML()
        {
            return File.ReadAllText(DatastructXMLPath);
        }
    }
}
