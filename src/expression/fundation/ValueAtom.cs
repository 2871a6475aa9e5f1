/*
 * Leaf atom for a name in an expression. Quoted text, or anything Numberic.tryParse accepts,
 * becomes a constant. Any other name is a variable: getValue reads it through the
 * ExpressionBuilder, evaluate declares it there and freeValue removes it.
 */
using System.Collections.Generic;
using expression.fundation.tools;

namespace expression.fundation
{
    /// <summary>
    /// 变量TOKEN
    /// </summary>
    public class ValueAtom : ExpressionAtom
    {
        /// <summary>
        /// 常量值
        /// </summary>
        private object constValue;

        /// <summary>
        /// 是否为常量
        /// </summary>
        private bool isConst;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ValueAtom()
            : base(0xFFFF)
        {

        }

        /// <summary>
        /// 获取是否常量
        /// </summary>
        public bool isInstance
        {
            get { return isConst; }
        }

        public override bool enableParent()
        {
            return true;
        }


        public override void getVariables(ICollection<string> in_var)
        {
            if (!isConst)
            {
                in_var.Add(name);
            }
        }

        /// <summary>
        /// Constants cannot be bound and return false. If the builder already holds an
        /// ExpressionAtom under this name, the binding is forwarded to that atom; otherwise the
        /// value is declared under the name and true is returned.
        /// </summary>
        public override bool evaluate(ExpressionBuilder builder, object value, bool success)
        {
            if (isConst) return false;
            object valueInBuilder = builder.getVarDefine(name);

            if (valueInBuilder is ExpressionAtom)
                return (valueInBuilder as ExpressionAtom).evaluate(builder,value,success);

            builder.declare(name, value, success);
            return true;
        }

        public override void freeValue(ExpressionBuilder builder)
        {
            builder.notDeclare(name);
        }

        public override bool receiveChild(ExpressionAtom child)
        {
            return false;
        }

        public override ExpressionAtom newThisAtom(string _name)
        {
            ValueAtom va = new ValueAtom();
            va.name = _name;
            int len = _name.Length;
            // An empty name fails here with IndexOutOfRangeException.
            if (_name[0] == '\"')
            {
                va.isConst = true;
                // Strips the opening quote and a closing one if present. "abc" (length 5) gives
                // abc, the unterminated "abc also gives abc, and a lone " gives the empty string.
                va.constValue = _name.Substring(1, (len <= 1 || _name[len - 1] != '\"')?(len-1):(len-2));
            }
            else
            {
                va.constValue = Numberic.tryParse(_name);
            }
            // Overrides the earlier flag: any non-null result, quoted text or parsed number, marks
            // the atom as a constant.
            va.isConst = (va.constValue != null);
            return va;
        }

        public override object getValue(ExpressionBuilder builder)
        {
            if (!isConst)
            {
                return builder.getVarValue(name);
            }
            else
            {
                return constValue;
            }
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
