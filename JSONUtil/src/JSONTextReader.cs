using System;
using System.Linq;
using System.Text;

namespace JSONUtil
{
    /// <summary>
    /// Works on a single cursor into the text; callers step Position back by one to "unread" a
    /// character.
    /// </summary>
    internal class JSONTextReader
    {
        /// <summary>
        /// Represents a Empty character. Use this to match against 
        /// accidentally read past the end of the record.
        /// </summary>
        public static readonly Char  EmptyChar;

        /// <summary>
        /// Internal string builder
        /// </summary>
        private StringBuilder sb;

        /// <summary>
        /// Internal position marker
        /// </summary>
        private Int32 position;


        /// <summary>
        /// Class constructor... simple delegator to internal stringbuilder.
        /// </summary>
        /// <param name="text"></param>
        public JSONTextReader(String text)
        {
            sb = new StringBuilder(text);
        }


        /// <summary>
        /// Read Property
        /// </summary>
        public String Text
        {
            get { return sb.ToString(); }
        }

        /// <summary>
        /// Position Property
        /// </summary>
        public Int32 Position
        {
            get { return position; }
            set { position = value; }
        }

        /// <summary>
        /// Read a single character. Internally increases the reader position marker.
        /// </summary>
        /// <returns></returns>
        public Char Read(bool failIfEnded)
        {
            // The failIfEnded flag is not consulted: reading past the end always throws.
            if (position < sb.Length)
                return sb[position++];
            else
                throw new InvalidOperationException("No further characters can be read!");
        }

        public Char Read()
        {
            return Read(true);
        }


        /// <summary>
        /// Peek a character. Does not modify the position marker.
        /// </summary>
        /// <returns></returns>
        public Char Peek()
        {
            // EmptyChar is the default char '\0'; past the end Peek returns it instead of
            // throwing.
            if (position < sb.Length)
                return sb[position];
            else
                return EmptyChar;
        }


        /// <summary>
        /// Skips white spaces, carriage return, line feed, tabs...
        /// Basically skips anything that may be not-visible
        /// </summary>
        public void SkipWhiteSpaces()
        {
            Char charRead;
            // Read throws at the end of the text, so trailing whitespace with nothing after it
            // raises InvalidOperationException rather than ending the loop.
            while ((charRead = Read()) != EmptyChar)
            {
                if (charRead != ' ' 
                    && charRead != '\n' && charRead != '\r' && charRead != '\t')
                {
                    // Steps back so the next Read returns this non-whitespace character.
                    position -= 1; //take one step back if the character isn't a white-space
                    break;
                }
           }
        }


        /// <summary>
        /// Skips until a character is read
        /// </summary>
        /// <param name="charToSkipTill"></param>
        /// <returns>Returns False if the character was not found, returns True otherwise</returns>
        public bool SkipTill(Char charToSkipTill)
        {
            Char charRead;
            // When the character never appears, Read throws at the end before the false result can
            // be returned.
            while ((charRead = Read()) != EmptyChar)
            {
                if (charRead == charToSkipTill)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Reads until the specified character
        /// </summary>
        /// <param name="charToReadTill"></param>
        /// <returns>Returns a string with the matched character</returns>
        public String ReadUntil(Char charToReadTill)
        {
            // This local builder shadows the reader's own text buffer.
            StringBuilder sb = new StringBuilder();
            
            Char charRead;
            bool escaped = false;

            // reads until the character to read till.
            while ((charRead = Read()) != EmptyChar)
            {
                // A backslash marks the next character as escaped, so \" does not end the string
                // and \\ does not escape what follows it; the escape is decoded into its character.
                if (charRead == '\\' && !escaped)
                {
                    escaped = true;
                    continue;
                }
                
                if (!escaped && charRead == charToReadTill)
                    break;

                if (escaped)
                {
                    switch (charRead)
                    {
                        case 'n': charRead = '\n'; break;
                        case 'r': charRead = '\r'; break;
                        case 't': charRead = '\t'; break;
                        case 'b': charRead = '\b'; break;
                        case 'f': charRead = '\f'; break;
                        case 'u': charRead = (Char)Convert.ToInt32(new String(new Char[] { Read(), Read(), Read(), Read() }), 16); break;
                    }
                }

                escaped = false;
                sb.Append(charRead);
            }
            // Returns null only if an actual '\0' character stopped the loop; running off the end
            // throws in Read instead.
            if (charRead != EmptyChar)
                return sb.ToString();
            else
                return null;
        }

    }
}
