/*
 * Plain data holders for a table schema: a massTable holds a name and an ordered list of massField
 * entries, and each field pairs a name with a massType and a massFieldProperties set of flags.
 */
using System;
using System.Collections.Generic;

namespace MassSHARD.Model
{
    public class massFieldProperties
    {
        public bool Indexed = false;
        public bool Auto = false;
        public bool Search = false;
        public bool Primary = false;

        public massFieldProperties()
        {

        }
    }

    public class massField
    {
        public massFieldProperties Properties;
        public massType Typing;
        public String Name;

        public massField(massFieldProperties p, massType t, String n)
        {
            Properties = p;
            Typing = t;
            Name = n;
        }
    }

    public class massTable
    {
        public List<massField> Fields;
        public String Name;

        /// <summary>
        /// Keeps the given list by reference, so later additions to that list also appear in
        /// Fields.
        /// </summary>
        public massTable( String n, List < massField > f )
        {
            Name = n;
            Fields = f;
        }
    }
}
