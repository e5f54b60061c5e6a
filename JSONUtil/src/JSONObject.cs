/*
 * Holds a JSON object's members as name/value pairs in insertion order and looks them up by
 * ordinal, case-sensitive name.
 */
using System;
using System.Collections.Generic;

namespace JSONUtil
{
    public class JSONObject : IJSONObject
    {
        /// <summary>
        /// Duplicate names can coexist; every lookup scans in order and uses the first match.
        /// </summary>
        private List<KeyValuePair<String, Object> > members = new List<KeyValuePair<string, Object>>(); 

        public List<KeyValuePair<String, Object> > Members
        {
            get { return members; }
        }

        public bool MemberExists(String memberName)
        {
            return members.Exists(
                namevaluepair => string.Equals(namevaluepair.Key, memberName)
                );
        }

        public Object this[String memberName]
        {
            get
            {
                KeyValuePair<String, Object> nvpair = 
                    members.Find( 
                        namevaluepair => string.Equals(namevaluepair.Key, memberName));
                
                // Find yields a default pair with a null Key on no match, so a member named null
                // also counts as missing.
                if (nvpair.Key != null)
                {
                    return nvpair.Value;
                }
                else
                {
                    throw new KeyNotFoundException(
                        string.Format("specified member '{0}' is not found in the current JSON Object",memberName));
                }

            }
        }
    }
}
