using System;
using System.Collections.Generic;
using System.Globalization;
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
                // Keys are escaped as string values are.
                AppendEscaped(nvPair.Key, sb);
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
                // Strings are written with their escapes, which ReadUntil decodes again; DateTime
                // uses the current culture's ToString format.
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
                // Numbers use the invariant culture, so a comma decimal separator never reaches the
                // JSON.
                sb.Append(Convert.ToString(obj, CultureInfo.InvariantCulture)); //just append numbers and rest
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
                    return jsonreader.ReadUntil('"');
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
                    // Whitespace before a terminator is trimmed below, so "true ," yields true.
                    valuesb.Append(terminatorChar);
                }
            }

            //try converting the value to what is expected to be
            String strRead = valuesb.ToString().Trim();

            if (string.Equals(strRead, "null"))
                return null;

            if (string.Equals(strRead, "true"))
                return true;
            
            if (string.Equals(strRead, "false"))
                return false;

            int intRead;
            // Tries narrowest first: 5 gives an int, 3000000000 gives a long, 1.5 gives a float,
            // and a number that a float cannot hold, such as 3.14159265358979, gives a double.
            if (int.TryParse(strRead, out intRead))
                return intRead;

            long longRead;
            if (long.TryParse(strRead, out longRead))
                return longRead;

            float floatRead;
            double doubleRead;
            NumberStyles numberStyles = NumberStyles.Float | NumberStyles.AllowThousands;
            if (float.TryParse(strRead, numberStyles, CultureInfo.InvariantCulture, out floatRead)
                && double.Parse(floatRead.ToString("R", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture) == double.Parse(strRead, numberStyles, CultureInfo.InvariantCulture))
                return floatRead;

            if (double.TryParse(strRead, numberStyles, CultureInfo.InvariantCulture, out doubleRead))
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
            AppendEscaped(val, sb);
            sb.Append('"');
        }

        /// <summary>
        /// Appends the text with JSON's escapes for quotes, backslashes and control characters.
        /// </summary>
        private static void AppendEscaped(string val, StringBuilder sb)
        {
            foreach (Char c in val)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    default:
                        if (c < ' ')
                            sb.Append("\\u").Append(((int)c).ToString("x4"));
                        else
                            sb.Append(c);
                        break;
                }
            }
        }

        private static void ThrowUnexpectedTokenException(int startPosition, JSONTextReader jsonReader, Char expectedChar)
        {
            throw new UnexpectedTokenException(expectedChar, startPosition, jsonReader.Position, jsonReader.Text);
        }
    }
}
