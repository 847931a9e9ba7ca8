using System;
using BencodeLibrary.Exceptions;
using BencodeLibrary.Types;

namespace BencodeExample
{
    /// <summary>
    /// The one short example of a caller: decodes every value in the bencoded text given as
    /// the first argument, in turn, and prints each one's type name, ToString() and Encode().
    /// Malformed text prints the library's error and exits with 1.
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            string input = args[0];
            // Each Decode call hands back what follows the value it read, until nothing is left.
            try
            {
                while (input.Length > 0)
                {
                    BaseType value = BaseType.Decode(ref input);
                    Console.WriteLine(value.GetType().Name + "  ToString: " + value.ToString() +
                        "  Encode: " + value.Encode());
                }
            }
            catch (Except_Error ex)
            {
                Console.WriteLine(ex.bMessage + "  BencodeString: " + ex.BencodeString);
                return 1;
            }
            return 0;
        }
    }
}
