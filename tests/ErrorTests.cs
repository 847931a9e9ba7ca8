/*
 * Checks that malformed bencode reaches the caller as the library's own exception types. Each
 * error carries the whole input text and a message, and errors inside containers wrap one another
 * one level at a time, down to the underlying cause.
 */
using System;
using BencodeLibrary.Exceptions;
using BencodeLibrary.Types;
using Xunit;

namespace BencodeLibrary.Tests
{
    /// <summary>
    /// Malformed input reaches the caller as the library's own errors
    /// </summary>
    public class ErrorTests
    {
        [Theory]
        [InlineData("i4xe", typeof(Except_Error_Int))]
        [InlineData("4x:spam", typeof(Except_Error_String))]
        [InlineData("l4:spam", typeof(Except_Error_List))]
        [InlineData("di1e3:mooe", typeof(Except_Error_Dict))]
        [InlineData("d1:ai1e1:ai2ee", typeof(Except_Error_Dict))]
        [InlineData("d1:ai1e", typeof(Except_Error_Dict))]
        [InlineData("", typeof(Except_Error))]
        public void MalformedInputThrowsItsKind(string input, Type kind)
        {
            // Decode takes the text by ref, so a copy is kept to check that the error reports the
            // input as it was passed in.
            string original = input;
            var ex = (Except_Error)Assert.Throws(kind, () => BaseType.Decode(ref input));
            Assert.Equal(original, ex.BencodeString);
            Assert.NotEqual("", ex.bMessage);
        }

        [Fact]
        public void NestedErrorsChainOneLayerPerLevel()
        {
            string input = "d1:ali4xeee";
            var dict = Assert.Throws<Except_Error_Dict>(() => BaseType.Decode(ref input));
            var list = Assert.IsType<Except_Error_List>(dict.bException);
            var integer = Assert.IsType<Except_Error_Int>(list.bException);
            // The innermost cause is the framework's number-parsing error.
            Assert.IsType<FormatException>(integer.bException);
            Assert.Equal("d1:ali4xeee", integer.BencodeString);
        }
    }
}
