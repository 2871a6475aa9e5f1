using System;

namespace expression.fundation.tools
{
    /// <summary>
    /// Truth and equality of expression values.
    /// </summary>
    public static class Logic
    {
        /// <summary>
        /// null, false, a zero number, an empty text, "false" and "0" are false; every other
        /// value is true.
        /// </summary>
        public static bool castBool(object value)
        {
            if (value == null || value is VoidType) { return false; }
            if (value is bool) { return (bool)value; }
            Numberic n = new Numberic();
            if (n.tryNumberic(value)) { return n.getDouble() != 0.0; }
            string s = value as string;
            if (s != null)
            {
                bool b;
                if (bool.TryParse(s, out b)) { return b; }
                object num = Numberic.tryParse(s);
                if (num != null) { return castBool(num); }
                return s.Length > 0;
            }
            return true;
        }

        /// <summary>
        /// Two numbers are equal by value whatever their kind (1 == 1.0); other values by Equals.
        /// </summary>
        public static bool ifEquals(object lhs, object rhs)
        {
            if (lhs == null || rhs == null) { return lhs == rhs; }
            Numberic l = new Numberic(), r = new Numberic();
            if (l.tryNumberic(lhs) && r.tryNumberic(rhs))
            {
                if (l.getDT() <= Numberic.DT.DT_long && r.getDT() <= Numberic.DT.DT_long) { return l.getLong() == r.getLong(); }
                return l.getDouble() == r.getDouble();
            }
            return lhs.Equals(rhs);
        }
    }
}
