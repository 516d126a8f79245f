using System;

namespace TELLETIA.Micro.Data
{
    /// <summary>
    /// Attribute used to basic user editing of properties via reflection
    /// </summary>
    public class UserEditable : System.Attribute
    {
        private string iName;

        /// <summary>
        /// Read-only after construction; the attribute has no setters.
        /// </summary>
        private bool iEditable;

        /// <summary>
        /// Localisation string representing display name of the property
        /// </summary>
        public string Name
        {
            get
            {
                return iName;
            }
        }

        /// <summary>
        /// Boolean indicating if this property can be edited
        /// </summary>
        public bool Editable
        {
            get
            {
                return iEditable;
            }
        }

        private bool iIsClass;

        private bool iIsArray;

        /// <summary>
        /// Gets a boolean indicating if this property is a class object or not
        /// </summary>
        /// <returns></returns>
        public bool IsClass()
        {
            return iIsClass;
        }

        /// <summary>
        /// Gets a boolean indicating if this property is an array
        /// </summary>
        /// <returns></returns>
        public bool IsArray()
        {
            return iIsArray;
        }

        /// <summary>
        /// Constructs attribute
        /// </summary>
        /// <param name="name">Sting used to localise the Name</param>
        /// <param name="editable">Boolean indicating if this is editable</param>
        public UserEditable(string name, bool editable)
        {
            // The two-argument form marks the property as a plain value, neither class nor array.
            iIsClass = false;
            iIsArray = false;

            iName = name;
            iEditable = editable;
        }

        /// <summary>
        /// Constructs attribute
        /// </summary>
        /// <param name="name">Sting used to localise the Name</param>
        /// <param name="editable">Boolean indicating if this is editable</param>
        /// <param name="isClass">Boolean indicating if this is a class or not</param>
        public UserEditable(string name, bool editable, bool isClass)
        {
            // The three-argument form always sets array to false.
            iIsClass = isClass;
            iIsArray = false;

            iName = name;
            iEditable = editable;
        }

        /// <summary>
        /// Constructs attribute
        /// </summary>
        /// <param name="name">Sting used to localise the Name</param>
        /// <param name="editable">Boolean indicating if this is editable</param>
        /// <param name="isClass">Boolean indicating if this is a class or not</param>
        /// <param name="IsArray">Boolean indicating whether this object is an array or not</param>
        public UserEditable(string name, bool editable, bool isClass, bool IsArray)
        {
            iIsClass = isClass;
            iIsArray = IsArray;

            iName = name;
            iEditable = editable;
        }

    }
}
