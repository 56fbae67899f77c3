/*
 * Renders a source file into another format. It looks up the file-format entity for the file's
 * extension and dispatches to the preview generator that entity names. Each constructor loads a
 * plugin manager by reflection. Render reads the generator name and builds ExtraInformation for
 * the two supported wrapper DLLs. It then either runs the CatalogerGeneric wrapper on a worker
 * thread in this process or hands a positional argument array to the plugin manager.
 * InvokeProcessor and the worker thread share FileAttributesObj and ObjWindowsIdentity, so both
 * must be filled before the thread starts. Errors collect in ALEngineErrorObj, and Render returns
 * its error collection XML.
 */
using System;
using System.Xml;
using System.Configuration;
using System.Text;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Threading;
using System.Reflection;
using Microsoft.Office.Interop.Excel;
using System.Security.Principal;
using System.IO;
using Welbeza.Diagnostic;

namespace Welbeza.Services.Engines
{
    public class DynamicRendering : ALBaseEngine
    {
        /// <summary>
        /// Holds the error XML of the latest search or generator call. Render checks it after
        /// dispatch; after a successful search it is null until a generator sets it.
        /// </summary>
        string ErrorXML;
        SearchHelper SearchObj;
        /// <summary>
        /// Created in each constructor and appended to by Render, whose return value is this
        /// object's ErrorCollectionXML.
        /// </summary>
        ALEngineError ALEngineErrorObj;

        /// <summary>
        /// The plugin manager's type and instance, set in each constructor by
        /// GetMangerPlugnsInstance and used by Render to call InvokeMediaProcessor by reflection.
        /// </summary>
        System.Type MangerPlugnsType; //Plugnin Manger Instance
        Object MangerPlugnsObj;
        public string ExtraInformation; // To get info about Item Types XML and Session Info and Application type etc..
        /// <summary>
        /// Set by the caller. When non-empty, Render appends it verbatim inside EXTRAINFORMATION,
        /// so it needs to be well-formed XML for the result to stay well-formed.
        /// </summary>
        public string ActionListInformation; // To get info about ActionList XML
        /// <summary>
        /// Set by the caller. When non-empty, it is placed unescaped inside a PROCESSINGCONDITION
        /// element.
        /// </summary>
        public string ProcessingConditions; // To get info about Processing Condition
        /// <summary>
        /// False unless the second constructor sets it. When true, Render sends every request
        /// through the plugin manager.
        /// </summary>
        bool UseMediaServer;
        /// <summary>
        /// Captured on the calling thread in InvokeProcessor and impersonated by the worker thread
        /// in CreateThreadAndExecute.
        /// </summary>
        WindowsIdentity ObjWindowsIdentity;
        /// <summary>
        /// Shared with the worker thread. InvokeProcessor fills the inputs before starting the
        /// thread, and the worker writes ReturnValue and ErrorMessage back on failure.
        /// </summary>
        public Welbeza.Services.MediaProcessor.MediaProcessorHelper.FileAttributes FileAttributesObj;

        /// <summary>
        /// Gives the plugin manager session ID 0 and UseMediaServer false. Any exception while
        /// loading the plugin manager leaves the constructor.
        /// </summary>
        public DynamicRendering(UInt64 UserID, string Language, string TenantName)
            : base(UserID, Language, TenantName)
        {
            ALEngineErrorObj = new ALEngineError();
            GetMangerPlugnsInstance(UserID, 0, Language, TenantName, false, out MangerPlugnsObj, out MangerPlugnsType);
        }

        /// <summary>
        /// The SessionID argument reaches only the plugin manager; InvokeProcessor reads SessionID
        /// from the base class.
        /// </summary>
        public DynamicRendering(UInt64 UserID, UInt64 SessionID, string Language, string TenantName, bool UseMediaServer)
            : base(UserID, Language, TenantName)
        {
            ALEngineErrorObj = new ALEngineError();
            this.UseMediaServer = UseMediaServer;
            GetMangerPlugnsInstance(UserID, SessionID, Language, TenantName, UseMediaServer, out MangerPlugnsObj, out MangerPlugnsType);
        }
        
        /// <summary>
        /// Render source file to specified format
        /// </summary>
        /// <param name="SourceFilePath">Source file path</param>
        /// <param name="DestinationFilePath">Output file path</param>
        /// <param name="TargetFormat">Output format</param>
        /// <param name="TargetHeight">Output height</param>
        /// <param name="TargetWidth">Output width</param>
        /// <param name="TargetDPI">Output dpi</param>
        /// <returns>Returns XML with error occured or null</returns>
        public string Render(string SourceFilePath, string DestinationFilePath, 
        string TargetFormat, int TargetHeight, int TargetWidth, int TargetDPI)
        {
            string SrcFileExt = null;
            string XMLData = null;
            XmlDocument XMLObj = null;
            StringBuilder XPathStr = null;
            string Generatorname = null;
            XmlNode FileFormatNode = null;
            // Error data
            string ErrorXMLTemp = null;
            int TimeOut = 0;
            bool IsGeneratorTypeNET = false;
            StringBuilder ObjSBuilder;
            object[] objArgs = null;
            string ApplicationType = null;


            // End Error data
            try
            {
                XPathStr = new StringBuilder();
                // Thread.Join in InvokeProcessor reads this value as milliseconds. When the
                // setting is absent, TimeOut stays 0, which InvokeProcessor turns into an infinite
                // wait. A non-numeric value makes Convert throw, and the catch below reports that
                // as a rendering failure.
                if (ConfigurationManager.AppSettings["MediaprocessingTimeOut"] != null)
                {
                    TimeOut = Convert.ToInt32(ConfigurationManager.AppSettings["MediaprocessingTimeOut"]);
                }

                // Takes the text after the last dot, so "C:\in\photo.JPG" gives "JPG". With no
                // dot, LastIndexOf returns -1 and the whole path is used as the extension.
                SrcFileExt = SourceFilePath.Substring(SourceFilePath.LastIndexOf('.') + 1);
                SearchObj = new SearchHelper(UserID, Language, TenantName);
                // Searches FILEFORMAT entities whose FILEEXTENSION equals the extension, sorted by
                // FILEFORMATID ascending, and returns the FILEFORMAT fields.
                SearchObj.Init("FILEFORMAT", "ENTITY");
                SearchObj.AddFilter("FILEEXTENSION", "EQUALTO", SrcFileExt, false, "FILEFORMAT");
                SearchObj.SearchAllFacets = false;
                SearchObj.SortColumnName = "FILEFORMATID";
                SearchObj.SortOrder = "ASC";
                SearchObj.AddFields("ENTITY", null, "FILEFORMAT");

                XMLData = null;

                // DoSearch returns error XML and hands back results in XMLData through the ref
                // parameter. A non-null return ends Render with a format-read error.
                ErrorXML = SearchObj.DoSearch(ref XMLData);
                if (ErrorXML != null) //Not Null- some error occured in Search
                {
                    ALEngineErrorObj.AppendError("DAMENGINE_DYNAMICRENDERING_FILEFORMATREADFAILED", this.GetType().ToString(),
                    "DynamicRendering", null, ErrorXML);
                    return ALEngineErrorObj.ErrorCollectionXML;
                }


                XMLObj = new XmlDocument();
                XMLObj.LoadXml(XMLData);

                // Frin File extension we generally get multiple records since
                // extension can be considered as non-unique
                // However there is a one to one mapping between these multiple records
                // and say Generator and doesn't depend on which records we consider 
                // As a result we might be alright by considering any one record, in our case it is 0 th index
                XPathStr.AppendFormat("//FILEFORMAT[FILEEXTENSION[translate(text(), 'ABCDEFGHIJKLMNOPQRSTUVWXYZ','abcdefghijklmnopqrstuvwxyz')='{0}']]",
                    SrcFileExt.ToLower());

                // The XPath lowercases the stored extension with translate and compares it with
                // the lowercased source extension, so a stored "JPG" matches "photo.jpg". Only the
                // first match is used, and no match is reported as a missing generator.
                if (XMLObj.SelectSingleNode(XPathStr.ToString()) != null)
                {
                    FileFormatNode = XMLObj.SelectSingleNode(XPathStr.ToString());
                    // PREVIEWGENERATOR and APPLICATIONTYPE must be present. A missing element
                    // throws NullReferenceException, which the catch reports as a rendering
                    // failure.
                    Generatorname = FileFormatNode.SelectSingleNode("PREVIEWGENERATOR").InnerText;
                    ApplicationType = FileFormatNode.SelectSingleNode("APPLICATIONTYPE").InnerText;

                    if (Generatorname.Length == 0)
                    {
                        ALEngineErrorObj.AppendError("ENGINECOMMON_DYNAMICRENDERING_PREVIEWGENERATORNOTSPECIFIED",
                            this.GetType().ToString(), "Render", null, null);
                        return ALEngineErrorObj.ErrorCollectionXML;
                    }

                    // ToUpper makes the check case-insensitive, so ".net" also counts. A missing
                    // GENERATORTYPE leaves the flag false.
                    if (FileFormatNode != null && FileFormatNode.SelectSingleNode("GENERATORTYPE") != null && FileFormatNode.SelectSingleNode("GENERATORTYPE").InnerText.ToUpper() == ".NET")
                    {
                        IsGeneratorTypeNET = true;
                    }

                    // ExtraInformation is rebuilt only for these two wrapper DLLs; for other
                    // generators it keeps whatever value it had before.
                    switch (Generatorname)
                    {
                        case "MSOfficeProcessorWrapper.dll": //fall through by intention
                        case "CatalogerGenericQWrapper.dll":
                            // ApplicationType goes through TrimAndReplaceSpecialChars before it
                            // enters the XML, while the two caller-set fields are inserted as they
                            // are. The closing tag is appended last so the optional parts stay
                            // inside the root element.
                            ObjSBuilder = new StringBuilder(100);
                            //the informmation that is constructed above should be informed to other generators as well, not in common change.
                            ObjSBuilder.AppendFormat(@"<EXTRAINFORMATION>
	                                                                    <REQUESTGENERATOR>DYNAMICRENDERING</REQUESTGENERATOR>
	                                                                    <OUTPUTFOLDERPATH></OUTPUTFOLDERPATH>
	                                                                    <ISMEDIAPROCESSORONSAMENETWORK/>
	                                                                    <APPLICATIONTYPE>{0}</APPLICATIONTYPE>
	                                                                    <JOBID/>
	                                                                    <JOBPATH></JOBPATH>", ALCommon.TrimAndReplaceSpecialChars(ApplicationType));
                            if (!String.IsNullOrEmpty(ActionListInformation))
                            {
                                ObjSBuilder.Append(ActionListInformation);
                            }
                            if (!String.IsNullOrEmpty(ProcessingConditions))
                            {
                                ObjSBuilder.AppendFormat(@"<PROCESSINGCONDITION>{0}</PROCESSINGCONDITION>", ProcessingConditions);
                            }
                            ObjSBuilder.Append("</EXTRAINFORMATION>");
                            ExtraInformation = ObjSBuilder.ToString();
                            break;
                    }
                }
                else
                {
                    ALEngineErrorObj.AppendError("ENGINECOMMON_DYNAMICRENDERING_PREVIEWGENERATORNOTSPECIFIED",
                        this.GetType().ToString(), "Render", null, null);
                    return ALEngineErrorObj.ErrorCollectionXML;
                }

                //Invoke Image renderer
                switch (Generatorname)
                {
                    // Only these two generators are invoked. For any other generator name nothing
                    // runs, ErrorXML is still null from the search, and Render returns the error
                    // collection without a rendering error.
                    case "CatalogerGenericQWrapper.dll": //fall through by intention
                    case "MSOfficeProcessorWrapper.dll": 
                        // The in-process path runs only for CatalogerGenericQWrapper with a .NET
                        // generator type and no media server; every other combination goes through
                        // the plugin manager.
                        if (Generatorname == "CatalogerGenericQWrapper.dll" && IsGeneratorTypeNET && !UseMediaServer)
                        {
                            ErrorXML = InvokeProcessor(Generatorname, TimeOut, SourceFilePath, null, DestinationFilePath, TargetFormat, null,
                                TargetHeight, TargetWidth, 0, TargetDPI, 100, SourceFilePath, ExtraInformation);
                        }
                        else
                        {
                            // InvokeMediaProcessor is bound by position, so the order and types of
                            // these 16 values have to match its parameters. They mirror
                            // InvokeProcessor's arguments, with IsGeneratorTypeNET and the
                            // extension inserted at slots 2 and 3. As there, the data fork and
                            // generation type are null, depth is 0, quality is 100, and the source
                            // path doubles as the actual file name.
                            objArgs = new object[16];

                            objArgs[0] = Generatorname;
                            objArgs[1] = TimeOut;
                            objArgs[2] = IsGeneratorTypeNET;
                            objArgs[3] = SrcFileExt;
                            objArgs[4] = SourceFilePath;
                            objArgs[5] = null;
                            objArgs[6] = DestinationFilePath;
                            objArgs[7] = TargetFormat;
                            objArgs[8] = null;
                            objArgs[9] = TargetHeight;
                            objArgs[10] = TargetWidth;
                            objArgs[11] = 0;
                            objArgs[12] = TargetDPI;
                            objArgs[13] = 100;
                            objArgs[14] =SourceFilePath;
                            objArgs[15] = ExtraInformation;
                            ErrorXML = (String)MangerPlugnsType.InvokeMember("InvokeMediaProcessor",
                            BindingFlags.InvokeMethod, null, MangerPlugnsObj, objArgs);
                        }
                        break;
                }


                // Both dispatch paths signal success with null or empty error XML, so only
                // non-empty text adds a rendering error.
                if (!String.IsNullOrEmpty(ErrorXML))
                {
                    ALEngineErrorObj.AppendError("ENGINECOMMON_DYNAMICRENDERING_FILERENDERINGFAILED",
                        this.GetType().ToString(), "Render", null, ErrorXML);
                }

                return ALEngineErrorObj.ErrorCollectionXML;
            }
            catch (Exception e)
            {
                ALEngineErrorObj.AppendError("ENGINECOMMON_DYNAMICRENDERING_FILERENDERINGFAILED",
                        this.GetType().ToString(), "Render", e, null);

                // The exception is added to the returned collection and also written to the
                // tenant's exception log.
                ErrorXMLTemp = ALEngineError.PrepareExceptionXML(e);
                // Logs the exception if the Verbose mode is on
                ExceptionTracing.LogError(TenantName, ErrorXMLTemp);
                return ALEngineErrorObj.ErrorCollectionXML;
            }


        }

        /// <summary>
        /// Loads the PluginManager assembly by name and constructs MangerPlugns through reflection.
        /// The five arguments must match a constructor taking UInt64, UInt64, string, string and
        /// bool. If the type is not found, GetType returns null and the InvokeMember call throws.
        /// </summary>
        private void GetMangerPlugnsInstance(UInt64 UserID, UInt64 SessionID, string Language, string TenantName,
        bool UseMediaServer, out Object MangerPlugnsInstance, out Type MangerPlugnsType)
        {
            Assembly AssemblyObj = null;
            MangerPlugnsType = null;
            MangerPlugnsInstance = null;
            //Load the Plugnin assembly
            //Call Require Plugnins method

            AssemblyObj = Assembly.Load("PluginManager");
            MangerPlugnsType = AssemblyObj.GetType("Welbeza.Services.Plugins.PluginManger.MangerPlugns");
            MangerPlugnsInstance = MangerPlugnsType.InvokeMember("MangerPlugns",
            BindingFlags.CreateInstance, null, null,
            new object[] { UserID, SessionID, Language, TenantName, UseMediaServer });

        }

        /// <summary>
        /// Invoke MediaProcessor Wrapper - CatalogerGeneric / C++ / COM Wrapper. 
        /// </summary>
        /// <param name="GeneratorName"></param>
        /// <param name="ThreadTimeOut"></param>
        /// <param name="SourceFilePath"></param>
        /// <param name="DataForkName"></param>
        /// <param name="DestinationFilePath"></param>
        /// <param name="TargetFormat"></param>
        /// <param name="DestGenerationType"></param>
        /// <param name="TargetHeight"></param>
        /// <param name="TargetWidth"></param>
        /// <param name="DestDepth"></param>
        /// <param name="TargetDPI"></param>
        /// <param name="DestQuality"></param>
        /// <param name="ActualFileName"></param>
        /// <param name="ExtraInformation"></param>
        /// <returns></returns>
        private string InvokeProcessor(string GeneratorName, int ThreadTimeOut, string SourceFilePath, string DataForkName,
               string DestinationFilePath, string TargetFormat, string DestGenerationType,
               int TargetHeight, int TargetWidth, int DestDepth, int TargetDPI, int DestQuality, string ActualFileName, string ExtraInformation)
        {
            // Returns null when the generator succeeded; otherwise it returns error XML built from
            // the timeout, generator or exception text.
            string GenXMLData = null;
            Thread myThread;
            StringBuilder sBuilder;
            string ReturnXML = null;
            StringBuilder ObjSBuilder;
            try
            {
                // The generator folder is the installation directory with "Binaries" appended
                // directly, with no separator added here.
                ObjSBuilder = new StringBuilder();
                ObjSBuilder.AppendFormat(@"{0}Binaries", ALCommon.GetInstallationDir());

                // The worker thread takes no arguments, so every input travels through this field.
                // A new object is created on each call.
                FileAttributesObj = new Welbeza.Services.MediaProcessor.MediaProcessorHelper.FileAttributes();
                FileAttributesObj.CurrentFileName = SourceFilePath;
                FileAttributesObj.DataForkName = DataForkName;
                FileAttributesObj.DstName = DestinationFilePath;
                FileAttributesObj.DstFormat = TargetFormat;
                FileAttributesObj.DstGenerationType = DestGenerationType;
                FileAttributesObj.DstHeight = TargetHeight;
                FileAttributesObj.DstWidth = TargetWidth;
                FileAttributesObj.DstDepth = DestDepth;
                FileAttributesObj.DstDPI = TargetDPI;
                FileAttributesObj.SessionInfoObj.Language = this.Language;
                FileAttributesObj.SessionInfoObj.SessionID = this.SessionID;
                FileAttributesObj.SessionInfoObj.UserID = this.UserID;
                FileAttributesObj.SessionInfoObj.TenantName = this.TenantName;
                FileAttributesObj.DstQuality = DestQuality;
                FileAttributesObj.ActualFileName = ActualFileName;
                FileAttributesObj.ExtraInformation = ExtraInformation;
                FileAttributesObj.MediaProcessorFolderPath = ObjSBuilder.ToString();

                sBuilder = new StringBuilder(20);

                // Captured here, on the calling thread, so the worker can impersonate the same
                // Windows identity.
                ObjWindowsIdentity = WindowsIdentity.GetCurrent();

                // Invoke the Dynamic content processing

                myThread = new Thread(new ThreadStart(CreateThreadAndExecute));

                // Join takes milliseconds, and a ThreadTimeOut of 0 or less waits without limit.
                // On timeout the worker is not stopped; only a ThreadFailure message naming the
                // generator is returned.
                myThread.Start();
                // Wait until the thread times out
                if (!myThread.Join(ThreadTimeOut > 0 ? ThreadTimeOut : Timeout.Infinite))
                {

                    sBuilder.AppendFormat("ThreadFailure in {0} Generator", GeneratorName);
                    ReturnXML = sBuilder.ToString();
                }
                else
                {
                    // After the thread finishes, a non-zero ReturnValue, set by the generator or
                    // by the worker's catch, selects ErrorMessage as the error text.
                    if (FileAttributesObj.ReturnValue != 0)
                    {
                        ReturnXML = FileAttributesObj.ErrorMessage;
                    }
                }
            }
            catch (Exception e)
            {
                ReturnXML = e.Message;
            }

            // Any error text is wrapped by PrepareErrorXML. With no error text the method returns
            // null, which Render treats as success.
            if (!String.IsNullOrEmpty(ReturnXML))
            {
                GenXMLData = ALEngineError.PrepareErrorXML(ReturnXML);
            }
            return GenXMLData;
        }

        /// <summary>
        /// Create separate thread to Preview the file
        /// </summary>
        private void CreateThreadAndExecute()
        {
            WindowsImpersonationContext objContext = null;
            Object obj = null;
            Type type = null;
            Assembly AssemblyObj = null;

            try
            {
                // this impersonation fixes the win7 dataexchanger error which doesn't ship dlls in the installationdir\bin
                objContext = ObjWindowsIdentity.Impersonate();

                // Loads the wrapper DLL by path from MediaProcessorFolderPath. If the type is not
                // found, nothing is invoked and FileAttributesObj stays as InvokeProcessor set it.
                AssemblyObj = Assembly.LoadFrom(FileAttributesObj.MediaProcessorFolderPath + "\\" + "CatalogerGenericQWrapper.dll");
                type = AssemblyObj.GetType("Welbeza.Services.MediaProcessor.CatalogerGenericQWrapper");
                if (type != null)
                {
                    obj = Activator.CreateInstance(type);
                    // GeneratePreviewFile receives the shared FileAttributesObj and reports its
                    // result through ReturnValue and ErrorMessage.
                    type.InvokeMember("GeneratePreviewFile",
                       BindingFlags.InvokeMethod, null, obj,
                       new Object[] { FileAttributesObj });
                }

            }
            catch (Exception e)
            {
                // Exceptions thrown inside the invoked method arrive wrapped in
                // TargetInvocationException, so ErrorMessage holds the wrapper's message.
                FileAttributesObj.ReturnValue = 1;
                FileAttributesObj.ErrorMessage = e.Message;
            }
            finally
            {
                // Reverts the impersonation so the thread no longer runs as the captured identity.
                objContext.Undo();
            }
        }
    }
}
