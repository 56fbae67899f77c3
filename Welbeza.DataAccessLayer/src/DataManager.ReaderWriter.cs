/*
 * Two thin DataManager subclasses that differ only in the flag they pass to the base constructor
 * with a client name: the writer passes true and the reader passes false.
 */
using System;
using System.Data.Common;

namespace Welbeza.DataAccessLayer {
    public class DataManagerWriter : DataManager   {
        public DataManagerWriter(String ClientName)
            : base(ClientName, true) {

        }

        public DataManagerWriter()
            : base() { }
    }

    public class DataManagerReader : DataManager {
        public DataManagerReader(String ClientName)
            : base(ClientName, false) { }

        public DataManagerReader() 
            : base() { }

    }
    

}
