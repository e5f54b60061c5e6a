// Stand-in for the CAD system (a host program these machines lack): its global macro parameters,
// one store shared by every NCParameter.
using System.Collections.Generic;

namespace NCMacro
{
    public class NCParameter
    {
        private static Dictionary<string, object> values = new Dictionary<string, object>();

        public void SetValue(string name, object value)
        {
            lock (values)
                values[name] = value;
        }

        public object GetValue(string name)
        {
            object value;
            lock (values)
                return values.TryGetValue(name, out value) ? value : null;
        }
    }

    public class NCParameterClass : NCParameter
    {
    }
}
