/*
 * Handles named arguments, each a key: value pair, by passing the evaluated colon node to the key
 * atom's evaluate with isdeclare false.
 */
using System;

namespace expression.fundation
{
    public class Func_Alloc : FunctionOperator
    {
        public Func_Alloc() : base(true) { }

        public override ExpressionAtom newThisAtom(string name)
        {
            Func_Alloc func = new Func_Alloc();
            func.name = name;
            return func;
        }

        public override object getValue(ExpressionBuilder exb)
        {
            if (argument != null)
            {
                for (int i = 0; i < argument.childCount(); i++)
                {
                    ColonOperator colon = argument.getChild(i) as ColonOperator;
                    // Parts that are not colon nodes are skipped rather than rejected.
                    if (colon == null) { continue; }
                    object val = colon.getValue(exb);
                    if (!colon.getKeyAtom().evaluate(exb, val, false))
                    {
                        // Atoms that keep the base evaluate always return false, so such keys
                        // raise this error.
                        throw new Exception(colon.getKeyAtom().formatString() + "cannot be evaluated.");
                    }
                }
            }
            return VoidType.VoidValue;
        }
    }
}
