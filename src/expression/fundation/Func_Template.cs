/*
 * Returns its single argument atom unevaluated, so the caller gets the expression itself instead
 * of its value.
 */
namespace expression.fundation
{
    public class Func_Template : FunctionOperator
    {
		public Func_Template() : base(1) { }

        public override ExpressionAtom newThisAtom(string name)
        {
            Func_Template func = new Func_Template();
            func.name = name;
            return func;
        }
        
        public override bool isBad()
        {
            return argument == null || base.isBad();
        }

        public override object getValue(ExpressionBuilder exb)
        {
            // When the list does not hold exactly one part, the bracket node itself is returned.
            return argument.childCount() == 1 ? argument.getChild(0) : argument;
        }
    }
}
