/*
 * Represents a bracketed group in the parsed tree. An opening atom collects the comma-separated
 * parts that the builder attaches to it until the matching closing atom arrives. appendChild keeps
 * the part in progress in execAtom and moves it into childAtoms on each comma or on the close.
 * leftAccept flips once the group is closed, which lets it take a parent and stops further
 * children. Only the square-bracket id wraps evaluation in the builder's retain/release pair, so
 * variables declared inside are dropped when the outermost such block ends.
 */
using System.Collections.Generic;

namespace expression.fundation
{
    /// <summary>
    /// 表达式中的"[","]"和"{","}"和"(",")"以及","
    /// 在"[","]"内声明的变量在超出作用域后被释放
    /// </summary>
    public class BracketOperator : ExpressionAtom
    {
        string rightAtom;
        /// <summary>
        /// Id of the closing atom that ends this group, for example 0x10000 for "(", as registered
        /// in ExpressionBuilder.
        /// </summary>
        int right;
        bool leftAccept;
		List<ExpressionAtom> childAtoms;
		ExpressionAtom execAtom;

        public BracketOperator(int atomid, int rightid) : base(atomid) { leftAccept = false; right = rightid; }
        public override bool enableParent() { return leftAccept; }
        public override void getVariables(ICollection<string> indexer)
        {
            if (execAtom != null) { execAtom.getVariables(indexer); }
            if (childAtoms != null)
            {
                for (int i = childAtoms.Count - 1; i >= 0; i--)
                {
                    if (childAtoms[i] != null) { childAtoms[i].getVariables(indexer); }
                }
            }
        }
        public override bool receiveChild(ExpressionAtom atom) {
			// Closing and comma atoms have priority 0, so the builder's climb never stops on
			// priority for them; it goes on until this still-open bracket claims them here.
			return !leftAccept && (atom.getId() == right || atom.getId() == 0x50000);
        }
        public override bool enableAppendChild(ExpressionAtom node, bool before) {
            if (before || leftAccept) { return false; }// 右括号无法左侧加节点
            return true;
        }
        public override ExpressionAtom appendChild(ExpressionAtom node, bool before) {
            if (node.getId() == (right)) {
                leftAccept = true;
                if (execAtom != null)
                {
                    // On close, the last part joins the list but also stays in execAtom, which
                    // getValue evaluates. For "(a, b)" the list is [a, b] and the value is b's.
                    childAtoms.Add(execAtom);
                }
                // The closing text is kept only so formatString can print it after the parts.
                rightAtom = node.name; return null;
            }
            else if (node.getId() == 0x50000)
            {
                // A comma with nothing before it, as in "(,a)", stores a null part; isBad,
                // getVariables and getIndexValue skip nulls.
                childAtoms.Add(execAtom);
                execAtom = null;
                return null;
            }
            else
            {
                // Any other atom replaces the current part, and the displaced part is returned so
                // the builder can attach it beneath the new atom.
                ExpressionAtom backup = execAtom; execAtom = node; return backup;
            }
        }
        public override bool isBad() {
            if (!leftAccept) { return true; }
            for (int i=0;i<childAtoms.Count;i++) {
                ExpressionAtom atom = childAtoms[i];
                if (atom != null && atom.isBad()) { return true; }
			}
			return false;
		}
        public override ExpressionAtom newThisAtom(string name)
        {
            BracketOperator nextOperator = new BracketOperator(getId(), right);
            nextOperator.name = name;
            // Only copies get a list; the registered prototypes keep it null, which getValue and
            // formatString test for.
            nextOperator.childAtoms = new List<ExpressionAtom>();
            return nextOperator;
        }
        public override object getValue(ExpressionBuilder exb) {
            if (childAtoms == null) { return null; }
            if (getId() == 196606 && exb != null) { exb.retainVars(); }// 如果表达式为"["..."]"，则任何在其中声明的变量都会在超出作用域后消失
            object ret = execAtom.getValue(exb);
			if (getId() == 196606 && exb != null) { exb.releaseVars(); }
			// A return marker is turned into its carried value here, so it does not travel past
			// this bracket.
			return ret == VoidType.ReturnValue ? ((VoidType)ret).Result : ret;
		}
		public object getIndexValue(ExpressionBuilder exb, int idx)
		{
			ExpressionAtom atom = childAtoms[idx];
			return atom != null ? atom.getValue(exb) : null;
		}
        public ExpressionAtom getChild(int branch) { return childAtoms[branch]; }
        public int childCount() { return childAtoms.Count; }
        public override string formatString()
        {
            if (childAtoms == null) { return name + rightAtom; }
            return string.Format("{0} {1} {2}", name, tools.FundationTool.LinkObjects(",", false, childAtoms.ToArray()), rightAtom);
        }
    }
}
