using System.Collections.Generic;

namespace BencodeLibrary.Types
{
    /// <summary>
    /// A class to store Lists, which are in the form l[BType]e
    /// </summary>
    public class BList : BaseType
    {
        /// <summary>
        /// The data, which may be of any type that inherits BaseType
        /// </summary>
        private List<BaseType> _childs;
        /// <summary>
        /// Lists are equal only when every position holds an Equals-equal element, so order
        /// matters. A null operand throws.
        /// </summary>
        public static bool operator ==(BList first, BList second)
        {
            //first check to see if they're the same size
            if (first.Value.Count != (second.Value.Count))
            {
                return false;
            }
            //then go through and test each element individually
            for (int i = 0; i < first.Value.Count; i++)
            {
                // object.Equals uses each element's override, so nested values compare by content.
                if (!(object.Equals(first.Value[i], second.Value[i])))
                {
                    return false;
                }
            }
            //they're the same now :)
            return true;
        }
        public static bool operator !=(BList first, BList second)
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
            if (obj == null || this.GetType() != obj.GetType())
            {
                return false;
            }
            return this == (BList)obj;
        }
        public List<BaseType> Value
        {
            get
            {
                // This is the live list, so changes through it change this object.
                return this._childs;
            }
        }
        public BList()
        {
            this._childs = new List<BaseType>();
        }
        /// <summary>
        /// Adds a child to the list, which may be of any type deriving from BaseType
        /// </summary>
        /// <param name="bobject">The object to add to the list</param>
        public void AddChild(BaseType bobject)
        {
            // Elements keep insertion order, which is the order Encode writes them in.
            this._childs.Add(bobject);
        }
        /// <summary>
        /// Encodes a list as its Bencoded form return (all the elements,
        /// Bencoded, with a 'l' before it and an 'e' after it)
        /// </summary>
        public override string Encode()
        {
            string returner = "l";
            foreach (var item in this._childs)
            {
                // Each child encodes itself, so nested lists and dicts are written recursively
                // between 'l' and 'e'.
                returner += item.Encode();
            }
            returner += "e";
            return returner;
        }
        /// <summary>
        /// Returns the amount of elements in the list
        /// </summary>
        public override string ToString()
        {
            // Gives the element count, not the contents. A list of 2 elements returns "2".
            return this._childs.Count.ToString(BaseType.GlobalizationCultureInfo);
        }
    }
}
