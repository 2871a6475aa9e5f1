/*
 * Operator atoms of an expression tree: an always-bad placeholder, a statement sequence,
 * arithmetic, bitwise and shift operators, logical and bitwise negation, comparisons, a
 * conditional, a switch and logic operators. A tree is assembled through enableAppendChild,
 * appendChild, receiveChild and enableParent. isBad reports a missing or bad part, and getValue
 * evaluates the tree by recursing into the children with the same ExpressionBuilder. The numeric
 * operators create their Numberic converters lazily and keep them per atom: tryNumberic loads a
 * value, getDT reports its kind, and the kind FundationTool.max picks from both sides chooses the
 * typed getter and the arithmetic. newThisAtom returns a new atom of the same class and id that
 * carries the given name.
 */
using System;
using System.Collections.Generic;
using expression.fundation.tools;

namespace expression.fundation
{
    /// <summary>
    /// Placeholder atom: it reports no variables, accepts no child, cannot go under a parent,
    /// evaluates to null and is always bad. Composites here that check their children's isBad, such
    /// as SemicolonOperator or AddOperator, therefore report bad while one is present.
    /// </summary>
    public class ReferOperators : ExpressionAtom
    {
        public override void getVariables(ICollection<string> in_var)
        {
        }
        public ReferOperators(int id)
            : base(id)
        {
        }

        public override bool enableParent()
        {
            return false;
        }
        public override bool receiveChild(ExpressionAtom child)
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

        public override bool isBad()
        {
            return true;
        }

        /// <summary>
        /// The copy keeps this atom's id, so this one class can serve several ids.
        /// </summary>
        public override ExpressionAtom newThisAtom(string _name)
        {
            ReferOperators ro = new ReferOperators(getId());
            ro.name = _name;
            return ro;
        }

        public override object getValue(ExpressionBuilder builder)
        {
            return null;
        }
    }

    /// <summary>
    /// Sequence of statements joined by separator atoms that share this id. Finished statements sit
    /// in childs, and the statement still being built sits in lastChild. It moves into childs when
    /// a separator arrives, or before isBad, getValue, atomCount and getIndexValue read the list.
    /// </summary>
    public class SemicolonOperator : ExpressionAtom
    {
        /// <summary>
        /// Statements already closed, in the order they were completed.
        /// </summary>
        private List<ExpressionAtom> childs;
        /// <summary>
        /// Statement currently being built; null when none is pending.
        /// </summary>
        private ExpressionAtom lastChild;

        public SemicolonOperator(int id)
            : base(id)
        {
            childs = new List<ExpressionAtom>();
        }

        /// <summary>
        /// Names come from the stored statements in reverse order and then from the pending one, so
        /// they reach in_var in a different order from the statements.
        /// </summary>
        public override void getVariables(ICollection<string> in_var)
        {
            if (childs != null)
            {
                for (int i = childs.Count - 1; i >= 0; --i)
                {
                    if (childs[i] != null)
                        childs[i].getVariables(in_var);
                }
            }
            if (lastChild != null)
            {
                lastChild.getVariables(in_var);
            }
        }

        public override bool enableParent()
        {
            return true;
        }

        /// <summary>
        /// Only another separator with this same id is accepted.
        /// </summary>
        public override bool receiveChild(ExpressionAtom child)
        {
            return (child.getId() == getId());
        }
        
        /// <summary>
        /// Any atom is accepted on either side; appendChild decides where it goes.
        /// </summary>
        public override bool enableAppendChild(ExpressionAtom child, bool left)
        {
            return true;
        }

        /// <summary>
        /// Left additions go straight into childs. On the right, a further separator closes the
        /// pending statement by moving it into childs and is not stored itself. Any other atom
        /// replaces the pending statement, and the replaced one is returned to the caller.
        /// </summary>
        public override ExpressionAtom appendChild(ExpressionAtom newChild, bool left)
        {
            if (left)
            {
                childs.Add(newChild);
                return null;
            }
            else
            {
                if (newChild.getId() == this.getId())
                {
                    if (lastChild != null)
                    {
                        childs.Add(lastChild);
                        lastChild = null;
                    }
                    return null;
                }
                ExpressionAtom old = lastChild;
                lastChild = newChild;
                return old;
            }
        }

        /// <summary>
        /// The pending statement is flushed first so that it is checked too. The result is true as
        /// soon as one statement is bad, and false for an empty sequence.
        /// </summary>
        public override bool isBad()
        {
            if (lastChild != null)
            {
                childs.Add(lastChild);
                lastChild = null;
            }

            for (int i = 0; i < childs.Count; ++i)
            {
                if (childs[i].isBad()) return true;
            }
            return false;
        }

        public override ExpressionAtom newThisAtom(string in_name)
        {
            SemicolonOperator so = new SemicolonOperator(getId());
            so.name = in_name;
            return so;
        }

        /// <summary>
        /// Runs the statements in order and returns the last value, so for a, b, c the result is
        /// c's value. An empty sequence gives VoidType.unknow. A statement that yields
        /// VoidType.void_end stops the loop, and that marker is returned without running the rest.
        /// </summary>
        public override object getValue(ExpressionBuilder builder)
        {
            if (lastChild != null)
            {
                childs.Add(lastChild);
                lastChild = null;
            }
            object last_value = VoidType.unknow;
            for (int i = 0; i < childs.Count; ++i)
            {
                last_value = childs[i].getValue(builder);
                if (last_value == VoidType.void_end)
                {
                    break;
                }
            }
            return last_value;
        }

        /// <summary>
        /// The count is taken after flushing, so the pending statement is included. getIndexValue
        /// uses the same indexing, and an index outside 0 to atomCount() - 1 throws
        /// ArgumentOutOfRangeException from the List.
        /// </summary>
        public int atomCount()
        {
            if (lastChild != null)
            {
                childs.Add(lastChild);
                lastChild = null;
            }
            return childs.Count;
        }

        public object getIndexValue(int index, ExpressionBuilder builder)
        {
            if (lastChild != null)
            {
                childs.Add(lastChild);
                lastChild = null;
            }
            return childs[index].getValue(builder);
        }

        /// <summary>
        /// Each stored statement is written with a space and this atom's name, one per line; with
        /// name ; and statements a and b this gives a ; then a line break then b ;. Only childs is
        /// read, so a pending lastChild shows up only after one of the flushing methods has run.
        /// </summary>
        public override string formatString()
        {
            string s = string.Empty;
            for (int i = 0; i < childs.Count; ++i)
            {
                if (i > 0) s += "\n";
                ExpressionAtom ea = childs[i];

                s += ea.formatString();

                s += " " + name;
            }
            return s;
        }
    }

    /// <summary>
    /// Plus operator with string joining; its id combines the add and connect flags with bitwise
    /// OR. The unary form returns the right operand's numeric value. The binary form adds when both
    /// sides are numeric and concatenates otherwise.
    /// </summary>
    public class AddOperator : BinocularOperators
    {
        /// <summary>
        /// 左值 数字转换器
        /// </summary>
        private Numberic leftValueNumberic;

        /// <summary>
        /// 右值 数字转换器
        /// </summary>
        private Numberic rightValueNumberic;

        public AddOperator()
            : base((int)operator_set.add | (int)operator_set.connect)
        {
        }

        public override ExpressionAtom newThisAtom(string _name)
        {
            AddOperator ao = new AddOperator();
            ao.name = _name;
            return ao;
        }

        public override object getValue(ExpressionBuilder builder)
        {
            // Each converter is created once per atom and then reused. tryNumberic keeps the last
            // loaded value inside the converter, which is why the two operands need separate
            // instances.
            if (leftValueNumberic == null)
                leftValueNumberic = new Numberic();
            if (rightValueNumberic == null)
                rightValueNumberic = new Numberic();

            // Unary form: the right value must pass tryNumberic, and what is returned is the
            // converted number rather than the raw value.
            if (leftChild == null)
            {
                // 如果没有左值 只保留右判断是否为数字
                object v = rightChild.getValue(builder);
                if (rightValueNumberic.tryNumberic(v))
                    return rightValueNumberic.getValue();
                else throw new Exception("+ required number.");
            }

            // Both operands are evaluated, left first, before any type check.
            object value1 = leftChild.getValue(builder);
            object value2 = rightChild.getValue(builder);

            bool lvig = leftValueNumberic.tryNumberic(value1);
            bool rvig = rightValueNumberic.tryNumberic(value2);
            if (lvig && rvig)
            {
                // The arithmetic follows the kind that FundationTool.max picks from the two getDT
                // results, and both values are read through that kind's getter. For example, if it
                // picks DT_double, 2 and 0.5 are both read as double and give 2.5.
                switch (FundationTool.max(leftValueNumberic.getDT(), rightValueNumberic.getDT()))
                {
                    case Numberic.DT.DT_integer:
                        return leftValueNumberic.getInt() + rightValueNumberic.getInt();
                    case Numberic.DT.DT_float:
                        return leftValueNumberic.getFloat() + rightValueNumberic.getFloat();
                    case Numberic.DT.DT_long:
                        return leftValueNumberic.getLong() + rightValueNumberic.getLong();
                    case Numberic.DT.DT_double:
                        return leftValueNumberic.getDouble() + rightValueNumberic.getDouble();
                    default: throw new Exception("wrong number type.");
                }
            }
            else
            {
                // When either value fails tryNumberic, the non-null values are joined by ToString,
                // left then right. A rejected left x with a right 3 gives x3, a null side is
                // skipped, and only two nulls raise an exception.
                if (value1 != null || value2 != null)
                {
                    string s = string.Empty;
                    if(value1!=null)
                        s = s + value1.ToString();
                    if (value2 != null)
                        s = s + value2.ToString();
                    return s;
                }
                throw new Exception("+ required number");
            }
        }

        /// <summary>
        /// The right operand is required and the left is optional, which fits the unary form; a bad
        /// operand on either side makes this atom bad.
        /// </summary>
        public override bool isBad()
        {
            return (rightChild == null || rightChild.isBad() ||
                (leftChild != null && leftChild.isBad()));
        }

    }

    /// <summary>
    /// Binary minus, or negation when there is no left operand; its id combines the sub and
    /// nagative flags with bitwise OR. Unlike AddOperator it never joins strings, so any
    /// non-numeric operand raises an exception.
    /// </summary>
    public class SubOperator : BinocularOperators
    {
        /// <summary>
        /// 左值 数字转换器
        /// </summary>
        private Numberic leftValueNumberic;

        /// <summary>
        /// 右值 数字转换器
        /// </summary>
        private Numberic rightValueNumberic;

        public SubOperator()
            : base((int)operator_set.sub | (int)operator_set.nagative)
        {
        }

        public override ExpressionAtom newThisAtom(string name)
        {
            SubOperator ao = new SubOperator();
            ao.name = name;
            return ao;
        }

        public override object getValue(ExpressionBuilder builder)
        {
            if (leftValueNumberic == null)
                leftValueNumberic = new Numberic();
            if (rightValueNumberic == null)
                rightValueNumberic = new Numberic();

            // Unary form returns getNigativeValue of the converted right operand.
            if (leftChild == null)
            {
                // 如果没有左值 就按照-的作用来使用
                object v = rightChild.getValue(builder);
                if (rightValueNumberic.tryNumberic(v))
                    return rightValueNumberic.getNigativeValue();
                else throw new Exception("- is not number.");
            }

            object value1 = leftChild.getValue(builder);
            object value2 = rightChild.getValue(builder);

            bool lvig = leftValueNumberic.tryNumberic(value1);
            bool rvig = rightValueNumberic.tryNumberic(value2);
            if (lvig && rvig)
            {
                // Kind selection works as in AddOperator; a kind outside the four cases yields
                // null rather than an exception.
                switch (FundationTool.max(leftValueNumberic.getDT(), rightValueNumberic.getDT()))
                {
                    case Numberic.DT.DT_integer:
                        return leftValueNumberic.getInt() - rightValueNumberic.getInt();
                    case Numberic.DT.DT_float:
                        return leftValueNumberic.getFloat() - rightValueNumberic.getFloat();
                    case Numberic.DT.DT_long:
                        return leftValueNumberic.getLong() - rightValueNumberic.getLong();
                    case Numberic.DT.DT_double:
                        return leftValueNumberic.getDouble() - rightValueNumberic.getDouble();
                    default: return null;
                }
            }
            else
            {
                throw new Exception("- required number");
            }
        }

        /// <summary>
        /// The right operand is required and the left is optional, so both the binary and the unary
        /// form can pass.
        /// </summary>
        public override bool isBad()
        {
            return (rightChild == null || rightChild.isBad() ||
                (leftChild != null && leftChild.isBad()));
        }
    }

    /// <summary>
    /// Multiplication of two numeric operands, using the kind FundationTool.max picks. There is no
    /// unary form, and getValue reads both children without a null check, so both must be set.
    /// </summary>
    public class MulOperator : BinocularOperators
    {
        /// <summary>
        /// 左值 数字转换器
        /// </summary>
        private Numberic leftValueNumberic;

        /// <summary>
        /// 右值 数字转换器
        /// </summary>
        private Numberic rightValueNumberic;

        public MulOperator()
            : base((int)operator_set.mul)
        {
        }

        public override ExpressionAtom newThisAtom(string name)
        {
            MulOperator mo = new MulOperator();
            mo.name = name;
            return mo;
        }

        public override object getValue(ExpressionBuilder builder)
        {
            object value1 = leftChild.getValue(builder);
            object value2 = rightChild.getValue(builder);

            if (leftValueNumberic == null)
                leftValueNumberic = new Numberic();
            if (rightValueNumberic == null)
                rightValueNumberic = new Numberic();

            bool lvig = leftValueNumberic.tryNumberic(value1);
            bool rvig = rightValueNumberic.tryNumberic(value2);
            // A non-numeric operand raises an exception; there is no string fallback as in
            // AddOperator.
            if (lvig && rvig)
            {
                switch (FundationTool.max(leftValueNumberic.getDT(), rightValueNumberic.getDT()))
                {
                    case Numberic.DT.DT_integer:
                        return leftValueNumberic.getInt() * rightValueNumberic.getInt();
                    case Numberic.DT.DT_float:
                        return leftValueNumberic.getFloat() * rightValueNumberic.getFloat();
                    case Numberic.DT.DT_long:
                        return leftValueNumberic.getLong() * rightValueNumberic.getLong();
                    case Numberic.DT.DT_double:
                        return leftValueNumberic.getDouble() * rightValueNumberic.getDouble();
                    default: return null;
                }
            }
            else
            {
                throw new Exception("* required number");
            }
        }
    }

    /// <summary>
    /// Bitwise AND on integer readings of the operands.
    /// </summary>
    public class AndBitOperator : BinocularOperators
    {
        /// <summary>
        /// 左值 数字转换器
        /// </summary>
        private Numberic leftValueNumberic;

        /// <summary>
        /// 右值 数字转换器
        /// </summary>
        private Numberic rightValueNumberic;
       
        public AndBitOperator()
            : base((int)operator_set.AND_BIT)
        {
        }

        public override ExpressionAtom newThisAtom(string in_name)
        {
            AndBitOperator abo = new AndBitOperator();
            abo.name = in_name;
            return abo;
        }
        public override object getValue(ExpressionBuilder builder)
        {
            object value1 = leftChild.getValue(builder);
            object value2 = rightChild.getValue(builder);

            if (leftValueNumberic == null)
                leftValueNumberic = new Numberic();
            if (rightValueNumberic == null)
                rightValueNumberic = new Numberic();

            bool lvig = leftValueNumberic.tryNumberic(value1);
            bool rvig = rightValueNumberic.tryNumberic(value2);
            if (lvig && rvig)
            {
                // DT_integer and DT_float are read through getInt and give an int, while DT_long
                // and DT_double are read through getLong and give a long. For example, 6 and 3
                // read as integers give 2.
                switch (FundationTool.max(leftValueNumberic.getDT(), rightValueNumberic.getDT()))
                {
                    case Numberic.DT.DT_integer:
                    case Numberic.DT.DT_float:
                        return leftValueNumberic.getInt() & rightValueNumberic.getInt();
                    case Numberic.DT.DT_long:
                    case Numberic.DT.DT_double:
                        return leftValueNumberic.getLong() & rightValueNumberic.getLong();
                    default: return null;
                }
            }
            else
            {
                throw new Exception("* required number");
            }
        }
    }

    /// <summary>
    /// Bitwise OR with the same kind mapping as AndBitOperator, so 6 and 3 read as integers give 7;
    /// the exception text uses this atom's name.
    /// </summary>
    public class OrBitOperator : BinocularOperators
    {
        /// <summary>
        /// 左值 数字转换器
        /// </summary>
        private Numberic leftValueNumberic;

        /// <summary>
        /// 右值 数字转换器
        /// </summary>
        private Numberic rightValueNumberic;

        public OrBitOperator()
            : base((int)operator_set.OR_BIT)
        {
        }

        public override ExpressionAtom newThisAtom(string _name)
        {
            OrBitOperator obo = new OrBitOperator();
            obo.name = _name;
            return obo;
        }

        public override object getValue(ExpressionBuilder builder)
        {
            object value1 = leftChild.getValue(builder);
            object value2 = rightChild.getValue(builder);

            if (leftValueNumberic == null)
                leftValueNumberic = new Numberic();
            if (rightValueNumberic == null)
                rightValueNumberic = new Numberic();

            bool lvig = leftValueNumberic.tryNumberic(value1);
            bool rvig = rightValueNumberic.tryNumberic(value2);
            if (lvig && rvig)
            {
                switch (FundationTool.max(leftValueNumberic.getDT(), rightValueNumberic.getDT()))
                {
                    case Numberic.DT.DT_integer:
                    case Numberic.DT.DT_float:
                        return leftValueNumberic.getInt() | rightValueNumberic.getInt();
                    case Numberic.DT.DT_long:
                    case Numberic.DT.DT_double:
                        return leftValueNumberic.getLong() | rightValueNumberic.getLong();
                    default: return null;
                }
            }
            else
            {
                throw new Exception(name + " required number");
            }
        }
    }

    /// <summary>
    /// Shift operator. The left field, fixed at construction, picks &lt;&lt; or &gt;&gt;, and
    /// newThisAtom carries it over to the copy.
    /// </summary>
    public class MoveBitOperator : BinocularOperators
    {
        private bool left;
        private Numberic leftValueNumberic;
        private Numberic rightValueNumberic;

        public MoveBitOperator(bool left)
            : base((int)operator_set.MOVE_BIT)
        {
            this.left = left;
        }

        public override ExpressionAtom newThisAtom(string _name)
        {
            MoveBitOperator obo = new MoveBitOperator(this.left);
            obo.name = _name;
            return obo;
        }

        public override object getValue(ExpressionBuilder builder)
        {
            object value1 = leftChild.getValue(builder);
            object value2 = rightChild.getValue(builder);

            if (leftValueNumberic == null)
                leftValueNumberic = new Numberic();
            if (rightValueNumberic == null)
                rightValueNumberic = new Numberic();

            bool lvig = leftValueNumberic.tryNumberic(value1);
            bool rvig = rightValueNumberic.tryNumberic(value2);
            if (lvig && rvig)
            {
                // Only the left operand's kind decides between a 32-bit and a 64-bit shift, and
                // the count is always read with getInt. C# masks the count to 5 bits for int and 6
                // bits for long, so 1 << 33 on an int gives 2. On these signed types, >> keeps the
                // sign bit.
                switch (leftValueNumberic.getDT())
                {
                    case Numberic.DT.DT_integer:
                    case Numberic.DT.DT_float:
                        if (left)
                            return leftValueNumberic.getInt() << rightValueNumberic.getInt();
                        else
                            return leftValueNumberic.getInt() >> rightValueNumberic.getInt();
                    case Numberic.DT.DT_long:
                    case Numberic.DT.DT_double:
                        if (left)
                            return leftValueNumberic.getLong() << rightValueNumberic.getInt();
                        else
                            return leftValueNumberic.getLong() >> rightValueNumberic.getInt();
                    default: return null;
                }
            }
            else
            {
                throw new Exception(name + " required number");
            }
        }
    }

    /// <summary>
    /// Division of two numeric operands, using the kind FundationTool.max picks.
    /// </summary>
    public class DivOperator : BinocularOperators
    {
        /// <summary>
        /// 左值 数字转换器
        /// </summary>
        private Numberic leftValueNumberic;

        /// <summary>
        /// 右值 数字转换器
        /// </summary>
        private Numberic rightValueNumberic;

        public DivOperator()
            : base((int)operator_set.div)
        {
        }

        public override ExpressionAtom newThisAtom(string name)
        {
            DivOperator mo = new DivOperator();
            mo.name = name;
            return mo;
        }

        public override object getValue(ExpressionBuilder builder)
        {
            object value1 = leftChild.getValue(builder);
            object value2 = rightChild.getValue(builder);

            if (leftValueNumberic == null)
                leftValueNumberic = new Numberic();
            if (rightValueNumberic == null)
                rightValueNumberic = new Numberic();

            bool lvig = leftValueNumberic.tryNumberic(value1);
            bool rvig = rightValueNumberic.tryNumberic(value2);
            if (lvig && rvig)
            {
                // Integer and long division truncate toward zero, so 7 / 2 gives 3 and -7 / 2
                // gives -3, and a zero divisor throws DivideByZeroException. The float and double
                // cases give infinity or NaN instead.
                switch (FundationTool.max(leftValueNumberic.getDT(), rightValueNumberic.getDT()))
                {
                    case Numberic.DT.DT_integer:
                        return leftValueNumberic.getInt() / rightValueNumberic.getInt();
                    case Numberic.DT.DT_float:
                        return leftValueNumberic.getFloat() / rightValueNumberic.getFloat();
                    case Numberic.DT.DT_long:
                        return leftValueNumberic.getLong() / rightValueNumberic.getLong();
                    case Numberic.DT.DT_double:
                        return leftValueNumberic.getDouble() / rightValueNumberic.getDouble();
                    default: return null;
                }
            }
            else
            {
                throw new Exception("/ required number");
            }
        }
    }

    /// <summary>
    /// Remainder of two numeric operands.
    /// </summary>
    public class ModOperator : BinocularOperators
    {
        /// <summary>
        /// 左值 数字转换器
        /// </summary>
        private Numberic leftValueNumberic;

        /// <summary>
        /// 右值 数字转换器
        /// </summary>
        private Numberic rightValueNumberic;

        public ModOperator()
            : base((int)operator_set.mod)
        {
        }

        public override ExpressionAtom newThisAtom(string name)
        {
            ModOperator mo = new ModOperator();
            mo.name = name;
            return mo;
        }

        public override object getValue(ExpressionBuilder builder)
        {
            object value1 = leftChild.getValue(builder);
            object value2 = rightChild.getValue(builder);

            if (leftValueNumberic == null)
                leftValueNumberic = new Numberic();
            if (rightValueNumberic == null)
                rightValueNumberic = new Numberic();

            bool lvig = leftValueNumberic.tryNumberic(value1);
            bool rvig = rightValueNumberic.tryNumberic(value2);
            if (lvig && rvig)
            {
                // Both operands are read through getInt whatever their kind, so the result is an
                // int. Its sign follows the dividend, so -7 % 3 gives -1, and a zero divisor
                // throws DivideByZeroException.
                return leftValueNumberic.getInt() % rightValueNumberic.getInt();
            }
            else
            {
                throw new Exception("% required number");
            }
        }
    }

    /// <summary>
    /// Logical negation of one operand held in child. Only the right side can take the operand, and
    /// the atom may go under a parent once the operand is set.
    /// </summary>
    public class NotOperator : ExpressionAtom
    {
        /// <summary>
        /// 子节点
        /// </summary>
        private ExpressionAtom child;

        public NotOperator()
            : base((int)operator_set.NOT)
        {
        }
        public override bool enableParent()
        {
            return (child != null);
        }

        public override void getVariables(ICollection<string> in_var)
        {
            if (child != null)
                child.getVariables(in_var);
        }

        public override bool receiveChild(ExpressionAtom childs)
        {
            return false;
        }

        public override bool enableAppendChild(ExpressionAtom child, bool left)
        {
            if (left) return false;
            return true;
        }

        public override ExpressionAtom appendChild(ExpressionAtom newChild, bool left)
        {
            // Replaces the operand and returns the previous one, which is null on the first call.
            ExpressionAtom old = child;
            child = newChild;
            return old;
        }

        public override bool isBad()
        {
            return (child == null || child.isBad());
        }

        public override ExpressionAtom newThisAtom(string in_name)
        {
            NotOperator no = new NotOperator();
            no.name = in_name;
            return no;
        }

        /// <summary>
        /// The operand is turned into a bool by Logic.castBool and then inverted.
        /// </summary>
        public override object getValue(ExpressionBuilder builder)
        {
            return !Logic.castBool(child.getValue(builder));
        }

        /// <summary>
        /// Prefix text made of the name followed by the operand's text, so a name ! and an operand
        /// a give !a; with no operand set this throws NullReferenceException.
        /// </summary>
        public override string formatString()
        {
            return name + child.formatString();
        }
    }

    /// <summary>
    /// Bitwise complement of one numeric operand, with child handling like NotOperator's.
    /// </summary>
    public class NotBitOperator : ExpressionAtom
    {
        /// <summary>
        /// 子节点
        /// </summary>
        private ExpressionAtom child;

        /// <summary>
        /// 子节点数字转换工具
        /// </summary>
        private Numberic childNumberic;

        public NotBitOperator()
            : base((int)operator_set.NOT_BIT)
        {
        }

        public override void getVariables(ICollection<string> in_var)
        {
            if (child != null)
                child.getVariables(in_var);
        }

        public override bool enableParent()
        {
            return (child != null);
        }

        public override bool receiveChild(ExpressionAtom childs)
        {
            return false;
        }

        public override bool enableAppendChild(ExpressionAtom child, bool left)
        {
            if (left) return false;
            return true;
        }

        public override ExpressionAtom appendChild(ExpressionAtom newChild, bool left)
        {
            ExpressionAtom old = child;
            child = newChild;
            return old;
        }

        public override bool isBad()
        {
            return (child == null || child.isBad());
        }

        public override ExpressionAtom newThisAtom(string in_name)
        {
            NotBitOperator no = new NotBitOperator();
            no.name = in_name;
            return no;
        }

        public override object getValue(ExpressionBuilder builder)
        {
            if (childNumberic == null)
                childNumberic = new Numberic();

            if (childNumberic.tryNumberic(child.getValue(builder)))
            {
                // The kind picks the width: DT_long and DT_double go through getLong, and
                // DT_integer and DT_float through getInt. ~5 gives -6 either way, and a
                // non-numeric operand raises an exception.
                switch (childNumberic.getDT())
                {
                    case Numberic.DT.DT_long:
                    case Numberic.DT.DT_double:
                        return ~childNumberic.getLong();

                    case Numberic.DT.DT_integer:
                    case Numberic.DT.DT_float:
                    return ~childNumberic.getInt();
                    default: return null;
                }
            }
            else
            {
                throw new Exception("~ can only use at number.");
            }
        }
        public override string formatString()
        {
            return name + child.formatString();
        }
    }

    /// <summary>
    /// Comparison whose id selects the test. eq and notEqual go through Logic.ifEquals; the
    /// ordering ids compare numerically when both sides are numeric and as text otherwise.
    /// </summary>
    public class CompareOperator : BinocularOperators
    {
        /// <summary>
        /// 左值 数字转换器
        /// </summary>
        private Numberic leftValueNumberic;

        /// <summary>
        /// 右值 数字转换器
        /// </summary>
        private Numberic rightValueNumberic;

        public CompareOperator(int id)
            : base(id)
        {
        }

        public override ExpressionAtom newThisAtom(string _name)
        {
            CompareOperator co = new CompareOperator(getId());
            co.name = _name;
            return co;
        }

        public override object getValue(ExpressionBuilder builder)
        {
            object value1 = leftChild.getValue(builder);
            object value2 = rightChild.getValue(builder);
            // The equality tests return before any conversion, so they accept any values and never
            // create the converters.
            if (getId() == (int)operator_set.eq)
            {
                return Logic.ifEquals(value1, value2);
            }
            if (getId() == (int)operator_set.notEqual)
            {
                return !Logic.ifEquals(value1, value2);
            }

            if (leftValueNumberic == null)
                leftValueNumberic = new Numberic();
            if (rightValueNumberic == null)
                rightValueNumberic = new Numberic();

            double tv;
            bool lvig = leftValueNumberic.tryNumberic(value1);
            bool rvig = rightValueNumberic.tryNumberic(value2);
            // When both sides are numeric, the sign of the double difference decides: 3 and 5 give
            // -2, so lessThan and notGreat are true.
            if (lvig && rvig)
            {
                tv = leftValueNumberic.getDouble() - rightValueNumberic.getDouble();
            }
            else
            {
                // Otherwise the two ToString results are compared with string CompareTo, which is
                // culture-sensitive. A null right side gives 1 even when the left is null too, so
                // two nulls make greatThan true; a null left with a non-null right gives -1.
                tv = (value2 != null) ? ((value1 != null) ? 
                    (value1.ToString().CompareTo(value2.ToString())) : -1) : 1;
            }

            switch (getId())
            {
                case (int)operator_set.greatThan: return tv > 0.0;
                case (int)operator_set.lessThan: return tv < 0.0;
                case (int)operator_set.notLess: return tv >= 0.0;
                case (int)operator_set.notGreat:return tv <= 0.0;
            }
            // An id outside the four ordering cases ends here.
            throw new Exception(name + " isn't defined as compare operator.");
        }
    }

    

    /// <summary>
    /// Conditional atom: a condition on the left, then a then-branch, and after a colon atom an
    /// else-branch. The colon flag records that the colon has been seen; the colon atom itself is
    /// not stored.
    /// </summary>
    public class IfOperator : ExpressionAtom
    {
        private ExpressionAtom condition;
        private ExpressionAtom leftChild;
        private ExpressionAtom rightChild;
        private bool colon;

        public IfOperator()
            : base((int)operator_set.if_then)
        {
        }

        public override void getVariables(ICollection<string> in_var)
        {
            if (condition != null)
                condition.getVariables(in_var);
            if (leftChild != null)
                leftChild.getVariables(in_var);
            if (rightChild != null)
                rightChild.getVariables(in_var);
        }

        /// <summary>
        /// The atom may go under a parent before any colon, or once the else-branch exists, but not
        /// in between.
        /// </summary>
        public override bool enableParent()
        {
            return (!colon || rightChild!=null);
        }

        /// <summary>
        /// A colon is taken in only after the then-branch is set and while the else-branch is still
        /// empty.
        /// </summary>
        public override bool receiveChild(ExpressionAtom child)
        {
            if (leftChild != null && rightChild == null)
            {
                return (child.getId() == (int)operator_set.colon);
            }
            return false;
        }

        /// <summary>
        /// The left side accepts only the first condition. On the right, a second colon is refused
        /// once one has been seen, and any other atom is allowed.
        /// </summary>
        public override bool enableAppendChild(ExpressionAtom child, bool left)
        {
            if (left) return condition == null;
            if (colon && child.getId() == (int)operator_set.colon) return false;
            return true;
        }

        /// <summary>
        /// Right additions are routed by the colon flag. Before it, a colon atom sets the flag and
        /// is dropped, while any other atom replaces the then-branch. After it, atoms replace the
        /// else-branch. Replaced atoms are returned, or null when the slot was empty.
        /// </summary>
        public override ExpressionAtom appendChild(ExpressionAtom newChild, bool left)
        {
            if(left)
            {
                condition = newChild;
                return null;
            }
            else
            {
                if (!colon)
                {
                    if (newChild.getId() == (int)operator_set.colon)
                    {
                        colon = true;
                        return null;
                    }
                    else
                    {
                        ExpressionAtom old = leftChild;
                        leftChild = newChild;
                        return old;
                    }
                }        
                ExpressionAtom old2 = rightChild;
                rightChild = newChild;
                return old2;
            }
        }

        /// <summary>
        /// The condition and the then-branch are required. The else-branch is required only once a
        /// colon has been seen, so a condition with only a then-branch passes.
        /// </summary>
        public override bool isBad()
        {
            if (condition == null || leftChild == null ||
                condition.isBad() || leftChild.isBad())
                return true;
            if (colon)
            {
                if (rightChild == null || rightChild.isBad())
                    return true;
            }
            return false;
        }

        public override ExpressionAtom newThisAtom(string in_name)
        {
            IfOperator io = new IfOperator();
            io.name = in_name;
            return io;
        }

        /// <summary>
        /// Only the chosen branch is evaluated; a false condition with no else-branch yields
        /// VoidType.unknow.
        /// </summary>
        public override object getValue(ExpressionBuilder builder)
        {
            if (Logic.castBool(condition.getValue(builder)))
            {
                return leftChild.getValue(builder);
            }
			
			return (rightChild!=null)?(rightChild.getValue(builder)):VoidType.unknow;
        }

        /// <summary>
        /// Text is the condition, the name and the then-branch, plus " : " and the else-branch when
        /// present, so a name ? gives c ? a : b.
        /// </summary>
        public override string formatString()
        {
            string s = string.Format("{0} {1} {2}", condition.formatString(), name, leftChild.formatString());
            if (rightChild != null)
                s += " : " + rightChild.formatString();
            return s;
        }
    }

    /// <summary>
    /// Switch. The left child gives the value to match, and the right child must be a
    /// BracketOperator of entries. Each entry is a colon pair whose key is a single value or a
    /// bracket of alternatives, and an optional last entry without a colon serves as the default.
    /// </summary>
    public class SwitchOperator : BinocularOperators
    {
        public SwitchOperator()
            : base((int)operator_set.switch_return)
        {
        }

        /// <summary>
        /// Every entry except the last must be a colon pair, and the last may be any non-null atom
        /// so that it can act as the default; a null entry makes the switch bad.
        /// </summary>
        public override bool isBad()
        {
            if (leftChild == null || leftChild.isBad()) return true;
            if (rightChild == null || !(rightChild is BracketOperator) || rightChild.isBad()) return true;

            BracketOperator bo = rightChild as BracketOperator;
            int childc = bo.childCount();
            for (int i = 0; i < childc; ++i)
            {
                ExpressionAtom ea = bo.getChild(i);
                if (ea == null) return true;
                if (ea.getId() != (int)operator_set.colon && i < childc - 1) return true;
            }
            return false;
        }

        public override ExpressionAtom newThisAtom(string _name)
        {
            SwitchOperator so = new SwitchOperator();
            so.name = _name;
            return so;
        }

        /// <summary>
        /// The subject is evaluated once, and entries are tried in order, with keys evaluated only
        /// until the first match; that entry's right side is returned. For subject 3 and entries 1
        /// : a, a bracket holding 2 and 3 : b, then c, the first key fails, the bracket's second
        /// element matches and b's value is returned. A non-colon entry returns its own value at
        /// once, and no match returns null.
        /// </summary>
        public override object getValue(ExpressionBuilder builder)
        {
            object v = leftChild.getValue(builder);
            // getValue relies on the shape isBad checks: with a right child that is not a
            // BracketOperator, bo is null and childCount throws.
            BracketOperator bo = rightChild as BracketOperator;
            int childc = bo.childCount();
            for (int i = 0; i < childc; ++i)
            {
                ExpressionAtom ea = bo.getChild(i);
                if (ea.getId() == (int)operator_set.colon)
                {
                    ColonOperator co = ea as ColonOperator;
                    ExpressionAtom ca = co.getKeyAtom();
                    // A bracket key matches when any of its elements equals the subject; the
                    // elements are evaluated one by one through getIndexValue, stopping at the
                    // first hit.
                    if (ca is BracketOperator)
                    {
                        BracketOperator b = ca as BracketOperator;
                        for (int ii = 0; ii < b.childCount(); ++ii)
                        {
                            if (Logic.ifEquals(v, b.getIndexValue(builder,ii)))
                                return co.getValue(builder);
                        }
                    }
                    else
                    {
                        if (Logic.ifEquals(v, co.getKey(builder)))
                            return co.getValue(builder);
                    }
                }
                else
                {
                    return ea.getValue(builder);
                }
            }
            return null;
        }
    }

    /// <summary>
    /// And, or and xor, selected by id. And and or use the C# short-circuit operators, so the right
    /// child is not evaluated when the left value already decides the result.
    /// </summary>
    public class LogicOperator : BinocularOperators
    {
        /// <summary>
        /// 左值 数字转换器
        /// </summary>
        private Numberic leftValueNumberic;

        /// <summary>
        /// 右值 数字转换器
        /// </summary>
        private Numberic rightValueNumberic;

        public LogicOperator(int id)
            : base(id)
        {
        }

        public override ExpressionAtom newThisAtom(string in_name)
        {
            LogicOperator lo = new LogicOperator(getId());
            lo.name = in_name;
            return lo;
        }
        public override object getValue(ExpressionBuilder builder)
        {
            switch (getId())
            {
                case (int)operator_set.and:
                    return (Logic.castBool(leftChild.getValue(builder)) && Logic.castBool(rightChild.getValue(builder)));
                case (int)operator_set.or:
                    return (Logic.castBool(leftChild.getValue(builder)) || Logic.castBool(rightChild.getValue(builder)));
                // Xor evaluates both children. When both are numeric and the chosen kind is
                // DT_integer or DT_long, the result is the bitwise xor, so 6 and 3 give 5. Every
                // other case falls through to a bool xor of castBool on each value.
                case (int)operator_set.xor:

                    if (leftValueNumberic == null)
                        leftValueNumberic = new Numberic();
                    if (rightValueNumberic == null)
                        rightValueNumberic = new Numberic();

                    object v1 = leftChild.getValue(builder);
                    object v2 = rightChild.getValue(builder);
                    {
                        bool lvig = leftValueNumberic.tryNumberic(v1);
                        bool rvig = rightValueNumberic.tryNumberic(v2);
                        if (lvig && rvig)
                        {
                            switch (FundationTool.max(leftValueNumberic.getDT(), rightValueNumberic.getDT()))
                            {
                                case Numberic.DT.DT_integer:
                                    return leftValueNumberic.getInt() ^ rightValueNumberic.getInt();
                                case Numberic.DT.DT_long:
                                    return leftValueNumberic.getLong() ^ rightValueNumberic.getLong();
                            }
                        }
                    }
                    // The values already computed above are reused here, so each child runs once.
                    return (Logic.castBool(v1) ^ Logic.castBool(v2));
            }
            // Ids other than and, or and xor give false.
            return false;
        }
    }
}
