using System.Collections.Generic;

namespace BencodeLibrary.Types
{
    /// <summary>
    /// A class to hold dictionaries, stored in the form 
    /// d[key type bstring][BType stuff]e
    /// </summary>
    public class BDict : BaseType
    {
        /// <summary>
        /// The actual data
        /// </summary>
        private Dictionary<BString, BaseType> _childs;
        /// <summary>
        /// Two dictionaries are equal when they have the same count and every key of the first is
        /// in the second with an Equals-equal value. Order is ignored. A null operand throws, since
        /// Value is read.
        /// </summary>
        public static bool operator ==(BDict first, BDict second)
        {
            //first check to see how many items there are,
            if (first.Value.Count != (second.Value.Count))
            {
                return false;
            }
            //go through every item, there's probably a better way to do it
            //but I can't seem to think of any
            List<BString> keys = new List<BString>(second.Value.Keys);
            foreach (var item in first.Value)
            {
                bool keyfound = false;
                foreach (var innerItem in keys)
                {
                    // BString == compares bytes, so keys match by content, not by reference.
                    if (innerItem == item.Key)
                    {
                        keyfound = true;
                        //check to see if the value matches as well
                        if (!(object.Equals(second.Value[innerItem], item.Value)))
                        {
                            return false;
                        }
                        else
                        {
                            break;
                        }
                    }
                }
                //if the key wasn't found, break early, they're definitely
                // not equal
                if (!keyfound)
                {
                    return false;
                }
            }
            //it must be equal, after all that testing
            return true;
        }
        public static bool operator !=(BDict first, BDict second)
        {
            return !(first == second);
        }
        /// <summary>
        /// The default Equals, uses the == comparitor to test equality
        /// </summary>
        /// <param name="obj">The object to compare</param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // Only an object of exactly the same type can be equal.
            if (obj == null || this.GetType() != obj.GetType()) 
            {
                return false;
            }
            return this == (BDict)obj;
        }
        public BDict()
        {
            this._childs = new Dictionary<BString, BaseType>();
        }
        /// <summary>
        /// Adds a child to the dictionary, don't use the base BaseType
        /// </summary>
        /// <param name="Key">Must be a valid string, no need to add BString
        /// conversion after.</param>
        /// <param name="bobject">May be any object deriving from BaseType</param>
        public void AddChild(string Key, BaseType bobject)
        {
            this.AddChild(new BString(Key), bobject);
        }
        /// <param name="Key">The BString version of the key</param>
        public void AddChild(BString Key, BaseType bobject)
        {
            // Dictionary.Add throws ArgumentException on a duplicate key. Keys with equal bytes
            // count as duplicates through BString's Equals and GetHashCode.
            this._childs.Add(Key, bobject);
        }
        /// <summary>
        /// Removes a child from the dictionary if it can match the string
        /// </summary>
        /// <param name="Key">The string to match</param>
        public void RemoveChild(string Key)
        {
            this.RemoveChild(new BString(Key));
        }
        /// <summary>
        /// Removes a child from the dictionary if it can match the BString
        /// </summary>
        /// <param name="Key">The BString to match</param>
        public void RemoveChild(BString Key)
        {
            // Removing a key that is not present does nothing.
            this._childs.Remove(Key);
        }
        /// <summary>
        /// Returns the value of the dictionary. To access any element, use
        /// BDictionary.Value[*Element Name*]
        /// </summary>
        public Dictionary<BString, BaseType> Value
        {
            get
            {
                // This is the live dictionary, so changes made through it change this object.
                return this._childs;
            }
        }
        /// <summary>
        /// Returns the Encoded form of the dictionary
        /// </summary>
        /// <returns></returns>
        public override string Encode()
        {
            string returner = "d";
            // Pairs are written in the dictionary's enumeration order; no sorting is done here.
            foreach (var item in this._childs)
            {
                returner += item.Key.Encode();
                returner += item.Value.Encode();
            }
            returner += "e";
            return returner;
        }
        /// <summary>
        /// Returns elements in dictionary
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Gives the entry count, not the contents. A dict with 3 entries returns "3".
            return this._childs.Count.ToString(BaseType.GlobalizationCultureInfo);
        }
    }
}
