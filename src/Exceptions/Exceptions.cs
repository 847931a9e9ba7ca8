/*
 * Exception types that the bencode decoder in BaseType.Decode throws. Except_Error is thrown
 * directly when the first character matches no known type, and each subclass names the kind of
 * value that failed. Error text is kept in bMessage and is not passed to the base Exception
 * constructor, so callers should read bMessage. BencodeString holds the whole input, because
 * Decode rewinds to position 0 before reading it.
 */
using System;

namespace BencodeLibrary.Exceptions
{
    public class Except_Error : Exception
    {
        /// <summary>
        /// bMessage displays information about the error that occured, such as
        /// what type of value it was trying to parse
        /// </summary>
        public string bMessage { get; set; }
        /// <summary>
        /// Displays the string that was erroring out
        /// </summary>
        public string BencodeString { get; set; }
        /// <summary>
        /// bException stores or displays the inner exception that was caught
        /// </summary>
        public Exception bException { get; set; }
        /// <summary>
        /// Both strings start empty rather than null. bException stays null until it is assigned,
        /// which Decode does right after calling this constructor.
        /// </summary>
        public Except_Error()
        {
            this.bMessage = "";
            this.BencodeString = "";
        }
        public Except_Error(string bMessage)
        {
            this.bMessage = bMessage;
            this.BencodeString = "";
        }
        public Except_Error(string bMessage, string BencodeString)
        {
            this.bMessage = bMessage;
            this.BencodeString = BencodeString;
        }
    }
    /// <summary>
    /// Decode throws this when the text between 'i' and 'e' cannot be read or does not convert to
    /// an int, and stores the cause in bException.
    /// </summary>
    public class Except_Error_Int : Except_Error
    {
        public Except_Error_Int()
        {
            this.bMessage = "";
            this.BencodeString = "";
        }
        public Except_Error_Int(string bMessage)
        {
            this.bMessage = bMessage;
            this.BencodeString = "";
        }
        public Except_Error_Int(string bMessage, string BencodeString)
        {
            this.bMessage = bMessage;
            this.BencodeString = BencodeString;
        }
    }
    public class Except_Error_String : Except_Error
    {
        public Except_Error_String()
        {
            this.bMessage = "";
            this.BencodeString = "";
        }
        public Except_Error_String(string bMessage)
        {
            this.bMessage = bMessage;
            this.BencodeString = "";
        }
        public Except_Error_String(string bMessage, string BencodeString)
        {
            this.bMessage = bMessage;
            this.BencodeString = BencodeString;
        }
    }
    /// <summary>
    /// Decode also throws this when input ends before the closing 'e'. Its own catch block wraps
    /// that error in a second Except_Error_List, so the first one ends up in bException.
    /// </summary>
    public class Except_Error_List : Except_Error
    {
        public Except_Error_List()
        {
            this.bMessage = "";
            this.BencodeString = "";
        }
        public Except_Error_List(string bMessage)
        {
            this.bMessage = bMessage;
            this.BencodeString = "";
        }
        public Except_Error_List(string bMessage, string BencodeString)
        {
            this.bMessage = bMessage;
            this.BencodeString = BencodeString;
        }
    }
    /// <summary>
    /// Decode throws this when a key decodes to something other than a BString or the closing 'e'
    /// is missing, and wraps it the same way as lists.
    /// </summary>
    public class Except_Error_Dict : Except_Error
    {
        public Except_Error_Dict()
        {
            this.bMessage = "";
            this.BencodeString = "";
        }
        public Except_Error_Dict(string bMessage)
        {
            this.bMessage = bMessage;
            this.BencodeString = "";
        }
        public Except_Error_Dict(string bMessage, string BencodeString)
        {
            this.bMessage = bMessage;
            this.BencodeString = BencodeString;
        }
    }
}
