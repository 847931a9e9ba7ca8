using System.Text;

namespace BencodeLibrary.Types
{
    /// <summary>
    /// A class used for storing strings, which are stored in the form
    /// %Length of string%:%string here%
    /// </summary>
    public class BString : BaseType
    {
        /// <summary>
        /// The actual data of the string
        /// </summary>
        private byte[] _data;
        /// <summary>
        /// Equal when the byte arrays have the same length and the same bytes. A null operand
        /// throws.
        /// </summary>
        public static bool operator ==(BString first, BString second)
        {
            //check to see if they're the same size
            if (first.Value.Length != (second.Value.Length))
            {
                return false;
            }
            //then go through, element by element and test to see if they're
            //the same
            for (int i = 0; i < first.Value.Length; i++)
            {
                if (first.Value[i] != second.Value[i])
                {
                    return false;
                }
            }
            //must be the same now
            return true;
        }
        public static bool operator !=(BString first, BString second)
        {
            return !(first == second);
        }
        /// <summary>
        /// The default equals, use the == comparitor to test equality
        /// </summary>
        /// <param name="obj">The object to compare</param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            if (obj == null || this.GetType() != obj.GetType())
            {
                return false;
            }
            return this == (BString)obj;
        }
        /// <summary>
        /// Returns a hash built from the bytes, so equal strings share a hash
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // A BString holding a null array hashes to 0.
            if (this._data == null)
            {
                return 0;
            }
            // unchecked lets long strings wrap around on overflow instead of throwing.
            unchecked
            {
                // Folds each byte into the hash as hash*31+b, starting at 17. Bytes {1} give
                // 17*31+1 = 528.
                int hash = 17;
                foreach (var b in this._data)
                {
                    hash = hash * 31 + b;
                }
                return hash;
            }
        }
        public BString()
        {
            this.ValueString = "";
        }
        public BString(string Data)
        {
            this.ValueString = Data;
        }
        public BString(byte[] Data)
        {
            // The array reference is stored as is, so later changes to the caller's array show up
            // here.
            this.Value = Data;
        }
        /// <summary>
        /// Returns or sets the value of the BString, in byte form
        /// </summary>
        public byte[] Value
        {
            get
            {
                return this._data;
            }
            set
            {
                this._data = value;
            }
        }
        /// <summary>
        /// Returns or sets the value of the BString in string form, which
        /// converts the bytes into a UTF8 string
        /// </summary>
        public string ValueString
        {
            get
            {
                // Bytes are read back as UTF-8 text on every access.
                return Encoding.UTF8.GetString(this._data);
            }
            set
            {
                this._data = Encoding.UTF8.GetBytes(value);
            }
        }
        public override string Encode()
        {
            string text = this.ValueString;
            // The prefix is the UTF-8 byte count of the text written, so bytes that are not UTF-8,
            // written as U+FFFD, still decode back as one value. "spam" encodes as "4:spam".
            string returner =
                Encoding.UTF8.GetByteCount(text).ToString(BaseType.GlobalizationCultureInfo);
            returner += ":";
            returner += text;
            return returner;
        }
        /// <summary>
        /// Returns the value of the BString
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return this.ValueString;
        }
    }
}
