/*
 * Keeps JSON array elements in order; Items returns the list itself, so callers edit it directly.
 */
using System;
using System.Collections.Generic;

namespace JSONUtil
{
    public class JSONArray : IJSONObject
    {
        private List<Object> items = new List<Object>(); 

        public IList<Object> Items
        {
            get { return items; }   
        }
    }
}
