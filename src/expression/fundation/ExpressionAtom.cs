/*
 * Declares the node contract the builder drives while parsing, plus three node families built on
 * it. To decide where a new atom goes, the builder asks receiveChild, enableParent, the priority
 * and enableAppendChild. It then calls appendChild and setParent, and finally isBad on the root.
 * Evaluation later walks getValue down the finished tree, passing the builder as the variable
 * store. WhileOperator loops over two bracket groups, BinocularOperators holds a left and a right
 * operand, and FunctionOperator takes one bracket group as its argument list, either positional or
 * named through colon pairs.
 */
using System.Collections.Generic;

namespace expression.fundation
{
    public abstract class ExpressionAtom
    {
        /// <summary>
        /// The upper 16 bits tell kinds apart and the lower 16 bits give the priority; for example
        /// 0x1FFFE has priority 0xFFFE.
        /// </summary>
        int id;
        /// <summary>
        /// Set by the builder when it hangs this atom under another; RootAtom follows it upward to
        /// find the tree's top.
        /// </summary>
        ExpressionAtom parent;

        public string name;

        /// <summary>获得此节点使用的变量名，indexer为变量保存器</summary>
        public abstract void getVariables(ICollection<string> indexer );

        /// <summary>能否绑定父类</summary>
        public abstract bool enableParent();

        /// <summary>父类是否能连接自己</summary>
        public abstract bool receiveChild(ExpressionAtom atom);

        /// <summary>确认是否能在指定的方向连接新节点</summary>
        public abstract bool enableAppendChild(ExpressionAtom node, bool before);

        /// <summary>将新节点连接到指定的方向，并返回另一端的节点</summary>
        public abstract ExpressionAtom appendChild(ExpressionAtom node, bool before);

        /// <summary>验证此节点是否存在错误</summary>
        public abstract bool isBad();

        /// <summary>复制一份新的本节点</summary>
        public abstract ExpressionAtom newThisAtom(string name);

        /// <summary>求该节点的值</summary>
        public abstract object getValue(ExpressionBuilder exb);

        public ExpressionAtom(int atomid) { id = atomid; }

        public int getId() { return id; }
        /// <summary>
        /// Higher values bind tighter: the builder places a new atom under the current one only
        /// when the new atom's priority is strictly greater.
        /// </summary>
        public int getPriority() { return (id & 0xFFFF); }
        public void setParent(ExpressionAtom atom) { parent = atom; }
        public ExpressionAtom getParent() { return parent; }

        /// <summary>
        /// Refuses assignment by default; callers such as Func_Alloc treat false as an error.
        /// </summary>
        public virtual bool evaluate(ExpressionBuilder exb, object val, bool isdeclare) { return false; }
        public virtual void freeValue(ExpressionBuilder exb) { }

        public virtual string formatString() { return name; }
        public override string ToString() { return formatString(); }
    }

    /// <summary> while操作 </summary>
    public class WhileOperator : ExpressionAtom
    {
        /// <summary>
        /// Filled in order by appendChild: the first bracket group is the condition and the second
        /// is the body.
        /// </summary>
        BracketOperator argOfKey, argOfBody;

        /// <summary>
        /// The id gives priority 0xFFFC.
        /// </summary>
        public WhileOperator() : base(0x1FFFC) { }

        public override bool enableParent()
        {
            // The loop counts as complete only after both groups are attached, so "while(c)" alone
            // cannot yet sit under another atom.
            return argOfKey != null && argOfBody != null;
        }

        public override bool enableAppendChild(ExpressionAtom node, bool before)
        {
            // Accepts only bracket groups on the after side, and none once the body is present.
            return !before && argOfBody == null && node is BracketOperator;
        }

        public override void getVariables(ICollection<string> indexer)
        {
            if (argOfKey != null)
            {
                argOfKey.getVariables(indexer);
            }
            if (argOfBody != null)
            {
                argOfBody.getVariables(indexer);
            }
        }

        public override ExpressionAtom appendChild(ExpressionAtom node, bool before)
        {
            if (argOfKey == null) { argOfKey = node as BracketOperator; }
            else if (argOfBody == null) { argOfBody = node as BracketOperator; }
            return null;
        }

        public override bool isBad()
        {
            // Each group must hold exactly one part, so a condition written as two comma-separated
            // parts is rejected.
            return argOfKey == null || argOfBody == null || argOfKey.childCount() != 1 || argOfBody.childCount() != 1 || (argOfKey.isBad() || argOfBody.isBad());
        }

        public override bool receiveChild(ExpressionAtom atom) { return false; }

        public override ExpressionAtom newThisAtom(string name)
        {
            WhileOperator nextOperator = new WhileOperator();
            nextOperator.name = name;
            return nextOperator;
        }

        public override string formatString()
        {
            return name + argOfKey.formatString() + argOfBody.formatString();
        }

        public override object getValue(ExpressionBuilder exb)
        {
            object ret = VoidType.VoidValue;
            ExpressionAtom atom = argOfBody.getChild(0);
            // When the body is a semicolon sequence, its steps run one at a time so that continue,
            // break or return can stop the pass partway.
            SemicolonOperator semicolon = (atom as SemicolonOperator);
            int ss_count = semicolon != null ? semicolon.atomCount() : 0;
            // The condition must produce a boxed bool; any other value makes the unboxing cast
            // throw.
            while ((bool)argOfKey.getValue(exb))
            {
                object o = VoidType.VoidValue;
                if (ss_count > 0)
                {
                    bool bFind = false;
                    for (int i = 0; i < ss_count; i++)
                    {
                        o = semicolon.getIndexValue(i, exb);
                        if (o is VoidType)
                        {
                            // continue leaves the step loop and returns to the condition check.
                            // break leaves both loops. return also stores the marker in ret so it
                            // reaches the caller.
                            if (o == VoidType.ContinueValue) { break; }
                            else if (o == VoidType.BreakValue) { bFind = true; break; }
                            else if (o == VoidType.ReturnValue) { ret = o; bFind = true; break; }
                        }
                        else { ret = o; }
                    }
                    if (bFind) { break; }
                }
                else if (atom != null)
                {
                    // For a single-expression body, continue needs no handling because the loop
                    // goes straight to the next condition check; a non-marker value becomes the
                    // result.
                    o = atom.getValue(exb);
                    if (o is VoidType)
                    {
                        if (o == VoidType.BreakValue) { break; }
                        else if (o == VoidType.ReturnValue) { ret = o; break; }
                    }
                    else { ret = o; }
                }
            }
            // The result is the last non-marker value produced, void if the body never ran, or the
            // return marker.
            return ret;
        }
    }

    /// <summary> 双目操作 </summary>
    public abstract class BinocularOperators : ExpressionAtom
    {
        protected ExpressionAtom left;
        protected ExpressionAtom right;
        protected ExpressionAtom leftChild { get { return left; } set { left = value; } }
        protected ExpressionAtom rightChild { get { return right; } set { right = value; } }

        public BinocularOperators(int atomid) : base(atomid) { }

        /// <summary>
        /// An operator is complete, and may take a parent, once its right operand exists.
        /// </summary>
        public override bool enableParent() { return right != null; }
        public override bool receiveChild(ExpressionAtom atom) { return false; }

        public override bool isBad() { return right == null || left == null || right.isBad() || left.isBad() ; }

        public override void getVariables(ICollection<string> indexer)
        {
			if (left != null) { left.getVariables(indexer); }
			if (right != null) { right.getVariables(indexer); }
		}

        public override bool enableAppendChild(ExpressionAtom node, bool before)
        {
            // The left side accepts only one node. The right side is always accepted because
            // appendChild hands back whatever it replaces.
            return !before || left == null;
        }

        public override ExpressionAtom appendChild(ExpressionAtom node, bool before)
        {
            if (before) { left = node; return null; }
            // Returning the old right operand lets the builder move it under the new atom's left
            // side. With a current right operand b, attaching a tighter operator makes b that
            // operator's left operand.
            ExpressionAtom tmp = right; right = node; return tmp;
        }

        public override string formatString()
        {
            return tools.FundationTool.LinkObjects(" ", true, left != null ? left.formatString() : null, name, right != null ? right.formatString() : null);
        }
    }

    /// <summary> 函数操作 </summary>
    public abstract class FunctionOperator : ExpressionAtom
    {
        bool isVareParam;
        protected BracketOperator argument;
        int argLength;

        /// <summary>
        /// All functions share id 65533, which gives priority 0xFFFD; reqCount fixes the positional
        /// argument count, and a negative value allows any count.
        /// </summary>
        public FunctionOperator(int reqCount) : base(65533) { isVareParam = false; argLength = reqCount; }
        /// <summary>
        /// vareParam true means named arguments with no count check; with false the count is -1, so
        /// any number of positional arguments is accepted.
        /// </summary>
        public FunctionOperator(bool vareParam) : base(65533) { isVareParam = vareParam; argLength = -1; }
        protected FunctionOperator(bool vareParam, int reqCount) : base(65533) { isVareParam = vareParam; argLength = reqCount; }

        /// <summary> 函数参数是否必须命名 </summary>
        public bool isNamedArgs() { return isVareParam; }

        /// <summary> 函数参数个数，小于0表示可变数量 </summary>
        public int requiredArgCount() { return argLength; }

        public override void getVariables(ICollection<string> indexer)
        {
			if (argument != null) { argument.getVariables(indexer); }
        }

        /// <summary>
        /// A function may take a parent even before its argument list is attached.
        /// </summary>
        public override bool enableParent() { return true; }
        public override bool receiveChild(ExpressionAtom atom) { return false; }

        public override bool enableAppendChild(ExpressionAtom node, bool before)
        {
            // Accepts a single bracket group, and only on the after side.
            return argument == null && node is BracketOperator && !before;
        }

        public override ExpressionAtom appendChild(ExpressionAtom node, bool before)
        {
            argument = (BracketOperator)node;
            return null;
        }

        public override bool isBad()
        {
            if (argument != null && argument.isBad()) { return true; }
            else if (!isVareParam && argLength >= 0)
            {
                // Without a bracket group the count is 0, so a function that requires 1 argument
                // is bad when written without parentheses.
                int argCnt = argument != null ? argument.childCount() : 0;
                return argCnt != argLength;
            }
            else if (isVareParam && argument != null)
            {
                for (int i = 0; i < argument.childCount(); i++)
                {
                    ExpressionAtom expr = argument.getChild(i);
                    if (expr == null) { continue; }
                    // In the named form, every non-null part must be a colon node (id 3) whose key
                    // atom has id 65535.
                    if (expr.getId() != 3) { return true; }
                    ColonOperator colon = (ColonOperator)expr;
                    if (colon.getKeyAtom().getId() != (65535)) { return true; }
                }
            }
            return false;
        }


        /// <summary> 函数参数个数 </summary>
        public int argsCount() { return argument != null ? argument.childCount() : 0; }

        /// <summary> 读取索引为indexer的参数 </summary>
        public ExpressionAtom getArg(int indexer) { return argument.getChild(indexer); }

        /// <summary> 读取参数名为name的参数 </summary>
        public ExpressionAtom getNamedArg(string name)
        {
            if (!isVareParam || argument == null) { return null; }
            for (int i = 0; i < argument.childCount(); i++)
            {
                // Each part is cast to ColonOperator, which relies on the shape that isBad
                // enforces for named functions.
                ColonOperator colon = (ColonOperator)argument.getChild(i);
                if (colon.getKeyAtom().name == name)
                {
                    return colon.getValueAtom();
                }
            }
            return null;
        }

        /// <summary> 求索引为indexer的参数值 </summary>
        public object getArgValue(int indexer, ExpressionBuilder exb)
        {
            ExpressionAtom expr = argument.getChild(indexer);
            return expr != null ? expr.getValue(exb) : null;
        }

        /// <summary> 求索引为name的参数值 </summary>
        public object getNamedArgValue(string name, ExpressionBuilder exb)
        {
            ExpressionAtom expr = getNamedArg(name);
            return expr != null ? expr.getValue(exb) : null;
        }

        /// <summary> 读取索引为indexer的参数名 </summary>
        public string getArgName(int indexer)
        {
            if (isVareParam)
            {
                ColonOperator colon = argument.getChild(indexer) as ColonOperator;
                return colon != null ? colon.getKeyAtom().name : null;
            }
            // Positional functions carry no argument names, so they return null.
            return null;
        }

        public override string formatString()
        {
            string res = name + (argument != null ? argument.formatString() : string.Empty);
            return res;
        }
    }
}
