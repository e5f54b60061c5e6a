/*
 * Reports an expected character that parsing did not find, putting the scanned position range in
 * the message and keeping the full input text.
 */
using System;

namespace JSONUtil
{
    public class UnexpectedTokenException : ApplicationException
    {
        public String OriginalJSONText; 
        
        public UnexpectedTokenException(Char expectedToken, int rangeStart, int rangeEnd, String text)
            : base(string.Format("Unexpected Token in range {0}-{1}. Expected '{2}'.", rangeStart, rangeEnd, expectedToken))
        {
            OriginalJSONText = text;
        }
    }
}
