/*
 * Defines two XML-serializable structs for reporting processing results: SP_ProceassingStatusClass
 * holds validation and update flags, a status string, a list of SPErrorObject entries and an error
 * XML string under a STATUS root, and each SPErrorObject pairs a string key with a
 * BFRValidateError.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Welbeza.Solutions.Facade.CommonFacade;
using ASB = Welbeza.ALSandbox;

namespace Welbeza.Solutions.Facade.StrategicPlannerFacade
{
    /// <summary>
    /// This structure is used to report the status of processing by the Validate &amp; Update Task Analyser BF.
    /// </summary>
    [XmlRoot("STATUS")]
    public struct SP_ProceassingStatusClass
    {
        [XmlElement("VALIDATIONCOMPLETE")]
        public bool bValidationComplete;
        [XmlElement("VALIDATIONSUCCESSFUL")]
        public string strValidationStatus;
        /// <summary>
        /// Because XmlElement is applied to a List, XmlSerializer writes each entry as its own
        /// VALIDATIONERRORS element with no wrapping parent element.
        /// </summary>
        [XmlElement("VALIDATIONERRORS")]
        public List<SPErrorObject> ReturnValue;
        [XmlElement("UPDATIONCOMPLETE")]
        public bool bUpdationComplete;
        [XmlElement("ERRORXMLCOLLECTION")]
        public string strErrorXML;

        /// <summary>
        /// Sets every field; a struct created with default values instead has both flags false and
        /// all references null.
        /// </summary>
        public SP_ProceassingStatusClass(bool ValidationComplete, string ValidationStatus, List<SPErrorObject> lst_ReturnValue, 
                                        bool UpdationComplete, string ErorrXML)
        {
            bValidationComplete = ValidationComplete;
            strValidationStatus = ValidationStatus;
            // Keeps the caller's list reference, so later changes to that list show up here.
            ReturnValue = lst_ReturnValue;
            bUpdationComplete = UpdationComplete;
            strErrorXML = ErorrXML;
        }
    }

    /// <summary>
    /// This class represents the generic error object. 
    /// </summary>
    public struct SPErrorObject
    {
        [XmlElement("ID")]
        public string Key;
        [XmlElement("ERROROBJECT")]
        public ASB.BFRValidateError obj_BFRValidateError;

        public SPErrorObject(string strKey, ASB.BFRValidateError obj_error)
        {
            Key = strKey;
            obj_BFRValidateError = obj_error;
        }
    }

}
