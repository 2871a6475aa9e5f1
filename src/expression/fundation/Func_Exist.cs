/*
 * Checks whether every listed name is declared in the builder or in its external pool, and returns
 * a bool.
 */
namespace expression.fundation
{
    public class Func_Exist : FunctionOperator
    {
		public Func_Exist() : base(-1) { }

        public override ExpressionAtom newThisAtom(string name)
        {
            Func_Exist func = new Func_Exist();
            func.name = name;
            return func;
        }

        public override bool isBad()
        {
            if (base.isBad()) { return true; }
            if (argument != null)
            {
                for (int i=0;i<argument.childCount();i++)
                {
                    ExpressionAtom expr = argument.getChild(i);
                    // Each part must have id 65535; any other part fails the build.
                    if (expr != null && expr.getId() != (65535)) { return true; }
                }
            }
            return false;
        }

        public override object getValue(ExpressionBuilder exb)
        {
            for (int i = 0; i < argument.childCount(); i++)
            {
                ExpressionAtom expr = argument.getChild(i);
                // The part's formatted text is the name looked up. The first missing name gives
                // false, and an empty list gives true.
                if (expr != null && !exb.isDeclared(expr.formatString()))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
