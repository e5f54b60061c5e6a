/*
 * Keeps ServerParameter entries by name in a Hashtable, where the first entry for a name wins and
 * lookups of unknown names give null.
 */
using System.Collections.Generic;
using System.Linq;


namespace Sylarel.WebMaps
{
    public class ServerCollection
    {
        private System.Collections.Hashtable _serverList;

        public ServerCollection()
        {
            _serverList = new System.Collections.Hashtable();
        }
        public void Add(string name, ServerParameter server)
        {
            // A duplicate name is ignored silently, so the first entry added for that name is
            // kept.
            if (!_serverList.ContainsKey(name))
                _serverList.Add(name, server);
        }
        public void Remove(string name)
        {
            _serverList.Remove(name);
        }
        /// <summary>
        /// The names come out in the Hashtable's own enumeration order, not in the order they were
        /// added.
        /// </summary>
        public string[] ServersNames()
        {
            List<string> l = new List<string>();
            foreach (object o in _serverList.Keys)
            {
                l.Add(o.ToString());
            }
            return l.ToArray();
        }
        public ServerParameter this[string name]
        {
            // An unknown name returns null rather than throwing.
            get { return (ServerParameter)_serverList[name]; }
        }
    }
}
