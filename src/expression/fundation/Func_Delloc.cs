/*
 * Removes variables: with no argument list it empties the builder's store, and otherwise it calls
 * freeValue on each listed part.
 */
namespace expression.fundation
{
    /// <summary>
    /// delloc([var1, var2, ... varN])
    /// 删除所有声明的变量或指定列表的变量
    /// </summary>
    public class Func_Delloc : FunctionOperator
    {
		public Func_Delloc() : base(-1) { }

        public override ExpressionAtom newThisAtom(string name)
        {
            Func_Delloc func = new Func_Delloc();
            func.name = name;
            return func;
        }

        public override object getValue(ExpressionBuilder exb)
        {
            // Only a call without parentheses clears everything; "delloc()" has a list with zero
            // parts and frees nothing.
            if (argument == null) { exb.clearDeclare(); }
            else
            {
                for (int i = 0; i < argument.childCount(); i++)
                {
                    ExpressionAtom expr = argument.getChild(i);
                    // The base freeValue does nothing, so the effect depends on the part's own
                    // override.
                    if (expr != null) { expr.freeValue(exb); }
                }
            }
            return VoidType.VoidValue;
        }
    }
}
