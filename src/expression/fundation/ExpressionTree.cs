/*
 * Pairs a parsed root atom with the builder it came from and evaluates it on demand. getValue
 * first resets the builder's block counter, then runs the root and unwraps a return marker into
 * its value.
 */
using System.Collections.Generic;

namespace expression.fundation
{
    public class ExpressionTree
    {
        ExpressionBuilder exprCache;
        ExpressionAtom exprRoot;

        /// <summary>
        /// A constant tree with no builder, so evaluation passes null as the builder.
        /// </summary>
        public ExpressionTree(object result) { exprRoot = new ConstValueAtom(result); }
        public ExpressionTree(ExpressionBuilder cache, ExpressionAtom atom) { exprCache = cache; exprRoot = atom; }

        public ExpressionBuilder Builder { get { return exprCache; } }

        public object getValue()
        {
            // Clears the block depth and any pending names left from an earlier evaluation.
            if (exprCache != null) { exprCache.resetAutoRelease(); }

            object ret = exprRoot.getValue(exprCache);

            if (ret == VoidType.ReturnValue) { return ((VoidType)ret).Result; }

            return ret;
        }

        public string formatExpression() { return exprRoot != null ? exprRoot.formatString() : string.Empty; }

        /// <summary>使用此表达式的变量名，并保存到indexer中</summary>
        public void getVariables(ICollection<string> indexer) {
			if (exprRoot != null && indexer != null)
            {
				exprRoot.getVariables(indexer);
			}
		}

        // The builder under the name callers use.
        public ExpressionBuilder self { get { return Builder; } }
    }
}
