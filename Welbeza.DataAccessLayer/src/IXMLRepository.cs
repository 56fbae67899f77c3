using System;


namespace Welbeza.DataAccessLayer
{
    /// <summary>
    /// Interface for performing all XSD and XML related operations on the windows file system
    /// </summary>
    public interface IXMLRepository
    {
        /// <summary>
        /// Transactional ID generated for this session 
        /// </summary>
        ulong TranscationId
        {
            // The transaction ID can be set by callers as well as read.
            get;
            set;
        }

        /// <summary>
        /// Initialise the repository with the Data Manager
        /// </summary>
        /// <param name="OMDataManager">Data manager object that has been initialised</param>
        void Init(DataManager OMDataManager);

        /// <summary>
        /// Save the XML instance for the specifed object on the file system
        /// </summary>
        /// <param name="TypeName">SetType Name of the 'xsi:type' for the object, eg: 'setTypeName'. For Twin pair queries will a pair of type names seperated by '_'. eg: 'typename1_typename2'.</param>
        /// <param name="ObjectID">Object Id for the object in the repository</param>
        /// <param name="FieldName">Name of the field for which the operation is to be performed.</param>
        /// <param name="FileData">Data that needs to be saved to the file system defined for the object. </param>
        /// <returns></returns>
        OMError Save(string TypeName, ulong ObjectID, string FieldName, string FileData);


        /// <summary>
        /// Load a XML File from the File System from a configured path
        /// </summary>
        /// <param name="TypeName">SetType Name of the 'xsi:type' for the object, eg: 'setTypeName'. For Twin pair queries will a pair of type names seperated by '_'. eg: 'typename1_typename2'.</param>
        /// <param name="ObjectID">Object Id for the object in the repository</param>
        /// <param name="FieldName">Name of the field for which the operation is to be performed.</param>
        /// <param name="FileData">Data that needs to be loaded from the file system</param>
        /// <returns></returns>
        OMError Load(string TypeName, ulong ObjectID, string FieldName, out string FileData);


        /// <summary>
        /// Delete a XML file from the File System
        /// </summary>
        /// <param name="TypeName">SetType Name of the 'xsi:type' for the object, eg: 'setTypeName'. For Twin pair queries will a pair of type names seperated by '_'. eg: 'typename1_typename2'.</param>
        /// <param name="ObjectID">Object Id for the object in the repository</param>
        /// <param name="FieldName">Name of the field for which the operation is to be performed</param>
        /// <returns></returns>
        OMError DeleteXML(string TypeName, ulong ObjectID, string FieldName);

        /// <summary>
        /// Delete Multiple XML files from the File System
        /// </summary>
        /// <param name="TypeName">SetType Name of the 'xsi:type' for the object, eg: 'setTypeName'. For Twin pair queries will a pair of type names seperated by '_'. eg: 'typename1_typename2'.</param>
        /// <param name="ArrObjectID">Object Ids for the object in the repository</param>
        /// <param name="FieldName">Name of the field for which the operation is to be performed</param>
        /// <returns></returns>
        OMError DeleteXML(string TypeName, string[] ArrObjectID, string FieldName);



        /// <summary>
        /// Delete a XML file from the File System for an object
        /// </summary>
        /// <param name="TypeName">SetType Name of the 'xsi:type' for the object, eg: 'setTypeName'. For Twin pair queries will a pair of type names seperated by '_'. eg: 'typename1_typename2'.</param>
        /// <param name="ObjectID">Object Id for the object in the repository</param>
        /// <returns></returns>
        OMError DeleteXML(string TypeName, ulong ObjectID);

        /// <summary>
        /// Delete a XML file from the File System for an object type.
        /// </summary>
        /// <param name="TypeName">SetType Name of the 'xsi:type' for the object, eg: 'setTypeName'. For Twin pair queries will a pair of type names seperated by '_'. eg: 'typename1_typename2'.</param>
        /// <returns></returns>
        OMError DeleteXML(string TypeName);


        /// <summary>
        /// Copies XSD file from Source Path to Design time specified destination
        /// </summary>
        /// <param name="TypeName">SetType Name of the 'xsi:type' for the object, eg: 'setTypeName'. For Twin pair queries will a pair of type names seperated by '_'. eg: 'typename1_typename2'.</param>
        /// <param name="FieldName">Name of the field for which the operation is to be performed</param>
        /// <returns></returns>
        OMError CopyXSD(string TypeName, string FieldName, string SourceXSDPath);


        /// <summary>
        /// Retrieve the XSD Path for any object.
        /// </summary>
        /// <returns></returns>
        OMError RetrieveXSDPath(string TypeName, string FieldName, out string XSDFilePath);

        /// <summary>
        /// Delete XSD File from the File System
        /// </summary>
        /// <param name="TypeName">SetType Name of the 'xsi:type' for the object, eg: 'setTypeName'. For Twin pair queries will a pair of type names seperated by '_'. eg: 'typename1_typename2'.</param>
        /// <param name="FieldName"></param>
        /// <returns></returns>
        OMError DeleteXSD(string TypeName, string FieldName);


        /// <summary>
        /// Delete the XSD File from the system 
        /// </summary>
        /// <param name="TypeName">SetType Name of the 'xsi:type' for the object, eg: 'setTypeName'. For Twin pair queries will a pair of type names seperated by '_'. eg: 'typename1_typename2'.</param>
        /// <param name="ArrFieldName">Names of the field for which the operation is to be performed</param>
        /// <returns></returns>
        OMError DeleteXSD(string TypeName, string[] ArrFieldName);

        /// <summary>
        /// Commit the XML Operations after the record has been saved in the data-store
        /// </summary>
        /// <returns></returns>
        OMError CommitXMLOperations();

        /// <summary>
        /// Rollback any changes if an Exception encountered while saving record in database       
        /// </summary>
        /// <returns></returns>
        OMError RollbackXMLOperations();

        /// <summary>
        /// Method to report the transactions that have been partially Committed
        /// </summary>
        /// <param name="Info"></param>
        /// <returns></returns>
        OMError HandleInDoubtTransactions(string Info);
    }
}
