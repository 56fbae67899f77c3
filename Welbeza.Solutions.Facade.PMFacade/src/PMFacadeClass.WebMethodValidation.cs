/*
 * Checks a workflow task's web-service call against its WSDL and builds review-details XML for
 * files uploaded to a multi-file route. ValidateWebServiceMethodDetails walks the WSDL from
 * service to port, binding, port type and operation, and writes the chosen operation's message
 * parts into a PARAMETERCOLLECTION document. It then passes the IN and OUT parameter sets to
 * ValidateWebMethodMessage, which checks the task's mapped actual parameters against the process
 * data fields and removes the mappings that do not fit. Both methods report through FoundError or
 * FoundWarning and by setting the caller's ref flags, and before GetMessageParamaters is called
 * they assign the class members obj_XmlSchema and str_Mode. CreateProcessXMLForMultiFileRoute
 * works on its own and turns an uploaded binder XML into an XML fragment without a root.
 */
#pragma warning disable 0200
namespace Welbeza.Solutions.Facade.PMFacade
{
    #region [ Librarys ]
    using System;
    using System.IO;
    using System.Xml;
    using System.Web;
    using System.Web.Security;
    using System.Collections.Generic;
    using System.Xml.XPath;
    using System.Xml.Xsl;
    using System.Xml.Schema;
    using System.Collections.Specialized;
    using System.Security.Principal;
    using System.Reflection;
    using System.Text;
    using System.Net.Mail;
    using System.Data;
    using System.Linq;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    using System.Xml.Serialization;
    using System.Collections.ObjectModel;
    using System.Web.Services.Description;
    using System.CodeDom;
    using System.CodeDom.Compiler;
    using Microsoft.Win32;
    using Welbeza;
    using System.Xml.Linq;
    using Welbeza.Solutions.Facade;
    using Welbeza.Solutions.Facade.CommonFacade;
    #endregion

    #region [ PMFacadeClass ]
    /// <summary>
    /// Summary description for PMFacadeClass.
    /// </summary>
    public partial class PMFacadeClass : BaseFacade
    {
        #region [ ValidateWebServiceMethodDetails ]

        /// <summary>
        /// Method to Validate Web Service Method Details
        /// </summary>
        private void ValidateWebServiceMethodDetails(XmlNode xmlNode_ProcessDataFields, ref XmlNode xmlNode_TaskService, string str_WSDL, ref bool b_IsError, ref bool b_IsWarning,
                                        ref bool b_IsCurrentProcError, ref bool b_IsCurrentProcWarning,
                                        string str_WebMethod, string str_WebService, string str_OverloadedWebMethod, string str_PortName, 
                                        string str_ProcessName, string str_ActivityName)
        {
            // The WSDL is resolved step by step: the service by name, the port by name, the
            // binding named by the port, and the port type named by the binding. Each missing step
            // ends the walk with an error. If the requested service or port name is empty, the
            // walk stops without any error.
            StringBuilder stringBuilder_Error = null;
            StringBuilder stringBuilder_Warning = null;
            StringBuilder stringBuilder_Param = null;
            ServiceDescriptionCollection serviceDescriptionCollection_WSDL = null;
            ServiceDescription serviceDescription_WSDL = null;
            ServiceCollection serviceCollection_WSDL = null;
            Service service_WSDL = null;
            PortCollection portCollection_WSDL = null;
            Port port_WSDL = null;
            PortTypeCollection portTypeCollection_WSDL = null;
            PortType portType_WSDL = null;
            NameValueCollection nameValueCollection_OperationIndex = null;
            NameValueCollection nameValueCollection_SubItemIndex = null;
            Operation operation_WSDL = null;
            BindingCollection bindingCollection_WSDL = null;
            Binding binding_WSDL = null;
            Message message_WSDL = null;
            int i_ParaSequenceNumber = 0;
            int i_SubItemSequenceNumber = 0;
            string str_InputMessageName = null;
            string str_OutputMessageName = null;
            string str_OperationSubItemSequenceNumber = null;
            string str_OperationSequenceNumber = null;
            int i_Operation = 0;
            bool b_Found = false;
            XPathDocument xpathDocument_Parameters = null;
            XPathNodeIterator xpNI_Parameters_Input = null;
            XPathNodeIterator xpNI_Parameters_Output = null;
            XmlNode Stu_XmlNode_MessageIn = null;
            XmlNode Stu_XmlNode_MessageOut = null;
            // This one dictionary holds the placeholder values for every localized message in the
            // call. StringDictionary.Add throws when a key already exists, so each message clears
            // the dictionary after using it.
            StringDictionary stringDictionary_Error = null;

            try
            {
                // A WSDL string that cannot be parsed throws here, and the exception leaves
                // through the catch block. The invalid-WSDL error below covers only a null result.
                serviceDescription_WSDL = ServiceDescription.Read(new StringReader(str_WSDL));
                stringDictionary_Error = new StringDictionary();

                if (serviceDescription_WSDL != null)
                {
                    //Services Node
                    serviceCollection_WSDL = serviceDescription_WSDL.Services;
                    // The indexer returns null when no service has this name. That leads to the
                    // ServiceNotSupported error, unless str_WebService is empty, in which case
                    // nothing is reported.
                    service_WSDL = serviceDescription_WSDL.Services[str_WebService];

                    if (service_WSDL != null)
                    {
                        portCollection_WSDL = service_WSDL.Ports;
                        // The port is looked up inside the chosen service only, so a port with the
                        // same name under another service does not count.
                        port_WSDL = portCollection_WSDL[str_PortName];

                        if (port_WSDL != null)
                        {
                            // Binding Node
                            bindingCollection_WSDL = serviceDescription_WSDL.Bindings;
                            // Only the local name of the port's binding reference is used, so the
                            // binding's namespace is not checked.
                            binding_WSDL = bindingCollection_WSDL[port_WSDL.Binding.Name];

                            if (binding_WSDL != null)
                            {
                                // PortType Node
                                portTypeCollection_WSDL = serviceDescription_WSDL.PortTypes;
                                // The port type is found through the binding's type name. Its
                                // operations are the ones that carry the input and output messages
                                // used below.
                                portType_WSDL = portTypeCollection_WSDL[binding_WSDL.Type.Name];

                                // NameValueCollection keeps several values under one key.
                                // Overloaded operations that share a name therefore all keep their
                                // positions in the port type.
                                nameValueCollection_SubItemIndex = new NameValueCollection(portType_WSDL.Operations.Count);
                                i_SubItemSequenceNumber = 0;

                                // Creating Name Value Collection for all operations in PortType node and its corresponding Index
                                foreach (Operation Obj_Operation in portType_WSDL.Operations)
                                {
                                    // Example: for port type operations Add, Add, Sub, the key Add
                                    // maps to "0" and "1", and Sub maps to "2". GetValues("Add")
                                    // then returns two indexes, which marks Add as overloaded.
                                    nameValueCollection_SubItemIndex.Add(Obj_Operation.Name, System.Convert.ToString(i_SubItemSequenceNumber++));
                                }

                                // Types Node
                                obj_XmlSchema = serviceDescription_WSDL.Types.Schemas;

                                // Iterating througn all the operations in Binding node
                                foreach (OperationBinding Obj_OperationBinding in binding_WSDL.Operations)
                                {
                                    // Reset for each binding operation. It stays null for
                                    // operations that are not overloaded, and the web-method match
                                    // further down relies on that. When set, it holds the binding
                                    // input's name, not a number.
                                    str_OperationSequenceNumber = null;

                                    // Checking for washed out methods
                                    if (nameValueCollection_SubItemIndex.GetValues(Obj_OperationBinding.Name).Length > 1)
                                    {
                                        // Getting input message name from binding node
                                        str_OperationSequenceNumber = Obj_OperationBinding.Input.Name;

                                        // Finding washed out method from collection accessing operations node using stored Indexes
                                        foreach (string str_Index in nameValueCollection_SubItemIndex.GetValues(Obj_OperationBinding.Name))
                                        {
                                            // The stored string index is turned back into a
                                            // position in the port type's operation list.
                                            operation_WSDL = portType_WSDL.Operations[System.Convert.ToInt32(str_Index)];

                                            if (operation_WSDL != null)
                                            {
                                                // Getting input message name from operations nodes
                                                str_InputMessageName = null;
                                                // The name of the port type operation's input
                                                // element. This is what tells overloads apart, and
                                                // it must equal the binding input name.
                                                str_InputMessageName = operation_WSDL.Messages.Input.Name;

                                                //Checking for executing method
                                                if (!System.String.IsNullOrEmpty(str_OperationSequenceNumber) && str_OperationSequenceNumber.Equals(str_InputMessageName) ||
                                                    System.String.IsNullOrEmpty(str_InputMessageName) && System.String.IsNullOrEmpty(str_OperationSequenceNumber))
                                                {
                                                    // The loop stops with operation_WSDL on the overload
                                                    // whose input name matches the binding's input name,
                                                    // or on the one where both names are empty.
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Getting operation index and accessing operations node using stored Indexe
                                        str_OperationSubItemSequenceNumber = (nameValueCollection_SubItemIndex.GetValues(Obj_OperationBinding.Name).Length == 1) ?
                                                                                                 nameValueCollection_SubItemIndex.GetValues(Obj_OperationBinding.Name)[0] : null;
                                        // A single stored index means the operation is not
                                        // overloaded, so it can be taken directly without
                                        // comparing input names.
                                        if (!System.String.IsNullOrEmpty(str_OperationSubItemSequenceNumber))
                                        {
                                            operation_WSDL = portType_WSDL.Operations[System.Convert.ToInt32(str_OperationSubItemSequenceNumber)];
                                        }
                                        else
                                        {
                                            // Cleared so that an operation from an earlier pass
                                            // cannot be tested against the requested web method.
                                            operation_WSDL = null;
                                        }
                                    }
                                    // Validate if web method of data association is executing method
                                    if (operation_WSDL != null && operation_WSDL.Name.Equals(str_WebMethod))
                                    {
                                        // Both the operation name and the overload must match.
                                        // Example: for str_WebMethod "Add" and
                                        // str_OverloadedWebMethod "AddInts", only the binding
                                        // operation whose input is named AddInts qualifies. For an
                                        // operation that is not overloaded,
                                        // str_OverloadedWebMethod must be empty.
                                        if ((!String.IsNullOrEmpty(str_OperationSequenceNumber) && str_OperationSequenceNumber.Equals(str_OverloadedWebMethod))
                                            || (String.IsNullOrEmpty(str_OperationSequenceNumber) && String.IsNullOrEmpty(str_OverloadedWebMethod)))
                                        {
                                            // This flag decides between the parameter checks and
                                            // the WebMethodNotSupported error once the loop ends.
                                            b_Found = true;

                                            // Each part adds one fragment from
                                            // GetMessageParamaters. The single PARAMETERCOLLECTION
                                            // root lets the fragments be parsed as one document
                                            // below.
                                            stringBuilder_Param = new StringBuilder(500);
                                            stringBuilder_Param.Append(@"<PARAMETERCOLLECTION>");

                                            // The input message is looked up by local name in the
                                            // WSDL's message list. Its parts become the IN
                                            // parameters.
                                            message_WSDL = serviceDescription_WSDL.Messages[operation_WSDL.Messages.Input.Message.Name];

                                            //Internationalized the word 'IN'.
                                            str_Mode = Localization.GetString("ALResource", this.TenantName, "PD_IN_Shared");
                                            // Numbering starts again at 1 for each direction. The
                                            // parts are passed to GetMessageParamaters as 1, 2,
                                            // and so on, and ValidateWebMethodMessage matches them
                                            // to ActualParameter SequenceNumber values inside the
                                            // MessageIn or MessageOut node separately.
                                            i_ParaSequenceNumber = 0;

                                            foreach (MessagePart Obj_MessagePart in message_WSDL.Parts)
                                            {
                                                // The counter is incremented before the call, so the
                                                // first part gets 1. A part that returns an empty
                                                // string still uses up its number.
                                                string str_MessageParameters = GetMessageParamaters(Obj_MessagePart, ++i_ParaSequenceNumber);
                                                if (!string.IsNullOrEmpty(str_MessageParameters))
                                                {
                                                    stringBuilder_Param.Append(str_MessageParameters);
                                                }
                                            }

                                            // A one-way operation has no output message, so it has no OUT parts.
                                            message_WSDL = (operation_WSDL.Messages.Output != null) ? serviceDescription_WSDL.Messages[operation_WSDL.Messages.Output.Message.Name] : null;

                                            //Internationalized the word 'OUT'.
                                            str_Mode = Localization.GetString("ALResource", this.TenantName, "PD_OUT_Shared");
                                            // Example: an operation with two input parts and one
                                            // output part produces IN numbers 1 and 2 and OUT
                                            // number 1.
                                            i_ParaSequenceNumber = 0;

                                            // With no output message, this loop is skipped, and
                                            // the OUT query below finds no parameters.
                                            if (message_WSDL != null)
                                            foreach (MessagePart Obj_MessagePart in message_WSDL.Parts)
                                            {
                                                string str_MessageParameters = GetMessageParamaters(Obj_MessagePart, ++i_ParaSequenceNumber);
                                                if (!string.IsNullOrEmpty(str_MessageParameters))
                                                {
                                                    stringBuilder_Param.Append(str_MessageParameters);
                                                }
                                            }

                                            // The closing tag is written only on this path, so the
                                            // collection is complete only when b_Found is set.
                                            stringBuilder_Param.Append(@"</PARAMETERCOLLECTION>");

                                            // The search stops at the first binding operation that
                                            // matches, so any later duplicate is ignored.
                                            break;
                                        }
                                    }
                                }

                                // When no binding operation matched, the else-branch reports the
                                // unsupported web method instead of checking parameters.
                                if (b_Found == true)
                                {
                                    // Validating parameters
                                    xpathDocument_Parameters = new XPathDocument(new StringReader(stringBuilder_Param.ToString()));

                                    // IN and OUT parameters are chosen by the literal MODE values
                                    // 'IN' and 'OUT' in the parameter document.
                                    xpNI_Parameters_Input = xpathDocument_Parameters.CreateNavigator().Select("PARAMETERCOLLECTION/PARAMETER[MODE='IN']");
                                    // Count does not move the iterator, so
                                    // ValidateWebMethodMessage still starts at the first IN
                                    // parameter. With no IN parameters, MessageIn is never read,
                                    // and the OUT checks below see it as null.
                                    if (xpNI_Parameters_Input.Count > 0)
                                    {
                                        // MessageIn is a direct child of the task service node and
                                        // holds the actual parameter mappings for the input.
                                        Stu_XmlNode_MessageIn = xmlNode_TaskService.SelectSingleNode(@"MessageIn");
                                        if (Stu_XmlNode_MessageIn != null)
                                        {
                                            if (xmlNode_ProcessDataFields != null)
                                            {
                                                // The message node is passed by ref. Mappings that
                                                // fail are removed from it in place, inside the
                                                // caller's task service XML.
                                                ValidateWebMethodMessage(xmlNode_ProcessDataFields, ref b_IsWarning, ref b_IsCurrentProcWarning,
                                                                          str_WebMethod, str_ProcessName, str_ActivityName,
                                                                          ref Stu_XmlNode_MessageIn, xpNI_Parameters_Input);
                                            }
                                            else
                                            {
                                                // Without process data fields no mapping can be
                                                // valid, so the whole MessageIn element is dropped
                                                // and a warning is raised.
                                                xmlNode_TaskService.RemoveChild(Stu_XmlNode_MessageIn);
                                                stringBuilder_Warning = new StringBuilder(100);
                                                // Added required properties
                                                stringDictionary_Error.Add("ACTIVITYNAME", str_ActivityName);
                                                stringDictionary_Error.Add("PROCESSNAME", str_ProcessName);
                                                stringDictionary_Error.Add("WEBMETHOD", str_WebMethod);

                                                // The text is made from the localized template with
                                                // ACTIVITYNAME, PROCESSNAME and WEBMETHOD filled in
                                                // from the dictionary.
                                                stringBuilder_Warning.Append(Localization.GetString("ALErrorResource", this.TenantName, "PD_ImportXPDL_ValidateTaskService_DFNotExists_InActivity", stringDictionary_Error));

                                                // Cleared here because the OUT checks below may add
                                                // the same keys again, and StringDictionary.Add
                                                // throws on a duplicate key.
                                                stringDictionary_Error.Clear();

                                                // A warning is not an error: only b_IsWarning and
                                                // b_IsCurrentProcWarning are raised, and the error
                                                // flags stay as they were.
                                                FoundWarning(Localization.GetString("ALResource", this.TenantName, "PD_ImportXPDL_ValidateTaskService_FANotMapped"), stringBuilder_Warning.ToString(), str_ProcessName);
                                                stringBuilder_Warning = null;
                                                b_IsWarning = true;
                                                b_IsCurrentProcWarning = true;
                                            }
                                        }
                                        else
                                        {
                                            // The method has input parameters, but the task maps
                                            // none of them, so a not-mapped warning is raised.
                                            stringBuilder_Warning = new StringBuilder(100);
                                            // Added required properties
                                            stringDictionary_Error.Add("ACTIVITYNAME", str_ActivityName);
                                            stringDictionary_Error.Add("WEBMETHOD", str_WebMethod);

                                            stringBuilder_Warning.Append(Localization.GetString("ALErrorResource", this.TenantName, "PD_ImportXPDL_ValidateTaskService_FANotMapped_InActivity", stringDictionary_Error));

                                            stringDictionary_Error.Clear();

                                            FoundWarning(Localization.GetString("ALResource", this.TenantName, "PD_ImportXPDL_ValidateTaskService_FANotMapped"), stringBuilder_Warning.ToString(), str_ProcessName);
                                            stringBuilder_Warning = null;
                                            b_IsWarning = true;
                                            b_IsCurrentProcWarning = true;
                                        }
                                    }

                                    // Validating out parameters
                                    xpNI_Parameters_Output = xpathDocument_Parameters.CreateNavigator().Select("PARAMETERCOLLECTION/PARAMETER[MODE='OUT']");
                                    // The same checks as for the input, applied to the output
                                    // parts and the MessageOut element.
                                    if (xpNI_Parameters_Output.Count > 0)
                                    {
                                        // MessageOut is read only when the method has OUT
                                        // parameters. A MessageOut node for a method with none is
                                        // left as it is.
                                        Stu_XmlNode_MessageOut = xmlNode_TaskService.SelectSingleNode(@"MessageOut");
                                        if (Stu_XmlNode_MessageOut != null)
                                        {
                                            if (xmlNode_ProcessDataFields != null)
                                            {
                                                // The same dataFields node is used for both
                                                // directions, so the output mappings are checked
                                                // against the same process data fields.
                                                ValidateWebMethodMessage(xmlNode_ProcessDataFields, ref b_IsWarning, ref b_IsCurrentProcWarning,
                                                                          str_WebMethod, str_ProcessName, str_ActivityName,
                                                                          ref Stu_XmlNode_MessageOut, xpNI_Parameters_Output);
                                            }
                                            else
                                            {
                                                // MessageOut is removed for the same reason as
                                                // MessageIn, because there are no data fields to map
                                                // to.
                                                xmlNode_TaskService.RemoveChild(Stu_XmlNode_MessageOut);
                                                // If the input branch already removed MessageIn and
                                                // warned, the variable still refers to the detached
                                                // node, so this second data-fields warning is
                                                // skipped. It is raised only when MessageIn was
                                                // never found.
                                                if (Stu_XmlNode_MessageIn == null)
                                                {
                                                    stringBuilder_Warning = new StringBuilder(100);
                                                    // Added required properties
                                                    stringDictionary_Error.Add("ACTIVITYNAME", str_ActivityName);
                                                    stringDictionary_Error.Add("PROCESSNAME", str_ProcessName);
                                                    stringDictionary_Error.Add("WEBMETHOD", str_WebMethod);

                                                    stringBuilder_Warning.Append(Localization.GetString("ALErrorResource", this.TenantName, "PD_ImportXPDL_ValidateTaskService_DFNotExists_InActivity", stringDictionary_Error));

                                                    stringDictionary_Error.Clear();

                                                    FoundWarning(Localization.GetString("ALResource", this.TenantName, "PD_ImportXPDL_ValidateTaskService_FANotMapped"), stringBuilder_Warning.ToString(), str_ProcessName);
                                                    stringBuilder_Warning = null;
                                                    b_IsWarning = true;
                                                    b_IsCurrentProcWarning = true;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // A missing MessageOut is reported only when MessageIn
                                            // exists. When both are missing, only the input side
                                            // may have warned, and only if the method has IN
                                            // parameters.
                                            if (Stu_XmlNode_MessageIn != null)
                                            {
                                                stringBuilder_Warning = new StringBuilder(100);
                                                // Added required properties
                                                stringDictionary_Error.Add("ACTIVITYNAME", str_ActivityName);
                                                stringDictionary_Error.Add("WEBMETHOD", str_WebMethod);

                                                stringBuilder_Warning.Append(Localization.GetString("ALErrorResource", this.TenantName, "PD_ImportXPDL_ValidateTaskService_FANotMapped_InActivity", stringDictionary_Error));

                                                stringDictionary_Error.Clear();

                                                FoundWarning(Localization.GetString("ALResource", this.TenantName, "PD_ImportXPDL_ValidateTaskService_FANotMapped"), stringBuilder_Warning.ToString(), str_ProcessName);
                                                stringBuilder_Warning = null;
                                                b_IsWarning = true;
                                                b_IsCurrentProcWarning = true;
                                            }
                                        }
                                    }
                                }
                                else if (!string.IsNullOrEmpty(str_WebMethod))
                                {
                                    // No binding operation matched both the name and the overload.
                                    // An empty web method name lets this pass without any error.
                                    stringBuilder_Error = new StringBuilder(100);
                                    // Added required properties
                                    stringDictionary_Error.Add("ACTIVITYNAME", str_ActivityName);
                                    stringDictionary_Error.Add("PORTNAME", str_PortName);
                                    stringDictionary_Error.Add("WEBSERVICE", str_WebService);

                                    // The method name comes first, followed by the localized text
                                    // with the activity, port and service filled in.
                                    stringBuilder_Error.Append(str_WebMethod + " " + Localization.GetString("ALErrorResource", this.TenantName, "PD_ImportXPDL_ValidateTaskService_WebMethodNotSupported_OnPort_InActivity", stringDictionary_Error));

                                    stringDictionary_Error.Clear();

                                    FoundError(stringBuilder_Error.ToString(), str_ProcessName);
                                    stringBuilder_Error = null;
                                    b_IsError = true;
                                    b_IsCurrentProcError = true;
                                }
                            }
                            else
                            {
                                // The port names a binding that the WSDL's binding list does not
                                // contain.
                                stringBuilder_Error = new StringBuilder(100);
                                // Added required properties
                                stringDictionary_Error.Add("ACTIVITYNAME", str_ActivityName);
                                stringDictionary_Error.Add("PORTNAME", str_PortName);
                                stringDictionary_Error.Add("WEBSERVICE", str_WebService);

                                // The error message starts with the binding name taken from the
                                // port.
                                stringBuilder_Error.Append(port_WSDL.Binding.Name + " " + Localization.GetString("ALErrorResource", this.TenantName, "PD_ImportXPDL_ValidateTaskService_BindingNotFound_InActivity", stringDictionary_Error));

                                stringDictionary_Error.Clear();

                                FoundError(stringBuilder_Error.ToString(), str_ProcessName);
                                stringBuilder_Error = null;
                                b_IsError = true;
                                b_IsCurrentProcError = true;
                            }
                        }
                        else if (!string.IsNullOrEmpty(str_PortName))
                        {
                            // The port name was given but not found under the service. This raises
                            // the error flags, not the warning flags.
                            stringBuilder_Error = new StringBuilder(100);
                            // Added required properties
                            stringDictionary_Error.Add("ACTIVITYNAME", str_ActivityName);
                            stringDictionary_Error.Add("WEBSERVICE", str_WebService);

                            stringBuilder_Error.Append(str_PortName + " " + Localization.GetString("ALErrorResource", this.TenantName, "PD_ImportXPDL_ValidateTaskService_PortNotSupported_InActivity", stringDictionary_Error));

                            stringDictionary_Error.Clear();

                            FoundError(stringBuilder_Error.ToString(), str_ProcessName);
                            stringBuilder_Error = null;
                            b_IsError = true;
                            b_IsCurrentProcError = true;
                        }
                    }
                    else if (!string.IsNullOrEmpty(str_WebService))
                    {
                        // The service name was given but not found in the WSDL.
                        stringBuilder_Error = new StringBuilder(100);
                        // Added required properties
                        stringDictionary_Error.Add("ACTIVITYNAME", str_ActivityName);

                        stringBuilder_Error.Append(str_WebService + " " + Localization.GetString("ALErrorResource", this.TenantName, "PD_ImportXPDL_ValidateTaskService_ServiceNotSupported_InActivity", stringDictionary_Error));

                        stringDictionary_Error.Clear();

                        FoundError(stringBuilder_Error.ToString(), str_ProcessName);
                        stringBuilder_Error = null;
                        b_IsError = true;
                        b_IsCurrentProcError = true;
                    }
                }
                else
                {
                    // The result of reading the WSDL was null, so the WSDL itself is reported as
                    // invalid for the activity.
                    stringBuilder_Error = new StringBuilder(100);
                    // Added required properties
                    stringDictionary_Error.Add("ACTIVITYNAME", str_ActivityName);

                    stringBuilder_Error.Append(Localization.GetString("ALErrorResource", this.TenantName, "PD_ImportXPDL_ValidateTaskService_WSDLInValid_ForActivity", stringDictionary_Error));

                    stringDictionary_Error.Clear();

                    FoundError(stringBuilder_Error.ToString(), str_ProcessName);
                    stringBuilder_Error = null;
                    b_IsError = true;
                    b_IsCurrentProcError = true;
                }
            }
            catch (Exception exc)
            {
                // Any exception from parsing, lookup or localization is passed to the caller after
                // the ref flags set so far.
                throw exc;
            }
        }

        /// <summary>
        /// Method to Validate Web Method Method Details
        /// </summary>
        private void ValidateWebMethodMessage(XmlNode xmlNode_ProcessDataFields,
                                              ref bool b_IsWarning, ref bool b_IsCurrentProcWarning,
                                              string str_WebMethod, string str_ProcessName, string str_ActivityName,
                                              ref XmlNode xmlNode_Message,
                                              XPathNodeIterator xpathNodeIter_Paramater)
        {
            // Walks the selected IN or OUT parameter set and, for each one, finds the
            // ActualParameter with the same sequence number in the message node. A simple
            // parameter's mapped data field must exist and carry a BasicType matching the mapped
            // XSD type. A parameter with COMPLEXMEMBER is checked one level down, member by
            // member, through Members/Member. A mapping that fails is removed from the message
            // node and warned about, while a missing mapping is only warned about and nothing is
            // removed.
            StringBuilder stringBuilder_Warning = null;
            XPathNodeIterator xpNI_ComplexMemeber = null;
            XPathNavigator xpNav_Paramater = null;
            XPathNavigator xpNav_ComplexMemeber = null;
            XmlNode Stu_XmlNode_DataField = null;
            XmlNode Stu_XmlNode_ActualParameter = null;
            XmlNode Stu_XmlNode_ActualParameters = null;
            XmlNode Stu_XmlNode_ActualMemeber = null;
            XmlNode Stu_XmlNode_ActualMemebers = null;
            StringDictionary stringDictionary_Error = null;

            try
            {
                // Without an ActualParameters container, nothing is mapped, so one not-mapped
                // warning covers every parameter.
                Stu_XmlNode_ActualParameters = xmlNode_Message.SelectSingleNode(@"ActualParameters");
                // The dictionary is shared by all warnings in the loop, so each warning clears it
                // before the next Add.
                stringDictionary_Error = new StringDictionary();

                if (Stu_XmlNode_ActualParameters != null)
                {
                    // The iterator walks the separate parameter document, so removing nodes from
                    // the task XML during the loop does not disturb it.
                    while (xpathNodeIter_Paramater.MoveNext())
                    {
                        xpNav_Paramater = xpathNodeIter_Paramater.Current;
                        // Matching is by sequence number, not by name. Example: the second input
                        // part, numbered 2, is matched to ActualParameter SequenceNumber='2'.
                        Stu_XmlNode_ActualParameter = Stu_XmlNode_ActualParameters.SelectSingleNode(@"ActualParameter[@SequenceNumber='" + xpNav_Paramater.SelectSingleNode(@"SEQUENCENUMBER").Value + "']");

                        if (Stu_XmlNode_ActualParameter != null)
                        {
                            // Only the first COMPLEXMEMBER element is used. Its PARAMETER children
                            // are the members, and the ones found are matched below.
                            xpNav_ComplexMemeber = xpNav_Paramater.SelectSingleNode(@"COMPLEXMEMBER");
                            if (xpNav_ComplexMemeber != null)
                            {
                                Stu_XmlNode_ActualMemebers = Stu_XmlNode_ActualParameter.SelectSingleNode(@"Members");
                                if (Stu_XmlNode_ActualMemebers != null)
                                {
                                    // The iterator is created from the COMPLEXMEMBER node before
                                    // the variable is reused, so reassigning xpNav_ComplexMemeber
                                    // inside the loop does not affect the iteration.
                                    xpNI_ComplexMemeber = xpNav_ComplexMemeber.Select(@"PARAMETER");
                                    while (xpNI_ComplexMemeber.MoveNext())
                                    {
                                        // From here on, the variable holds the current member
                                        // PARAMETER, not the COMPLEXMEMBER container.
                                        xpNav_ComplexMemeber = xpNI_ComplexMemeber.Current;
                                        Stu_XmlNode_ActualMemeber = Stu_XmlNode_ActualMemebers.SelectSingleNode(@"Member[@SequenceNumber='" + xpNav_ComplexMemeber.SelectSingleNode(@"SEQUENCENUMBER").Value + "']");

                                        if (Stu_XmlNode_ActualMemeber != null)
                                        {
                                            // The member's inner text is taken as the Id of a
                                            // process DataField.
                                            Stu_XmlNode_DataField = xmlNode_ProcessDataFields.SelectSingleNode(@"DataField[@Id='" + Stu_XmlNode_ActualMemeber.InnerText + "']");
                                            if (Stu_XmlNode_DataField != null)
                                            {
                                                string str_DataType = xpNav_ComplexMemeber.SelectSingleNode(@"DATATYPE").Value;
                                                // The XSD type name is mapped and then upper-cased
                                                // for the BasicType comparison. Example: if the
                                                // mapping returns String, the check looks for
                                                // BasicType[@Type='STRING'].
                                                str_DataType = mapXsdDataTypeName(str_DataType);

                                                // The data field's declared basic type must equal
                                                // the member's mapped type. If it does not, the
                                                // member mapping is dropped.
                                                if (Stu_XmlNode_DataField.SelectSingleNode(@"DataType[BasicType[@Type='" + str_DataType.ToUpper() + "']]") == null)
                                                {
                                                    // The removed node can still be read afterwards, so
                                                    // its inner text still supplies PARAMNAME for the
                                                    // warning.
                                                    Stu_XmlNode_ActualMemebers.RemoveChild(Stu_XmlNode_ActualMemeber);
                                                    stringBuilder_Warning = new StringBuilder(100);
                                                    // Added required properties
                                                    stringDictionary_Error.Add("ACTIVITYNAME", str_ActivityName);
                                                    // PARAMNAME is the data field Id that was mapped,
                                                    // not the parameter's formal name.
                                                    stringDictionary_Error.Add("PARAMNAME", Stu_XmlNode_ActualMemeber.InnerText);

                                                    stringBuilder_Warning.Append(Localization.GetString("ALErrorResource", this.TenantName, "PD_ImportXPDL_ValidateTaskService_ActualParamDifferentThanFormalParam_InActivity", stringDictionary_Error));

                                                    stringDictionary_Error.Clear();

                                                    FoundWarning(Localization.GetString("ALResource", this.TenantName, "PD_ImportXPDL_ValidateTaskService_ActualParamDifferent"), stringBuilder_Warning.ToString(), str_ProcessName);
                                                    stringBuilder_Warning = null;
                                                    b_IsWarning = true;
                                                    b_IsCurrentProcWarning = true;
                                                }
                                            }
                                            else
                                            {
                                                // The member points to a data field Id that does not
                                                // exist, so the mapping is dropped.
                                                Stu_XmlNode_ActualMemebers.RemoveChild(Stu_XmlNode_ActualMemeber);
                                                stringBuilder_Warning = new StringBuilder(100);
                                                // Added required properties
                                                stringDictionary_Error.Add("ACTIVITYNAME", str_ActivityName);
                                                stringDictionary_Error.Add("PARAMNAME", Stu_XmlNode_ActualMemeber.InnerText);

                                                stringBuilder_Warning.Append(Localization.GetString("ALErrorResource", this.TenantName, "PD_ImportXPDL_ValidateTaskService_ActualParamDifferentThanRevelantData_InActivity", stringDictionary_Error));

                                                stringDictionary_Error.Clear();
                                                FoundWarning(Localization.GetString("ALResource", this.TenantName, "PD_ImportXPDL_ValidateTaskService_ActualParamDifferent"), stringBuilder_Warning.ToString(), str_ProcessName);
                                                stringBuilder_Warning = null;
                                                b_IsWarning = true;
                                                b_IsCurrentProcWarning = true;
                                            }
                                        }
                                        else
                                        {
                                            // The member has no Member entry, so it is reported
                                            // and nothing is removed.
                                            stringBuilder_Warning = new StringBuilder(100);
                                            // Added required properties
                                            stringDictionary_Error.Add("ACTIVITYNAME", str_ActivityName);
                                            stringDictionary_Error.Add("WEBMETHOD", str_WebMethod);

                                            // The message starts with parameter.member. Example: a
                                            // part Customer with member Id gives "Customer.Id ..."
                                            // before the localized text.
                                            stringBuilder_Warning.Append(xpNav_Paramater.SelectSingleNode(@"NAME").Value + "." +
                                                                         xpNav_ComplexMemeber.SelectSingleNode(@"NAME").Value + " " + Localization.GetString("ALErrorResource", this.TenantName, "PD_ImportXPDL_ValidateTaskService_FANotMapped_InActivity", stringDictionary_Error));

                                            stringDictionary_Error.Clear();
                                            FoundWarning(Localization.GetString("ALResource", this.TenantName, "PD_ImportXPDL_ValidateTaskService_FANotMapped"), stringBuilder_Warning.ToString(), str_ProcessName);
                                            stringBuilder_Warning = null;
                                            b_IsWarning = true;
                                            b_IsCurrentProcWarning = true;
                                        }
                                    }
                                }
                                else
                                {
                                    // The parameter is complex, but its ActualParameter has no
                                    // Members child.
                                    stringBuilder_Warning = new StringBuilder(100);
                                    // Added required properties
                                    stringDictionary_Error.Add("ACTIVITYNAME", str_ActivityName);
                                    stringDictionary_Error.Add("WEBMETHOD", str_WebMethod);

                                    stringBuilder_Warning.Append(Localization.GetString("ALErrorResource", this.TenantName, "PD_ImportXPDL_ValidateTaskService_FANotMapped_InActivity", stringDictionary_Error));

                                    stringDictionary_Error.Clear();
                                    FoundWarning(Localization.GetString("ALResource", this.TenantName, "PD_ImportXPDL_ValidateTaskService_FANotMapped"), stringBuilder_Warning.ToString(), str_ProcessName);
                                    stringBuilder_Warning = null;
                                    b_IsWarning = true;
                                    b_IsCurrentProcWarning = true;
                                }
                            }
                            else
                            {
                                // A simple parameter: the ActualParameter's inner text is taken as
                                // the Id of the DataField.
                                Stu_XmlNode_DataField = xmlNode_ProcessDataFields.SelectSingleNode(@"DataField[@Id='" + Stu_XmlNode_ActualParameter.InnerText + "']");
                                if (Stu_XmlNode_DataField != null)
                                {
                                    // The DATATYPE of the parameter itself is used, mapped and
                                    // upper-cased the same way as for members.
                                    string str_DataType = xpNav_Paramater.SelectSingleNode(@"DATATYPE").Value;
                                    str_DataType = mapXsdDataTypeName(str_DataType);

                                    if (Stu_XmlNode_DataField.SelectSingleNode(@"DataType[BasicType[@Type='" + str_DataType.ToUpper() + "']]") == null)
                                    {
                                        // On a type mismatch the whole ActualParameter is removed
                                        // from ActualParameters.
                                        Stu_XmlNode_ActualParameters.RemoveChild(Stu_XmlNode_ActualParameter);
                                        stringBuilder_Warning = new StringBuilder(100);
                                        // Added required properties
                                        stringDictionary_Error.Add("ACTIVITYNAME", str_ActivityName);
                                        stringDictionary_Error.Add("PARAMNAME", Stu_XmlNode_ActualParameter.InnerText);

                                        stringBuilder_Warning.Append(Localization.GetString("ALErrorResource", this.TenantName, "PD_ImportXPDL_ValidateTaskService_ActualParamDifferentThanFormalParam_InActivity", stringDictionary_Error));

                                        stringDictionary_Error.Clear();

                                        FoundWarning(Localization.GetString("ALResource", this.TenantName, "PD_ImportXPDL_ValidateTaskService_ActualParamDifferent"), stringBuilder_Warning.ToString(), str_ProcessName);
                                        stringBuilder_Warning = null;
                                        b_IsWarning = true;
                                        b_IsCurrentProcWarning = true;
                                    }
                                }
                                else
                                {
                                    // The ActualParameter refers to a DataField that does not
                                    // exist, so it is removed.
                                    Stu_XmlNode_ActualParameters.RemoveChild(Stu_XmlNode_ActualParameter);
                                    stringBuilder_Warning = new StringBuilder(100);
                                    // Added required properties
                                    stringDictionary_Error.Add("ACTIVITYNAME", str_ActivityName);
                                    stringDictionary_Error.Add("PARAMNAME", Stu_XmlNode_ActualParameter.InnerText);

                                    stringBuilder_Warning.Append(Localization.GetString("ALErrorResource", this.TenantName, "PD_ImportXPDL_ValidateTaskService_ActualParamDifferentThanRevelantData_InActivity", stringDictionary_Error));

                                    stringDictionary_Error.Clear();

                                    FoundWarning(Localization.GetString("ALResource", this.TenantName, "PD_ImportXPDL_ValidateTaskService_ActualParamDifferent"), stringBuilder_Warning.ToString(), str_ProcessName);
                                    stringBuilder_Warning = null;
                                    b_IsWarning = true;
                                    b_IsCurrentProcWarning = true;
                                }
                            }
                        }
                        else
                        {
                            // No ActualParameter has this sequence number, so the parameter's NAME
                            // starts the not-mapped warning.
                            stringBuilder_Warning = new StringBuilder(100);
                            // Added required properties
                            stringDictionary_Error.Add("ACTIVITYNAME", str_ActivityName);
                            stringDictionary_Error.Add("WEBMETHOD", str_WebMethod);

                            stringBuilder_Warning.Append(xpNav_Paramater.SelectSingleNode(@"NAME").Value + " " + Localization.GetString("ALErrorResource", this.TenantName, "PD_ImportXPDL_ValidateTaskService_FANotMapped_InActivity", stringDictionary_Error));

                            stringDictionary_Error.Clear();

                            FoundWarning(Localization.GetString("ALResource", this.TenantName, "PD_ImportXPDL_ValidateTaskService_FANotMapped"), stringBuilder_Warning.ToString(), str_ProcessName);
                            stringBuilder_Warning = null;
                            b_IsWarning = true;
                            b_IsCurrentProcWarning = true;
                        }
                    }
                }
                else
                {
                    // The message node has no ActualParameters element.
                    stringBuilder_Warning = new StringBuilder(100);
                    // Added required properties
                    stringDictionary_Error.Add("ACTIVITYNAME", str_ActivityName);
                    stringDictionary_Error.Add("WEBMETHOD", str_WebMethod);

                    stringBuilder_Warning.Append(Localization.GetString("ALErrorResource", this.TenantName, "PD_ImportXPDL_ValidateTaskService_FANotMapped_InActivity", stringDictionary_Error));

                    stringDictionary_Error.Clear();

                    FoundWarning(Localization.GetString("ALResource", this.TenantName, "PD_ImportXPDL_ValidateTaskService_FANotMapped"), stringBuilder_Warning.ToString(), str_ProcessName);
                    stringBuilder_Warning = null;
                    b_IsWarning = true;
                    b_IsCurrentProcWarning = true;
                }
            }
            catch (Exception exc)
            {
                // Exceptions, such as a parameter node with no SEQUENCENUMBER or DATATYPE, reach
                // the caller after any removals already done.
                throw exc;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Builds the process review details XML for a multi file route.
        /// </summary>
        /// <param name="nav_WorkflowProcess"></param>
        /// <param name="UploadedFilesBinderXML"></param>
        /// <param name="str_Status"></param>
        /// <param name="bool_FileForApprovalUpdated"></param>
        /// <param name="bool_IsMediaFileExists"></param>
        /// <returns></returns>
        public string CreateProcessXMLForMultiFileRoute(XPathNavigator nav_WorkflowProcess, string UploadedFilesBinderXML, string str_Status, bool bool_FileForApprovalUpdated, ref bool bool_IsMediaFileExists)
        {
            // Builds sibling WORKFLOWPROCESS_PROCESSREVIEWDETAILS elements from the uploaded
            // binder XML. Files to be created share one container, each file without a BINDERID
            // that is marked for deletion gets its own disassociate container, and while the
            // status is ACTIVE the approval files are written again as CREATE entries. It returns
            // null when UploadedFilesBinderXML is empty or nothing qualifies. The result has no
            // single root.
            System.Xml.Linq.XElement xelementResult = null;
            System.Xml.Linq.XElement xelementBinderTemp = null;
            System.Xml.Linq.XElement xelementFileContainer = null;
            System.Xml.Linq.XElement xelementDelFileContainer = null;
            System.Xml.Linq.XElement xelementApprovalFile = null;
            string strProcessReviewDetailsXML = null;
            System.Xml.Linq.XElement xelementProcessReviewDetailsContainer = null;
            bool bolCreateFiles = false;
            bool bolDeleteFiles = false;
            XPathNodeIterator xPNI_SingleFile = null;
            // Approval entries are written as raw strings here and added to the end after the LINQ
            // result is serialized.
            System.Text.StringBuilder stbFileForApprovalXML = new System.Text.StringBuilder(50);
            string strFileName = null;
            string strDisplayName = null;
            string strDesc = null;
            string strPath = null;
            string strFileId = null;
            string strFileSize = null;

            string strAnnotate = null;

            try
            {
                // WORKFLOWPROCESS is only a temporary wrapper. Its tags are stripped from the
                // output at the end.
                xelementResult = new System.Xml.Linq.XElement("WORKFLOWPROCESS");
                // All CREATE files go as separate PROCESSREVIEWDETAILS children into this one
                // RELATION container.
                xelementProcessReviewDetailsContainer = new System.Xml.Linq.XElement("WORKFLOWPROCESS_PROCESSREVIEWDETAILS", new System.Xml.Linq.XAttribute("TYPE", "RELATION"));
                // With an empty binder string nothing is built, and the method returns null.
                if (!string.IsNullOrEmpty(UploadedFilesBinderXML))
                {

                    // HED-3162
                    if (nav_WorkflowProcess.SelectSingleNode("WORKFLOWPROCESS_WORKFLOWINFORMATION/WORKFLOWINFORMATION/ANNOTATIONMETHOD") != null
                    && !string.IsNullOrEmpty(nav_WorkflowProcess.SelectSingleNode("WORKFLOWPROCESS_WORKFLOWINFORMATION/WORKFLOWINFORMATION/ANNOTATIONMETHOD").Value))
                    {
                        // The workflow's annotation method is read once and then added to every
                        // created file and approval entry.
                        strAnnotate = nav_WorkflowProcess.SelectSingleNode("WORKFLOWPROCESS_WORKFLOWINFORMATION/WORKFLOWINFORMATION/ANNOTATIONMETHOD").Value;

                    }
                    // XPath queries below are relative to this root, so files must sit at
                    // root/BINDER/FILE.
                    xelementBinderTemp = System.Xml.Linq.XElement.Load(System.Xml.XmlReader.Create(new System.IO.StringReader(UploadedFilesBinderXML)));
                    // The Operation attribute is compared without regard to case, and files
                    // without an Operation attribute are skipped.
                    foreach (System.Xml.Linq.XElement xelementInfo in xelementBinderTemp.XPathSelectElements("BINDER/FILE").Where(i => i.Attribute("Operation") != null && i.Attribute("Operation").Value.ToUpper() == "CREATE"))
                    {
                        // The Order attribute is removed from the binder element itself before the
                        // copy is taken. The code expects every CREATE file to have this
                        // attribute.
                        xelementInfo.Attribute("Order").Remove();
                        // LINQ to XML copies an element that already has a parent, so the file
                        // also stays in the binder document for the approval lookup below.
                        xelementFileContainer = new System.Xml.Linq.XElement("PROCESSREVIEWDETAILS", new System.Xml.Linq.XElement("FILESYSTEM", xelementInfo));
                        // besides adding FILESYSTEM, add STATUS
                        if (!string.IsNullOrEmpty(str_Status))
                        {
                            // Every created file gets the caller's status, for example ACTIVE,
                            // when one is given.
                            xelementFileContainer.Add(new XElement("STATUS", str_Status));
                        }

                        // HED-5239
                        if (!string.IsNullOrEmpty(strAnnotate))
                        {
                            xelementFileContainer.Add(new XElement("ANNOTATIONMETHOD", strAnnotate));
                        }

                        // The flag records that the shared container has content and must be added
                        // to the result.
                        xelementProcessReviewDetailsContainer.Add(xelementFileContainer);
                        bolCreateFiles = true;

                    }
                    // DELETE files are found the same way, by their Operation attribute without
                    // regard to case.
                    foreach (System.Xml.Linq.XElement xelemetInfo in xelementBinderTemp.XPathSelectElements("BINDER/FILE").Where(i => i.Attribute("Operation") != null && i.Attribute("Operation").Value.ToUpper() == "DELETE"))
                    {
                        // Only DELETE files with no BINDERID child are turned into disassociate
                        // entries.
                        if (xelemetInfo.XPathSelectElement("BINDERID") == null)
                        {
                            // The container holds the OBJECTID text directly as its content, with
                            // DISASSOCIATE and TYPE attributes, and has no PROCESSREVIEWDETAILS
                            // child.
                            xelementDelFileContainer = new System.Xml.Linq.XElement("WORKFLOWPROCESS_PROCESSREVIEWDETAILS", new System.Xml.Linq.XAttribute("DISASSOCIATE", "TRUE"), new System.Xml.Linq.XAttribute("TYPE", "RELATION"), xelemetInfo.XPathSelectElement("OBJECTID").Value);
                            xelementResult.Add(xelementDelFileContainer);
                            bolDeleteFiles = true;
                        }
                    }
                    // Delete containers were added first, so they come before the create container
                    // in the output.
                    if (bolCreateFiles)
                    {
                        xelementResult.Add(xelementProcessReviewDetailsContainer);
                    }
                    // Approval files are written again only when the status is ACTIVE, compared
                    // without regard to case.
                    if (!string.IsNullOrEmpty(str_Status) && str_Status.ToUpper() == "ACTIVE")
                    {
                        // The workflow's existing FILESFORAPPROVAL files are the candidates.
                        xPNI_SingleFile = nav_WorkflowProcess.Select("FILESYSTEM/BINDER/FILE[FIELDNAME='FILESFORAPPROVAL']");
                        foreach (System.Xml.XPath.XPathNavigator xPNav_Temp in xPNI_SingleFile)
                        {
                            // A candidate is used only if the uploaded binder has a FILE with the
                            // same FILEID, whatever its Operation value.
                            xelementApprovalFile = xelementBinderTemp.XPathSelectElement("BINDER/FILE[FILEID='" + xPNav_Temp.SelectSingleNode("FILEID").Value + "']");
                            // When the caller says the approval file was already updated, no
                            // entries are written.
                            if (xelementApprovalFile != null && !bool_FileForApprovalUpdated)
                            {


                                //Added for DDUUAT-1294
                                strFileId = xPNav_Temp.SelectSingleNode("FILEID").Value;
                                // The name, display name, description and path each pass through
                                // TrimAndReplaceSpecialChars before they are put into the raw XML
                                // string.
                                strFileName = ALSpecialCharHandling.TrimAndReplaceSpecialChars(xPNav_Temp.SelectSingleNode("NAME").Value);
                                strDisplayName = ALSpecialCharHandling.TrimAndReplaceSpecialChars(xPNav_Temp.SelectSingleNode("DISPLAYNAME").Value);
                                strDesc = ALSpecialCharHandling.TrimAndReplaceSpecialChars(xPNav_Temp.SelectSingleNode("DESCRIPTION").Value);
                                strPath = ALSpecialCharHandling.TrimAndReplaceSpecialChars(xPNav_Temp.SelectSingleNode("PATH").Value);
                                // FILESIZE is copied as it is, without the special-character
                                // handling.
                                strFileSize = xPNav_Temp.SelectSingleNode("FILESIZE").Value;
                                //HED-2511 Append the file path itself in the Binder XML.
                                strPath = strPath + @"\" + strFileId;


                                // The entry is written as a CREATE with FIELDNAME FILEFORAPPROVAL,
                                // and the path ends with the file id. Example: PATH Docs and
                                // FILEID 42 give Docs\42.
                                stbFileForApprovalXML.Append("<WORKFLOWPROCESS_PROCESSREVIEWDETAILS TYPE='RELATION'>\r\n\t\t                                                        <PROCESSREVIEWDETAILS>\r\n                                                                    <FILESYSTEM>\r\n\t\t\t\t                                                        <FILE Operation='CREATE'>\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t                <DISPLAYNAME>" + strDisplayName + "</DISPLAYNAME>\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t                <NAME>" + strFileName + "</NAME>\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t                <PATH>" + strPath + "</PATH>\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t                <DESCRIPTION>" + strDesc + "</DESCRIPTION>\r\n                                                                            <FILESIZE>" + strFileSize + "</FILESIZE>\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t                <FIELDNAME>FILEFORAPPROVAL</FIELDNAME>\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t                </FILE>\r\n\t\t\t                                                        </FILESYSTEM>");

                                //Added - MOVEMENTPOR-63619
                                if (!IsMediaFile(strFileName, "Approvals"))
                                {
                                    // A file that is not media gets Active, regardless of the
                                    // str_Status casing.
                                    stbFileForApprovalXML.Append("<STATUS>Active</STATUS>");
                                }
                                else
                                {
                                    // A media file gets the status New instead of Active.
                                    stbFileForApprovalXML.Append("<STATUS>New</STATUS>");
                                    // The ref flag is only ever set to true, so the caller's
                                    // starting value is kept when there are no media files.
                                    bool_IsMediaFileExists = true;

                                }

                                // The annotation element is always written, and it is empty when
                                // no annotation method was found.
                                stbFileForApprovalXML.Append("<ANNOTATIONMETHOD>" + strAnnotate + "</ANNOTATIONMETHOD>\r\n                                                                </PROCESSREVIEWDETAILS>\r\n\t                                                        </WORKFLOWPROCESS_PROCESSREVIEWDETAILS>");
                            }
                        }
                    }
                    // The result is serialized only when it has children. This ensures the output
                    // has separate open and close WORKFLOWPROCESS tags and not the self-closing
                    // form.
                    if (bolCreateFiles || bolDeleteFiles)
                    {
                        // Example: a result holding two containers serializes to
                        // <WORKFLOWPROCESS>, the two containers, and </WORKFLOWPROCESS>. The two
                        // replacements remove the outer tags.
                        strProcessReviewDetailsXML = xelementResult.ToString();
                        // What remains is a series of sibling elements with no root, ready to be
                        // joined with the approval entries.
                        strProcessReviewDetailsXML = strProcessReviewDetailsXML.Replace("<WORKFLOWPROCESS>", "");
                        strProcessReviewDetailsXML = strProcessReviewDetailsXML.Replace("</WORKFLOWPROCESS>", "");

                    }

                    // If no files were created or deleted, the string is still null here. Joining
                    // with null gives just the approval XML.
                    if (stbFileForApprovalXML.Length > 0)
                        strProcessReviewDetailsXML += stbFileForApprovalXML.ToString();
                }
                // This is null when the binder is empty, or when nothing was created, deleted or
                // written for approval.
                return strProcessReviewDetailsXML;
            }
            catch (System.Exception exc)
            {
                // Parse errors and missing elements are passed to the caller as they are.
                throw exc;
            }
        }


        #endregion
    }
    #endregion
}
