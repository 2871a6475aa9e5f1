/*
 * Turns text into ExpressionTree objects and serves as the variable store during evaluation. The
 * constructor registers one prototype atom per token. Parsing asks CharactorSequence for token
 * names, clones prototypes with newAtom (unknown names fall back to a value atom), and places each
 * new atom by climbing parent links from the previous one. nextExpressionTree works fragment by
 * fragment on numbered slots created by loadExpression and recovers from errors, while
 * buildExpressionTree parses a whole string in one go. Variables live in one dictionary shared by
 * all slots, backed by an optional external pool.
 */
using System;
using System.Collections.Generic;

namespace expression.fundation
{
    public class ExpressionBuilder
    {
        public interface IVariablePool
        {
            bool isVarDeclared(string varName);
            object getVarValue(string varName);
        }

		/// <summary>
		/// Prototype for any token not found in exprAtoms; newAtom and CheckAtomID both fall back
		/// to it.
		/// </summary>
		ExpressionAtom atomDefault;

        Dictionary<string, object> variables = new Dictionary<string, object>();
        /// <summary>
        /// Maps token text to a prototype. Parsing never inserts these into trees directly, only
        /// the copies made by newThisAtom.
        /// </summary>
        Dictionary<string, ExpressionAtom> exprAtoms;
        tools.CharactorSequence primaryExpr;
        tools.CharactorSequence[] sequences;
        IVariablePool extensionPool = null;
        /// <summary>
        /// Holds names declared with ready2free inside a retained block; they are removed once the
        /// block counter returns to 0.
        /// </summary>
        HashSet<string> relocker = new HashSet<string>();
        /// <summary>
        /// Depth of nested retained blocks; retainVars and releaseVars move it up and down.
        /// </summary>
        int reCounter = 0;

        public ExpressionBuilder(int cache_count = 3)
        {
			atomDefault = new ValueAtom();
			primaryExpr = new tools.CharactorSequence();
			// Slots start empty; loadExpression fills them and returns 1-based handles.
			sequences = new tools.CharactorSequence[cache_count]; // 为多线程计算提供多个缓存
			exprAtoms = new Dictionary<string, ExpressionAtom>();

			// Each opening bracket knows its closing id, and the closing atoms share that id.
			// Their priority 0 keeps them climbing until the matching opener receives them.
			exprAtoms.Add("(" , new BracketOperator( 0x1FFFE , 0x10000 ));
			exprAtoms.Add(")" , new ReferOperators( 0x10000 ));
			exprAtoms.Add("{" , new BracketOperator( 0x3FFFE, 0x30000 ));
			exprAtoms.Add("}" , new ReferOperators( 0x30000 ));
			exprAtoms.Add("[" , new BracketOperator( 0x2FFFE  , 0x20000 ));
			exprAtoms.Add("]" , new ReferOperators( 0x20000 ));

			BinocularOperators optor = new AddOperator();
			exprAtoms.Add("+" , optor);
			// The compound form wraps the same prototype instance as the plain operator.
			exprAtoms.Add("+=", new EvaluateWithOperator(optor));

            optor = new SubOperator();
			exprAtoms.Add("-" , optor);
			exprAtoms.Add("-=", new EvaluateWithOperator(optor));

			optor = new MulOperator();
			exprAtoms.Add("*" , optor);
			exprAtoms.Add("*=", new EvaluateWithOperator(optor));

			optor = new DivOperator();
			exprAtoms.Add("/" , optor);
			exprAtoms.Add("/=", new EvaluateWithOperator(optor));

			optor = new ModOperator();
			exprAtoms.Add("%" , optor);
			exprAtoms.Add("%=", new EvaluateWithOperator(optor));

            optor = new AndBitOperator();
			exprAtoms.Add("&" , optor);
			exprAtoms.Add("&=", new EvaluateWithOperator(optor));

            optor = new OrBitOperator();
			exprAtoms.Add("|" , optor);
			exprAtoms.Add("|=", new EvaluateWithOperator(optor));

            optor = new MoveBitOperator(true);
			exprAtoms.Add("<<" , optor);
			exprAtoms.Add("<<=", new EvaluateWithOperator(optor));

            optor = new MoveBitOperator(false);
			exprAtoms.Add(">>" , optor);
			exprAtoms.Add(">>=", new EvaluateWithOperator(optor));

			exprAtoms.Add(">" , new CompareOperator(0x60700));
			exprAtoms.Add("<" , new CompareOperator(0x70700));
			exprAtoms.Add(">=", new CompareOperator(0x90700));
			exprAtoms.Add("<=", new CompareOperator(0xA0700));
			exprAtoms.Add("!=", new CompareOperator(0xB0700));
			exprAtoms.Add("==", new CompareOperator(0x80700));

            optor = new LogicOperator(0xC0400);
            exprAtoms.Add("||", optor);
            exprAtoms.Add("||=", new EvaluateWithOperator(optor));

            optor = new LogicOperator(0xD0500);
            exprAtoms.Add("&&", optor);
            exprAtoms.Add("&&=", new EvaluateWithOperator(optor));

            optor = new LogicOperator(0xE0A00);
            exprAtoms.Add("^", optor);
            exprAtoms.Add("^=", new EvaluateWithOperator(optor));

			exprAtoms.Add("!", new NotOperator());
			exprAtoms.Add("~", new NotBitOperator());
			exprAtoms.Add("in", new SwitchOperator());

			exprAtoms.Add("?", new IfOperator());
			exprAtoms.Add(":", new ColonOperator());
			exprAtoms.Add(",", new ReferOperators( 0x50000 ));
			exprAtoms.Add("=", new EvaluateOperator());
			exprAtoms.Add(";", new SemicolonOperator(2));
			exprAtoms.Add(";;", new SemicolonOperator(1));

			exprAtoms.Add("alloc", new Func_Alloc());
			exprAtoms.Add("delloc", new Func_Delloc());
            exprAtoms.Add("exist", new Func_Exist());
            exprAtoms.Add("array", new Func_Array());
			exprAtoms.Add("template", new Func_Template());

			exprAtoms.Add("while", new WhileOperator());

            exprAtoms.Add("null", new ConstValueAtom(null));
            exprAtoms.Add("true", new ConstValueAtom(true));
            exprAtoms.Add("false", new ConstValueAtom(false));
            exprAtoms.Add("void", new ConstValueAtom(VoidType.VoidValue));
            exprAtoms.Add("return", new Func_Return());
            exprAtoms.Add("continue", new ConstValueAtom(VoidType.ContinueValue));
            exprAtoms.Add("break", new ConstValueAtom(VoidType.BreakValue));
        }
        #region 建立表达式节点

        // 命名表达式节点
        public void nameAtom(string atomName, ExpressionAtom atom) { exprAtoms[atomName] = atom; }
        // 取消表达式节点命名
        public void unamedAtom(string name) { exprAtoms.Remove(name); }
        // 取得所有表达式节点式
        public string[] getAtomNames() { string[] keys = new string[exprAtoms.Count]; exprAtoms.Keys.CopyTo(keys, 0); return keys; }
        // 获得指定命名的表达式节点
        public ExpressionAtom getAtomDeclare(string name) { ExpressionAtom atom; if (exprAtoms.TryGetValue(name, out atom)) { return atom; } return null; }
        // 创建一个表达式节点，如果不存在，创建一个缺省节点
        public ExpressionAtom newAtom(string name) { ExpressionAtom atom; if (exprAtoms.TryGetValue(name, out atom)) { return atom.newThisAtom(name); } return atomDefault.newThisAtom(name); }
        // 取出某表达式节点的ID
        int CheckAtomID(string atom) { ExpressionAtom expr; if (exprAtoms.TryGetValue(atom, out expr)) { return expr.getId(); } return atomDefault.getId(); }
        // 取id树的顶级节点
        ExpressionAtom RootAtom(ExpressionAtom current) { ExpressionAtom atom = current; while (atom != null && atom.getParent() != null) { atom = atom.getParent(); } return atom; }

        #endregion

        #region 编译和执行

        // 设置表达式，返回索引
        public int loadExpression(string expr)
        {
            // 0 means no handle: either the text was empty, or every slot already holds an
            // expression until releaseExpression frees one. With the default 3 slots, a fourth
            // load returns 0.
            if (string.IsNullOrEmpty(expr)) { return 0; }
            for(int i = 0; i < sequences.Length; i++)
            {
                if (sequences[i] == null) {
                   sequences[i] = new tools.CharactorSequence(expr);
                    return i + 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Handles are 1-based, so valid ones run from 1 to the slot count.
        /// </summary>
        public bool hasNextExpression(int indexer) { return indexer > 0 && this.sequences != null && indexer <= this.sequences.Length && this.sequences[indexer-1] != null && this.sequences[indexer - 1].hasNext; }

		/// <summary> 销毁指定的表达式缓存 </summary>
		public void releaseExpression(int indexer) { if (sequences != null) { sequences[indexer - 1] = null; } }
        // 取出一个分段并转成语法树，直到该分段被完成
        public string currentFragment(int indexer) { return sequences[indexer-1].currentFragment; }
        public int currentError(int indexer) { return sequences[indexer - 1].errorPosition; }
        public ExpressionTree nextExpressionTree(int indexer, bool skipimpl) {
            tools.CharactorSequence seq = sequences[indexer - 1];
            // Returns null without parsing while the current fragment is unfinished, unless
            // skipimpl forces a fresh start.
            if (seq == null || (!seq.fragmentEnd && !skipimpl)) { return null; }
            string atomName;
            ExpressionAtom leftAtom = null, rightAtom = null, newAtom = null;
            seq.StartFragment();// 清除之前提取的分段
            while (seq.hasNext && !seq.fragmentEnd)
            {
                seq.fixCharsOffset();
                atomName = seq.nextAtom();
                if (atomName == null) { seq.EndFragment(); break; }
                // rightAtom starts at the previously placed atom and may climb toward the root
                // below.
                rightAtom = leftAtom; newAtom = this.newAtom(atomName);
                // An atom with id 1 ends the tree: it stops the loop once something has been read,
                // and is skipped while nothing has been read yet.
                if (newAtom.getId() == (1))
                {
                    if (rightAtom != null) { break; }
                    else { continue; }
                }
                if (leftAtom == null) { leftAtom = newAtom; continue; }
                int opState = 0;
                // Climb from the last atom. The climb stops when an ancestor claims the new atom
                // (state 1), when an ancestor cannot yet take a parent so the new atom goes under
                // it (state 2), or when an ancestor has a lower priority (state 3). With the
                // current atom at priority 0x0500 and a new one at 0x0700, state 3 puts the new
                // atom under it. If no ancestor stops the climb, the state stays 0.
                while (opState == 0)
                {
                    if (rightAtom.receiveChild(newAtom)) { opState = 1; }
                    else if (!rightAtom.enableParent()) { opState = 2; }
                    else if (rightAtom.getPriority() < newAtom.getPriority()) { opState = 3; }
                    else
                    {
                        if (rightAtom.getParent() == null) { break; }
                        rightAtom = rightAtom.getParent();
                    }
                }
                if (opState > 0)
                {
                    if (!rightAtom.enableAppendChild(newAtom, false))
                    {
                        seq.Mark(); // 命名出现错位
                        leftAtom = null;
                        break;
                    }
                    // The attach may hand back a displaced child, which must then go on the new
                    // atom's left side.
                    ExpressionAtom backAtom = rightAtom.appendChild(newAtom, false);
                    // In state 1 the receiver stays current, as a bracket does after taking a
                    // comma or its close; otherwise the new atom becomes current.
                    if (opState == 1) { leftAtom = rightAtom; newAtom = null; }
                    else { newAtom.setParent(rightAtom); leftAtom = newAtom; }
                    if (backAtom != null)
                    {
                        // In state 1 there is no new atom to take a displaced child, so that case
                        // fails.
                        if (newAtom == null || !newAtom.enableAppendChild(backAtom, true))
                        {
                            seq.Mark();
                            leftAtom = null;
                            break;
                        }
                        backAtom.setParent(newAtom);
                        newAtom.appendChild(backAtom, true);
                    }
                }
                else
                {
                    if (!newAtom.enableAppendChild(rightAtom, true)) {             
                        seq.Mark();// 命名出现错位
                        leftAtom = null;
                        break;
                    }
                    // State 0: the top atom reached becomes the new atom's left child, so the new
                    // atom becomes the root of everything read so far.
                    rightAtom.setParent(newAtom);
                    newAtom.appendChild(rightAtom, true);
                    leftAtom = newAtom;
                }
            }
            if (leftAtom != null) {
                // The last placed atom may sit deep in the tree, so the result must start from the
                // root.
                leftAtom = RootAtom(leftAtom);
                if (!leftAtom.isBad()) {
                    seq.EndFragment(); // 表达式片断完成，准备下一片的提取
                    return new ExpressionTree(this, leftAtom);
                }
                else {
                    // Marks the error position for currentError before the remaining tokens are
                    // skipped.
                    seq.Mark();
                }
            }
            // Recovery discards tokens up to the next id-1 atom or the end, so the following call
            // starts on a fresh fragment.
            while (seq.hasNext && !seq.fragmentEnd) {
                seq.fixCharsOffset();
                atomName = seq.nextAtom();
                if (atomName == null) { seq.EndFragment(); break; }
                if (CheckAtomID(atomName) == (1)) { // 错误恢复
                    seq.EndFragment();
                    break;
                }
            }
            return null;
        }

        // 解释整个表达式，返回根节点
        public ExpressionTree buildExpressionTree(string expr)
        {
            if (string.IsNullOrEmpty(expr)) { return null; }
            // Unlike the slot version, this has no fragment handling and no recovery: any
            // placement failure returns null. All calls share primaryExpr.
            primaryExpr.Reload(expr);
            string atomName;
            ExpressionAtom leftAtom = null, rightAtom = null, newAtom = null;
            while (primaryExpr.hasNext) {
				primaryExpr.fixCharsOffset();
				atomName = primaryExpr.nextAtom();
				if (atomName == null) { break; }
                rightAtom = leftAtom; newAtom = this.newAtom(atomName);
                if (leftAtom == null) { leftAtom = newAtom; continue; }
                int opState = 0;
                while (opState == 0)
                {
                    if (rightAtom.receiveChild(newAtom)) { opState = 1; }
                    else if (!rightAtom.enableParent()) { opState = 2; }
                    else if (rightAtom.getPriority() < newAtom.getPriority()) { opState = 3; }
                    else
                    {
                        if (rightAtom.getParent() == null) { break; }
                        rightAtom = rightAtom.getParent();
                    }
                }

                if (opState > 0)
                {
                    if (!rightAtom.enableAppendChild(newAtom, false)) { return null; }
                    ExpressionAtom backAtom = rightAtom.appendChild(newAtom, false);
                    if (opState == 1) { leftAtom = rightAtom; newAtom = null; }
                    else { newAtom.setParent(rightAtom); leftAtom = newAtom; }
                    if (backAtom != null)
                    {
                        if (newAtom == null || !newAtom.enableAppendChild(backAtom, true))
                        {
                            return null;
                        }
                        backAtom.setParent(newAtom);
                        newAtom.appendChild(backAtom, true);
                    }
                }
                else
                {
                    if (!newAtom.enableAppendChild(rightAtom, true)) { return null; }
                    rightAtom.setParent(newAtom);
                    newAtom.appendChild(rightAtom, true);
                    leftAtom = newAtom;
                }
            }
			// RootAtom of null stays null, so text that yields no atoms gives null.
			leftAtom = RootAtom(leftAtom);
			return leftAtom != null && !leftAtom.isBad() ? new ExpressionTree(this, leftAtom) : null;
        }

        #endregion

        #region 支持变量获取

        // 设置外部变量池
        public void setExternalVars(IVariablePool vars) { extensionPool = vars; }

        // 是否已声明变量
        public bool isDeclared(string varName)
        {
            // Local declarations are checked before the external pool.
            if (variables.ContainsKey(varName)) { return true; }
            if (extensionPool != null && extensionPool.isVarDeclared(varName)) { return true; }
            return false;
        }

        // 在完成后释放临时变量
        public void resetAutoRelease() { relocker.Clear(); reCounter = 0; }
        public void retainVars() { reCounter++; }
        /// <summary>
        /// Decrements the block depth, and only when it reaches 0 are the collected names removed.
        /// In nested "[[...]]" the inner release keeps them and the outer one drops them.
        /// </summary>
        public void releaseVars()
        {
            if (reCounter > 0) { reCounter--; }
            if (reCounter == 0)
            {
                foreach (string varName in relocker) { notDeclare(varName); }
                relocker.Clear();
            }
        }

        // 声明一个变量，如果变量已存在则被覆盖
        // var为表达式时，该表达式被用做计算变量的值；ready2free为true则当block释放后变量亦被自动释放
        public void declare(string varName, object var, bool ready2free = false)
        {
            // Only names new to the store are recorded, so redeclaring an existing variable inside
            // a block does not remove it afterwards.
            if (ready2free && reCounter > 0 && !variables.ContainsKey(varName)) { relocker.Add(varName); }
            variables[varName] = var;
        }

        // 取消变量声明
        public void notDeclare(string varName) { variables.Remove(varName); }

        // 清除所有变量
        public void clearDeclare() { variables.Clear(); }

        // 读取所有变量
        public string[] getVarNames() { string[] names = new string[variables.Count]; variables.Keys.CopyTo(names, 0); return names; }

        // 读取变量定义
        public object getVarDefine(string varName) { object o; if (variables.TryGetValue(varName, out o)) { return o; } return null; }

        // 读取变量值
        public object getVarValue(string varName) { object o; if (variables.TryGetValue(varName, out o)) { return o is ExpressionAtom ? (o as ExpressionAtom).getValue(this) : o; } return extensionPool != null ? extensionPool.getVarValue(varName) : null; }

        #endregion
    }
}
