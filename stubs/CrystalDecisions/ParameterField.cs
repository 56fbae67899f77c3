// Stand-in for CrystalDecisions.Shared (SAP Crystal Reports runtime), which no package registry
// serves. A named report parameter with its current values.
using System.Collections.Generic;

namespace CrystalDecisions.Shared
{
    public class ParameterField
    {
        public ParameterField()
        {
            CurrentValues = new List<object>();
        }

        public string Name { get; set; }

        public bool EnableAllowMultipleValue { get; set; }

        public List<object> CurrentValues { get; private set; }
    }
}
