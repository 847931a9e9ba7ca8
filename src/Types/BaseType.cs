using System.IO;
using BencodeLibrary.Exceptions;
using System;
using System.Runtime.CompilerServices;

namespace BencodeLibrary.Types
{
    /// <summary>
    /// This is the base type of the Bencoding, allows a single input and output format
    /// to be used throughout program
    /// </summary>
    public abstract class BaseType
    {
        /// <summary>
        /// Encode stores the object as a Bencoded string, which is then returned
        /// </summary>
        /// <returns>A Bencoded string</returns>
        public abstract string Encode();

        /// <summary>
        /// Returns the culture info that is wanted for Global purposes
        /// <example>Console.WriteLine(2.3.ToString(GlobalizationCultureInfo))</example>
        /// </summary>
        public static System.Globalization.CultureInfo GlobalizationCultureInfo
        {
            // A fixed culture keeps number text the same on every machine. A new CultureInfo is
            // created on each access.
            get { return new System.Globalization.CultureInfo("en-US"); }
        }
        /// <summary>
        /// Decodes any string and returns it appropriately, while removing
        /// the parsed part of the string
        /// </summary>
        /// <param name="Input">The bencoded string</param>
        /// <returns>An object deriving from BaseType</returns>
        public static BaseType Decode(ref string Input)
        {
            // The text is turned into UTF-8 bytes, so string length prefixes count bytes, not
            // characters.
            var BytedString = System.Text.Encoding.UTF8.GetBytes(Input);
            var bsmemory = new MemoryStream(BytedString);
            var br = new BinaryReader(bsmemory);
            var returner = Decode(ref br);
            // Whatever follows the first decoded value is handed back through Input. The caller
            // can then decode successive values from the same string.
            Input = readall(br);
            return returner;
        }
        /// <summary>
        /// Decodes any string and returns it appropriately, while
        /// removing the parsed part of the string
        /// </summary>
        /// <param name="Input">The bencoded string, given as a BinaryReader</param>
        /// <returns>An object deriving from BaseType</returns>
        public static BaseType Decode(ref BinaryReader Input)
        {
            // Each nesting level recurses here, so very deep input throws
            // InsufficientExecutionStackException instead of overflowing the stack. The enclosing
            // list or dict catch then wraps it.
            RuntimeHelpers.EnsureSufficientExecutionStack();
            BaseType returner = null;
            // PeekChar does not advance the stream. The first character only chooses the branch,
            // and each branch consumes its own marker.
            char firstchar = (char)Input.PeekChar();
            // INT's are stored like this: i[int]e
            if (firstchar == 'i')
            {
                try
                {
                    Input.ReadByte();
                    var tempbytes = readuntil(Input, (byte)'e');
                    // Convert.ToInt32 accepts only the Int32 range, so "i3000000000e" fails and
                    // surfaces as Except_Error_Int. For example, "i42e" yields 42.
                    var theint = System.Convert.ToInt32(
                        System.Text.Encoding.UTF8.GetString(tempbytes));
                    returner = new BInt(theint);
                }
                catch (Exception ex)
                {
                    Exceptions.Except_Error_Int tempex = new Exceptions.Except_Error_Int();
                    tempex.bException = ex;
                    tempex.bMessage = 
                        "Error parsing Int. See included message for more details";
                    // The stream is rewound to the start before BencodeString is captured, so the
                    // error reports from the beginning of the input and not from the point of
                    // failure.
                    Input.BaseStream.Position = 0;
                    tempex.BencodeString = readall(Input);
                    throw tempex;
                }
            }
            // LISTS are stored as such: l[something]e
            else if (firstchar == 'l')
            {
                try
                {
                    returner = new BList();
                    Input.ReadByte();
                    if (Input.PeekChar() != 'e')
                    {
                        do
                        {
                            ((BList)returner).AddChild(Decode(ref Input));
                            // Running out of input before a closing 'e' means the list is
                            // unterminated. This exception is caught just below and wrapped like
                            // any other failure.
                            if (Input.BaseStream.Position >= Input.BaseStream.Length)
                            {
                                Input.BaseStream.Position = 0;
                                throw new
                                    Exceptions.Except_Error_List
                                    ("It seems that the ending 'e' of the list is missing.",
                                     readall(Input));
                            }
                        } while (Input.PeekChar() != 'e');
                    }
                    // Consumes the closing 'e', of an empty list too.
                    Input.ReadChar();
                }
                catch (Exception ex)
                {
                    // Any failure inside the list, including an already wrapped error from a
                    // nested value, becomes a new Except_Error_List. The earlier error is kept in
                    // bException, so nested errors chain one layer per level.
                    Exceptions.Except_Error_List tempex = new Exceptions.Except_Error_List();
                    tempex.bException = ex;
                    tempex.bMessage =
                       "Error parsing List. See included message for more details";
                    Input.BaseStream.Position = 0;
                    tempex.BencodeString = readall(Input);
                    throw tempex;
                }
            }
            // DICTIONARY's are stored as such: d[blah 1][stuff 1][blah 2][stuff 2][...]e
            else if (firstchar == 'd')
            {
                try
                {
                    returner = new BDict();
                    Input.ReadByte();
                    if (Input.PeekChar() != 'e')
                    {
                        do
                        {
                            var key = Decode(ref Input);
                            // Keys must be exactly BString. A key of any other type is rejected
                            // before its value is read.
                            if (key.GetType() != typeof(BString))
                            {
                                Input.BaseStream.Position = 0;
                                throw
                                    new Except_Error_Dict
                                    ("Error parsing a string in one of the keys.",
                                     readall(Input));
                            }
                            // The value is decoded right after its key. AddChild rejects a
                            // repeated key with an exception, which is reported as a dict error.
                            var value = Decode(ref Input);
                            ((BDict)returner).AddChild((BString)key, value);
                            if (Input.BaseStream.Position >= Input.BaseStream.Length)
                            {
                                Input.BaseStream.Position = 0;
                                throw new
                                    Exceptions.Except_Error_Dict
                                    ("It seems that the ending 'e' of the dict is missing.",
                                     readall(Input));
                            }
                        } while (Input.PeekChar() != 'e');
                    }
                    Input.ReadByte();
                }
                catch (Exception ex)
                {
                    Exceptions.Except_Error_Dict tempex = new Exceptions.Except_Error_Dict();
                    tempex.bException = ex;
                    tempex.bMessage =
                        "Error parsing Dict. See included message for more details";
                    Input.BaseStream.Position = 0;
                    tempex.BencodeString = readall(Input);
                    throw tempex;
                }
            }
            //has to start off with a number, as strings are stored as such: %Length%:%Value%
            else if (firstchar == '0' || firstchar == '1' ||
                firstchar == '2' || firstchar == '3' ||
                firstchar == '4' || firstchar == '5' ||
                firstchar == '6' || firstchar == '7' ||
                firstchar == '8' || firstchar == '9')
            {
                try
                {
                    // The length prefix ends at ':', which is consumed. For example, with "4:spam"
                    // it reads "4", then the next 4 bytes "spam".
                    int lengthofstring = System.Convert.ToInt32(
                        System.Text.Encoding.UTF8.GetString(readuntil(Input, (byte)':')));
                    // Clamps the read to the bytes left. A declared length longer than the input
                    // gives a shorter string rather than an error.
                    long remaining = Input.BaseStream.Length - Input.BaseStream.Position;
                    returner = new BString(Input.ReadBytes((int)Math.Min(lengthofstring, remaining)));
                }
                catch (Exception ex)
                {
                    Exceptions.Except_Error_String tempex = new Exceptions.Except_Error_String();
                    tempex.bException = ex;
                    tempex.bMessage =
                        "Error parsing String. See included message for more details";
                    Input.BaseStream.Position = 0;
                    tempex.BencodeString = readall(Input);
                    throw tempex;
                }
            }
            else
            {
                // Any other first character lands here, including end of input, where PeekChar's
                // -1 does not match any branch.
                Input.BaseStream.Position = 0;
                throw new Exceptions.Except_Error
                    ("Error parsing Bencoded string", readall(Input));
            }
            return returner;
        }
        /// <summary>
        /// A helper function used for reading up to a certain character, returning
        /// all of the bytes up to that character
        /// </summary>
        /// <param name="reader">The reader</param>
        /// <param name="stopat">The byte to stop reading at</param>
        /// <returns>Returns an array of bytes, not including the stop character</returns>
        private static byte[] readuntil(BinaryReader reader, byte stopat)
        {
            // Scans forward to count the bytes before the stop byte, then rewinds and reads
            // exactly that many. If the stop byte never appears, ReadByte throws
            // EndOfStreamException, and the caller's catch wraps it.
            long firstpos = reader.BaseStream.Position;
            int length = 0;
            while (reader.ReadByte() != stopat)
            {
                length++;
            }
            reader.BaseStream.Position = firstpos;
            var bytes = reader.ReadBytes(length);
            // Consumes the stop byte itself, so the caller continues just after it. For "42e",
            // this returns the two bytes "42" and leaves the position after 'e'.
            reader.ReadByte();
            return bytes;
        }
        /// <summary>
        /// Reads the bytes from the reader's position to the end as UTF-8 text: the rest that
        /// Decode(ref string) hands back, or, rewound to 0 on an error path, the whole input.
        /// </summary>
        private static string readall(BinaryReader reader)
        {
            long remaining = reader.BaseStream.Length - reader.BaseStream.Position;
            return System.Text.Encoding.UTF8.GetString(reader.ReadBytes((int)remaining));
        }
    }
}
