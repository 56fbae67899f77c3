using System;
using Welbeza.DataAccessLayer;
using Welbeza.Diagnostic;

namespace Welbeza.ObjectManager
{
    /// <summary>
    /// Derived managers share connections through OMDataManager and OMODSDataManager. These are
    /// public fields, so callers can also assign them after construction; constructors that take no
    /// DataManager leave them null.
    /// </summary>
    public abstract class ObjectManagerBase : WelbezaBase
    {

        /// <summary>
        /// This property holds information regarding connection established (if any) 
        /// with any database.Using this property group of objects can share a 
        /// common database Connection and can perform different task  provided these 
        /// objects are created with same tenant name.
        /// </summary>
        public DataManager OMDataManager;

        /// <summary>
        /// This property holds information regarding connection established (if any) 
        /// with any ODS database.Using this property group of objects can share a 
        /// common database Connection and can perform different task  provided these 
        /// objects are created with same tenant name.
        /// </summary>
        public DataManager OMODSDataManager;

        /// <summary>
        /// This property group of objects to know whether an object is called from some other 
        /// class or from xml file/user.
        /// </summary>
        public bool InternalCall = false;

        /// <summary>
        /// This property is to know whether the operation is part of some other operation.
        /// </summary>
        public bool IsOperationInTransaction = false;

        /// <summary>
        /// This constructor sets no tenant or user context of its own and leaves both connection
        /// fields null.
        /// </summary>
        public ObjectManagerBase()
            : base()
        { }

        /// <summary>
        /// Parameterised Constructor
        /// </summary>
        /// <param name="TenantName">A unique string identifying a Tenant</param>
        public ObjectManagerBase(string TenantName) : 
            base(TenantName)
        {

        }

        /// <summary>
        /// This parameterised constructor is used to create OM objects with given 
        /// DataManager Object
        /// </summary>
        /// <param name="DataManagerObj">DataManager Object</param>
        public ObjectManagerBase(DataManager DataManagerObj)
        {
            // The given object is shared, not copied, so every manager built from it uses the same
            // connection.
            this.OMDataManager = DataManagerObj;
            // TenantName is copied from the given DataManager, so this object always works for the
            // same tenant as the connection it shares. A null DataManagerObj throws
            // NullReferenceException here, after OMDataManager has already been set.
            this.TenantName = DataManagerObj.TenantName;
        }
       
        /// <summary>
        /// Parameterised Constructor
        /// </summary>
        /// <param name="UserID">Sequence number of the User who've logged-in.</param>
        /// <param name="CurrentLanguage">Currently selected Language</param>
        /// <param name="TenantName">A unique string identifying a Tenant</param>
        public ObjectManagerBase(ulong UserID, string CurrentLanguage , string TenantName ) : 
            base(UserID, CurrentLanguage ,TenantName)
        {

        }

        /// <summary>
        /// Parameterised Constructor
        /// </summary>
        /// <param name="UserID">Sequence number of the User who've logged-in.</param>
        /// <param name="CurrentLanguage">Currently selected Language</param>
        /// <param name="TenantName">A unique string identifying a Tenant</param>
        /// <param name="DataManagerObj">DataManager Object</param>
        public ObjectManagerBase(ulong UserID, string CurrentLanguage, string TenantName, DataManager DataManagerObj)
            : base(UserID, CurrentLanguage, TenantName)
        {
            // The DataManager is stored as given and TenantName comes from the separate argument,
            // so nothing here checks that the two name the same tenant.
            OMDataManager = DataManagerObj;
        }

        /// <summary>
        /// Parameterised Constructor
        /// </summary>
        /// <param name="UserID">Sequence number of the User who've logged-in.</param>
        /// <param name="CurrentLanguage">Currently selected Language</param>
        /// <param name="TenantName">A unique string identifying a Tenant</param>
        /// <param name="OperationInTransaction">is operation in tranction</param>
        /// <param name="DataManagerObj">DataManager Object</param>
        public ObjectManagerBase(ulong UserID, string CurrentLanguage, string TenantName, bool OperationInTransaction, DataManager DataManagerObj)
            : base(UserID, CurrentLanguage, TenantName)
        {
            // The connection is stored as passed; this constructor does not check it against
            // TenantName, and a null is kept as null.
            OMDataManager = DataManagerObj;
            // Only this constructor sets IsOperationInTransaction; every other constructor leaves
            // it false.
            IsOperationInTransaction = OperationInTransaction;
        }

        /// <summary>        
        /// Parameterised Constructor
        /// </summary>
        /// <param name="UserID">Sequence number of the User who've logged-in.</param>
        /// <param name="CurrentLanguage">Currently selected Language</param>
        /// <param name="TenantName">A unique string identifying a Tenant</param>       
        /// <param name="OmDataManagerObj">Reference for DataBase Manangement in OM</param>
        /// <param name="OmODSDataManagerObj">Reference for DataBase Manangement in ODS database</param>        
        public ObjectManagerBase(ulong UserID, string CurrentLanguage ,string TenantName, DataManager OmDataManagerObj, DataManager OmODSDataManagerObj)
            : base(UserID, CurrentLanguage, TenantName)
        {
            // The main and ODS connections are set independently; either may be null, and only
            // callers passing both share both connections.
            OMDataManager = OmDataManagerObj;
            OMODSDataManager = OmODSDataManagerObj;
        }


        /// <summary>
        /// Constructor taking reader and writer connection objects; it keeps neither.
        /// </summary>
        /// <param name="OMDataReader">OMDataReader connection object</param>
        /// <param name="OMDataWriter">OMDataWriter connection object</param>
        public ObjectManagerBase(DataManagerReader OMDataReader, DataManagerWriter OMDataWriter)
        {

        }

    }
}
