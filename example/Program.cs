using System;
using BencodeLibrary.Types;

namespace BencodeExample
{
    /// <summary>
    /// The one short example of a caller: decodes every value in the bencoded text given as
    /// the first argument, in turn, and prints each one's type name, ToString() and Encode()
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            string input = args[0];
            // Each Decode call hands back what follows the value it read, until nothing is left.
            while (input.Length > 0)
            {
                BaseType value = BaseType.Decode(ref input);
                Console.WriteLine(value.GetType().Name + "  ToString: " + value.ToString() +
                    "  Encode: " + value.Encode());
            }
            return 0;
        }
    }
}
