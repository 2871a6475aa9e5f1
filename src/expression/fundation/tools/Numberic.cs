using System;
using System.Globalization;

namespace expression.fundation.tools
{
    /// <summary>
    /// Reads an expression value as a number and keeps its kind, so that operators can work in
    /// the wider kind of their two operands.
    /// </summary>
    public class Numberic
    {
        /// <summary>Number kinds, narrowest first.</summary>
        public enum DT
        {
            DT_integer,
            DT_long,
            DT_float,
            DT_double,
        }

        DT dt;
        long lv;
        double dv;

        public DT getDT() { return dt; }

        /// <summary>
        /// Takes a boxed number (or an enum value, or the game's masked MyInt/MyFloat that callers
        /// declare, as an artifact's level); false for anything else, text included.
        /// </summary>
        public bool tryNumberic(object value)
        {
            if (value == null) { return false; }
            if (value is MyInt) { value = (int)(MyInt)value; }
            if (value is MyFloat) { value = (float)(MyFloat)value; }
            if (value is Enum) { value = Convert.ToInt64(value); }
            switch (Type.GetTypeCode(value.GetType()))
            {
                case TypeCode.SByte:
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                    dt = DT.DT_integer; lv = Convert.ToInt64(value); dv = lv; return true;
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                    dt = DT.DT_long; lv = Convert.ToInt64(value); dv = lv; return true;
                case TypeCode.Single:
                    dt = DT.DT_float; dv = (float)value; lv = (long)dv; return true;
                case TypeCode.Double:
                case TypeCode.Decimal:
                    dt = DT.DT_double; dv = Convert.ToDouble(value); lv = (long)dv; return true;
            }
            return false;
        }

        public int getInt() { return (int)lv; }
        public long getLong() { return lv; }
        public float getFloat() { return (float)dv; }
        public double getDouble() { return dv; }

        /// <summary>The number, boxed in its own kind.</summary>
        public object getValue()
        {
            switch (dt)
            {
                case DT.DT_integer: return (int)lv;
                case DT.DT_long: return lv;
                case DT.DT_float: return (float)dv;
                default: return dv;
            }
        }

        /// <summary>The negated number, boxed in its own kind.</summary>
        public object getNigativeValue()
        {
            switch (dt)
            {
                case DT.DT_integer: return -(int)lv;
                case DT.DT_long: return -lv;
                case DT.DT_float: return -(float)dv;
                default: return -dv;
            }
        }

        /// <summary>
        /// Turns a literal into a number: "12" an int, a value past int a long, "2.5f" a float,
        /// "12L" a long, "2.5" a double. Anything that does not start with a digit (or a point
        /// and a digit) is not a number, and gives null.
        /// </summary>
        public static object tryParse(string text)
        {
            if (string.IsNullOrEmpty(text)) { return null; }
            char c = text[0];
            if (!char.IsDigit(c) && !(c == '.' && text.Length > 1 && char.IsDigit(text[1]))) { return null; }
            char last = text[text.Length - 1];
            string body = text;
            if (last == 'f' || last == 'F' || last == 'l' || last == 'L' || last == 'd' || last == 'D') { body = text.Substring(0, text.Length - 1); }
            int i; long l; float f; double d;
            if (last == 'f' || last == 'F')
            {
                if (float.TryParse(body, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) { return f; }
                return null;
            }
            if (last == 'l' || last == 'L')
            {
                if (long.TryParse(body, NumberStyles.Integer, CultureInfo.InvariantCulture, out l)) { return l; }
                return null;
            }
            if (body.Length > 2 && body[0] == '0' && (body[1] == 'x' || body[1] == 'X'))
            {
                if (long.TryParse(body.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out l)) { return l <= int.MaxValue ? (object)(int)l : l; }
                return null;
            }
            if (body == text && int.TryParse(body, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) { return i; }
            if (body == text && long.TryParse(body, NumberStyles.Integer, CultureInfo.InvariantCulture, out l)) { return l; }
            if (double.TryParse(body, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) { return d; }
            return null;
        }

        static bool read(object value, Numberic n)
        {
            if (value is string) { value = tryParse(((string)value).Trim()); }
            return n.tryNumberic(value);
        }

        /// <summary>Reads a number, or numeric text, as int; false when it is neither.</summary>
        public static bool getInt(object value, out int result)
        {
            Numberic n = new Numberic();
            bool ok = read(value, n);
            result = ok ? n.getInt() : 0;
            return ok;
        }

        public static bool getFloat(object value, out float result)
        {
            Numberic n = new Numberic();
            bool ok = read(value, n);
            result = ok ? n.getFloat() : 0f;
            return ok;
        }

        public static bool getDouble(object value, out double result)
        {
            Numberic n = new Numberic();
            bool ok = read(value, n);
            result = ok ? n.getDouble() : 0.0;
            return ok;
        }
    }
}
