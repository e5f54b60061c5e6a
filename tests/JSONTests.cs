/*
 * Checks JSONSerializer as it reads text into JSONObject and JSONArray trees and writes them back
 * out. Per the assertions, numbers come back as int, long, float or double depending on size and
 * precision, and literals come back as bool or null. Serializing a parsed document reproduces the
 * input text exactly. Further tests cover string escapes, reading under tr-TR, repeated member
 * names, a bare top-level value and the error for a missing colon.
 */
using System.Collections.Generic;
using JSONUtil;
using Xunit;

namespace Tests
{
    public class JSONTests
    {
        [Fact]
        public void NestedDocumentRoundTrips()
        {
            string text = "{\"name\":\"map\", \"size\":5, \"big\":3000000000, \"scale\":1.5, \"on\":true, \"off\":false, \"none\":null, " +
                "\"layers\":[{\"id\":1}, [2, \"x\"], null]}";

            JSONObject document = (JSONObject)JSONSerializer.Deserialize(text);

            Assert.Equal("map", document["name"]);
            // 3000000000 is beyond the int range, so it is expected as a long, while 5 stays an
            // int and 1.5 is expected as a float rather than a double.
            Assert.Equal(5, document["size"]);
            Assert.Equal(3000000000L, document["big"]);
            Assert.Equal(1.5f, document["scale"]);
            Assert.Equal(true, document["on"]);
            Assert.Equal(false, document["off"]);
            Assert.Null(document["none"]);
            JSONArray layers = (JSONArray)document["layers"];
            Assert.Equal(1, ((JSONObject)layers.Items[0])["id"]);
            Assert.Equal("x", ((JSONArray)layers.Items[1]).Items[1]);
            // The round trip holds only because the input already uses the serializer's own
            // layout: no space after ':' and ", " between items.
            Assert.Equal(text, JSONSerializer.Serialize(document));
        }

        [Fact]
        public void EscapedQuotesStayInsideStrings()
        {
            // The JSON holds escaped quotes, a \n escape and an escaped backslash, so the string
            // must end after the final backslash and not at any escaped quote.
            string text = "{\"say\":\"a \\\"b\\\" c\\n\\\\\"}";

            JSONObject document = (JSONObject)JSONSerializer.Deserialize(text);

            Assert.Equal("a \"b\" c\n\\", document["say"]);
            Assert.Equal(text, JSONSerializer.Serialize(document));
            Assert.Equal("\u00e7", ((JSONObject)JSONSerializer.Deserialize("{\"c\":\"\\u00e7\"}"))["c"]);

            JSONObject made = new JSONObject();
            made.Members.Add(new KeyValuePair<string, object>("k\"1", "a\\b\r\n"));
            // Members is compared as a list of key/value pairs, so escapes in both the key and the
            // value must survive a full write-and-read cycle.
            Assert.Equal(made.Members, ((JSONObject)JSONSerializer.Deserialize(JSONSerializer.Serialize(made))).Members);
        }

        [Fact]
        public void PrettyPrintedLiteralsAndNumbersKeepTheirTypesInAnyCulture()
        {
            // tr-TR uses a comma as its decimal separator, so any culture-sensitive number parsing
            // or formatting would fail here.
            Helpers.InCulture("tr-TR", () =>
            {
                // Newlines and spaces around the literals and before the comma are whitespace the
                // reader has to skip.
                JSONObject document = (JSONObject)JSONSerializer.Deserialize("{\n  \"on\": true\n, \"none\": null }");
                Assert.Equal(true, document["on"]);
                Assert.Null(document["none"]);

                document = (JSONObject)JSONSerializer.Deserialize("{\"pi\":3.14159265358979, \"scale\":1.5}");
                Assert.Equal(3.14159265358979, document["pi"]);
                // Writing the numbers back must also use '.' and keep all the digits of pi.
                Assert.Equal("{\"pi\":3.14159265358979, \"scale\":1.5}", JSONSerializer.Serialize(document));
            });
        }

        [Fact]
        public void RepeatedMembersKeepTheirOrderAndTheIndexerFindsTheFirst()
        {
            JSONObject document = (JSONObject)JSONSerializer.Deserialize("{\"a\":1, \"b\":2, \"a\":3}");

            // Members keeps every pair in input order, duplicates included.
            Assert.Equal(new[] { "a", "b", "a" }, document.Members.ConvertAll(member => member.Key).ToArray());
            Assert.Equal(1, document["a"]);
            Assert.True(document.MemberExists("b"));
            Assert.Throws<KeyNotFoundException>(() => document["c"]);
        }

        [Fact]
        public void TopLevelPrimitiveGivesNull()
        {
            // A bare string at the top level gives null rather than an exception.
            Assert.Null(JSONSerializer.Deserialize("\"text\""));
        }

        [Fact]
        public void MemberWithoutColonThrowsUnexpectedToken()
        {
            // The reader's EmptyChar ('\0') is what ends a search that finds nothing.
            string text = "{\"a\" 1\0";

            UnexpectedTokenException error = Assert.Throws<UnexpectedTokenException>(() => JSONSerializer.Deserialize(text));

            Assert.Contains("Expected ':'", error.Message);
            // The exception carries the whole input text, not just the fragment that failed.
            Assert.Equal(text, error.OriginalJSONText);
        }
    }
}
