using System.Text;

namespace expression.fundation.tools
{
    /// <summary>
    /// Small helpers shared by the expression atoms.
    /// </summary>
    public static class FundationTool
    {
        /// <summary>
        /// Joins the text of the objects with the separator; with skipNull a null object is left
        /// out, otherwise it counts as empty text.
        /// </summary>
        public static string LinkObjects(string separator, bool skipNull, params object[] objects)
        {
            StringBuilder sb = new StringBuilder();
            bool first = true;
            for (int i = 0; objects != null && i < objects.Length; i++)
            {
                object o = objects[i];
                if (o == null && skipNull) { continue; }
                if (!first) { sb.Append(separator); }
                first = false;
                if (o != null) { sb.Append(o is ExpressionAtom ? (o as ExpressionAtom).formatString() : o.ToString()); }
            }
            return sb.ToString();
        }

        /// <summary>The wider of two number kinds.</summary>
        public static Numberic.DT max(Numberic.DT a, Numberic.DT b)
        {
            return a >= b ? a : b;
        }
    }
}
