/*
 * Leaf atom that carries a fixed object: getValue returns it unchanged, it reports no variables,
 * takes no children and is never bad, and newThisAtom makes a renamed copy that shares the same
 * stored object.
 */
using System.Collections;
using System.Collections.Generic;

namespace expression.fundation
{
    /// <summary>
    /// 常量TOKEN
    /// </summary>
    public class ConstValueAtom : ExpressionAtom
    {
        /// <summary>
        /// 值
        /// </summary>
        private object v;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="_constValue"></param>
        public ConstValueAtom(object _constValue) : base(0xFFFF)
        {
            // The value is kept exactly as given, null included; neither this constructor nor
            // getValue converts it.
            v = _constValue;
        }
        /// <summary>
        /// Returning true lets this leaf sit under a parent operator, while receiveChild,
        /// enableAppendChild and appendChild refuse any child of its own.
        /// </summary>
        public override bool enableParent()
        {
            return true;
        }

        public override void getVariables(ICollection<string> in_var)
        {
        }

        public override bool receiveChild(ExpressionAtom child)
        {
            return false;
        }

        public override ExpressionAtom newThisAtom(string _name)
        {
            ConstValueAtom b = new ConstValueAtom(v);
            b.name = _name;
            return b;
        }

        public override object getValue(ExpressionBuilder builder)
        {
            return v;
        }

        public override bool isBad()
        {
            return false;
        }

        public override bool enableAppendChild(ExpressionAtom child, bool left)
        {
            return false;
        }

        public override ExpressionAtom appendChild(ExpressionAtom newChild, bool left)
        {
            return null;
        }
    }
}
