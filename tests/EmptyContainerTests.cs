using BencodeLibrary.Types;
using Xunit;

namespace BencodeLibrary.Tests
{
    /// <summary>
    /// An empty list or dict consumes its own closing 'e', also when nested in another
    /// </summary>
    public class EmptyContainerTests
    {
        [Theory]
        [InlineData("llei1ee", "llei1ee", "")]
        [InlineData("d1:ade1:bi1ee", "d1:ade1:bi1ee", "")]
        [InlineData("lleleei5e", "llelee", "i5e")]
        public void EmptyContainersDecode(string input, string encoded, string rest)
        {
            Assert.Equal(encoded, BaseType.Decode(ref input).Encode());
            Assert.Equal(rest, input);
        }
    }
}
