/*
 * Wraps its result in the shared return marker so that loops and trees can stop on it and unwrap
 * it.
 */
namespace expression.fundation
{
    /// <summary>
    /// return(val)
    /// </summary>
    public class Func_Return : FunctionOperator
    {
		public Func_Return() : base(-1) { }

        public override ExpressionAtom newThisAtom(string name)
        {
            Func_Return func = new Func_Return();
            func.name = name;
            return func;
        }

        public override object getValue(ExpressionBuilder exb)
        {
            // With no argument the marker carries null.
            if (argsCount() == 0) { return VoidType.Return(null); }
            object ret = null;
            for (int i = 0; i < argsCount(); i++)
            {
                object val = getArgValue(i, exb);
                // A nested return marker is unwrapped and void-type values are ignored, so
                // "return(1, 2)" carries 2.
                if (val == VoidType.ReturnValue) { val = VoidType.ReturnValue.Result; }
                if (!(val is VoidType)) { ret = val; }
            }
            return VoidType.Return(ret);
        }
    }
}
