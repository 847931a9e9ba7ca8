namespace BencodeLibrary.Types
{
    /// <summary>
    /// A class used to hold integers, stored in the form of i[int]e
    /// </summary>
    public class BInt : BaseType
    {
        /// <summary>
        /// The integer to contain
        /// </summary>
        private int _data;
        /// <summary>
        /// Returns or sets the value of the integer
        /// </summary>
        public int Value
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
        /// Compares the held integers only. A null operand throws.
        /// </summary>
        public static bool operator ==(BInt first, BInt second)
        {
            return (first.Value == second.Value);
        }
        public static bool operator !=(BInt first, BInt second)
        {
            return !(first.Value == second.Value);
        }
        /// <summary>
        /// The default Equals, uses the == comparitor to test equality
        /// </summary>
        /// <param name="obj">The object to compare</param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // Only another BInt can be equal.
            if (obj == null || this.GetType() != obj.GetType())
            {
                return false;
            }
            return this == (BInt)obj;
        }
        public BInt()
        {
            // A default BInt holds 0, which encodes as "i0e".
            this._data = 0;
        }
        public BInt(int Data)
        {
            this._data = Data;
        }
        public override string Encode()
        {
            string returner = "i";
            // For example, -5 encodes as "i-5e", written with the fixed culture.
            returner += this._data.ToString(BaseType.GlobalizationCultureInfo);
            returner += "e";
            return returner;
        }
        /// <summary>
        /// Returns the value of the BInt
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Only the number is returned, without the i and e markers.
            return this._data.ToString(BaseType.GlobalizationCultureInfo);
        }
    }
}
