using System;

namespace JSONUtil
{
    /// <summary>
    /// Common type of the JSON trees that JSONSerializer reads and writes: JSONObject and JSONArray.
    /// </summary>
    public interface IJSONObject
    {
    }
}
