/*
 * Filters values of any type by evaluating an expression tree, built from source text or from a
 * single atom, and casting the result to bool. The candidate is visible to the expression under
 * the name filter_target for the length of one evaluation.
 */
using expression.fundation;
using expression.fundation.tools;


public class ExpressionFilter<T> : Filter<T>
{
    private ExpressionBuilder mBuilder;
    private ExpressionTree et;

    public ExpressionFilter(ExpressionBuilder builder, string expr)
    {
        if (builder == null)
        {
            // A null builder is replaced by a fresh one here, as in the atom constructor below.
            mBuilder = new ExpressionBuilder(3);
        }
        else
        {
            mBuilder = builder;
        }
        et =  mBuilder.buildExpressionTree(expr);
    }

    public ExpressionFilter(ExpressionBuilder builder, ExpressionAtom atom)
    {
        if (builder == null)
        {
            mBuilder = new ExpressionBuilder(3);
        }
        else
        {
            mBuilder = builder;
        }
        et =  new ExpressionTree(mBuilder, atom);
    }

    public override bool FilterTarget(T t)
    {
        // Without a tree every value is rejected.
        if (et == null)
        {
            return false;
        }
        // The builder can come from the caller, so filter_target is bound only around getValue and
        // removed again afterwards.
        mBuilder.declare("filter_target", t);
        bool result= Logic.castBool(et.getValue());
        mBuilder.notDeclare("filter_target");
        return result;
    }
}
