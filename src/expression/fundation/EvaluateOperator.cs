/*
 * Binding operators and key/value pairs. EvaluateOperator and EvaluateWithOperator compute a value
 * and pass it to the left child's evaluate, which for a variable atom declares it in the builder,
 * and then read the left child back. ColonOperator keeps a key on the left and a value on the
 * right for SwitchOperator to inspect.
 */
using System;

namespace expression.fundation
{
    public class EvaluateOperator : BinocularOperators
    {
        public EvaluateOperator()
            : base(4)
        {
        }

        public override ExpressionAtom newThisAtom(string _name)
        {
            EvaluateOperator eo = new EvaluateOperator();
            eo.name = _name;
            return eo;
        }

        /// <summary>
        /// The right side is evaluated first, so when variable x is bound to 2 + 3 the builder
        /// receives 5 before x is read back. A left atom whose evaluate returns false, such as a
        /// constant ValueAtom, raises an exception.
        /// </summary>
        public override object getValue(ExpressionBuilder builder)
        {
            object v = rightChild.getValue(builder);
            if (leftChild.evaluate(builder,v,true))
            {
                return leftChild.getValue(builder);
            }
            else
            {
                throw new Exception(leftChild.formatString() + " cannot be evaluated.");
            }
        }
    }

    public class EvaluateWithOperator : BinocularOperators
    {
        /// <summary>
        /// Every copy made through newThisAtom shares this one wrapped operator, and getValue hands
        /// it new children on each call, so its children come from the most recent evaluation.
        /// </summary>
        BinocularOperators keywords;
        public EvaluateWithOperator(BinocularOperators _with)
            : base((int)operator_set.eval_with)
        {
            keywords = _with;
        }

        public override ExpressionAtom newThisAtom(string in_name)
        {
            EvaluateWithOperator ew = new EvaluateWithOperator(keywords);
            ew.name = in_name;
            return ew;
        }

        public override object getValue(ExpressionBuilder builder)
        {
            keywords.appendChild(leftChild, true);
            keywords.appendChild(rightChild, false);
            object v = keywords.getValue(builder);

            if (leftChild.evaluate(builder, v, true))
            {
                return leftChild.getValue(builder);
            }
            else
            {
                throw new Exception(leftChild.formatString() + " cannot be evaluted.");
            }
        }
    }


    public class ColonOperator : BinocularOperators
    {
        public ColonOperator()
            : base((int)operator_set.colon)
        {
        }

        public override ExpressionAtom newThisAtom(string name)
        {
            ColonOperator co = new ColonOperator();
            co.name = name;
            return co;
        }

        /// <summary>
        /// A pair evaluates to its right side only; the key is read separately through getKey or
        /// getKeyAtom.
        /// </summary>
        public override object getValue(ExpressionBuilder builder)
        {
            return rightChild.getValue(builder);
        }

        public object getKey(ExpressionBuilder builder)
        {
            return leftChild.getValue(builder);
        }

        public ExpressionAtom getKeyAtom()
        {
            return leftChild;
        }

        public ExpressionAtom getValueAtom()
        {
            return rightChild;
        }
    }
}
