// Stand-in for CrystalDecisions.Shared (SAP Crystal Reports runtime), which no package registry
// serves. The parameter collection handed to a report viewer; looked up by name.
using System;
using System.Collections.Generic;

namespace CrystalDecisions.Shared
{
    public class ParameterFields : List<ParameterField>
    {
        public ParameterField this[string name]
        {
            get { return Find(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)); }
        }
    }
}
