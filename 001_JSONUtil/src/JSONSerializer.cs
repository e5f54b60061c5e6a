using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace JSONUtil
{
    public class JSONSerializer
    {
        public static IJSONObject Deserialize(string jsonText)
        {
            // Top-level primitives parse but are not IJSONObject, so "as" makes the result null
            // for them.
            return ReadObject(new JSONTextReader(jsonText)) as IJSONObject;
        }

        public static string Serialize(IJSONObject jsonObject)
        {
            return SerializeObject(jsonObject);
        }


        private static string Serialize(JSONArray jsonArray)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append('[');
            bool isFirst = true;
            foreach (Object item in jsonArray.Items)
            {
                if (!isFirst)
                    sb.Append(", ");
                isFirst = false;
                // A nested value goes through SerializeObject so that nulls, strings and nested
                // trees are all handled.
                sb.Append(SerializeObject(item));
            }
            sb.Append(']');
            return sb.ToString();
        }
        
        private static string Serialize(JSONObject jsonObject)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append('{');
            bool isFirst = true;
            foreach (KeyValuePair<String, Object> nvPair in jsonObject.Members)
            {
                if(!isFirst)
                    sb.Append(", ");
               
                isFirst = false;
                sb.Append('"');
                // Keys are written as-is between quotes, with no escaping added.
                sb.Append(nvPair.Key);
                sb.Append('"');
                sb.Append(':');

                sb.Append(SerializeObject(nvPair.Value));
            }
            sb.Append('}');
            return sb.ToString();
        }


        private static string SerializeObject(Object obj)
        {
            StringBuilder sb = new StringBuilder();

            if (obj == null)
            {
                sb.Append("null");
            }
            else if (obj is bool)
            {
                // bool.ToString gives "True"/"False"; JSON needs lower case.
                sb.Append(obj.ToString().ToLower()); //to get 'true' and 'false' lower case 
            }
            else if (obj is string || obj is DateTime)
            {
                // Strings keep any backslashes that ReadUntil preserved, so escapes read in are
                // written back unchanged; DateTime uses the current culture's ToString format.
                AppendWrappedWithDoubleQuotes(obj.ToString(), sb);
            }
            else if (obj is JSONObject)
            {
                sb.Append(Serialize((JSONObject)obj));
            }
            else if(obj is JSONArray)
            {
                sb.Append(Serialize((JSONArray)obj));
            }
            else
            {
                // Numbers use ToString with the current culture, so a comma decimal separator
                // would yield invalid JSON.
                sb.Append(obj); //just append numbers and rest
            }
            return sb.ToString();
        }

        private static Object ReadObject(JSONTextReader jsonreader)
        {
            jsonreader.SkipWhiteSpaces();
            Char begin = jsonreader.Read();
            if (begin == '{') // begining of JSONObject
            {
                JSONObject jsonObject = new JSONObject();

                while (true)
                {
                    jsonreader.SkipWhiteSpaces();
                    begin = jsonreader.Read();
                    // Commas are skipped without checking their placement, so "{,,}" parses as an
                    // empty object.
                    if (begin == '}') // end of JSONObject
                    {
                        return jsonObject;
                    } 
                    else if (begin == ',') //if a comma is read, move on;
                    {
                        continue;
                    }
                    else
                    {
                        // Steps back so ReadMember can find the opening quote of the key.
                        jsonreader.Position -= 1; // decrement by one since we've read ahead a character
                        // parse the object member/property
                        KeyValuePair<String, Object> nvpair = ReadMember(jsonreader);
                        jsonObject.Members.Add(nvpair);
                    }
                }
            }
            else if (begin == '[') // begining of JSONArray
            {
                JSONArray jsonArray = new JSONArray();
                while (true)
                {
                    jsonreader.SkipWhiteSpaces();
                    begin = jsonreader.Read();

                    if (begin == ']') // end of JSONArray
                    {
                        return jsonArray;
                    } 
                    else if (begin == ',') //if a comma is read, move on;
                    {
                        continue;
                    }
                    else
                    {
                        // Steps back so the nested ReadObject sees the value's first character.
                        jsonreader.Position -= 1; // decrement by one since we've read ahead a character
                        //parse the object member/property
                        Object obj = ReadObject(jsonreader);
                        jsonArray.Items.Add(obj);
                    }
                }
            }
            else
            {
                // Steps back so the opening quote or first digit is read again by ReadPrimitive.
                jsonreader.Position -= 1; // decrement by one since the character is actually part of the value
                return ReadPrimitive(jsonreader);
            }
        }

        private static Object ReadPrimitive(JSONTextReader jsonreader)
        {
            StringBuilder valuesb = new StringBuilder();
            
            // keep reading till a terminator char is found or no characters can be read anymore
            while (true)
            {
                Char terminatorChar = jsonreader.Read(); 
                // A quote anywhere in the run starts a string, and any characters collected before
                // it are dropped.
                if( terminatorChar == '"') //it maybe a string
                {
                    String read = jsonreader.ReadUntil('"');
                    return read;
                }

                // The terminator is left unread so the enclosing object or array loop sees it. A
                // primitive at the end of the text with no terminator makes Read throw.
                if (terminatorChar == ',' || terminatorChar == ']' || terminatorChar == '}') //properly terminated value
                {
                    jsonreader.Position -= 1; //reset position 
                    break;
                }
                else
                {
                    // Whitespace before a terminator is kept, so "1 ," yields "1 ", which
                    // int.TryParse still accepts.
                    valuesb.Append(terminatorChar);
                }
            }

            //try converting the value to what is expected to be
            String strRead = valuesb.ToString();

            if (string.Equals(strRead, "null"))
                return null;

            if (string.Equals(strRead, "true"))
                return true;
            
            if (string.Equals(strRead, "false"))
                return false;

            int intRead;
            // Tries narrowest first: 5 gives an int, 3000000000 gives a long, and 1.5 gives a
            // float before double is tried.
            if (int.TryParse(strRead, out intRead))
                return intRead;

            long longRead;
            if (long.TryParse(strRead, out longRead))
                return longRead;

            float floatRead;
            if (float.TryParse(strRead, out floatRead))
                return floatRead;

            double doubleRead;
            if (double.TryParse(strRead, out doubleRead))
                return doubleRead;

            DateTime dateRead;
            // Unquoted text that parses as a date becomes a DateTime.
            if (DateTime.TryParse(strRead, out dateRead))
                return dateRead;

            //if none of the above worked, just return the string.
            return strRead;
        }

        private static KeyValuePair<String, Object> ReadMember(JSONTextReader jsonReader)
        {
            //skip forward until a '"' is encountered which may be the member name
            int startPos = jsonReader.Position;
            // Whatever lies before the opening quote is skipped without complaint.
            if (!jsonReader.SkipTill('\"'))
                ThrowUnexpectedTokenException(startPos, jsonReader, '\"');

            //inside the quotes will be the key/name of the member...
            String key = jsonReader.ReadUntil('\"');
            
            //skip forward to find the ':' which may be the separator
            startPos = jsonReader.Position;
            if (!jsonReader.SkipTill(':'))
                ThrowUnexpectedTokenException(startPos, jsonReader, ':');

            // Any text between ':' and the value is handled by ReadObject, which starts by
            // skipping whitespace.
            Object obj = ReadObject(jsonReader);

            return new KeyValuePair<String, Object>(key, obj);
        }

        private static void AppendWrappedWithDoubleQuotes(string val, StringBuilder sb)
        {
            sb.Append('"');
            sb.Append(val);
            sb.Append('"');
        }

        private static void ThrowUnexpectedTokenException(int startPosition, JSONTextReader jsonReader, Char expectedChar)
        {
            throw new UnexpectedTokenException(expectedChar, startPosition, jsonReader.Position, jsonReader.Text);
        }
    }
}
