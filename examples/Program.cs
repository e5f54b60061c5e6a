using System;
using System.Collections.Generic;
using JSONUtil;

namespace Examples
{
    /// <summary>
    /// Short examples of the libraries: Examples.exe json '<json text>'
    /// </summary>
    public class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("Usage: Examples.exe json '<json text>'");
                return 1;
            }
            switch (args[0])
            {
                case "json":
                    return Json(args[1]);
                default:
                    Console.WriteLine("Unknown example: " + args[0]);
                    return 1;
            }
        }

        private static int Json(string text)
        {
            IJSONObject document = JSONSerializer.Deserialize(text);
            Console.WriteLine(JSONSerializer.Serialize(document));
            JSONObject jsonObject = document as JSONObject;
            if (jsonObject != null)
            {
                foreach (KeyValuePair<string, object> member in jsonObject.Members)
                {
                    Console.WriteLine(member.Key);
                }
            }
            return 0;
        }
    }
}
