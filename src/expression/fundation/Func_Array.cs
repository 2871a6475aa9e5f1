/*
 * Builds an object array from any number of positional arguments, evaluated from left to right.
 */
namespace expression.fundation
{
    public class Func_Array : FunctionOperator
    {
        public Func_Array() : base(-1) { }

        public override ExpressionAtom newThisAtom(string name)
        {
            Func_Array func = new Func_Array();
            func.name = name;
            return func;
        }

        public override object getValue(ExpressionBuilder exb)
        {
            object[] array = new object[argsCount()];
            for(int i = 0; i < array.Length; i++)
            {
                ExpressionAtom expr = getArg(i);
                // A null part, as from "array(,1)", leaves a null slot, and the length still
                // counts it.
                if (expr != null) { array[i] = expr.getValue(exb); }
            }
            return array;
        }
    }
}
