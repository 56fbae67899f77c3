//------------------------------------------------------------------------
// Filename: Facet.cs
// This is the Facet.cs containing implementation of all the Facet Interfaces
//------------------------------------------------------------------------
using System;
using System.Xml;
using System.Data;
using System.Text;
using System.Collections.Specialized;
using System.Xml.XPath;
using System.Transactions;
using Welbeza.ObjectManager.ETFTManagement;
using Welbeza.Diagnostic;
using Welbeza.DataAccessLayer;
using Welbeza.ObjectManager.OMCommon;
using System.Collections.Generic;
using Welbeza.FileAccessLayer;

namespace Welbeza.ObjectManager.EntityFacetManagement
{
    /// <summary>
    /// Facet class contains Create, Update and Delete methods for facet
    /// </summary>
    class Facet : ObjectManagerBase
    {
        /// <summary>
        /// Primary key of the facet most recently handled by Create or Update on this instance.
        /// Create assigns it before the record is inserted, so a failed insert still leaves the new
        /// key here. CreateAndUpdateData reads it through the PrimaryKey property right after its
        /// own Create or Update call and passes it on as the source key for relationships.
        /// createAndUpdateRelatedObject reads it from nested Facet instances in the same way, so it
        /// has to be set before either of those reads.
        /// </summary>
        private UInt64 m_PrimaryKey;
        /// <summary>
        /// Numeric facet type id taken from the FACETTYPEID element of the type definition, and set
        /// together with m_PrimaryKey. CreateAndUpdateData hands it to ManageRelatedObjects as the
        /// source type id. There it is compared with the CONTAINERTYPEID of a relationship to
        /// decide whether the source object is the container or the contained side of an
        /// association.
        /// </summary>
        private UInt64 m_FacetTypeID;

        /// <summary>
        /// Type id of the facet last created or updated
        /// </summary>
        public UInt64 FacetTypeID
        {
            get
            {
                return m_FacetTypeID;
            }
            set
            {
                m_FacetTypeID = value;
            }
        }

        /// <summary>
        /// Primary key of the facet last created or updated
        /// </summary>
        public UInt64 PrimaryKey
        {
            get
            {
                return m_PrimaryKey;
            }
            set
            {
                m_PrimaryKey = value;
            }
        }

        /// <summary>
        /// Default constructor of Facet class
        /// </summary>
        public Facet()
            : base()
        {
        }
        /// <summary>
        /// Constructor of Facet class with input parameter UserID , Language and TenantName
        /// </summary>
        /// <param name="UserID">UserId as input parameter</param>
        /// <param name="CurrentLanguage">Language as input parameter</param>
        /// <param name="TenantName">TenantName as input parameter</param>
        public Facet(UInt64 UserID, String CurrentLanguage, string TenantName)
            : base(UserID, CurrentLanguage, TenantName)
        {

        }

        /// <summary>
        /// Constructor of Facet class with the given DataManager Object as an input parameter
        /// </summary>
        /// <param name="DataManagerObj">Input parameter DataManager Object</param>
        public Facet(DataManager DataManagerObj)
            : base(DataManagerObj)
        {
        }
        /// <summary>
        /// Constructor of Facet class with input parameters UserID , Language,TenantName and DataManager Object 
        /// </summary>
        /// <param name="UserID">Input parameter UserId</param>
        /// <param name="CurrentLanguage">Input parameter Language</param>
        /// <param name="TenantName">Input parameter TenantName</param>
        /// <param name="DataManagerObj">Input parameter DataManager Object</param>
        public Facet(UInt64 UserID, String CurrentLanguage, string TenantName, DataManager DataManagerObj)
            : base(UserID, CurrentLanguage, TenantName, DataManagerObj)
        {
        }
        /// <summary>
        /// Constructor of Facet class with parameters UserID , Language, IsOperationInTransaction and DataManager Object 
        /// </summary>
        /// <param name="UserID">Input parameter UserId</param>
        /// <param name="CurrentLanguage">Input parameter Language</param>
        /// <param name="TenantName">Input parameter TenantName</param>
        /// <param name="IsOperationInTransaction">Input parameter IsOperationInTransaction</param>
        /// <param name="DataManagerObj">Input parameter DataManager Object</param>
        public Facet(UInt64 UserID, String CurrentLanguage, string TenantName, Boolean IsOperationInTransaction, DataManager DataManagerObj)
            : base(UserID, CurrentLanguage, TenantName, IsOperationInTransaction, DataManagerObj)
        {
        }

        #region Public Facet Interface Methods
        /// <summary>
        /// Create method is use to Create Facet with given Input XML  
        /// </summary>
        /// <param name="InputXML">The property InputXML is of type string</param>
        /// <returns>The OMError type object .If Error ,return OMError type object, else return null</returns>
        public OMError Create(ref string InputXML)
        {
            // Create finds the facet type from the root element name and makes sure the input
            // carries a primary key, generating one if needed. It adds the table's default values,
            // inserts one record and returns the completed XML through InputXML. Failures come
            // back as an OMError. Exceptions raised in the body are caught and turned into an
            // Abstract FacetCreationFailed error, which is logged and returned instead of thrown.
            OMError omError = null;
            OMError OMErrorTmp = null;
            OMError OMDetailedError = null;
            XmlDocument XmlDocToDB = null;
            XmlDocument FacetTypeXMLDoc = null;
            string TableName = null;
            string FacetName = null;
            StringBuilder StrLogging = null;
            bool internalTransaction = false;
            XmlNode PrimaryKeyNode = null;
            string PrimaryKeyName = null;
            StringBuilder strXPath = new StringBuilder();
            UInt64 PrimaryKey = UInt64.MinValue;
            XmlNode TempXmlNode = null;
            string FaceTypeID = null;
            UInt64 ulTypeId = UInt64.MinValue;
            try
            {
                // When no constructor supplied a DataManager, the method opens its own and sets
                // internalTransaction. That makes this call responsible for the Commit after a
                // successful insert and for the Close in finally. With a caller-supplied
                // DataManager neither step happens here, so the insert stays part of the caller's
                // unit of work until its owner commits it.
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    internalTransaction = true;
                }

                // StrLogging is created only when tracing is on. The exit trace further down
                // reuses it under the same TraceEnabled test, so the two tests must keep agreeing
                // for the builder to exist when it is reused. The catch block allocates its own
                // builder when this one was never made, so error logging works with tracing on or
                // off.
                if (OMDataManager.TraceEnabled)
                {
                    StrLogging = new StringBuilder();
                    StrLogging.AppendFormat("{0}{1}", "Entered the Create API of Facet class in OM. Input Parameter InputXML: ", InputXML);
                    ExceptionTracing.TraceLog(StrLogging.ToString(), AreaNames.Facet,TenantName,DateTime.Now);
                }
                XmlDocToDB = new XmlDocument();
                XmlDocToDB.LoadXml(InputXML);
                // The name of the document's first child node is used as the facet type name. An
                // input such as an ADDRESS root element containing field elements is looked up as
                // facet type ADDRESS. The element names below the root are then written as the
                // record's columns.
                FacetName = XmlDocToDB.ChildNodes[0].Name;
               
                // If the type cannot be found, that error is returned exactly as
                // getFacetTypeDetailsFromDB produced it. It is not rewrapped as
                // FacetCreationFailed and is not passed to ExceptionTracing.LogError, unlike the
                // errors produced later in this method.
                omError = getFacetTypeDetailsFromDB(FacetName, ref FacetTypeXMLDoc);
                if (omError != null)
                {
                    return omError;
                }

                // The type definition supplies three values: the table the record goes into, the
                // numeric type id stored in m_FacetTypeID, and the name of the primary key
                // element. A missing element makes SelectSingleNode return null, and a non-numeric
                // id makes Convert.ToUInt64 throw. Either way the method ends in the catch block
                // with FacetCreationFailed.
                TableName = FacetTypeXMLDoc.SelectSingleNode("FACETTYPE/TABLENAME").InnerText;
                FaceTypeID = FacetTypeXMLDoc.SelectSingleNode("FACETTYPE/FACETTYPEID").InnerText;
                ulTypeId = Convert.ToUInt64(FaceTypeID);

                PrimaryKeyName = FacetTypeXMLDoc.SelectSingleNode("FACETTYPE/PRIMARYKEY").InnerText;

                // The XPath is the facet name, a slash and the key name. Facet ADDRESS with key
                // ADDRESSID gives ADDRESS/ADDRESSID, which matches only a key element that is a
                // direct child of the root, not one nested deeper.
                strXPath.AppendFormat("{0}{1}{2}", FacetName, "/", PrimaryKeyName);
                PrimaryKeyNode = XmlDocToDB.SelectSingleNode(strXPath.ToString());

                // A key already present in the input is kept exactly as given, so a caller can
                // choose the id of a new facet. Otherwise UniqueID.Read fills PrimaryKey with a
                // new value, which is written as a new last child of the root. That way both the
                // inserted record and the XML handed back carry the key. Key text that is not a
                // valid UInt64 makes Convert.ToUInt64 throw.
                if (PrimaryKeyNode != null)
                {
                    PrimaryKey = Convert.ToUInt64(PrimaryKeyNode.InnerText);
                }
                else
                {
                    PrimaryKeyNode = XmlDocToDB.CreateElement(PrimaryKeyName);
                    UniqueID.Read(ref PrimaryKey);
                    PrimaryKeyNode.InnerText = PrimaryKey.ToString();

                    TempXmlNode = XmlDocToDB.DocumentElement;
                    TempXmlNode.AppendChild(PrimaryKeyNode);
                }
                // Both fields are set before defaults are added and before the insert. Callers
                // such as CreateAndUpdateData can therefore read PrimaryKey and FacetTypeID as
                // soon as Create returns null.
                m_PrimaryKey = PrimaryKey;
                m_FacetTypeID = ulTypeId;

                OMCommon.OMCommon omCommon = new OMCommon.OMCommon(OMDataManager);
                // Default values for the table are merged into the document before the insert. The
                // document is passed by ref, so any nodes added there are also part of the XML
                // sent to CreateRecord and the XML returned through InputXML.
                OMDetailedError = omCommon.AppendDefaultValueNodesToInputXML(TableName, ref XmlDocToDB);

                // The inner error's type, exception and error XML are preserved, but the code and
                // message become FacetCreationFailed. Every failure after the type lookup
                // therefore reaches the caller under the same code, whether it came from the
                // defaults step, the insert or an exception.
                if (OMDetailedError != null)
                {
                    OMErrorTmp = new OMError(OMErrorCodes.FacetCreationFailed
                                                                  , "Facet Creation Failed"
                                                                  , OMErrorObjectType.Facet, "Facet"
                                                                   , OMDetailedError.ErrorType
                                                                  , OMDetailedError.ExceptionObject
                                                                  , OMDetailedError.ErrorXML);
                    return OMErrorTmp;
                }

                /// This section Assets table is updated with the data in the Xml Doc
                omError = OMDataManager.DataProvider.CreateRecord(TableName, XmlDocToDB.InnerXml);

                // The whole document, including the key and the default values, is sent as inner
                // XML to CreateRecord for the table named by the type. An insert error is wrapped
                // in the same way as a defaults error.
                if (omError != null)
                {
                    OMErrorTmp = new OMError(OMErrorCodes.FacetCreationFailed
                                                                  , "Facet Creation Failed"
                                                                   , OMErrorObjectType.Facet, "Facet"
                                                                   , omError.ErrorType
                                                                  , omError.ExceptionObject
                                                                  , omError.ErrorXML);

                    return OMErrorTmp;
                }
                // Commit is issued only for a DataManager that this call opened. A caller-supplied
                // DataManager is left uncommitted for its owner, which is how CreateAndUpdateData
                // and createAndUpdateRelatedObject can chain several writes on one DataManager.
                if (internalTransaction)
                {
                    OMDataManager.DataProvider.Commit();
                }

                // InputXML is replaced only after a successful insert. On every error return the
                // caller's string is left exactly as it was passed in, so it never carries a
                // generated key for a record that was not written.
                InputXML = XmlDocToDB.OuterXml;
                if (OMDataManager.TraceEnabled)
                {
                    StrLogging.Remove(0, StrLogging.Length);
                    StrLogging.Append("Leaving the Create API of Facet class in OM");
                    ExceptionTracing.TraceLog(StrLogging.ToString(), AreaNames.Facet, TenantName, DateTime.Now);
                }

                return null;
            }
            catch (Exception exception)
            {
                // The catch reuses the trace builder when tracing created one and otherwise
                // allocates a new builder. It records the method signature and the input XML as
                // the error XML of an Abstract FacetCreationFailed error, which is both logged
                // through ExceptionTracing.LogError and returned.
                if (StrLogging != null)
                {
                    StrLogging.Remove(0, StrLogging.Length);
                }
                else
                {
                    StrLogging = new StringBuilder();
                }
                StrLogging.AppendFormat("{0}{1}", "MethodName: public OMError Create(String InputXML) InputXML: ", InputXML);
                OMErrorTmp = new OMError(OMErrorCodes.FacetCreationFailed
                                                                   , "Facet Creation Failed"
                                                                    , OMErrorObjectType.Facet                                                                      
                                                                    , "Facet"
                                                                   , OMErrorType.Abstract
                                                                    , exception
                                                                  , StrLogging.ToString());
                ExceptionTracing.LogError(TenantName, OMErrorTmp);
                return OMErrorTmp ;
            }
            finally
            {
                // Close runs on every exit path, success, error return or caught exception, but
                // only for a DataManager that this call opened itself.
                if (internalTransaction)
                {
                    OMDataManager.DataProvider.Close();
                }
            }
        }
        
	    /// <summary>
        /// Update method is use to update the Faceet with given Input XML 
        /// </summary>
        /// <param name="InputXML">The property InputXML is of type string</param>
        /// <returns>The OMError type object .If Error ,return OMError type object, else return null</returns>
        public OMError Update(string InputXML)
        {
            // Update finds the facet type from the root element name, reads the primary key from
            // the input, adds an equality clause on that key and writes the whole input document
            // to the type's table. Unlike Create it never generates a key. When the key element is
            // missing, reading its text throws, and the catch reports FacetModificationFailed as
            // an Abstract error.
            OMError omError = null;
            OMError OMErrorTmp = null;
            XmlDocument XmlDocInput = null;
            XmlDocument FacetTypeXMLDoc = null;
            string TableName = null;
            string FacetName = null;
            string PrimaryKeyName = null;
            string PrimaryKeyValue = null;
            XmlNode nodeFacet = null;
            UInt64 PrimaryKey = UInt64.MinValue;
            StringBuilder strLogging = null;
            bool internalTransaction = false;

            try
            {
                // As in Create, a DataManager created here belongs to this call and is committed
                // and closed by it. In that case InternalCall is also set on this instance, which
                // Create does not do.
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    internalTransaction = true;
                    InternalCall = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    strLogging = new StringBuilder();
                    strLogging.AppendFormat("{0}{1}", "Entered the Update API of Facet class in OM. Input Parameter InputXML: ", InputXML);
                    ExceptionTracing.TraceLog(strLogging.ToString(), AreaNames.Facet,TenantName,DateTime.Now);
                }

                XmlDocInput = new XmlDocument();
                XmlDocInput.LoadXml(InputXML);
                // The root element name selects the facet type just as in Create. A failed type
                // lookup is returned unchanged, without the FacetModificationFailed wrapping used
                // for later errors.
                FacetName = XmlDocInput.ChildNodes[0].Name;
                omError = getFacetTypeDetailsFromDB(FacetName, ref FacetTypeXMLDoc);

                if (omError != null)
                {
                    return omError;
                }

                TableName = FacetTypeXMLDoc.SelectSingleNode("FACETTYPE/TABLENAME").InnerText;
                PrimaryKeyName = FacetTypeXMLDoc.SelectSingleNode("FACETTYPE/PRIMARYKEY").InnerText;

                /// This section reads the primary key from the input xml document
                nodeFacet = XmlDocInput.SelectSingleNode(FacetName);
                // The key is read from the direct child of the root named by the type's PRIMARYKEY
                // element. Its text is kept as a string for the filter clause, and its numeric
                // form goes into m_PrimaryKey. Text that is not a valid UInt64 throws before any
                // clause has been added.
                PrimaryKeyValue = nodeFacet.SelectSingleNode(PrimaryKeyName).InnerText;
                PrimaryKey = System.Convert.ToUInt64(PrimaryKeyValue);

                //Gets typeid,value of the typeid,primary key field name, primary key value from the input document. 
                m_FacetTypeID = System.Convert.ToUInt64(FacetTypeXMLDoc.SelectSingleNode("FACETTYPE/FACETTYPEID").InnerText);


                // The key and the type id are stored before the update is attempted, so they hold
                // the values of this request even when UpdateRecord later fails.
                m_PrimaryKey = PrimaryKey;

                // The equality clause on the primary key is added right before UpdateRecord. The
                // same pattern, AddClause followed by a record call, is used for every read,
                // update and delete in this class. A failure to add the clause is returned as is,
                // without wrapping.
                omError = OMDataManager.DataProvider.AddClause(PrimaryKeyName, OMFieldDataType.UnsignedBigInt,OMOperator.Equals, PrimaryKeyValue, OMConjunction.None);

                if (omError != null)
                {
                    return omError;
                }
                else
                {
                    /// this section Assets table is updated with the data in the Xml Doc 
                    omError = OMDataManager.DataProvider.UpdateRecord(TableName, XmlDocInput.InnerXml);
                           
                    // The input document is written including its key element. An update error
                    // keeps its type, exception and error XML but takes the
                    // FacetModificationFailed code and message.
                    if (omError != null)
                    {
                        OMErrorTmp = new OMError(OMErrorCodes.FacetModificationFailed
                                                                      , "Facet Modification Failed"
                                                                       , OMErrorObjectType.Facet, "Facet"
                                                                       , omError.ErrorType
                                                                      , omError.ExceptionObject
                                                                      , omError.ErrorXML);
                        return OMErrorTmp;
                    }
                    // Commit happens only when this call opened the DataManager; otherwise the
                    // update stays in the caller's unit of work.
                    if (internalTransaction)
                    {
                        OMDataManager.DataProvider.Commit();
                    }


                    if (OMDataManager.TraceEnabled)
                    {
                        strLogging.Remove(0, strLogging.Length);
                        strLogging.Append("Leaving the Update API of Facet class in OM");
                        ExceptionTracing.TraceLog(strLogging.ToString(), AreaNames.Facet, TenantName, DateTime.Now);
                    }

                    return null;
                }
            }
            catch (Exception e)
            {
                // As in Create, the catch builds an Abstract FacetModificationFailed error whose
                // error XML records the method signature and the input XML, then logs and returns
                // it.
                if (strLogging != null)
                {
                    strLogging.Remove(0, strLogging.Length);
                }
                else
                {
                    strLogging = new StringBuilder();
                }
                strLogging.AppendFormat("{0}{1}", "MethodName: public OMError Update(String InputXML) InputXML: ", InputXML);

                OMErrorTmp = new OMError(OMErrorCodes.FacetModificationFailed
                                                                  , "Facet Modification Failed"
                                                                   , OMErrorObjectType.Facet                                                                    
                                                                   , "Facet"
                                                                   , OMErrorType.Abstract
                                                                   , e
                                                                  , strLogging.ToString());
                ExceptionTracing.LogError(TenantName, OMErrorTmp);
                return OMErrorTmp ;
            }
            finally
            {
                // Close runs on every exit path, but only for a DataManager opened by this call.
                if (internalTransaction)
                {
                    OMDataManager.DataProvider.Close();
                }

                if (XmlDocInput != null)
                {
                    InputXML = XmlDocInput.OuterXml;
                }
            }
        }

        /// <summary>
        /// Delete method is use to delete the Facets with the given FacetID
        /// </summary>
        /// <param name="FacetID">The property FacetID is of type UInt64</param>
        /// <param name="FacetTypeID">The property FacetTypeID is of type UInt64</param>
        /// <returns>Returns OMError type object .IF error return OMError type object ,otherwise return null</returns>
        public OMError Delete(UInt64 FacetID, UInt64 FacetTypeID)
        {
            // This Delete looks the type up by id, then removes the entity associations and the
            // facet assemblies that reference the facet, and deletes its row. It then reads the
            // type's field definitions and sends delete instructions for file and binder fields to
            // the FileSystemManager in one FILESYSTEM document. bError is set on the failures up
            // to the row delete and in the catch, and the finally rolls back a DataManager opened
            // here when it is set.
            OMError omError = null;
            OMError OMErrorTmp = null;
            OMError OMDisassociateError = null;
            string TableName = null;
            string FacetTypeName = null;
            string PrimaryKeyName = null;
            Assembly AssemblyObj = null;
            Welbeza.ObjectManager.ETFTManagement.FacetType FacetTypeObj = null;
            string strFieldInfo = null;
            EFAssociation EFAssociationObj = null;
            XmlDocument XmlDocFacetTypeInfo = null;
            string strFilesToBeDeleted = null;
            XmlDocument FieldInfoDoc = null;
            XmlDocument FilesToBeDeletedDoc = null;
            XmlDocument BindersToBeDeletedDoc = null;
            XmlNode FileNode = null;
            StringBuilder FileSystemData = null;
            XmlNodeList FileFields = null;
            StringBuilder StrLogging = null;
            bool bError = false;
            bool internalTransaction = false;
            string Value = null;
            XmlNode objNodeName = null;
            string strBindersToBeDeleted = null;
            string strFieldName = null;

            try
            {
                // A DataManager opened here sets internalTransaction and InternalCall. This call
                // then commits after the file system step and closes in finally, rolling back when
                // bError is set.
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    internalTransaction = true;
                    InternalCall = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    StrLogging = new StringBuilder();
                    StrLogging.AppendFormat("{0}{1}{2}{3}", "Entered the Delete API of Facet class in OM. Input Parameters FacetID: ", FacetID.ToString(), " FacetTypeID: ", FacetTypeID.ToString());
                    ExceptionTracing.TraceLog(StrLogging.ToString(), AreaNames.Facet, TenantName, DateTime.Now);
                }
                // The id overload of getFacetTypeDetailsFromDB supplies the table, key name and
                // type name. The type name is used only to label a DeleteFacet error.
                omError = getFacetTypeDetailsFromDB(FacetTypeID, ref XmlDocFacetTypeInfo);

                if (omError != null)
                {
                    bError = true;
                    return omError;
                }

                TableName = XmlDocFacetTypeInfo.SelectSingleNode("FACETTYPE/TABLENAME").InnerText;
                PrimaryKeyName = XmlDocFacetTypeInfo.SelectSingleNode("FACETTYPE/PRIMARYKEY").InnerText;
                FacetTypeName = XmlDocFacetTypeInfo.SelectSingleNode("FACETTYPE/FACETTYPENAME").InnerText;

                // Disassociation runs before the row is deleted. Its error stops the delete only
                // when ErrorType is Abstract. Errors of any other type, for instance User, are
                // ignored, and the delete continues. The EFAssociation shares this call's
                // DataManager and is flagged InternalCall so it works inside the same unit of
                // work.
                EFAssociationObj = new EFAssociation(OMDataManager);
                EFAssociationObj.InternalCall = true;
                OMDisassociateError = EFAssociationObj.DisassociateEnitites(FacetID);

                if (OMDisassociateError != null && OMDisassociateError.ErrorType == OMErrorType.Abstract)
                {
                    bError = true;
                    return OMDisassociateError;
                }

                // Facet assemblies are removed under the same rule: only an Abstract error
                // returned by DisassociateFacets ends the delete, and other error types are passed
                // over.
                AssemblyObj = new Assembly(OMDataManager);
                AssemblyObj.InternalCall = true;
                OMDisassociateError = AssemblyObj.DisassociateFacets(FacetID);

                if (OMDisassociateError != null && OMDisassociateError.ErrorType == OMErrorType.Abstract)
                {
                    bError = true;
                    return OMDisassociateError;
                }

                // DeleteFacet adds the key clause and deletes the row from the type's table.
                // Unlike the disassociation steps, any error it returns ends the method.
                OMDisassociateError = DeleteFacet(FacetID, FacetTypeName, TableName, PrimaryKeyName);

                if (OMDisassociateError != null)
                {
                    bError = true;
                    return OMDisassociateError;
                }

                // The facet type is read a second time, through FacetType.Read, this time for its
                // field definitions as XML. An empty or null result is returned as a User
                // FacetDeletionFailed error, and this happens after the row delete has already
                // been issued on the same DataManager.
                FacetTypeObj = new Welbeza.ObjectManager.ETFTManagement.FacetType( UserID, CurrentLanguage,TenantName,OMDataManager);
                omError = FacetTypeObj.Read(FacetTypeID, ref strFieldInfo);

                if (omError != null)
                {
                    return omError;
                }

                //Gets the List of files and binders belong to the Facet and deletes them from the system.
                FieldInfoDoc = new XmlDocument();

                if (strFieldInfo != null && strFieldInfo != "")
                {
                    FieldInfoDoc.LoadXml(strFieldInfo);
                }
                else
                {
                    omError = new OMError(OMErrorCodes.FacetDeletionFailed
                                                                    , "Facet Deletion Failed"
                                                                   , OMErrorObjectType.Facet
                                                                   , "Facet", OMErrorType.User, null, null);
                    return omError;
                }

                // Every FIELD element anywhere in the field document is visited. Only those whose
                // FIELDTYPE text, upper-cased, is FILE or BINDER lead to lookups, and each such
                // field adds at most one element to FileSystemData.
                FileFields = FieldInfoDoc.SelectNodes("//FIELD");
                omError = null;
                // FileSystemData starts as the bare opening tag. The test after the loop compares
                // against exactly that text to tell whether any field added an element.
                FileSystemData = new StringBuilder();
                FileSystemData.Append("<FILESYSTEM>");
                if (FileFields != null)
                {
                    foreach (XmlNode fileField in FileFields)
                    {
                        if ((fileField.SelectSingleNode("FIELDTYPE").InnerText.ToUpper().CompareTo("FILE") == 0) || (fileField.SelectSingleNode("FIELDTYPE").InnerText.ToUpper().CompareTo("BINDER") == 0))
                        {
                            // The field's SCHEMAID, together with the facet id, is the lookup key
                            // for the binder query and the file query below.
                            Value = fileField.SelectSingleNode("SCHEMAID").InnerText;
                            if (fileField.SelectSingleNode("FIELDTYPE").InnerText.ToUpper().CompareTo("BINDER") == 0)
                            {
                                // For a binder field the binder record is read first, filtered on
                                // SCHEMAID And OBJECTID. Its first NAME node and the field's
                                // FIELDNAME are kept for the BINDER element built after the file
                                // query.
                                omError = OMDataManager.DataProvider.AddClause("SCHEMAID", OMFieldDataType.UnsignedBigInt, OMOperator.Equals, Value.ToString(), OMConjunction.And);
                                if (omError != null)
                                {
                                    return omError;
                                }
                                omError = OMDataManager.DataProvider.AddClause("OBJECTID", OMFieldDataType.UnsignedBigInt, OMOperator.Equals, FacetID.ToString(), OMConjunction.None);
                                if (omError != null)
                                {
                                    return omError;
                                }
                                omError = OMDataManager.DataProvider.ReadRecord("BINDER", "ALFS_BINDER", null, ref strBindersToBeDeleted);
                                if (omError != null)
                                {
                                    return omError;
                                }
                                // strBindersToBeDeleted is set back to null at the end of every
                                // matching field. A non-null value here therefore comes from this
                                // field's own read.
                                if (strBindersToBeDeleted != null)
                                {
                                    BindersToBeDeletedDoc = new XmlDocument();
                                    BindersToBeDeletedDoc.LoadXml(strBindersToBeDeleted);
                                    objNodeName = BindersToBeDeletedDoc.SelectSingleNode("//NAME");
                                    strFieldName = fileField.SelectSingleNode("FIELDNAME").InnerText;
                                }
                            }
                            // The file query runs for binder fields as well as file fields. It
                            // uses three clauses, SCHEMAID And OBJECTID And OBJECTTYPE equal to
                            // FACET, with None on the last. For a binder field, its result string
                            // is embedded inside the BINDER element built below.
                            omError = OMDataManager.DataProvider.AddClause("SCHEMAID", OMFieldDataType.UnsignedBigInt, OMOperator.Equals, Value, OMConjunction.And);
                            if (omError != null)
                            {
                                return omError;
                            }
                            omError = OMDataManager.DataProvider.AddClause("OBJECTID", OMFieldDataType.UnsignedBigInt, OMOperator.Equals, FacetID.ToString(), OMConjunction.And);
                            if (omError != null)
                            {
                                return omError;
                            }
                            omError = OMDataManager.DataProvider.AddClause("OBJECTTYPE", OMFieldDataType.String, OMOperator.Equals, "FACET", OMConjunction.None);
                            if (omError != null)
                            {
                                return omError;
                            }
                            omError = OMDataManager.DataProvider.ReadAllRecord("FILE", "ALFS_FILE", null, ref strFilesToBeDeleted);
                            if (omError != null)
                            {
                                return omError;
                            }
                            // For a file field, a FILE element is added only when the query
                            // returned a non-empty result containing a FILE node, and it carries
                            // that node's inner XML. For a binder field, a BINDER element is added
                            // whenever either result string is non-null, using the saved NAME, the
                            // FIELDNAME and the file query result.
                            if (strFilesToBeDeleted != null || strBindersToBeDeleted != null)
                            {
                                if (fileField.SelectSingleNode("FIELDTYPE").InnerText.ToUpper().CompareTo("FILE") == 0)
                                {
                                    if (!string.IsNullOrEmpty(strFilesToBeDeleted))
                                    {
                                        FilesToBeDeletedDoc = new XmlDocument();
                                        FilesToBeDeletedDoc.LoadXml(strFilesToBeDeleted);
                                        FileNode = FilesToBeDeletedDoc.SelectSingleNode("//FILE");
                                        OMDisassociateError = null;
                                        if (FileNode != null)
                                        {
                                            FileSystemData.AppendFormat("<FILE Operation='Delete'>{0}</FILE>", FileNode.InnerXml);
                                        }
                                    }
                                }
                                else
                                {
                                    FileSystemData.AppendFormat("<BINDER Operation='Delete'><NAME>{0}</NAME><FIELDNAME>{1}</FIELDNAME>{2}</BINDER>", objNodeName.InnerText, strFieldName, strFilesToBeDeleted);
                                }
                            }
                            // Both result strings are cleared after each matching field, so a
                            // later field never sees values from an earlier field's queries.
                            strFilesToBeDeleted = null;
                            strBindersToBeDeleted = null;
                        }
                    }
                    // Only when at least one element was added is the document closed and passed
                    // to ProcessFileSystem, with the facet id, the literal object type FACET and
                    // the facet type id. When no field produced file or binder data, the file
                    // system is not contacted at all.
                    if (!FileSystemData.ToString().Equals("<FILESYSTEM>"))
                    {
                        FileSystemData.Append("</FILESYSTEM>");

                        try
                        {
                            // A missing FileSystemManager is reported as a User
                            // FacetDeletionFailed error. By this point the associations and the
                            // row have already been removed on this DataManager.
                            if(OMDataManager.FileSystemManager == null)
                            {
                                OMErrorTmp = new OMError(OMErrorCodes.FacetDeletionFailed
                                                 , "Facet Delete Failed. FileSystemManager is NULL in Facet.Delete call."
                                               , OMErrorObjectType.Facet
                                               , "Facet", OMErrorType.User, null, null);
                                return OMErrorTmp;
                            }
                            OMDisassociateError = ((Welbeza.FileAccessLayer.FileSystemManager)OMDataManager.FileSystemManager).ProcessFileSystem(FacetID, "FACET", FacetTypeID, FileSystemData.ToString());
                            if (OMDisassociateError != null)
                            {
                                return OMDisassociateError;
                            }
                        }
                        catch
                        {
                            throw;
                        }
                    }
                }
                // The commit comes after the file system step. With an internally opened
                // DataManager, any failure up to that step returns before a commit is issued.
                if (internalTransaction)
                {
                    OMDataManager.DataProvider.Commit();
                }

                if (OMDataManager.TraceEnabled)
                {
                    StrLogging.Remove(0, StrLogging.Length);
                    StrLogging.Append("Leaving the Delete API of Facet class in OM");
                    ExceptionTracing.TraceLog(StrLogging.ToString(), AreaNames.Facet, TenantName, DateTime.Now);
                }

                return null;
            }
            catch (Exception e)
            {
                // The catch builds an Abstract FacetDeletionFailed error naming both ids and sets
                // bError, so that the finally rolls back a DataManager this call opened.
                if (StrLogging != null)
                {
                    StrLogging.Remove(0, StrLogging.Length);
                }
                else
                {
                    StrLogging = new StringBuilder();
                }
                StrLogging.AppendFormat("{0}{1}{2}{3}", "MethodName: public OMError Delete(ulong FacetID, ulong FacetTypeID) FacetID: ", FacetID.ToString(), " FacetTypeID: ", FacetTypeID.ToString());

                OMErrorTmp = new OMError(OMErrorCodes.FacetDeletionFailed
                                                                   , "Facet Deletion Failed"
                                                                    , OMErrorObjectType.Facet                                                                    
                                                                    , "Facet"
                                                                   , OMErrorType.Abstract
                                                                   , e
                                                                   , StrLogging.ToString());
                bError = true;
                ExceptionTracing.LogError(TenantName, OMErrorTmp);
                return OMErrorTmp ;
            }
            finally
            {
                // Close and RollBack both apply only to a DataManager this call opened, and
                // RollBack is issued only when bError is set.
                if (internalTransaction)
                {
                    OMDataManager.DataProvider.Close();
                }
                if (internalTransaction)
                {
                    if (bError)
                    {
                        OMDataManager.DataProvider.RollBack();
                    }

                }
            }
        }

        /// <summary>
        /// Overloaded Delete method is use to delete the Facets with the given FacetName and FacetType
        /// </summary>
        /// <param name="FacetID">The property FacetID is of type UInt64</param>
        /// <param name="FacetTypeName">The property TypeName is of type string</param>
        /// <returns>Returns an OMError Object .IF error return OMError type object,otherwise return null</returns>
        public OMError Delete(UInt64 FacetID, string FacetTypeName)
        {
            // This overload performs the same disassociation and row delete as the id overload,
            // but finds the type by name. File and binder cleanup goes through
            // DeleteFilesAssociatedWithFacet, using the type id read from the definition. Every
            // failure return after the DataManager is set up, and the catch, sets bError, so an
            // internal DataManager is rolled back on any failure.
            XmlDocument FacetTypeXMLDoc = null;
            OMError OMError = null;
            OMError OMErrorTmp = null;
            OMError OMDisassociateError = null;
            string TableName = null;
            string PrimaryKeyName = null;
            string FacetTypeID = null;
            Assembly AssemblyObj = null;
            EFAssociation EFAssociationObj = null;
            StringBuilder StrLogging = null;
            bool bError = false;
            bool internalTransaction = false;

            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    internalTransaction = true;
                    InternalCall = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    StrLogging = new StringBuilder();
                    StrLogging.AppendFormat("{0}{1}{2}{3}", "Entered the Delete API of Facet class in OM. Input Parameters FacetID: ", FacetID.ToString(), " FacetTypeName: ", FacetTypeName);
                    ExceptionTracing.TraceLog(StrLogging.ToString(), AreaNames.Facet,TenantName,DateTime.Now);
                }
                // The type is looked up by name. FACETTYPEID is kept as text and converted to
                // UInt64 only when passed to DeleteFilesAssociatedWithFacet, so a non-numeric id
                // throws only after the row delete.
                OMError = getFacetTypeDetailsFromDB(FacetTypeName, ref FacetTypeXMLDoc);

                if (OMError != null)
                {
                    bError = true;
                    return OMError;
                }

                TableName = FacetTypeXMLDoc.SelectSingleNode("FACETTYPE/TABLENAME").InnerText;
                PrimaryKeyName = FacetTypeXMLDoc.SelectSingleNode("FACETTYPE/PRIMARYKEY").InnerText;
                FacetTypeID = FacetTypeXMLDoc.SelectSingleNode("FACETTYPE/FACETTYPEID").InnerText;

                EFAssociationObj = new EFAssociation(OMDataManager);
                EFAssociationObj.InternalCall = true;
                OMDisassociateError = EFAssociationObj.DisassociateEnitites(FacetID);

                // As in the id overload, an entity disassociation error stops the delete only when
                // its ErrorType is Abstract.
                if (OMDisassociateError != null && OMDisassociateError.ErrorType == OMErrorType.Abstract)
                {
                    bError = true;
                    return OMDisassociateError;
                }

                AssemblyObj = new Assembly(OMDataManager);
                AssemblyObj.InternalCall = true;
                OMDisassociateError = AssemblyObj.DisassociateFacets(FacetID);

                // Facet assembly removal follows the same Abstract-only rule before the row itself
                // is deleted.
                if (OMDisassociateError != null && OMDisassociateError.ErrorType == OMErrorType.Abstract)
                {
                    bError = true;
                    return OMDisassociateError;
                }

                OMErrorTmp = DeleteFacet(FacetID, FacetTypeName, TableName, PrimaryKeyName);

                if (OMErrorTmp != null)
                {
                    bError = true;
                    return OMErrorTmp;
                }

                // The file cleanup runs after the row delete and before the commit. A cleanup
                // failure sets bError, which leads to RollBack in finally when this call opened
                // the DataManager.
                OMErrorTmp = DeleteFilesAssociatedWithFacet(FacetID, Convert.ToUInt64(FacetTypeID));

                if (OMErrorTmp != null)
                {
                    bError = true;
                    return OMErrorTmp;
                }

                if (internalTransaction)
                {
                    OMDataManager.DataProvider.Commit();
                }

                if (OMDataManager.TraceEnabled)
                {
                    StrLogging.Remove(0, StrLogging.Length);
                    StrLogging.Append("Leaving the Delete API of Facet class in OM");
                    ExceptionTracing.TraceLog(StrLogging.ToString(), AreaNames.Facet, TenantName, DateTime.Now);
                }

                return null;
            }
            catch (Exception e)
            {
                if (StrLogging != null)
                {
                    StrLogging.Remove(0, StrLogging.Length);
                }
                else
                {
                    StrLogging = new StringBuilder();
                }
                StrLogging.AppendFormat("{0}{1}{2}{3}", "MethodName: public OMError Delete(ulong FacetID, String FacetTypeName) FacetID: ", FacetID.ToString(), " FacetTypeName: ", FacetTypeName);

                OMErrorTmp = new OMError(OMErrorCodes.FacetDeletionFailed
                                                                   , "Facet Deletion Failed"
                                                                   , OMErrorObjectType.Facet                                                                    
                                                                    , "Facet"
                                                                   , OMErrorType.Abstract
                                                                   , e
                                                                   , StrLogging.ToString());
                bError = true;
                ExceptionTracing.LogError(TenantName, OMErrorTmp);
                return OMErrorTmp ;
            }
            finally
            {
                // RollBack is issued before Close here, and both only for a DataManager this call
                // opened.
                if (internalTransaction)
                {
                    if (bError)
                    {
                        OMDataManager.DataProvider.RollBack();
                    }

                }

                if (internalTransaction)
                {
                    OMDataManager.DataProvider.Close();
                }
            }
        }

        /// <summary>
        /// DeleteFacetFromSystem method is use to delete the Facets with the given FacetID and FacetTypeID
        /// </summary>
        /// <param name="FacetID">The property FacetID is of type UInt64</param>
        /// <param name="FacetTypeID">The property FacetTypeID is of type UInt64</param>
        /// <returns>Returns an OMError Object .IF error return OMError type object,otherwise return null</returns>
        public OMError DeleteFacetFromSystem(UInt64 FacetID, UInt64 FacetTypeID)
        {
            // DeleteFacetFromSystem deletes the facet row and its files and binders, but skips the
            // entity and assembly disassociation that both Delete overloads perform. The type is
            // found by id. Every failure return, and the catch, sets bError so an internal
            // DataManager is rolled back.
            OMError OMError = null;
            OMError OMErrorTmp = null;
            string TableName = null;
            string FacetTypeName = null;
            string PrimaryKeyName = null;
            XmlDocument FacetTypeXMLDoc = null;
            StringBuilder StrLogging = null;
            bool bError = false;
            bool internalTransaction = false;
            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    internalTransaction = true;
                    InternalCall = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    StrLogging = new StringBuilder();
                    StrLogging.AppendFormat("{0}{1}{2}{3}", "Entered the DeleteFacetFromDB API of Facet class in OM. Input Parameters FacetID: ", FacetID.ToString(), " FacetTypeID: ", FacetTypeID.ToString());
                    ExceptionTracing.TraceLog(StrLogging.ToString(), AreaNames.Facet,TenantName,DateTime.Now);
                }
                OMError = getFacetTypeDetailsFromDB(FacetTypeID, ref FacetTypeXMLDoc);

                if (OMError != null)
                {
                    bError = true;
                    return OMError;
                }

                TableName = FacetTypeXMLDoc.SelectSingleNode("FACETTYPE/TABLENAME").InnerText;
                PrimaryKeyName = FacetTypeXMLDoc.SelectSingleNode("FACETTYPE/PRIMARYKEY").InnerText;
                FacetTypeName = FacetTypeXMLDoc.SelectSingleNode("FACETTYPE/FACETTYPENAME").InnerText;

                // The row is deleted first and the file cleanup follows. A failure in either step
                // returns at once with bError set.
                OMError = DeleteFacet(FacetID, FacetTypeName, TableName, PrimaryKeyName);

                if (OMError != null)
                {
                    bError = true;
                    return OMError;
                }

                // DeleteFilesAssociatedWithFacet shares this call's DataManager, so its file
                // system work is part of the same commit or rollback decision.
                OMError = DeleteFilesAssociatedWithFacet(FacetID, FacetTypeID);

                if (OMError != null)
                {
                    bError = true;
                    return OMError;
                }

                if (internalTransaction)
                {
                    OMDataManager.DataProvider.Commit();
                }

                if (OMDataManager.TraceEnabled)
                {
                    StrLogging.Remove(0, StrLogging.Length);
                    StrLogging.Append("Leaving the DeleteFacetFromDB API of Facet class in OM");
                    ExceptionTracing.TraceLog(StrLogging.ToString(), AreaNames.Facet, TenantName, DateTime.Now);
                }

                return null;
            }
            catch (Exception exception)
            {
                if (StrLogging != null)
                {
                    StrLogging.Remove(0, StrLogging.Length);
                }
                else
                {
                    StrLogging = new StringBuilder();
                }
                StrLogging.AppendFormat("{0}{1}{2}{3}", "MethodName: public OMError DeleteFacetFromSystem(ulong FacetID, ulong FacetTypeID) FacetID: ", FacetID.ToString(), " FacetTypeID: ", FacetTypeID.ToString());
                OMErrorTmp = new OMError(OMErrorCodes.FacetDeletionFailed
                                                                   , "Facet Deletion Failed"
                                                                   , OMErrorObjectType.Facet                                                                  
                                                                   , "Facet"
                                                                  , OMErrorType.Abstract
                                                                   , exception
                                                                  , StrLogging.ToString());

                bError = true;
                ExceptionTracing.LogError(TenantName, OMErrorTmp);
                return OMErrorTmp ;
            }
            finally
            {
                if (internalTransaction)
                {
                    if (bError)
                    {
                        OMDataManager.DataProvider.RollBack();
                    }
                }
                if (internalTransaction)
                {
                    OMDataManager.DataProvider.Close();
                }
            }
        }

        /// <summary>
        /// This method use to get the Facet Type details from DB
        /// </summary>
        /// <param name="TypeName">Facet Type name</param>
        /// <param name="FacetTypeXMLDocument">Output XmlDocument with the Facet Type details</param>
        /// <returns>OMError object for successful or failed read operation</returns>
        public OMError getFacetTypeDetailsFromDB(String TypeName, ref XmlDocument FacetTypeXMLDocument)
        {
            // The method filters on FACETTYPENAME equal to TypeName and reads one FACETTYPE record
            // from ALOM_FACETTYPE. On success the record is parsed into a new XmlDocument assigned
            // to the ref parameter. Callers then read paths such as FACETTYPE/TABLENAME,
            // FACETTYPE/PRIMARYKEY and FACETTYPE/FACETTYPEID from it. OMDataManager must already
            // be set.
            OMError omError = null;
            OMError OMErrorTmp = null;

            string TypeInfo = null;
            try
            {
                omError = OMDataManager.DataProvider.AddClause("FACETTYPENAME", OMFieldDataType.String, OMOperator.Equals, TypeName, OMConjunction.None);

                if (omError != null)
                {
                    return omError;
                }
                omError = OMDataManager.DataProvider.ReadRecord("FACETTYPE", "ALOM_FACETTYPE", null, ref TypeInfo);

                // A failed read and an empty or null result both become FacetTypeNotFound. The
                // error type comes from the read error when there is one and is User otherwise, so
                // an unknown name is reported as a User error. The ref document is left untouched
                // on every error path.
                if (omError != null || TypeInfo == "" || TypeInfo == null)
                {
                    OMErrorTmp = new OMError(OMErrorCodes.FacetTypeNotFound,
                                             "FacetType Not Found",
                                             OMErrorObjectType.FacetType,
                                             "FacetType",
                                             (omError != null) ? omError.ErrorType : OMErrorType.User,
                                             (omError != null) ? omError.ExceptionObject : null);
                    return OMErrorTmp;

                }
                FacetTypeXMLDocument = new XmlDocument();
                FacetTypeXMLDocument.LoadXml(TypeInfo);

                return null;
            }
            catch (Exception exception)
            {
                // Exceptions, including malformed record XML rejected by LoadXml, become an
                // Abstract FacetTypeNotFound error that carries the exception. This error is not
                // logged here.
                OMErrorTmp = new OMError(OMErrorCodes.FacetTypeNotFound,
                                         "FacetType Not Found",
                                         OMErrorObjectType.FacetType,
                                         "FacetType",
                                         OMErrorType.Abstract,
                                         exception);
                return OMErrorTmp;

            }
          
        }
    
        /// <summary>
        /// This method use to get the Facet Type details of several facet types from DB
        /// </summary>
        /// <param name="CommaSepratedFacetTypeNames">Comma separated, quoted Facet Type names</param>
        /// <param name="FacetTypeXMLDoc">XmlDocument filled with the Facet Type details and their fields</param>
        /// <returns>OMError object for successful or failed read operation</returns>
        private OMError getFacetTypeDetails(String CommaSepratedFacetTypeNames, ref XmlDocument FacetTypeXMLDoc)
        {
            // The method reads every facet type whose name is in the given list and, for each one,
            // attaches its schema fields as a FIELDCOLLECTION child. The result is left in the
            // caller's document, which must already exist because LoadXml is called on it
            // directly.
            OMError OMErrorTmp = null;
            string TypeInfo = null;
            StringBuilder TypeList = null;
            XPathDocument Doc = null;
            XPathNavigator Node = null;
            string Field = null;
            XmlNode TempXmlNode = null;
            string TypeID = null;

            try
            {
                TypeList = new StringBuilder();
                // The list is wrapped in parentheses for the Inside operator. BatchUpdate passes
                // quoted names joined by commas, so 'A','B' becomes ('A','B').
                TypeList.AppendFormat("({0})", CommaSepratedFacetTypeNames);
                OMErrorTmp = OMDataManager.DataProvider.AddClause("FACETTYPENAME", OMFieldDataType.String, OMOperator.Inside, TypeList.ToString(), OMConjunction.None);
                if (OMErrorTmp != null)
                {
                    return OMErrorTmp;
                }
                OMErrorTmp = OMDataManager.DataProvider.ReadAllRecord("FACETTYPE", "ALOM_FACETTYPE", null, ref TypeInfo);

                // A failed read or an empty result becomes FacetTypeNotFound, with the inner error
                // type when there is one and User otherwise.
                if (OMErrorTmp != null || string.IsNullOrEmpty(TypeInfo))
                {
                    OMErrorTmp = new OMError(OMErrorCodes.FacetTypeNotFound,
                                             "FacetType Not Found",
                                             OMErrorObjectType.FacetType,
                                             "FacetType",
                                             (OMErrorTmp != null) ? OMErrorTmp.ErrorType : OMErrorType.User,
                                             (OMErrorTmp != null) ? OMErrorTmp.ExceptionObject : null);
                    return OMErrorTmp;
                }
                
                FacetTypeXMLDoc.LoadXml(TypeInfo);

                // Each child of the result's root is one facet type record. Its FACETTYPEID is
                // used as the OBJECTTYPEID filter for the fields in ALOM_SCHEMA. The field
                // collection is attached to that type node, so a later OuterXml of the node
                // carries both the type and its fields.
                foreach (XmlNode node in FacetTypeXMLDoc.DocumentElement.ChildNodes)
                {
                    TypeID = node.SelectSingleNode("FACETTYPEID").InnerText;
                    OMErrorTmp = OMDataManager.DataProvider.AddClause("OBJECTTYPEID", OMFieldDataType.UnsignedBigInt, OMOperator.Equals, TypeID, OMConjunction.None);

                    if (OMErrorTmp == null)
                    {
                        OMErrorTmp = OMDataManager.DataProvider.ReadAllRecord("FIELD", "ALOM_SCHEMA", null, ref Field);
                        // A failed field read stops the whole lookup with FacetTypeReadFailed,
                        // carrying the inner error type and exception. An empty field result
                        // leaves that type without a FIELDCOLLECTION child and the loop moves on.
                        if (OMErrorTmp == null)
                        {
                            if (!string.IsNullOrEmpty(Field))
                            {
                                // The field result is expected to have a FIELDCOLLECTION element
                                // at its top. Its inner XML is copied into a new element owned by
                                // FacetTypeXMLDoc, since nodes from the XPathDocument cannot be
                                // appended to an XmlDocument directly.
                                Doc = new XPathDocument(new System.IO.StringReader(Field));
                                Node = Doc.CreateNavigator();
                                Node = Node.SelectSingleNode("FIELDCOLLECTION");
                                TempXmlNode = FacetTypeXMLDoc.CreateNode(XmlNodeType.Element, "FIELDCOLLECTION", "");
                                TempXmlNode.InnerXml = Node.InnerXml;
                                node.AppendChild(TempXmlNode);
                            }
                        }
                        else
                        {
                            OMErrorTmp = new OMError(OMErrorCodes.FacetTypeReadFailed,
                                                     "FacetType Read Failed",
                                                     OMErrorObjectType.FacetType,
                                                     "FacetType",OMErrorTmp.ErrorType, OMErrorTmp.ExceptionObject);
                            return OMErrorTmp;
                        }
                    }
                }
                return null;
            }
            catch (Exception exception)
            {
                OMErrorTmp = new OMError(OMErrorCodes.FacetTypeReadFailed,
                                         "FacetType Read Failed",
                                         OMErrorObjectType.FacetType,
                                         "FacetType",
                                         OMErrorType.Abstract, exception);
                return OMErrorTmp;
            }
        }

        /// <summary>
        /// BatchUpdate method is use to update the Faceet with given Input XML 
        /// </summary>
        /// <param name="InputXML">The property InputXML is of type string</param>
        /// <returns>The OMError type object .If Error ,return OMError type object, else return null</returns>
        public OMError BatchUpdate(ref string InputXML)
        {
            // Each child of the input root is one update request. Its element name is the facet
            // type, its FILTERLIST child selects the rows, and the rest of the child is the new
            // data. All the types are read in one query first, then each child is passed to
            // UpdateRecords. Failures are written back as ERRORCOLLECTION children under the
            // failing child, so the returned error XML shows which request failed.
            OMError omError = null;
            StringBuilder strLogging = null;
            XmlDocument xmlDocInput = null;
            XmlNode nodeType = null;
            StringBuilder typeNames = new StringBuilder();
            string separator = null;
            StringCollection types = null;
            XmlDocument FacetTypeXMLDoc = null;
            StringBuilder strXPath = new StringBuilder();
            XmlNode typeNode = null;
            XmlNode clonedNode = null;
            BatchUpdateInputParam omInputObj = null;
            BatchUpdateOutputParam omOutputObj = null;
            XmlNode nodeNew = null;
            XmlNode nodeCollection = null;
            XmlNode nodeClonedNode = null;
            bool bError = false;
            try
            {
                xmlDocInput = new XmlDocument();
                typeNames = new StringBuilder();
                types = new StringCollection();
                FacetTypeXMLDoc = new XmlDocument();
                strXPath = new StringBuilder();

                // No DataManager is created here, and nothing is committed or closed.
                // OMDataManager must have been supplied through a constructor, and its owner
                // controls the transaction.
                xmlDocInput.LoadXml(InputXML);
                nodeType = xmlDocInput.DocumentElement;

                // ERRORCOLLECTION is created once as a template. Each failure clones it, fills the
                // clone with the serialized error and appends it to the request that failed.
                nodeCollection = xmlDocInput.CreateElement("ERRORCOLLECTION");

                if (nodeType.ChildNodes.Count > 0)
                {
                    foreach (XmlNode asset in nodeType.ChildNodes)
                    {
                        // Distinct type names are collected case-insensitively, while the original
                        // spelling goes into the list. For children A, B, A: the first adds 'A'
                        // with a null separator, which formats as nothing, and then the separator
                        // becomes a comma. B adds ,'B', and the second A is skipped, giving
                        // 'A','B'.
                        if (!types.Contains(asset.Name.ToUpper()))
                        {
                            types.Add(asset.Name.ToUpper());
                            typeNames.AppendFormat("{0}'{1}'", separator, asset.Name);
                            if (separator == null)
                            {
                                separator = ",";
                            }
                        }
                    }

                    // The combined type lookup runs only when there are children. A failure there
                    // ends the batch before any update is attempted.
                    omError = getFacetTypeDetails(typeNames.ToString(), ref FacetTypeXMLDoc);
                    if (omError != null)
                    {
                        return omError;
                    }
                }
                foreach (XmlNode XMLnodeType in nodeType.ChildNodes)
                {
                    // The child is deep-cloned so that FILTERLIST can be removed from the copy to
                    // form the data part. The original child, FILTERLIST included, stays in the
                    // input document for error reporting. Each child is expected to carry a
                    // FILTERLIST element.
                    nodeClonedNode = XMLnodeType.CloneNode(true);
                    clonedNode = nodeClonedNode.SelectSingleNode("FILTERLIST");
                    nodeClonedNode.RemoveChild(clonedNode);
                    omInputObj = new BatchUpdateInputParam();

                    strXPath.Remove(0, strXPath.Length);
                    // The lookup uses the upper-cased element name. A child named address searches
                    // FACETTYPE[FACETTYPENAME='ADDRESS'] among the root's children, so it matches
                    // only type names stored in upper case.
                    strXPath.AppendFormat("FACETTYPE[FACETTYPENAME='{0}']", XMLnodeType.Name.ToUpper());
                    typeNode = FacetTypeXMLDoc.DocumentElement.SelectSingleNode(strXPath.ToString());

                    if (typeNode != null)
                    {
                        // UpdateRecords receives the table and key name, the filter list, the data
                        // without the filter, the full type node including its FIELDCOLLECTION,
                        // and the upper-cased type name. The access check is switched off for this
                        // call.
                        omInputObj.TableName = typeNode.SelectSingleNode("TABLENAME").InnerText;
                        omInputObj.PrimaryKeyName = typeNode.SelectSingleNode("PRIMARYKEY").InnerText;
                        omInputObj.FilterListXML = clonedNode.OuterXml;
                        omInputObj.InputXML = nodeClonedNode.OuterXml;
                        omInputObj.AccessCheckRequired = false;
                        omInputObj.ObjectTypeInfoXML = typeNode.OuterXml;
                        omInputObj.ObjectTypeName = XMLnodeType.Name.ToUpper();

                        // On a failed update the error is attached to the request. Inside a
                        // transaction the batch stops at the first failure. Otherwise it
                        // continues, so every remaining request reports its own outcome.
                        omError = OMDataManager.DataProvider.UpdateRecords(omInputObj, ref omOutputObj);
                        if (omError != null)
                        {
                            bError = true;
                            nodeNew = nodeCollection.CloneNode(true);
                            nodeNew.InnerXml = omError.Serialize();
                            XMLnodeType.AppendChild(nodeNew);

                            if (IsOperationInTransaction)
                            {
                                break;
                            }
                        }

                    }
                    else
                    {
                        // A request whose type was not returned gets a User FacetTypeNotFound
                        // error attached. The loop always continues after this case, even inside a
                        // transaction.
                        bError = true;
                        nodeNew = nodeCollection.CloneNode(true);
                        omError = new OMError(OMErrorCodes.FacetTypeNotFound,
                                              "Facet type not found",
                                              OMErrorObjectType.Facet,
                                              AreaNames.Facet,
                                              OMErrorType.User);
                        nodeNew.InnerXml = omError.Serialize();
                        XMLnodeType.AppendChild(nodeNew);
                    }
                }
                // Any failure yields one User FacetModificationFailed error whose error XML is the
                // whole input root with the error collections attached. When no request failed,
                // omError is still null from the last successful update or from the lookup, so
                // null is returned.
                if (bError)
                {
                    omError = new OMError(OMErrorCodes.FacetModificationFailed,
                                                "Facet modification failed",
                                                 OMErrorObjectType.Facet,
                                                AreaNames.Facet,
                                                OMErrorType.User, null, nodeType.OuterXml);
                }
            }
            catch (Exception exception)
            {
                // Exceptions become an Abstract FacetModificationFailed error whose error XML
                // holds the method signature and input XML, and it is logged and returned.
                if (strLogging != null)
                {
                    strLogging.Remove(0, strLogging.Length);
                }
                else
                {
                    strLogging = new StringBuilder();
                }
                strLogging.AppendFormat("{0}{1}", "MethodName: public OMError BatchUpdate(ref String InputXML) InputXML: ", InputXML);

                omError = new OMError(OMErrorCodes.FacetModificationFailed,
                                        "Facet Modification throwing exception.",
                                         OMErrorObjectType.Facet,
                                        "Facet",
                                         OMErrorType.Abstract,
                                        exception,
                                        strLogging.ToString());
                ExceptionTracing.LogError(TenantName, omError);
                return omError;
            }
            return omError;
        }
        #region CreateAndUpdateData

        /// <summary>
        ///  CreateAndUpdateData method is use to Create and Update the entity object and its related objects with given Input XML  
        /// </summary>
        /// <param name="IsCreateData">Flag indicating if data is to be created, otherwise updated</param>
        /// <param name="HierarchyXML">The facet hierarchy xml, returned with the created or updated objects</param>
        /// <returns>The OMError type object .If Error ,return OMError type object, else return null</returns>
        public OMError CreateAndUpdateData(bool IsCreateData, ref string HierarchyXML)
        {
            // The method splits the hierarchy into the facet's own fields and its relation
            // children, and writes the fields through Create or Update on this instance. It then
            // reads the relationship types used in the hierarchy, and ManageRelatedObjects
            // creates, updates, associates or disassociates the related objects. The result goes
            // back through HierarchyXML. OMDataManager must be set beforehand, so the nested
            // Create and Update calls neither commit nor close it.
            OMError omError = null;
            string strCreatedFacetHierarchy = null;
            string strCreatedRelations = null;
            string strLogging = null;
            XmlDocument xmlDocRelatedObjectDetails = null;
            XmlDocument xmlDocFacetHierarchy = null;

            XmlNode targetObjectNode = null;
            XmlNode createdFacetNode = null;
            XmlNodeList relatedObjectsNodeList = null;
            XmlAttribute xmlAtr_Modified = null;
            StringBuilder strFacetHierarchyForCreateOrUpdate = null;

            try
            {
                strLogging = ((true == IsCreateData) ? "CreateData" : "UpdateData");
                if (OMDataManager.TraceEnabled)
                {
                    ExceptionTracing.TraceLog("Beginning " + strLogging, AreaNames.Facet, TenantName, DateTime.Now);
                }

                // Query execution is switched to deferred before any write. ExecuteDeferredQueries
                // is called only on the two success paths below, and error returns leave the
                // deferred queries unexecuted by this method.
                OMDataManager.DataProvider.IsQueryExecutionDeferred = true;
                strFacetHierarchyForCreateOrUpdate = new StringBuilder(500);

                xmlDocFacetHierarchy = new XmlDocument();
                xmlDocFacetHierarchy.LoadXml(HierarchyXML);
                targetObjectNode = xmlDocFacetHierarchy.DocumentElement;

                // Only the root's name is copied, not its attributes, and only children without a
                // TYPE attribute are kept. An ADDRESS root holding a CITY element and an OWNER
                // element with TYPE Relation becomes an ADDRESS root holding only CITY.
                strFacetHierarchyForCreateOrUpdate.Append("<" + targetObjectNode.Name + ">");
                relatedObjectsNodeList = targetObjectNode.ChildNodes;
                foreach (XmlNode childNode in relatedObjectsNodeList)
                {
                    xmlAtr_Modified = childNode.Attributes["TYPE"];
                    if (null == xmlAtr_Modified)
                    {
                        strFacetHierarchyForCreateOrUpdate.Append(childNode.OuterXml);
                    }
                }
                strFacetHierarchyForCreateOrUpdate.Append("</" + targetObjectNode.Name + ">");
                strCreatedFacetHierarchy = strFacetHierarchyForCreateOrUpdate.ToString();

                //calling create or update depending on the operation required
                if (true == IsCreateData)
                {
                    // Create takes the string by ref and returns it with the key and default
                    // values added. Update takes it by value, so after an update
                    // strCreatedFacetHierarchy stays as built above. Both calls set PrimaryKey and
                    // FacetTypeID, which are used below.
                    omError = Create(ref strCreatedFacetHierarchy);
                }
                else
                {
                    omError = Update(strCreatedFacetHierarchy);
                }
                if (omError != null)
                {
                    return omError;
                }

                // Relationship types are read for the relation nodes found in the original
                // hierarchy. When there are none, or the read returns nothing, the deferred
                // queries are executed and only the facet's own XML is returned.
                omError = GetRelationshipDetails(targetObjectNode, ref strCreatedRelations);
                if (omError != null)
                {
                    return omError;
                }

                if (String.IsNullOrEmpty(strCreatedRelations))
                {
                    omError = OMDataManager.DataProvider.ExecuteDeferredQueries();
                    if (omError != null)
                    {
                        return omError;
                    }
                    HierarchyXML = strCreatedFacetHierarchy;
                    return null;
                }

                // The written facet XML is parsed into a fresh document so that
                // ManageRelatedObjects can append relation results under its root. The original
                // targetObjectNode still supplies the relation input.
                xmlDocFacetHierarchy = new XmlDocument();
                xmlDocFacetHierarchy.LoadXml(strCreatedFacetHierarchy);
                createdFacetNode = xmlDocFacetHierarchy.DocumentElement;

                xmlDocRelatedObjectDetails = new XmlDocument();
                xmlDocRelatedObjectDetails.LoadXml(strCreatedRelations);

                // FacetTypeID and PrimaryKey here are the values that the Create or Update call
                // above stored on this instance. They identify the source object for every
                // top-level relationship.
                omError = ManageRelatedObjects(IsCreateData, targetObjectNode, xmlDocRelatedObjectDetails, FacetTypeID.ToString(), PrimaryKey.ToString(), createdFacetNode, ref xmlDocFacetHierarchy);

                if (omError != null)
                {
                    return omError;
                }
                
                omError = OMDataManager.DataProvider.ExecuteDeferredQueries();

                if (omError != null)
                {
                    return omError;
                }

                // HierarchyXML is replaced only on success. Every error return leaves the caller's
                // string as it was passed in.
                HierarchyXML = xmlDocFacetHierarchy.OuterXml;

                if (OMDataManager.TraceEnabled)
                {
                    ExceptionTracing.TraceLog("Exiting " + strLogging, AreaNames.Facet, TenantName, DateTime.Now);
                }

            }
            catch (Exception ex)
            {
                // The exception is reported as FacetCreationFailed or FacetModificationFailed
                // according to IsCreateData, and it is returned without being logged.
                omError = new OMError(
                                    ((true == IsCreateData) ? OMErrorCodes.FacetCreationFailed : OMErrorCodes.FacetModificationFailed),
                                    "Exception while " + ((true == IsCreateData) ? "creating" : "updating") + " facet",
                                    OMErrorObjectType.Facet, AreaNames.Facet,
                                    OMErrorType.Abstract,
                                    ex,
                                    null);
                return omError;
            }
            return null;
        }

        #region Private methods

        /// <summary>
        /// This method calls the Delete operation on Facet with the given FacetType details and FacetID
        /// </summary>
        /// <param name="FacetID">Facet Item Id</param>
        /// <param name="TypeName">FacetType Name</param>
        /// <param name="TableName">FacetType DB Table Name</param>
        /// <param name="PrimaryKeyName">FacetType DB PrimaryKey</param>
        /// <returns>OMError object if delete operation fails</returns>
        private OMError DeleteFacet(UInt64 FacetID, string TypeName, string TableName, string PrimaryKeyName)
        {
            // DeleteFacet is shared by both Delete overloads and DeleteFacetFromSystem. It adds
            // the key clause and then calls DeleteRecord on the type's table. A DeleteRecord error
            // is rewrapped as FacetDeletionFailed with TypeName as the object name, while an
            // AddClause error is returned as is.
            OMError omError = null, exOmError = null;
            omError = OMDataManager.DataProvider.AddClause(PrimaryKeyName, OMFieldDataType.UnsignedBigInt, OMOperator.Equals, FacetID.ToString(), OMConjunction.None);

            if (omError != null)
            {
                return omError;
            }

            omError = OMDataManager.DataProvider.DeleteRecord(TableName);

            if (omError != null)
            {
                exOmError = new OMError(OMErrorCodes.FacetDeletionFailed,
                                        "Facet Deletion Failed",
                                       OMErrorObjectType.Facet, TypeName, omError.ErrorType, omError.ExceptionObject, omError.ErrorXML);
                return exOmError;
            }

            return null;
        }

        /// <summary>
        /// This method gets the Facet Type details by Type Id from DB
        /// </summary>
        /// <param name="TypeID">Facet Type ID</param>
        /// <param name="FacetTypeXMLDocument">Output XmlDocument with all the Facet Type details</param>
        /// <returns>OMError object for successful or failed read operation</returns>
        private OMError getFacetTypeDetailsFromDB(UInt64 TypeID, ref XmlDocument FacetTypeXMLDocument)
        {
            // This overload filters on FACETTYPEID as UnsignedBigInt instead of on the name. An
            // empty result is not tested separately: LoadXml then throws, and the catch reports an
            // Abstract FacetTypeNotFound.
            OMError omError = null;
            OMError OMErrorTmp = null;

            string TypeInfo = null;
            try
            {
                omError = OMDataManager.DataProvider.AddClause("FACETTYPEID", OMFieldDataType.UnsignedBigInt, OMOperator.Equals, TypeID.ToString(), OMConjunction.None);
                if (omError != null)
                {
                    return omError;
                }
                omError = OMDataManager.DataProvider.ReadRecord("FACETTYPE", "ALOM_FACETTYPE", null, ref TypeInfo);

                if (omError != null)
                {
                    OMErrorTmp = new OMError(OMErrorCodes.FacetTypeNotFound,
                                             "FacetType Not Found"
                                             , OMErrorObjectType.FacetType,
                                             "FacetType",
                                             omError.ErrorType, omError.ExceptionObject);
                    return OMErrorTmp;

                }
                FacetTypeXMLDocument = new XmlDocument();
                FacetTypeXMLDocument.LoadXml(TypeInfo);

                return null;
            }
            catch (Exception ex)
            {
                OMErrorTmp = new OMError(OMErrorCodes.FacetTypeNotFound,
                                             "FacetType Not Found",
                                             OMErrorObjectType.FacetType,
                                             "FacetType",
                                             OMErrorType.Abstract, ex);
                return OMErrorTmp;
            }

        }
        /// <summary>
        /// This method gets the Relationship details by Relationship name from DB
        /// </summary>
        /// <param name="xmlNode_TargetObjectNode">Xml node with target object details</param>
        /// <param name="str_RelationshipDetailsXml">Output parameter with all the Relationship Type details in Xml format</param>
        /// <returns>OMError object for successful or failed read operation</returns>
        private OMError GetRelationshipDetails(XmlNode xmlNode_TargetObjectNode, ref string str_RelationshipDetailsXml)
        {
            // The method collects distinct relation element names and reads every matching
            // RELATIONSHIPTYPE record from ALOM_RELATIONSHIPTYPES into the ref string. When there
            // are no relation nodes, nothing is read and the string keeps its incoming value.
            XmlNodeList relatedObjectsNodeList = null;
            OMError omError = null;
            int i = 1;
            Dictionary<string, string> dictionary = new Dictionary<string, string>();

            try
            {
                // Because the expression starts with //, it searches the whole owning document,
                // nested relation nodes included, not just the given node's subtree. translate
                // upper-cases the TYPE value, so Relation, relation and RELATION all match.
                relatedObjectsNodeList = xmlNode_TargetObjectNode.SelectNodes("//*[translate(@TYPE,'abcdefghijklmnopqrstuvwxyz','ABCDEFGHIJKLMNOPQRSTUVWXYZ')='RELATION']");
                if (0 == relatedObjectsNodeList.Count)
                {
                    return null;
                }

                // Each new name adds an equality clause joined with Or, and the last node closes
                // the chain with None. For nodes R1, R2, R1: R1 gets Or, R2 gets Or, and the last
                // R1 is a duplicate, so an empty-name clause with None ends the chain without
                // repeating R1.
                foreach (XmlNode node in relatedObjectsNodeList)
                {
                    if (i == relatedObjectsNodeList.Count)
                    {
                        if (!dictionary.ContainsKey(node.Name))
                        {
                            dictionary.Add(node.Name, null);
                            omError = OMDataManager.DataProvider.AddClause("RELATIONSHIPNAME", OMFieldDataType.String, OMOperator.Equals, node.Name, OMConjunction.None);
                        }
                        else
                        {
                            omError = OMDataManager.DataProvider.AddClause("RELATIONSHIPNAME", OMFieldDataType.String, OMOperator.Equals, "", OMConjunction.None);
                        }
                    }
                    else
                    {
                        if (!dictionary.ContainsKey(node.Name))
                        {
                            dictionary.Add(node.Name, null);
                            omError = OMDataManager.DataProvider.AddClause("RELATIONSHIPNAME", OMFieldDataType.String, OMOperator.Equals, node.Name, OMConjunction.Or);
                        }
                    }

                    if (null != omError)
                    {
                        return omError;
                    }
                    i++;
                }

                // The read runs once, after all clauses are added. Its error, if any, is returned
                // together with the result string.
                omError = OMDataManager.DataProvider.ReadAllRecord("RELATIONSHIPTYPE", "ALOM_RELATIONSHIPTYPES", null, ref str_RelationshipDetailsXml);
            }
            catch (Exception ex)
            {
                omError = new OMError(OMErrorCodes.FacetCreationFailed,
                                        "Exception while fetching Relationship details",
                                        OMErrorObjectType.Facet,
                                        "Relationship Type",
                                        OMErrorType.Abstract,
                                        ex);
            }
            return omError;
        }
        /// <summary>
        /// This method will manage the creation and modification of related objects and performs association and disassociation operation
        /// </summary>
        /// <param name="b_IsCreateData">Flag indicating if data is to be created</param>
        /// <param name="xmlNode_RelationshipData">Xmlnode containing relationship data</param>
        /// <param name="xmlDoc_RelationshipDetails">XmlDocument containing relationship details</param>
        /// <param name="str_TypeId">Type ID of sourse object</param>
        /// <param name="str_TypePrimaryKey">Primary key of sourse object</param>
        /// <param name="xmlNode_UpdatedObject">Xmlnode of sourse object with Object data in xml</param>
        /// <param name="xmlDoc_UpdatedObjectDetails">Xmldocument of sourse object that receives the created objects and their primary keys.</param>
        /// <returns>OMError object for successful or failed operation</returns>
        private OMError ManageRelatedObjects(bool b_IsCreateData, XmlNode xmlNode_RelationshipData, XmlDocument xmlDoc_RelationshipDetails, string str_TypeId, string str_TypePrimaryKey, XmlNode xmlNode_UpdatedObject, ref XmlDocument xmlDoc_UpdatedObjectDetails)
        {
            // The method walks the relation part of the hierarchy recursively. A node without TYPE
            // is an object whose relation children are processed. A relation node whose first
            // child is an element holds nested objects to create or update, and any other relation
            // node holds the id of an existing object to associate or disassociate. Results are
            // appended under xmlNode_UpdatedObject in xmlDoc_UpdatedObjectDetails.
            OMError omError = null;

            XmlNodeList allRelatedObjects = null;
            XmlNodeList relatedObjects = null;

            XmlNode relationshipInfoNode = null;
            XmlNode relationshipNode = null;
            XmlNode childRelationshipNode = null;
            XmlNode updatedChildRelationshipNode = null;
            XmlAttribute xmlAttr_RelationshipType = null;

            string typeNode = null;
            string containsType = null;
            string createdObjectPrimaryKey = null;
            string createdObjectTypeId = null;

            try
            {
                // If any of the four inputs is null, the method does nothing and reports success.
                if ((null == xmlNode_RelationshipData) || (null == xmlDoc_RelationshipDetails) || (null == xmlDoc_UpdatedObjectDetails) || (null == xmlNode_UpdatedObject))
                {
                    return null;
                }

                //To check the node whether it is type relation or not
                xmlAttr_RelationshipType = xmlNode_RelationshipData.Attributes["TYPE"];
                // A node without TYPE is treated as an object. Its direct relation children are
                // each processed with the same source type id, source key and target node, and the
                // first error stops the walk.
                if (null == xmlAttr_RelationshipType)
                {
                    allRelatedObjects = xmlNode_RelationshipData.SelectNodes("*[translate(@TYPE,'abcdefghijklmnopqrstuvwxyz','ABCDEFGHIJKLMNOPQRSTUVWXYZ')='RELATION']");
                    foreach (XmlNode node in allRelatedObjects)
                    {
                        omError = ManageRelatedObjects(b_IsCreateData, node, xmlDoc_RelationshipDetails, str_TypeId, str_TypePrimaryKey, xmlNode_UpdatedObject, ref xmlDoc_UpdatedObjectDetails);
                        if (omError != null)
                        {
                            return omError;
                        }
                    }
                    return null;
                }

                //Getting relationShip's details
                typeNode = "RELATIONSHIPTYPECOLLECTION/RELATIONSHIPTYPE[RELATIONSHIPNAME/text()=" + "'" + xmlNode_RelationshipData.Name + "'" + "]";
                // The relationship type is matched by RELATIONSHIPNAME equal to the element name,
                // case-sensitive. A name that is not present returns a User error whose code
                // follows b_IsCreateData.
                relationshipInfoNode = xmlDoc_RelationshipDetails.SelectSingleNode(typeNode);
                if (null != relationshipInfoNode)
                {
                    // CONTAINSTYPE is upper-cased and passed on as the object type that selects
                    // the branch in the create and associate helpers.
                    containsType = relationshipInfoNode.SelectSingleNode("CONTAINSTYPE").InnerText.ToUpper();

                    //Checking if a nested setting has to be done
                    if (xmlNode_RelationshipData.HasChildNodes && (XmlNodeType.Element == xmlNode_RelationshipData.FirstChild.NodeType))
                    {
                        // Nested objects are recognised by an element as the first child. A
                        // relation element with the same name and TYPE Relation is added to the
                        // result first, and each processed object is appended under it.
                        relationshipNode = xmlDoc_UpdatedObjectDetails.CreateElement(xmlNode_RelationshipData.Name);
                        relationshipNode.Attributes.Append(xmlDoc_UpdatedObjectDetails.CreateAttribute("TYPE"));
                        relationshipNode.Attributes["TYPE"].Value = "Relation";
                        xmlNode_UpdatedObject.AppendChild(relationshipNode);

                        // Each child object is created or updated. Its returned node is imported,
                        // and its own relation children are then processed with that object's type
                        // id and key as the new source. That ordering is why the child must be
                        // written before its nested relations.
                        allRelatedObjects = xmlNode_RelationshipData.ChildNodes;
                        foreach (XmlNode node in allRelatedObjects)
                        {
                            childRelationshipNode = node;
                            omError = createAndUpdateRelatedObject(b_IsCreateData, containsType, relationshipInfoNode, xmlNode_RelationshipData, node, str_TypePrimaryKey, str_TypeId, ref createdObjectPrimaryKey, ref createdObjectTypeId, ref childRelationshipNode);

                            if (omError != null)
                            {
                                return omError;
                            }
                            // ImportNode is needed because the node returned by
                            // createAndUpdateRelatedObject belongs to a different XmlDocument than
                            // the result document.
                            updatedChildRelationshipNode = xmlDoc_UpdatedObjectDetails.ImportNode(childRelationshipNode, true);
                            relationshipNode.AppendChild(updatedChildRelationshipNode);

                            relatedObjects = node.SelectNodes("*[translate(@TYPE,'abcdefghijklmnopqrstuvwxyz','ABCDEFGHIJKLMNOPQRSTUVWXYZ')='RELATION']");

                            foreach (XmlNode node1 in relatedObjects)
                            {
                                omError = ManageRelatedObjects(b_IsCreateData, node1, xmlDoc_RelationshipDetails, createdObjectTypeId, createdObjectPrimaryKey, updatedChildRelationshipNode, ref xmlDoc_UpdatedObjectDetails);
                                if (omError != null)
                                {
                                    return omError;
                                }
                            }
                        }
                    }
                    else
                    {
                        //association /disassociation call
                        omError = associateAndDisAssociateRelatedObject(b_IsCreateData, containsType, str_TypePrimaryKey, str_TypeId, relationshipInfoNode, xmlNode_RelationshipData);
                        // For an id-only relation, association or disassociation is attempted
                        // first. Only on success is the relation node copied unchanged into the
                        // result.
                        if (omError != null)
                        {
                            return omError;
                        }
                        xmlNode_UpdatedObject.AppendChild(xmlDoc_UpdatedObjectDetails.ImportNode(xmlNode_RelationshipData, true));
                    }
                }
                else
                {
                    omError = new OMError(
                                            ((true == b_IsCreateData) ? OMErrorCodes.FacetCreationFailed : OMErrorCodes.FacetModificationFailed),
                                            "Relationship " + xmlNode_RelationshipData.Name + " does not exist",
                                            OMErrorObjectType.Facet,
                                            AreaNames.Facet,
                                            OMErrorType.User);
                    return omError;
                }
            }
            catch (Exception ex)
            {
                omError = new OMError(
                                    ((true == b_IsCreateData) ? OMErrorCodes.FacetCreationFailed : OMErrorCodes.FacetModificationFailed),
                                    "Exception while managing related object",
                                    OMErrorObjectType.Facet,
                                    AreaNames.Facet,
                                    OMErrorType.Abstract,
                                    ex,
                                    null);
                return omError;
            }

            return null;
        }
        /// <summary>
        /// This method a) Creates related object, b) Updates Related Object.
        /// </summary>
        /// <param name="b_IsCreateData">Flag indicating if data is to be created</param>
        /// <param name="ObjectType">Related object type</param>
        /// <param name="RelationshipInfoNode">Xmlnode of relationship details</param>
        /// <param name="RelationshipNode">Xmlnode of relationship data</param>
        /// <param name="xmlNode_RelatedObject">Xmlnode of object details</param>
        /// <param name="str_RelatedObjectPrimaryKey">PrimaryKey of source object</param>
        /// <param name="str_RelatedObjectTypeId">Type Id of source object</param>
        /// <param name="str_CreatedObjectPrimaryKey">Created object primary key(Output)</param>
        /// <param name="str_CreatedObjectTypeId">Created object type Id(Output)</param>
        /// <param name="xmlNode_ReturnRelatedObject">Output XMLNode of the created/updated related object</param>
        /// <returns>OMError object for successful or failed operation</returns>
        private OMError createAndUpdateRelatedObject(bool b_IsCreateData, string ObjectType, XmlNode RelationshipInfoNode, XmlNode RelationshipNode, XmlNode xmlNode_RelatedObject, string str_RelatedObjectPrimaryKey, string str_RelatedObjectTypeId, ref string str_CreatedObjectPrimaryKey, ref string str_CreatedObjectTypeId, ref XmlNode xmlNode_ReturnRelatedObject)
        {
            // The method creates, updates or only identifies one related object, then associates a
            // newly created object with its source. It returns the object's key and type id, plus
            // its written XML, through the ref parameters, so ManageRelatedObjects can use it as
            // the source for nested relations.
            Entity EntityObj = null;
            OMError omError = null;
            string strCreatedRelatedObjectDetails = null;
            XmlAttribute xmlAttr_Parent = null;
            bool parentId = false;
            Assembly AssemblyObj = null;

            XmlDocument assemblyDoc = null;
            XmlNode assemblyNode = null;
            XmlNode assemblyIDNode = null;
            XmlNode containerIDNode = null;
            XmlNode containerTypeIDNode = null;
            XmlNode containsIDNode = null;
            XmlNode containsTypeIDNode = null;
            XmlNode typeNode = null;
            XmlNode relationshipTypeNode = null;
            XmlNode relationshipTypeIDNode = null;

            UInt64 assemblyID = 0;
            Facet FacetObj = null;

            UInt64 entityFacetAssociationID = 0;
            EFAssociation efAssociationObj = null;
            XmlDocument returnXmlDoc = null;
            string assembleXml = null;

            bool modifiedFlag = false;
            bool bIsModified = false;

            UInt64 containsTypeID = 0;
            UInt64 containerTypeID = 0;
            StringBuilder strBuilder = null;
            string containerID = null;
            string containsID = null;
            bool bIsContainerEntity = false;
            bool bIsContainerTypeMatching = false;

            try
            {
                // PARENTID on the relation node sets parentId; without it the value is false.
                // Convert.ToBoolean accepts True or False in any case, and other text throws into
                // the catch.
                xmlAttr_Parent = RelationshipNode.Attributes["PARENTID"];
                if (null != xmlAttr_Parent)
                {
                    parentId = Convert.ToBoolean(xmlAttr_Parent.Value);
                }

                // Only the element name is kept, for use as the object name in the catch's error.
                strCreatedRelatedObjectDetails = xmlNode_RelatedObject.Name;

                //checking the modified flag and setting it to true if it is in new/modified state
                xmlAttr_Parent = xmlNode_RelatedObject.Attributes["MODIFIED"];
                // MODIFIED has three outcomes. When it is absent, the object is created and
                // associated. When it is true, the object is updated. When it is false, nothing is
                // written and only the type id and key are looked up so nested relations can still
                // use the object as their source.
                if (null != xmlAttr_Parent)
                {
                    modifiedFlag = Convert.ToBoolean(xmlNode_RelatedObject.Attributes["MODIFIED"].Value);
                    bIsModified = true;
                }
                strBuilder = new StringBuilder();


                switch (ObjectType)
                {
                    case nameof(AreaNames.Entity):
                        // Relation children are stripped first, so Create or Update receives only
                        // the object's own fields.
                        omError = ExtractDataForCreateOrUpdateObject(xmlNode_RelatedObject.OuterXml, ref assembleXml);
                        if (omError != null)
                        {
                            return omError;
                        }

                        if (!bIsModified)
                        {
                            //Calling Create of Entity for the related object to be created
                            EntityObj = new Entity(OMDataManager);
                            // After Create the key and type id are read from the Entity object,
                            // which holds the values for the record it just wrote.
                            omError = EntityObj.Create(ref assembleXml);
                            if (omError != null)
                            {
                                return omError;
                            }

                            str_CreatedObjectPrimaryKey = EntityObj.PrimaryKey.ToString();
                            str_CreatedObjectTypeId = EntityObj.EntityTypeID.ToString();

                            assemblyDoc = new XmlDocument();
                            assemblyNode = assemblyDoc.CreateElement("ASSEMBLY");
                            assemblyIDNode = assemblyDoc.CreateElement("ASSEMBLYID");
                            containerIDNode = assemblyDoc.CreateElement("CONTAINERID");
                            containerTypeIDNode = assemblyDoc.CreateElement("CONTAINERTYPEID");
                            containsIDNode = assemblyDoc.CreateElement("CONTAINSID");
                            containsTypeIDNode = assemblyDoc.CreateElement("CONTAINSTYPEID");

                            typeNode = assemblyDoc.CreateElement("TYPE");
                            relationshipTypeNode = assemblyDoc.CreateElement("RELATIONSHIPTYPE");
                            relationshipTypeIDNode = assemblyDoc.CreateElement("RELATIONSHIPTYPEID");

                            //Creating the assembly document for assembling the related object and its parent object.
                            UniqueID.Read(ref assemblyID);

                            // Both type ids come from the relationship definition, and they decide
                            // which side of the association is the container.
                            containsTypeID = Convert.ToUInt64(RelationshipInfoNode.SelectSingleNode("CONTAINSTYPEID").InnerText);
                            containerTypeID = Convert.ToUInt64(RelationshipInfoNode.SelectSingleNode("CONTAINERTYPEID").InnerText);

                            assemblyIDNode.InnerText = assemblyID.ToString();
                            typeNode.InnerText = ObjectType;
                            relationshipTypeNode.InnerText = RelationshipInfoNode.SelectSingleNode("RELATIONSHIPTYPE").InnerText;
                            relationshipTypeIDNode.InnerText = RelationshipInfoNode.SelectSingleNode("RELATIONSHIPTYPEID").InnerText;

                            // When the two type ids are equal, PARENTID decides: true makes the
                            // new object the container. Otherwise the source is the container when
                            // its type id equals CONTAINERTYPEID. For container type 10 and
                            // contains type 20 with a source of type 10, the source key becomes
                            // CONTAINERID and the new key becomes CONTAINSID.
                            if (containsTypeID == containerTypeID)
                            {
                                if (true == parentId)
                                {
                                    containerIDNode.InnerText = EntityObj.PrimaryKey.ToString();
                                    containsIDNode.InnerText = str_RelatedObjectPrimaryKey;
                                }
                                else
                                {
                                    containerIDNode.InnerText = str_RelatedObjectPrimaryKey;
                                    containsIDNode.InnerText = EntityObj.PrimaryKey.ToString();
                                }
                            }
                            else if (Convert.ToUInt64(str_RelatedObjectTypeId) == containerTypeID)
                            {
                                containerIDNode.InnerText = str_RelatedObjectPrimaryKey;
                                containsIDNode.InnerText = EntityObj.PrimaryKey.ToString();
                            }
                            else
                            {
                                containerIDNode.InnerText = EntityObj.PrimaryKey.ToString();
                                containsIDNode.InnerText = str_RelatedObjectPrimaryKey;
                            }
                            // The type id elements are always taken from the relationship
                            // definition, not from the objects themselves.
                            containerTypeIDNode.InnerText = containerTypeID.ToString();
                            containsTypeIDNode.InnerText = containsTypeID.ToString();

                            assemblyNode.AppendChild(assemblyIDNode);
                            assemblyNode.AppendChild(containerIDNode);
                            assemblyNode.AppendChild(containerTypeIDNode);
                            assemblyNode.AppendChild(containsIDNode);
                            assemblyNode.AppendChild(containsTypeIDNode);
                            assemblyNode.AppendChild(typeNode);
                            assemblyNode.AppendChild(relationshipTypeNode);
                            assemblyNode.AppendChild(relationshipTypeIDNode);
                            assemblyDoc.AppendChild(assemblyNode);

                            //associate the created related object and its parent object.
                            AssemblyObj = new Assembly(UserID, CurrentLanguage, TenantName, OMDataManager);

                            // The assembly is associated on the shared DataManager, so it is part
                            // of the same deferred work as the Create call above.
                            omError = AssemblyObj.Associate(assemblyDoc.OuterXml);
                            if (omError != null)
                            {
                                return omError;
                            }
                        }
                        else if (modifiedFlag)
                        {
                            //Calling Update of Entity for the related object to be updated
                            EntityObj = new Entity(UserID, CurrentLanguage, TenantName, OMDataManager);
                            // For an update, the key and type id are read back from the Entity
                            // object after the call.
                            omError = EntityObj.Update(assembleXml);
                            if (omError != null)
                            {
                                return omError;
                            }
                            str_CreatedObjectPrimaryKey = EntityObj.PrimaryKey.ToString();
                            str_CreatedObjectTypeId = EntityObj.EntityTypeID.ToString();
                        }
                        else
                        {
                            //to get the primary key for create/update document of entity if not in modified state
                            omError = GetTypeIdPrimaryKeyOfRelatedObject(AreaNames.Entity.ToString(), xmlNode_RelatedObject.Name, assembleXml, ref str_CreatedObjectTypeId, ref str_CreatedObjectPrimaryKey);
                            if (omError != null)
                            {
                                return omError;
                            }
                        }

                        break;

                    case nameof(AreaNames.Facet):

                        // As in the Entity branch, relation children are stripped before the
                        // object is written.
                        omError = ExtractDataForCreateOrUpdateObject(xmlNode_RelatedObject.OuterXml, ref assembleXml);
                        if (omError != null)
                        {
                            return omError;
                        }

                        #region Creating and Updating Facets
                        // The container is an entity when CONTAINERTYPE equals AreaNames.Entity.
                        if (RelationshipInfoNode.SelectSingleNode("CONTAINERTYPE").InnerText.CompareTo(AreaNames.Entity) == 0)
                        {
                            bIsContainerEntity = true;
                        }

                        // The source matches the container type when the first child element of
                        // the relationship definition whose text equals the source's type id is
                        // named CONTAINERTYPEID.
                        if (bIsContainerEntity && (RelationshipInfoNode.SelectSingleNode("*[text()='" + str_RelatedObjectTypeId + "']").Name.CompareTo("CONTAINERTYPEID") == 0))
                        {
                            bIsContainerTypeMatching = true;
                        }

                        if (!bIsModified)
                        {
                            // With an entity container and a source that is not the container, the
                            // new object is the entity: it is created and becomes the container,
                            // and the source becomes the contained side. Otherwise a facet is
                            // created as the contained side, and the source becomes the container.
                            if (bIsContainerEntity && (!bIsContainerTypeMatching))
                            {
                                //Calling Create of Entity for the related object to be created
                                EntityObj = new Entity(OMDataManager);
                                omError = EntityObj.Create(ref assembleXml);
                                if (omError != null)
                                {
                                    return omError;
                                }
                                containerID = str_CreatedObjectPrimaryKey = EntityObj.PrimaryKey.ToString();
                                str_CreatedObjectTypeId = EntityObj.EntityTypeID.ToString();
                                containsID = str_RelatedObjectPrimaryKey;
                            }
                            else
                            {
                                //Calling Create of Facet for the related object to be created
                                FacetObj = new Facet(OMDataManager);
                                omError = FacetObj.Create(ref assembleXml);
                                if (omError != null)
                                {
                                    return omError;
                                }
                                containsID = str_CreatedObjectPrimaryKey = FacetObj.PrimaryKey.ToString();
                                str_CreatedObjectTypeId = FacetObj.FacetTypeID.ToString();
                                containerID = str_RelatedObjectPrimaryKey;
                            }

                            // FacetObj is used below only when the container is not an entity. In
                            // that case the facet branch above has always run, so FacetObj is set.
                            if (!bIsContainerEntity)
                            {
                                //Creating the assembly document for assembling the related object and its parent object.

                                UniqueID.Read(ref assemblyID);

                                containsTypeID = Convert.ToUInt64(RelationshipInfoNode.SelectSingleNode("CONTAINSTYPEID").InnerText);
                                containerTypeID = Convert.ToUInt64(RelationshipInfoNode.SelectSingleNode("CONTAINERTYPEID").InnerText);

                                // The container rule from the Entity branch is applied to the new
                                // facet: equal type ids defer to PARENTID, otherwise the side
                                // whose type id equals CONTAINERTYPEID is the container.
                                if (containsTypeID == containerTypeID)
                                {
                                    if (parentId)
                                    {
                                        containerID = FacetObj.PrimaryKey.ToString();
                                        containsID = str_RelatedObjectPrimaryKey;
                                    }
                                    else
                                    {
                                        containerID = str_RelatedObjectPrimaryKey;
                                        containsID = FacetObj.PrimaryKey.ToString();

                                    }
                                }
                                else if (Convert.ToUInt64(str_RelatedObjectTypeId) == containerTypeID)
                                {
                                    containerID = str_RelatedObjectPrimaryKey;
                                    containsID = FacetObj.PrimaryKey.ToString();
                                }
                                else
                                {
                                    containerID = FacetObj.PrimaryKey.ToString();
                                    containsID = str_RelatedObjectPrimaryKey;
                                }

                                strBuilder.Append("<ASSEMBLY>");
                                strBuilder.Append("<ASSEMBLYID>" + assemblyID + "</ASSEMBLYID>");
                                strBuilder.Append("<CONTAINERID>" + containerID + "</CONTAINERID>");
                                strBuilder.Append("<CONTAINSID>" + containsID + "</CONTAINSID>");
                                strBuilder.Append("<CONTAINERTYPEID>" + containerTypeID + "</CONTAINERTYPEID>");
                                strBuilder.Append("<CONTAINSTYPEID>" + containsTypeID + "</CONTAINSTYPEID>");
                                strBuilder.Append("<TYPE>" + ObjectType + "</TYPE>");
                                strBuilder.Append("<RELATIONSHIPTYPE>" + RelationshipInfoNode.SelectSingleNode("RELATIONSHIPTYPE").InnerText + "</RELATIONSHIPTYPE>");
                                strBuilder.Append("<RELATIONSHIPTYPEID>" + RelationshipInfoNode.SelectSingleNode("RELATIONSHIPTYPEID").InnerText + "</RELATIONSHIPTYPEID>");
                                strBuilder.Append("</ASSEMBLY>");

                                //associate the created related object and its parent object.
                                AssemblyObj = new Assembly(UserID, CurrentLanguage, TenantName, OMDataManager);

                                // The assembly XML built above is passed to Assembly.Associate,
                                // which links the new facet and its source.
                                omError = AssemblyObj.Associate(strBuilder.ToString());
                                if (omError != null)
                                {
                                    return omError;
                                }

                            }
                            else
                            {
                                // For an entity container an entity-facet association is written.
                                // It has a new id, ENTITYID taken from containerID, FACETID taken
                                // from containsID, and both type ids taken directly from the
                                // relationship definition.
                                UniqueID.Read(ref entityFacetAssociationID);

                                strBuilder.Append("<ENTITYFACETASSOCIATION>");
                                strBuilder.Append("<ASSOCIATIONID>" + entityFacetAssociationID + "</ASSOCIATIONID>");
                                strBuilder.Append("<ENTITYID>" + containerID + "</ENTITYID>");
                                strBuilder.Append("<ENTITYTYPEID>" + RelationshipInfoNode.SelectSingleNode("CONTAINERTYPEID").InnerText + "</ENTITYTYPEID>");
                                strBuilder.Append("<FACETID>" + containsID + "</FACETID>");
                                strBuilder.Append("<FACETTYPEID>" + RelationshipInfoNode.SelectSingleNode("CONTAINSTYPEID").InnerText + "</FACETTYPEID>");
                                strBuilder.Append("<RELATIONSHIPTYPEID>" + RelationshipInfoNode.SelectSingleNode("RELATIONSHIPTYPEID").InnerText + "</RELATIONSHIPTYPEID>");
                                strBuilder.Append("</ENTITYFACETASSOCIATION>");

                                //associate the created related object and its parent object.
                                efAssociationObj = new EFAssociation(OMDataManager);

                                omError = efAssociationObj.Associate(strBuilder.ToString());
                                if (omError != null)
                                {
                                    return omError;
                                }
                            }

                        }
                        else if (modifiedFlag)
                        {
                            // Updates follow the same split as creates: the Entity object is
                            // updated when the container is an entity and the source is not the
                            // container, otherwise a Facet object is updated.
                            if (bIsContainerEntity && (!bIsContainerTypeMatching))
                            {
                                //Calling Update of Entity for the related object to be updated
                                EntityObj = new Entity(OMDataManager);
                                omError = EntityObj.Update(assembleXml);
                                if (omError != null)
                                {
                                    return omError;
                                }
                                str_CreatedObjectPrimaryKey = EntityObj.PrimaryKey.ToString();
                                str_CreatedObjectTypeId = EntityObj.EntityTypeID.ToString();

                            }
                            else
                            {
                                //Calling Update of Facet for the related object to be updated
                                FacetObj = new Facet(OMDataManager);
                                omError = FacetObj.Update(assembleXml);
                                if (omError != null)
                                {
                                    return omError;
                                }
                                str_CreatedObjectPrimaryKey = FacetObj.PrimaryKey.ToString();
                                str_CreatedObjectTypeId = FacetObj.FacetTypeID.ToString();
                            }
                        }
                        else
                        {
                            //to get the primary key for create/update document of facet if not in modified state
                            omError = GetTypeIdPrimaryKeyOfRelatedObject(bIsContainerEntity && (!bIsContainerTypeMatching) ? AreaNames.Entity.ToString() : AreaNames.Facet.ToString(), xmlNode_RelatedObject.Name, assembleXml, ref str_CreatedObjectTypeId, ref str_CreatedObjectPrimaryKey);
                            // With MODIFIED false, the lookup uses the entity type definition or
                            // the facet type definition according to the same container test as
                            // the create and update branches.
                            if (omError != null)
                            {
                                return omError;
                            }
                        }
                        #endregion
                        break;
                    default:
                        break;
                }
                //create xmlnode for returning as a value      
                returnXmlDoc = new XmlDocument();
                // assembleXml holds the object's XML after the call, including a generated key
                // after Create. It is parsed and its root is cloned into the ref node for the
                // caller to import.
                returnXmlDoc.LoadXml(assembleXml);
                xmlNode_ReturnRelatedObject = returnXmlDoc.DocumentElement.CloneNode(true);

            }
            catch (Exception ex)
            {
                // Every exception is reported as FacetCreationFailed, even during an update. The
                // error carries the object's element name and the relation node's XML.
                omError = new OMError(
                                    OMErrorCodes.FacetCreationFailed,
                                    "Related Object Creation failed.",
                                    OMErrorObjectType.Facet, strCreatedRelatedObjectDetails,
                                    OMErrorType.Abstract,
                                    ex,
                                    RelationshipNode.OuterXml);
                return omError;
            }

            return null;
        }

        /// <summary>
        /// This method handles Association and Disassociation of related Objects
        /// </summary>
        /// <param name="b_IsCreateData">Flag indicating if data is to be created</param>
        /// <param name="ObjectType">Related object type</param>
        /// <param name="str_RelatedObjectPrimaryKey">Related object primary key</param>
        /// <param name="str_RelatedObjectTypeId">Related object type id</param>
        /// <param name="RelationshipInfoNode">Relationship details Xmlnode</param>
        /// <param name="RelationshipNode">Object details Xmlnode</param>
        /// <returns>OMError object for successful or failed association/dissassociation</returns>
        private OMError associateAndDisAssociateRelatedObject(bool b_IsCreateData, string ObjectType, string str_RelatedObjectPrimaryKey, string str_RelatedObjectTypeId, XmlNode RelationshipInfoNode, XmlNode RelationshipNode)
        {
            // The method links or unlinks an existing object, whose id is the relation node's
            // text, to the source object. An assembly is used for a non-entity container and an
            // entity-facet association for an entity container. Disassociation is refused during
            // CreateData.
            XmlDocument assemblyDoc = null;
            XmlNode assemblyNode = null;
            XmlNode assemblyIDNode = null;
            XmlNode containerIDNode = null;
            XmlNode containerTypeIDNode = null;
            XmlNode containsIDNode = null;
            XmlNode containsTypeIDNode = null;
            XmlNode typeNode = null;
            XmlNode relationshipTypeNode = null;
            XmlNode relationshipTypeIDNode = null;

            UInt64 assemblyID = 0;
            OMError omError = null;
            UInt64 entityFacetAssociationID = 0;
            EFAssociation efAssociationObj = null;

            XmlAttribute xmlAttr_disassociate = null;
            XmlAttribute xmlAttr_Parent = null;
            bool disassociate = false;
            bool parentId = false;
            Assembly AssemblyObj = null;

            UInt64 containerTypeID = 0;
            UInt64 containsTypeID = 0;

            string containerID = null;
            string containsID = null;

            StringBuilder strBuilder = null;

            bool bIsContainerEntity = false;
            bool bIsContainerTypeMatching = false;

            try
            {
                // DISASSOCIATE and PARENTID are read as booleans and default to false when absent.
                xmlAttr_disassociate = RelationshipNode.Attributes["DISASSOCIATE"];
                xmlAttr_Parent = RelationshipNode.Attributes["PARENTID"];
                if (null != xmlAttr_disassociate)
                {
                    disassociate = Convert.ToBoolean(RelationshipNode.Attributes["DISASSOCIATE"].Value);
                }

                if (null != xmlAttr_Parent)
                {
                    parentId = Convert.ToBoolean(RelationshipNode.Attributes["PARENTID"].Value);
                }

                strBuilder = new StringBuilder();

                switch (ObjectType)
                {
                    case nameof(AreaNames.Entity):
                        if (!disassociate)
                        {
                            assemblyDoc = new XmlDocument();
                            assemblyNode = assemblyDoc.CreateElement("ASSEMBLY");
                            assemblyIDNode = assemblyDoc.CreateElement("ASSEMBLYID");
                            containerIDNode = assemblyDoc.CreateElement("CONTAINERID");
                            containerTypeIDNode = assemblyDoc.CreateElement("CONTAINERTYPEID");
                            containsIDNode = assemblyDoc.CreateElement("CONTAINSID");
                            containsTypeIDNode = assemblyDoc.CreateElement("CONTAINSTYPEID");

                            typeNode = assemblyDoc.CreateElement("TYPE");
                            relationshipTypeNode = assemblyDoc.CreateElement("RELATIONSHIPTYPE");
                            relationshipTypeIDNode = assemblyDoc.CreateElement("RELATIONSHIPTYPEID");

                            //Creating the assembly document for assembling the related object and its parent object.
                            UniqueID.Read(ref assemblyID);

                            containsTypeID = Convert.ToUInt64(RelationshipInfoNode.SelectSingleNode("CONTAINSTYPEID").InnerText);
                            containerTypeID = Convert.ToUInt64(RelationshipInfoNode.SelectSingleNode("CONTAINERTYPEID").InnerText);

                            assemblyIDNode.InnerText = assemblyID.ToString();
                            typeNode.InnerText = ObjectType;
                            relationshipTypeNode.InnerText = RelationshipInfoNode.SelectSingleNode("RELATIONSHIPTYPE").InnerText;
                            relationshipTypeIDNode.InnerText = RelationshipInfoNode.SelectSingleNode("RELATIONSHIPTYPEID").InnerText;

                            // The related id is RelationshipNode.InnerText. With equal type ids
                            // and PARENTID false, the source is the container and that id is the
                            // contained side. With PARENTID true the roles swap, and the type id
                            // elements follow their objects.
                            if (containsTypeID == containerTypeID)
                            {
                                if (!parentId)
                                {
                                    containerIDNode.InnerText = str_RelatedObjectPrimaryKey;
                                    containerTypeIDNode.InnerText = str_RelatedObjectTypeId;
                                    containsIDNode.InnerText = RelationshipNode.InnerText;
                                    containsTypeIDNode.InnerText = RelationshipInfoNode.SelectSingleNode("CONTAINSTYPEID").InnerText;
                                }
                                else
                                {
                                    containerIDNode.InnerText = RelationshipNode.InnerText;
                                    containerTypeIDNode.InnerText = RelationshipInfoNode.SelectSingleNode("CONTAINSTYPEID").InnerText;
                                    containsIDNode.InnerText = str_RelatedObjectPrimaryKey;
                                    containsTypeIDNode.InnerText = str_RelatedObjectTypeId;
                                }

                            }
                            else
                            {
                                // With different type ids, the source is the container when its
                                // type id equals CONTAINERTYPEID. Otherwise the related id becomes
                                // the container with CONTAINERTYPEID.
                                if (Convert.ToUInt64(str_RelatedObjectTypeId) == containerTypeID)
                                {
                                    containerIDNode.InnerText = str_RelatedObjectPrimaryKey;
                                    containerTypeIDNode.InnerText = str_RelatedObjectTypeId;
                                    containsIDNode.InnerText = RelationshipNode.InnerText;
                                    containsTypeIDNode.InnerText = RelationshipInfoNode.SelectSingleNode("CONTAINSTYPEID").InnerText;

                                }
                                else
                                {
                                    containerIDNode.InnerText = RelationshipNode.InnerText;
                                    containerTypeIDNode.InnerText = containerTypeID.ToString();
                                    containsIDNode.InnerText = str_RelatedObjectPrimaryKey;
                                    containsTypeIDNode.InnerText = str_RelatedObjectTypeId;
                                }
                            }

                            assemblyNode.AppendChild(assemblyIDNode);
                            assemblyNode.AppendChild(containerIDNode);
                            assemblyNode.AppendChild(containerTypeIDNode);
                            assemblyNode.AppendChild(containsIDNode);
                            assemblyNode.AppendChild(containsTypeIDNode);
                            assemblyNode.AppendChild(typeNode);
                            assemblyNode.AppendChild(relationshipTypeNode);
                            assemblyNode.AppendChild(relationshipTypeIDNode);
                            assemblyDoc.AppendChild(assemblyNode);

                            //associate the created related object and its parent object.
                            AssemblyObj = new Assembly(UserID, CurrentLanguage, TenantName, OMDataManager);

                            omError = AssemblyObj.Associate(assemblyDoc.OuterXml);
                            if (omError != null)
                            {
                                return omError;
                            }
                        }
                        else
                        {
                            //Checking if disassociate operation is happening in CreateData, if yes then throwing error
                            if (b_IsCreateData)
                            {
                                // A DISASSOCIATE request during CreateData is rejected as a User
                                // error before anything is changed.
                                omError = new OMError(OMErrorCodes.FacetModificationFailed,
                                                       "Disassociate is not allowed in CreateData",
                                                        OMErrorObjectType.Facet,
                                                       AreaNames.Facet,
                                                       OMErrorType.User);
                                return omError;
                            }

                            // Disassociate applies the same container rule to the source key and
                            // the related id, then removes the assembly.
                            omError = Disassociate(RelationshipNode, RelationshipInfoNode, str_RelatedObjectPrimaryKey, str_RelatedObjectTypeId, parentId);
                            if (omError != null)
                            {
                                return omError;
                            }

                        }
                        break;

                    case nameof(AreaNames.Facet):
                        // The container-is-entity and source-matches-container tests are the same
                        // as in createAndUpdateRelatedObject.
                        if (RelationshipInfoNode.SelectSingleNode("CONTAINERTYPE").InnerText.CompareTo(AreaNames.Entity) == 0)
                        {
                            bIsContainerEntity = true;
                        }

                        if (bIsContainerEntity && (RelationshipInfoNode.SelectSingleNode("*[text()='" + str_RelatedObjectTypeId + "']").Name.CompareTo("CONTAINERTYPEID") == 0))
                        {
                            bIsContainerTypeMatching = true;
                        }

                        // For an entity container the ids are chosen before the association
                        // decision. If the source is not the container, the related id is the
                        // container; otherwise the source is. Both association and disassociation
                        // use that order.
                        if (bIsContainerEntity && (!bIsContainerTypeMatching))
                        {
                            containerID = RelationshipNode.InnerText;
                            containsID = str_RelatedObjectPrimaryKey;
                        }
                        else if (bIsContainerEntity)
                        {
                            if (bIsContainerTypeMatching)
                            {
                                containerID = str_RelatedObjectPrimaryKey;
                                containsID = RelationshipNode.InnerText;
                            }
                        }

                        if (!disassociate)
                        {
                            // Without an entity container, an assembly is built with a new id,
                            // using the same container rule as the Entity branch.
                            if (!bIsContainerEntity)
                            {
                                //Creating the assembly document for assembling the related object and its parent object.
                                UniqueID.Read(ref assemblyID);

                                containsTypeID = Convert.ToUInt64(RelationshipInfoNode.SelectSingleNode("CONTAINSTYPEID").InnerText);
                                containerTypeID = Convert.ToUInt64(RelationshipInfoNode.SelectSingleNode("CONTAINERTYPEID").InnerText);

                                if (containsTypeID == containerTypeID)
                                {
                                    if (!parentId)
                                    {
                                        containerID = str_RelatedObjectPrimaryKey;
                                        containsID = RelationshipNode.InnerText;
                                    }
                                    else
                                    {
                                        containerID = RelationshipNode.InnerText;
                                        containsID = str_RelatedObjectPrimaryKey;
                                    }

                                }
                                else
                                {
                                    if (Convert.ToUInt64(str_RelatedObjectTypeId) == containerTypeID)
                                    {
                                        containerID = str_RelatedObjectPrimaryKey;
                                        containsID = RelationshipNode.InnerText;

                                    }
                                    else
                                    {
                                        containerID = RelationshipNode.InnerText;
                                        containsID = str_RelatedObjectPrimaryKey;
                                    }
                                }

                                strBuilder.Append("<ASSEMBLY>");
                                strBuilder.Append("<ASSEMBLYID>" + assemblyID + "</ASSEMBLYID>");
                                strBuilder.Append("<CONTAINERID>" + containerID + "</CONTAINERID>");
                                strBuilder.Append("<CONTAINSID>" + containsID + "</CONTAINSID>");
                                strBuilder.Append("<CONTAINERTYPEID>" + containerTypeID + "</CONTAINERTYPEID>");
                                strBuilder.Append("<CONTAINSTYPEID>" + containsTypeID + "</CONTAINSTYPEID>");
                                strBuilder.Append("<TYPE>" + ObjectType + "</TYPE>");
                                strBuilder.Append("<RELATIONSHIPTYPE>" + RelationshipInfoNode.SelectSingleNode("RELATIONSHIPTYPE").InnerText + "</RELATIONSHIPTYPE>");
                                strBuilder.Append("<RELATIONSHIPTYPEID>" + RelationshipInfoNode.SelectSingleNode("RELATIONSHIPTYPEID").InnerText + "</RELATIONSHIPTYPEID>");
                                strBuilder.Append("</ASSEMBLY>");

                                //associate the created related object and its parent object.
                                AssemblyObj = new Assembly(UserID, CurrentLanguage, TenantName, OMDataManager);

                                omError = AssemblyObj.Associate(strBuilder.ToString());
                                if (omError != null)
                                {
                                    return omError;
                                }
                            }
                            else
                            {
                                // With an entity container, an entity-facet association is written
                                // with the ids chosen above and the type ids from the relationship
                                // definition.
                                UniqueID.Read(ref entityFacetAssociationID);

                                strBuilder.Append("<ENTITYFACETASSOCIATION>");
                                strBuilder.Append("<ASSOCIATIONID>" + entityFacetAssociationID + "</ASSOCIATIONID>");
                                strBuilder.Append("<ENTITYID>" + containerID + "</ENTITYID>");
                                strBuilder.Append("<ENTITYTYPEID>" + RelationshipInfoNode.SelectSingleNode("CONTAINERTYPEID").InnerText + "</ENTITYTYPEID>");
                                strBuilder.Append("<FACETID>" + containsID + "</FACETID>");
                                strBuilder.Append("<FACETTYPEID>" + RelationshipInfoNode.SelectSingleNode("CONTAINSTYPEID").InnerText + "</FACETTYPEID>");
                                strBuilder.Append("<RELATIONSHIPTYPEID>" + RelationshipInfoNode.SelectSingleNode("RELATIONSHIPTYPEID").InnerText + "</RELATIONSHIPTYPEID>");
                                strBuilder.Append("</ENTITYFACETASSOCIATION>");

                                //associate the created related object and its parent object.
                                efAssociationObj = new EFAssociation(OMDataManager);

                                omError = efAssociationObj.Associate(strBuilder.ToString());
                                if (omError != null)
                                {
                                    return omError;
                                }
                            }

                        }
                        else
                        {
                            //Checking if disassociate operation is happening in CreateData, if yes then throwing error
                            if (b_IsCreateData)
                            {
                                // As in the Entity branch, disassociation during CreateData is
                                // refused as a User error.
                                omError = new OMError(OMErrorCodes.FacetModificationFailed,
                                                       "Disassociate is not allowed in CreateData",
                                                        OMErrorObjectType.Facet,
                                                       AreaNames.Facet,
                                                       OMErrorType.User);
                                return omError;
                            }

                            if (!bIsContainerEntity)
                            {
                                omError = Disassociate(RelationshipNode, RelationshipInfoNode, str_RelatedObjectPrimaryKey, str_RelatedObjectTypeId, parentId);
                                if (omError != null)
                                {
                                    return omError;
                                }
                            }
                            else if (bIsContainerEntity)
                            {
                                // EFAssociation.Disassociate receives the ids in
                                // container-then-contains order, matching containerID and
                                // containsID above.
                                efAssociationObj = new EFAssociation(OMDataManager);
                                if (bIsContainerTypeMatching)
                                {
                                    omError = efAssociationObj.Disassociate(Convert.ToUInt64(str_RelatedObjectPrimaryKey), Convert.ToUInt64(RelationshipNode.InnerText));
                                }
                                else
                                {
                                    omError = efAssociationObj.Disassociate(Convert.ToUInt64(RelationshipNode.InnerText), Convert.ToUInt64(str_RelatedObjectPrimaryKey));
                                }
                                if (omError != null)
                                {
                                    return omError;
                                }
                            }
                        }
                        break;
                }

            }
            catch (Exception ex)
            {
                omError = new OMError(
                                    OMErrorCodes.FacetCreationFailed,
                                    "Associating with facet failed.",
                                    OMErrorObjectType.Facet,
                                    AreaNames.Facet,
                                    OMErrorType.Abstract,
                                    ex,
                                    RelationshipNode.OuterXml);
                return omError;
            }

            return null;
        }

        /// <summary>
        /// This method extracts data for create/update
        /// </summary>
        /// <param name="str_InputXml">Input xml</param>
        /// <param name="str_InputXmlForCreateOrUpdate">Data for input document of create/update operations</param>
        /// <returns>OMError object in case of failure</returns>
        private OMError ExtractDataForCreateOrUpdateObject(string str_InputXml, ref string str_InputXmlForCreateOrUpdate)
        {
            // The method returns the root element's name and every child with no TYPE attribute or
            // an empty one, dropping relation children and the root's attributes. For empty input,
            // or input with no root, it returns null and leaves the output string unchanged.
            XPathDocument xmlDoc_AssetTypeInfo = null;
            XPathNavigator xmlNav_Temp = null;
            XPathNodeIterator xmlNav_Children = null;
            OMError omError = null;
            StringBuilder strBuilder_Xml = null;
            string str_XmlNode = null;

            try
            {
                if (string.IsNullOrEmpty(str_InputXml))
                {
                    return null;
                }
                xmlDoc_AssetTypeInfo = new XPathDocument(new System.IO.StringReader(str_InputXml));
                xmlNav_Temp = xmlDoc_AssetTypeInfo.CreateNavigator();

                //Moving to the first child
                if (!xmlNav_Temp.MoveToFirstChild())
                {
                    return null;
                }

                strBuilder_Xml = new StringBuilder();
                strBuilder_Xml.Append("<" + xmlNav_Temp.Name + ">");

                xmlNav_Children = xmlNav_Temp.SelectChildren("", "");

                while (xmlNav_Children.MoveNext())
                {
                    // GetAttribute returns an empty string when the attribute is absent, so
                    // children without TYPE are copied.
                    str_XmlNode = xmlNav_Children.Current.GetAttribute("TYPE", "");
                    if (string.IsNullOrEmpty(str_XmlNode))
                    {
                        strBuilder_Xml.Append(xmlNav_Children.Current.OuterXml);
                    }
                }
                strBuilder_Xml.Append("</" + xmlNav_Temp.Name + ">");

                str_InputXmlForCreateOrUpdate = strBuilder_Xml.ToString();
            }
            catch (Exception ex)
            {
                omError = new OMError(
                                    OMErrorCodes.FacetCreationFailed,
                                    "Exception while creating facet",
                                    OMErrorObjectType.Facet,
                                    AreaNames.Facet,
                                    OMErrorType.Abstract,
                                    ex);
                return omError;
            }

            return null;
        }

        /// <summary>
        /// This method gets the Type Id and primary key of related object
        /// </summary>
        /// <param name="str_ObjectType">Input object type</param>
        /// <param name="str_ObjectTypeName">Input object type name</param>
        /// <param name="str_RelatedObjectDetails">Input xml with object details</param>
        /// <param name="str_ObjectTypeId">Type id of object(output)</param>
        /// <param name="str_ObjectPrimaryKey">Primary key of the object(output)</param>
        /// <returns>OMError object in case of failure</returns>
        private OMError GetTypeIdPrimaryKeyOfRelatedObject(string str_ObjectType, string str_ObjectTypeName, string str_RelatedObjectDetails, ref string str_ObjectTypeId, ref string str_ObjectPrimaryKey)
        {
            // The method reads an existing related object's key from its XML and its type id from
            // the entity or facet type definition, selected by name. A missing key element is a
            // User error, because this path is used when MODIFIED is false and nothing is written.
            OMError omError = null;
            Entity EntityObj = null;
            XPathDocument xmlDoc_AssetTypeInfo = null;
            XPathNavigator xmlNav_Temp = null;
            XPathNavigator xmlNav_TypeInfo = null;
            string str_PrimaryKeyName = null;
            bool bIsEntity = false;

            XmlDocument xmlDoc_Type = null;
            XmlNode typeNode = null;

            try
            {
                //Checking Object Type
                if (string.IsNullOrEmpty(str_ObjectType))
                {
                    // bIsEntity is still false at this point, so this error always uses the facet
                    // code and object type.
                    omError = new OMError((bIsEntity) ? OMErrorCodes.EntityCreationFailed : OMErrorCodes.FacetCreationFailed,
                                        "Object type not specified : GetTypeIdPrimaryKeyOfRelatedObject method",
                                        (bIsEntity) ? OMErrorObjectType.Entity : OMErrorObjectType.Facet,
                                        str_ObjectType,
                                        OMErrorType.User);
                    return omError;
                }
                // The object type is upper-cased and matched against the nameof labels. The Entity
                // branch reads the type definition through a new Entity object on the same
                // DataManager.
                switch (str_ObjectType.ToUpper())
                {
                    case nameof(AreaNames.Entity):
                        bIsEntity = true;
                        EntityObj = new Entity(OMDataManager);
                        omError = EntityObj.getEntityTypeDetailsFromDB(str_ObjectTypeName, ref xmlDoc_Type);
                        break;
                    case nameof(AreaNames.Facet):
                        omError = getFacetTypeDetailsFromDB(str_ObjectTypeName, ref xmlDoc_Type);
                        break;
                    default:
                        omError = new OMError((bIsEntity) ? OMErrorCodes.EntityCreationFailed : OMErrorCodes.FacetCreationFailed,
                                        "Invalid object type : GetTypeIdPrimaryKeyOfRelatedObject method",
                                        (bIsEntity) ? OMErrorObjectType.Entity : OMErrorObjectType.Facet,
                                        str_ObjectType,
                                        OMErrorType.User);
                        break;
                }

                if (null != omError)
                {
                    return omError;
                }

                // The object's XML is searched for a top element named after the type, and the key
                // element name comes from PRIMARYKEY in the type definition.
                xmlDoc_AssetTypeInfo = new XPathDocument(new System.IO.StringReader(str_RelatedObjectDetails));
                xmlNav_TypeInfo = xmlDoc_AssetTypeInfo.CreateNavigator();

                xmlNav_Temp = xmlNav_TypeInfo.SelectSingleNode(str_ObjectTypeName);

                typeNode = xmlDoc_Type.DocumentElement;
                str_PrimaryKeyName = typeNode.SelectSingleNode("PRIMARYKEY").InnerText;

                if (null == xmlNav_Temp.SelectSingleNode(str_PrimaryKeyName))
                {
                    omError = new OMError((bIsEntity) ? OMErrorCodes.EntityCreationFailed : OMErrorCodes.FacetCreationFailed,
                                        "Primary key not specified for Update operation : GetTypeIdPrimaryKeyOfRelatedObject method",
                                        (bIsEntity) ? OMErrorObjectType.Entity : OMErrorObjectType.Facet,
                                        str_ObjectType,
                                        OMErrorType.User);

                    return omError;
                }

                str_ObjectPrimaryKey = xmlNav_Temp.SelectSingleNode(str_PrimaryKeyName).Value;

                // The type id element name is formed by appending TYPEID to str_ObjectType exactly
                // as it was passed in.
                str_ObjectTypeId = typeNode.SelectSingleNode(str_ObjectType + "TYPEID").InnerText;
            }
            catch (Exception ex)
            {
                omError = new OMError(
                                    (bIsEntity) ? OMErrorCodes.EntityCreationFailed : OMErrorCodes.FacetCreationFailed,
                                    "Exception while fetching " + ((bIsEntity) ? "entity" : "facet") + " type details",
                                    (bIsEntity) ? OMErrorObjectType.Entity : OMErrorObjectType.Facet,
                                    str_ObjectType,
                                    OMErrorType.Abstract,
                                    ex);
                return omError;
            }

            return null;
        }
        
        /// <summary>
        /// This method disassociates the input objects.
        /// </summary>
        /// <param name="xmlNode_RelationshipData">Xmlnode containing relationship data</param>
        /// <param name="xmlNode_RelationshipInfo">Xmlnode containing relationship details</param>
        /// <param name="str_RelatedObjectPrimaryKey">Primary key of related object</param>
        /// <param name="str_RelatedObjectTypeId">Type Id of related object</param>
        /// <param name="b_ParentId">IsSourceObjectParentObject</param>
        /// <returns>OMError object in case of failure</returns>
        private OMError Disassociate(XmlNode xmlNode_RelationshipData, XmlNode xmlNode_RelationshipInfo, String str_RelatedObjectPrimaryKey, String str_RelatedObjectTypeId, bool b_ParentId)
        {
            // The method resolves the container and contained ids with the same rules as
            // association, then removes the link. DisassociateEx is used when the relationship
            // definition has a RELATIONSHIPNAME, and Disassociate otherwise. Errors are returned
            // rather than thrown.
            UInt64 containsTypeID = 0;
            UInt64 containerTypeID = 0;
            UInt64 containerId = 0;
            UInt64 containsId = 0;
            string containerType = null;
            Assembly AssemblyObj = null;
            OMError omError = null;

            try
            {
                containsTypeID = Convert.ToUInt64(xmlNode_RelationshipInfo.SelectSingleNode("CONTAINSTYPEID").InnerText);
                containerTypeID = Convert.ToUInt64(xmlNode_RelationshipInfo.SelectSingleNode("CONTAINERTYPEID").InnerText);
                containerType = xmlNode_RelationshipInfo.SelectSingleNode("RELATIONSHIPNAME").InnerText;

                // With equal type ids, b_ParentId false makes the source the container. With
                // different type ids, the source is the container when its type id equals
                // CONTAINERTYPEID.
                if (containsTypeID == containerTypeID)
                {
                    if (!b_ParentId)
                    {
                        containerId = Convert.ToUInt64(str_RelatedObjectPrimaryKey);
                        containsId = Convert.ToUInt64(xmlNode_RelationshipData.InnerText);
                    }
                    else
                    {
                        containerId = Convert.ToUInt64(xmlNode_RelationshipData.InnerText);
                        containsId = Convert.ToUInt64(str_RelatedObjectPrimaryKey);
                    }
                }
                else
                {
                    if (Convert.ToUInt64(str_RelatedObjectTypeId) == containerTypeID)
                    {
                        containerId = Convert.ToUInt64(str_RelatedObjectPrimaryKey);
                        containsId = Convert.ToUInt64(xmlNode_RelationshipData.InnerText);
                    }
                    else
                    {
                        containerId = Convert.ToUInt64(xmlNode_RelationshipData.InnerText);
                        containsId = Convert.ToUInt64(str_RelatedObjectPrimaryKey);
                    }
                }

                AssemblyObj = new Assembly(UserID, CurrentLanguage, TenantName, OMDataManager);

                if (!string.IsNullOrEmpty(containerType))
                {
                    omError = AssemblyObj.DisassociateEx(containerId, containsId, containerType);
                }
                else
                {
                    omError = AssemblyObj.Disassociate(containerId, containsId);
                }

            }
            catch (Exception ex)
            {
                omError = new OMError(
                                           OMErrorCodes.AssemblyDisassociationFailed,
                                           "Exception while disassociating objects",
                                           OMErrorObjectType.Association,
                                           "ASSOCIATION",
                                           OMErrorType.Abstract,
                                           ex);
            }

            return omError;
        }
        #endregion Private methods
        private OMError DeleteFilesAssociatedWithFacet(UInt64 ulFacetId, UInt64 ulFacetTypeId)
        {
            // The method reads the facet type's field definitions, collects delete instructions
            // for files and binders stored for this facet, and sends them in one FILESYSTEM
            // document to ProcessFileSystem. It uses the caller's DataManager and never commits,
            // closes or rolls back, so both Delete callers and DeleteFacetFromSystem keep control
            // of the transaction.
            StringBuilder strBuilder_Logging = null;
            StringBuilder strBuilder_Files = null;
            string facetID = null;
            string facetTypeID = null;
            string str_FieldInfo = null;
            string str_TypeField = null;
            string str_FilesToBeDeleted = null;
            string str_BindersToBeDeleted = null;
            string schemaID = null;

            Welbeza.ObjectManager.ETFTManagement.FacetType ObjFacetType = null;
            OMError objOMError = null, objTempOMError = null;

            XPathDocument xmlDoc_FacetTypeInfo = null;
            XPathDocument xmlDoc_FilesToBeDeletedXml = null;
            XPathDocument xmlDoc_BindersToBeDeletedXml = null;

            XPathNavigator xmlNav_Filenode = null;
            XPathNavigator xmlNav_Name = null;

            XPathNodeIterator xmlNav_FileFields = null;

            int filecounter = 0;

            if (OMDataManager.TraceEnabled)
            {
                strBuilder_Logging = new StringBuilder(150);
                strBuilder_Logging.Append("Entered the DeleteFilesAssociatedWithFacet API of Facet class in OM. Input Parameters FacetID: ");
                facetID = Convert.ToString(ulFacetId);
                facetTypeID = Convert.ToString(ulFacetTypeId);
                strBuilder_Logging.Append(facetID);
                strBuilder_Logging.Append(", FacetTypeID: ");
                strBuilder_Logging.Append(facetTypeID);
                ExceptionTracing.TraceLog(strBuilder_Logging.ToString(), AreaNames.Facet,TenantName,DateTime.Now);
            }
            // The ids are converted here when tracing did not already convert them, so the clauses
            // below always have them as text.
            if (string.IsNullOrEmpty(facetID))
            {
                facetID = Convert.ToString(ulFacetId);
            }
            if (string.IsNullOrEmpty(facetTypeID))
            {
                facetTypeID = Convert.ToString(ulFacetTypeId);
            }

            ObjFacetType = new Welbeza.ObjectManager.ETFTManagement.FacetType(UserID, CurrentLanguage, TenantName, OMDataManager);
            objOMError = ObjFacetType.Read(ulFacetTypeId, ref str_TypeField);

            // An empty field definition replaces any error returned by Read with a User
            // FacetDeletionFailed error. A non-empty definition with a Read error returns that
            // error unchanged.
            if (string.IsNullOrEmpty(str_TypeField))
            {
                objOMError = new OMError(OMErrorCodes.FacetDeletionFailed,
                                           "DeleteFilesAssociatedWithFacet: Delete operation failed for files associated with facet.",
                                           OMErrorObjectType.Facet,
                                           AreaNames.Facet,
                                           OMErrorType.User);
            }

            if (objOMError != null)
            {
                return objOMError;
            }

            // Only FIELD elements under TYPE/FIELDCOLLECTION are visited, and FIELDTYPE is
            // upper-cased before the switch.
            xmlDoc_FacetTypeInfo = new XPathDocument(new System.IO.StringReader(str_TypeField));
            //Reading all the facet fields
            xmlNav_FileFields = xmlDoc_FacetTypeInfo.CreateNavigator().Select("TYPE/FIELDCOLLECTION/FIELD");

            strBuilder_Files = new StringBuilder(500);
            strBuilder_Files.Append("<FILESYSTEM>");

            foreach (XPathNavigator xmlNav_Field in xmlNav_FileFields)
            {
                str_FieldInfo = xmlNav_Field.SelectSingleNode("FIELDTYPE").Value.ToUpper();
                switch (str_FieldInfo)
                {
                    //Checking for file fields in all the Schema fields
                    case "FILE":
                        schemaID = xmlNav_Field.SelectSingleNode("SCHEMAID").Value;
                        // The file query joins SCHEMAID And OBJECTID And OBJECTTYPE equal to
                        // FACET, with None on the last clause.
                        objOMError = OMDataManager.DataProvider.AddClause("SCHEMAID", OMFieldDataType.UnsignedBigInt, OMOperator.Equals, schemaID, OMConjunction.And);
                        if (null != objOMError)
                        {
                            return objOMError;
                        }

                        objOMError = OMDataManager.DataProvider.AddClause("OBJECTID", OMFieldDataType.UnsignedBigInt, OMOperator.Equals, facetID, OMConjunction.And);
                        if (null != objOMError)
                        {
                            return objOMError;
                        }

                        objOMError = OMDataManager.DataProvider.AddClause("OBJECTTYPE", OMFieldDataType.String, OMOperator.Equals, "FACET", OMConjunction.None);
                        if (null != objOMError)
                        {
                            return objOMError;
                        }

                        objOMError = OMDataManager.DataProvider.ReadAllRecord("FILE", "ALFS_FILE", null, ref str_FilesToBeDeleted);

                        if (objOMError != null)
                        {
                            return objOMError;
                        }

                        // Only the first FILE under FILECOLLECTION is used. Its name passes
                        // through ALCommon.TrimAndReplaceSpecialChars and is written with the
                        // field's SCHEMAID.
                        if (!string.IsNullOrEmpty(str_FilesToBeDeleted))
                        {
                            xmlDoc_FilesToBeDeletedXml = new XPathDocument(new System.IO.StringReader(str_FilesToBeDeleted));
                            xmlNav_Filenode = xmlDoc_FilesToBeDeletedXml.CreateNavigator().SelectSingleNode("FILECOLLECTION/FILE");
                            strBuilder_Files.AppendFormat("<FILE Operation='Delete'><NAME>");
                            strBuilder_Files.Append(ALCommon.TrimAndReplaceSpecialChars(xmlNav_Filenode.SelectSingleNode("NAME").Value));
                            strBuilder_Files.Append("</NAME><SCHEMAID>");
                            strBuilder_Files.Append(schemaID);
                            strBuilder_Files.Append("</SCHEMAID>");
                            strBuilder_Files.Append("</FILE>");
                            //Incrementing the counter for checking if any file was found for the facet type.
                            filecounter++;
                        }
                        break;
                    //Checking for the binder fields in all the fields
                    case "BINDER":
                        //Checking if Object is having any binder associated.
                        schemaID = xmlNav_Field.SelectSingleNode("SCHEMAID").Value;
                        // The binder query uses SCHEMAID And OBJECTID with no OBJECTTYPE, reads a
                        // single record, and adds NAME and FIELDNAME.
                        objOMError = OMDataManager.DataProvider.AddClause("SCHEMAID", OMFieldDataType.UnsignedBigInt, OMOperator.Equals, schemaID, OMConjunction.And);
                        if (null != objOMError)
                        {
                            return objOMError;
                        }

                        objOMError = OMDataManager.DataProvider.AddClause("OBJECTID", OMFieldDataType.UnsignedBigInt, OMOperator.Equals, facetID, OMConjunction.None);
                        if (null != objOMError)
                        {
                            return objOMError;
                        }

                        objOMError = OMDataManager.DataProvider.ReadRecord("BINDER", "ALFS_BINDER", null, ref str_BindersToBeDeleted);

                        if (objOMError != null)
                        {
                            return objOMError;
                        }

                        if (!string.IsNullOrEmpty(str_BindersToBeDeleted))
                        {
                            xmlDoc_BindersToBeDeletedXml = new XPathDocument(new System.IO.StringReader(str_BindersToBeDeleted));
                            xmlNav_Name = xmlDoc_BindersToBeDeletedXml.CreateNavigator().SelectSingleNode("BINDER/NAME");
                            strBuilder_Files.AppendFormat("<BINDER Operation='Delete'><NAME>");
                            strBuilder_Files.Append(xmlNav_Name.Value);
                            strBuilder_Files.Append("</NAME><FIELDNAME>");
                            strBuilder_Files.Append(xmlNav_Field.SelectSingleNode("FIELDNAME").Value);
                            strBuilder_Files.Append("</FIELDNAME>");
                            strBuilder_Files.Append("</BINDER>");
                            filecounter++;
                        }
                        break;
                    default:
                        break;
                }
            }

            // filecounter counts the elements added. Two file fields with stored files and no
            // binders give 2, so the document is sent; 0 means the file system is not called.
            if (filecounter > 0)
            {
                strBuilder_Files.Append("</FILESYSTEM>");

                try
                {
                    // A missing FileSystemManager is returned as a User FacetDeletionFailed error.
                    if (null == this.OMDataManager.FileSystemManager)
                    {
                        objTempOMError = new OMError(OMErrorCodes.FacetDeletionFailed
                                        , "DeleteFilesAssociatedWithFacet Failed. FileSystemManager is NULL in Facet.DeleteFilesAssociatedWithFacet call."
                                        , OMErrorObjectType.Facet
                                        , "Facet"
                                        , OMErrorType.User);
                        return objTempOMError;
                    }
                    objOMError = ((Welbeza.FileAccessLayer.FileSystemManager)this.OMDataManager.FileSystemManager).ProcessFileSystem(ulFacetId, "FACET", ulFacetTypeId, strBuilder_Files.ToString());
                    if (null != objOMError)
                    {
                        return objOMError;
                    }
                }
                catch
                {
                    throw;
                }
            }
            // The exit trace reuses the entry builder when one exists, otherwise a new one is
            // made.
            if (OMDataManager.TraceEnabled)
            {
                if (null == strBuilder_Logging)
                {
                    strBuilder_Logging = new StringBuilder(75);
                }
                else
                {
                    strBuilder_Logging = strBuilder_Logging.Remove(0, strBuilder_Logging.Length);
                }
                strBuilder_Logging.Append("Leaving the DeleteFilesAssociatedWithFacet API of Facet class in OM.");
                ExceptionTracing.TraceLog(strBuilder_Logging.ToString(), AreaNames.Facet, TenantName, DateTime.Now);
            }

            // objOMError is null on every path that reaches this return, because each non-null
            // result returned earlier.
            return objOMError;

        }
        #endregion CreateAndUpdateData
      #endregion

     }
}
