// Stand-in for the Acrobat Forms automation type library (Interop.AFORMAUTLib, ProgID
// AformAut.App). Acrobat cannot run here; these types let the callers compile and run. Fields
// keeps the FDF files imported into it, in order, after checking that each exists.
using System.Collections.Generic;
using System.IO;

namespace AFORMAUTLib
{
    public interface AFormApp
    {
        object Fields { get; }
    }

    public interface Fields
    {
        void ImportAnFDF(string bstrFullPath);
    }

    public class AFormAppClass : AFormApp
    {
        private readonly FieldsClass objFields = new FieldsClass();

        public object Fields
        {
            get { return objFields; }
        }
    }

    public class FieldsClass : Fields
    {
        public List<string> ImportedFDFs { get; } = new List<string>();

        public void ImportAnFDF(string bstrFullPath)
        {
            if (!File.Exists(bstrFullPath))
                throw new FileNotFoundException("FDF file not found.", bstrFullPath);
            ImportedFDFs.Add(bstrFullPath);
        }
    }
}
