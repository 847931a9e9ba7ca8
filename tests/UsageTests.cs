/*
 * Exercises the library as a caller would: decoding text and getting back the unread rest,
 * decoding raw bytes through a BinaryReader, building and encoding containers, comparing by
 * content, and string length prefixes.
 */
using System.IO;
using BencodeLibrary.Types;
using Xunit;

namespace BencodeLibrary.Tests
{
    /// <summary>
    /// One test for each use of the library, through the public calls as a caller makes them
    /// </summary>
    public class UsageTests
    {
        [Fact]
        public void DecodeTextHandsBackTheRest()
        {
            // Decode reads only the dict and leaves the trailing integer in input, so a second
            // call picks it up and empties the text.
            string input = "d3:cow3:moo4:spaml1:a1:beei-42e";
            var dict = (BDict)BaseType.Decode(ref input);
            Assert.Equal("i-42e", input);
            Assert.Equal("moo", dict.Value[new BString("cow")].ToString());
            var list = (BList)dict.Value[new BString("spam")];
            Assert.Equal(new BString("b"), list.Value[1]);
            Assert.Equal(-42, ((BInt)BaseType.Decode(ref input)).Value);
            Assert.Equal("", input);
        }

        [Fact]
        public void DecodeTextHandsBackRestOutsideBasicPlane()
        {
            // The emoji is two UTF-16 chars and four UTF-8 bytes, matching the prefix 4; the rest
            // must come back with its surrogate pair whole.
            string input = "i1e4:\U0001F600";
            BaseType.Decode(ref input);
            Assert.Equal("4:\U0001F600", input);
        }

        [Fact]
        public void DecodeBinaryReaderKeepsRawBytes()
        {
            var stream = new MemoryStream();
            stream.Write(new byte[] { (byte)'l', (byte)'3', (byte)':', 0xFF, 0x00, 0x80 });
            stream.Write(System.Text.Encoding.ASCII.GetBytes("i7ee"));
            // Writing left the position at the end, so it is rewound; the last check shows reading
            // stopped right after the list's closing 'e'.
            stream.Position = 0;
            var reader = new BinaryReader(stream);
            var list = (BList)BaseType.Decode(ref reader);
            Assert.Equal(new byte[] { 0xFF, 0x00, 0x80 }, ((BString)list.Value[0]).Value);
            Assert.Equal(7, ((BInt)list.Value[1]).Value);
            Assert.Equal(stream.Length, stream.Position);
        }

        [Fact]
        public void BuildEncodeAndDecodeBack()
        {
            var list = new BList();
            list.AddChild(new BString("h\u00e9llo"));
            list.AddChild(new BInt(3));
            var dict = new BDict();
            dict.AddChild("name", new BString());
            dict.AddChild(new BString("gone"), new BInt());
            dict.AddChild("list", list);
            dict.RemoveChild("gone");
            ((BString)dict.Value[new BString("name")]).ValueString = "spam";

            string encoded = dict.Encode();
            // Keys come out in the order they were added, not sorted, and the prefix 6 counts
            // UTF-8 bytes, since é takes two of its five characters.
            Assert.Equal("d4:name4:spam4:listl6:h\u00e9lloi3eee", encoded);
            // ToString of a dict or list gives its element count, two here since "gone" was
            // removed.
            Assert.Equal("2", dict.ToString());
            Assert.Equal("2", list.ToString());
            Assert.Equal("h\u00e9llo", list.Value[0].ToString());
            Assert.Equal("3", list.Value[1].ToString());
            Assert.Equal(dict, BaseType.Decode(ref encoded));
            // Bytes that are not UTF-8 are written as U+FFFD, and the prefix counts what is written.
            Assert.Equal("3:\uFFFD", new BString(new byte[] { 0xFF }).Encode());
        }

        [Fact]
        public void CompareByContent()
        {
            string first = "d1:ai1e1:bl1:x1:yee";
            string second = "d1:bl1:x1:ye1:ai1ee";
            // The second text only reorders dict keys and compares equal; the third swaps list
            // items and does not, so only list order counts.
            string swapped = "d1:ai1e1:bl1:y1:xee";
            var dict = (BDict)BaseType.Decode(ref first);
            Assert.True(dict == (BDict)BaseType.Decode(ref second));
            Assert.True(dict != (BDict)BaseType.Decode(ref swapped));
            Assert.True(new BString("a") == new BString(new byte[] { 97 }));
            Assert.True(new BInt(1) != new BInt(2));
            Assert.False(new BInt(1).Equals(new BString("1")));
        }

        [Theory]
        [InlineData("0:", "0:")]
        [InlineData("10:spam", "4:spam")]
        public void StringLengthPrefixRules(string input, string encoded)
        {
            Assert.Equal(encoded, BaseType.Decode(ref input).Encode());
            Assert.Equal("", input);
        }
    }
}
