/*
 * Provides four lazily created marker objects (void, return, continue and break) that other nodes
 * compare by reference to steer loops and function results. Return stores its value on the single
 * shared return instance, so Result reports the value from the most recent Return call.
 */
namespace expression.fundation
{
    public class VoidType
    {
        string voidName;
        object returnValue;

        static VoidType vtvoid = null;
        static VoidType vtreturn = null;
        static VoidType vtcontinue = null;
        static VoidType vtbreak = null;

        VoidType(string name) { voidName = name; }
        public object Result { get { return returnValue; } }
        public string formatString() { return voidName; }
        /// <summary>
        /// Empty text keeps markers invisible when they are converted to a string; formatString
        /// gives the name instead.
        /// </summary>
        public override string ToString() { return string.Empty; }

        #region Singleton
        public static VoidType VoidValue { get { if (vtvoid == null) { vtvoid = new VoidType("void"); } return vtvoid; } }
        public static VoidType ReturnValue { get { if (vtreturn == null) { vtreturn = new VoidType("return"); } return vtreturn; } }
        public static VoidType Return(object val) { VoidType vt = ReturnValue; vt.returnValue = val; return vt; }
        public static VoidType ContinueValue { get { if (vtcontinue == null) { vtcontinue = new VoidType("continue"); } return vtcontinue; } }
        public static VoidType BreakValue { get { if (vtbreak == null) { vtbreak = new VoidType("break"); } return vtbreak; } }
        /// <summary>
        /// unknow and void_end are aliases for the void and return markers.
        /// </summary>
        public static VoidType unknow { get { return VoidValue; } }
        public static VoidType void_end { get { return ReturnValue; } }
        #endregion
    }
}
