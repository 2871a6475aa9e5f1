/*
 * Parses expression text into a tree of nodes and evaluates it over int and string values, looking
 * names up in a ReferencePool. EpsHelper.GetExpression splits the text into tokens and feeds them
 * one at a time to Append. Append returns either null or the node the next token attaches to, and
 * reshapes the tree using the precedence group packed into each type code. Once the last node is
 * complete, the root is found by climbing parent links. After UseReference hands the pool to the
 * nodes, Value evaluates recursively through the overloaded operators, and Output prints a fully
 * parenthesised form.
 */
using System.Collections.Generic;
using System;

namespace com.elvitix.core.expression {
    public class EpsTree {
        public const int MaxChild = 0xF;
        public const int TypeMask = 0xF0;

        /// <summary>
        /// Type codes pack three fields. Bits 16-19 hold the precedence group, where a lower group
        /// binds tighter. The middle bits hold a distinct id. The low nibble, read with MaxChild,
        /// is the number of child slots. Example: IE_MUL 0x30042 is group 3 with two slots, while
        /// IE_PAREN_END and IE_COLON have no slots.
        /// </summary>
        public const int IE_TYPE = 0xF0000;
        public const int IE_NSEXPR = 0x0;
        public const int IE_PAREN = 0x10011;
        public const int IE_PAREN_END = 0x10020;
        public const int IE_NOT = 0x20031;
        public const int IE_MUL = 0x30042;
        public const int IE_DIV = 0x30052;
        public const int IE_MOD = 0x30062;
        public const int IE_ADD = 0x40072;
        public const int IE_SUB = 0x40082;
        public const int IE_GT = 0x50092;
        public const int IE_LT = 0x500A2;
        public const int IE_GE = 0x500B2;
        public const int IE_LE = 0x500C2;
        public const int IE_EQ = 0x600D2;
        public const int IE_NE = 0x600E2;
        public const int IE_XOR = 0x700F2;
        public const int IE_AND = 0x80102;
        public const int IE_OR = 0x90112;
        public const int IE_TERNARY = 0xA0123;
        public const int IE_COLON = 0xA0140;
        /// <summary>
        /// A lookup is written key { k # v , k # v , default }. The lookup is in group 2, so it
        /// takes the nearest operand as its key: in a+b{...}, b is looked up.
        /// </summary>
        public const int IE_BRACE = 0x20152;
        public const int IE_KEY = 0xB0162;
        public const int IE_NEXT = 0xB0172;
        public const int IE_BRACE_END = 0x20182;

        /// <summary>
        /// True when the node already built binds at least as tightly as the incoming operator, so
        /// it becomes the incoming operator's left operand. Equal groups give left associativity,
        /// except the ternary, which is right-associative: a ? b : c ? d : e is a ? b : (c ? d : e).
        /// </summary>
        public static bool IsPreviours(int myself, int input) {
            // Example: after a*b, an incoming + (group 4) meets * (group 3). Since 3 < 4, a*b
            // becomes the left operand of +. An incoming * after a+b finds 4 < 3 false, so it
            // takes only b.
            return (myself & IE_TYPE) < (input & IE_TYPE) || ((myself & IE_TYPE) == (input & IE_TYPE) && input != IE_TERNARY);
        }

        /// <summary>
        /// children[0] is the key, and listChildren alternates match and result; an odd count
        /// leaves a trailing default. Example: x{1#a,2#b,c} stores [1, a, 2, b, c], so limitCount
        /// is 4 and c is the default. The first match wins. With no match and no default, the
        /// result is the int 0.
        /// </summary>
        public static object DicValue(EpsTree eps) {
            EpsTree valuekeyTree = eps.children[0];

            int limitCount;
            EpsTree defautlTree = null;
            if (eps.listChildren.Count % 2 == 1) {
                limitCount = eps.listChildren.Count - 1;
                defautlTree = eps.listChildren[eps.listChildren.Count - 1];
            } else {
                limitCount = eps.listChildren.Count;
            }

            for (int i = 0; i < limitCount; i += 2) {
                if(IsEpsEqual(valuekeyTree, eps.listChildren[i])) {
                    return eps.listChildren[i + 1].Value;
                }
            }

            return defautlTree != null ? defautlTree.Value : 0;
        }

        /// <summary>
        /// Equality requires the same runtime type, so the quoted constant "1" never equals the
        /// number 1. A null side counts as the int 0, and non-string values are compared as boxed
        /// ints.
        /// </summary>
        public static bool IsEpsEqual(EpsTree lhs, EpsTree rhs)  {
            var lhsObj = lhs != null ? lhs.Value : 0;
            var rhsObj = rhs != null ? rhs.Value : 0;

            var lhsT = lhsObj.GetType();
            var rhsT = rhsObj.GetType();
            if(lhsT != rhsT) {
                return false;
            }

            if(lhsT == typeof(string)) {
                return (string)lhsObj == (string)rhsObj;
            }
            return (int)lhsObj == (int)rhsObj;
        }

        /// <summary>
        /// parent links let Append climb back up, and children holds the fixed slots. listChildren
        /// holds a lookup's collected entries. childIndex is the slot the next operand fills; it
        /// also marks a closed paren, a ternary past its colon, or a closed lookup.
        /// </summary>
        private int epsType;
        private EpsTree parent;
        private EpsTree[] children;
        private List<EpsTree> listChildren;
        private object epsObj;
        private bool isConstant;
        private int childIndex;
        private ReferencePool referencePool;

        /// <summary>
        /// A non-constant leaf is stored as an int when its text parses as one, and otherwise as a
        /// name for the pool. Quoted constants and operator nodes keep their text. Only a lookup
        /// node gets listChildren.
        /// </summary>
        public EpsTree(int type, string val, bool isConstant) {
            this.epsType = type;
            this.isConstant = isConstant;
            if (type == IE_BRACE) {
                listChildren = new List<EpsTree>();
            }

            children = new EpsTree[type & MaxChild];
            if (isConstant || epsType != IE_NSEXPR) {
                this.epsObj = val;
            } else {
                int intVal;
                if (int.TryParse(val, out intVal)) {
                    this.epsObj = intVal;
                } else {
                    this.epsObj = val;
                }
            }
        }

        public int Type {
            get {
                return epsType;
            }
        }

        public EpsTree[] Children {
            get {
                return children;
            }
        }

        /// <summary>
        /// Walks in pre-order: this node first, then lookup entries, then the fixed slots. Each
        /// node that passes the filter is added; a null filter accepts every node.
        /// </summary>
        public void GetAllChildren(ICollection<EpsTree> output, IFilter<EpsTree> filter) {
            if(output == null) {
                return;
            }

            if(filter == null || filter.FilterTarget(this)) {
                output.Add(this);
            }

            if (listChildren != null) {
                for(int i = 0; i < listChildren.Count; ++i) {
                    listChildren[i].GetAllChildren(output, filter);
                }
            }

            if (children != null) {
                for(int i = 0; i < children.Length; ++i) {
                    children[i].GetAllChildren(output, filter);
                }
            }
        }

        /// <summary>
        /// A node already holding this pool stops the descent. A lookup walks its key and its
        /// collected entries, because every operand that passed through its second slot was copied
        /// into listChildren.
        /// </summary>
        public void UseReference(ReferencePool referencePool) {
            if (this.referencePool != referencePool) {
                this.referencePool = referencePool;
                if (epsType == IE_BRACE) {
                    children[0].UseReference(referencePool);

                    for(int i = 0; i < listChildren.Count; i++) {
                        listChildren[i].UseReference(referencePool);
                    }
                } else {
                    for(int i = 0; i < children.Length; ++i) {
                        var child = children[i];
                        if(child != null) {
                            child.UseReference(referencePool);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Rebuilt by recursion on each read. Leaves print as stored text, binary nodes as ( left
        /// op right ), ternaries as ( c ? a : b ), and lookups as ( key { k # v , default } ).
        /// </summary>
        public string Output {
            get {
                switch (children.Length) {
                case 0:
                    return epsObj.ToString();
                case 1:
                    // A one-child node prints its child after the symbol's first character, so "("
                    // gives "(" followed by the inner text and a closing ")".
                    return epsObj.ToString().Insert(1, children[0].Output) + (epsType == IE_PAREN ? ")" : string.Empty);
                case 2:
                    if (epsType == IE_BRACE) {
                        string brace = children[0].Output + " { ";
                        for(int i = 0; i < listChildren.Count; i += 2) {
                            if(i > 0) {
                                brace += " , ";
                            }
                            if(i + 1 < listChildren.Count) {
                                brace += string.Format(" {0} # {1}", listChildren[i].Output, listChildren[i + 1].Output);
                            } else {
                                brace += listChildren[i].Output;
                            }
                        }

                        brace += " }";

                        return "( " + brace + " )";
                    } else {
                        return string.Format("( {0} {1} {2} )", children[0].Output,
                                      epsObj.ToString(), children[1].Output);
                    }
                        
                case 3:
                    return string.Format("( {0} {1} {2} {3} {4} )", children[0].Output,
                                      "?", children[1].Output, ":", children[2].Output);
                default:
                    return string.Empty;
                }
                
            }
        }

        /// <summary>
        /// Computed recursively on every read. A leaf holding a name asks the pool, and a missing
        /// value gives 0. Comparisons and logical operators return the int 1 or 0, using the
        /// overloaded operators and bool conversion below. The ternary evaluates only the chosen
        /// branch. AND and OR skip the right side when the left already decides, through C#
        /// short-circuiting.
        /// </summary>
        public object Value {
            get {
                switch (epsType) {
                case IE_NSEXPR:
                    object value = (referencePool != null && !isConstant && epsObj.GetType() == typeof(string)) ? referencePool.GetValue((string)epsObj) : epsObj;
                    if(value == null) {
                        value = 0;
                    }
                    return value;
                case IE_PAREN:
                    return children[0].Value;
                case IE_NOT:
                    return (bool)children[0] ? 0 : 1;
                case IE_ADD:
                    return children[0] + children[1];
                case IE_SUB:
                    return children[0] - children[1];
                case IE_MUL:
                    return children[0] * children[1];
                case IE_MOD:
                    return children[0] % children[1];
                case IE_DIV:
                    return children[0] / children[1];
                case IE_GT:
                    return !(children[0] > children[1]) ? 0 : 1;
                case IE_GE:
                    return !(children[0] >= children[1]) ? 0 : 1;
                case IE_LT:
                    return !(children[0] < children[1]) ? 0 : 1;
                case IE_LE:
                    return !(children[0] <= children[1]) ? 0 : 1;
                case IE_EQ:
                    return !IsEpsEqual(children[0], children[1]) ? 0 : 1;
                case IE_NE:
                    return IsEpsEqual(children[0], children[1]) ? 0 : 1;
                case IE_XOR:
                    return !(((bool)(children[0])) ^ ((bool)(children[1]))) ? 0 : 1;
                case IE_AND:
                    return !((bool)(children[0])) || !((bool)(children[1])) ? 0 : 1;
                case IE_OR:
                    return !((bool)(children[0])) && !((bool)(children[1])) ? 0 : 1;
                case IE_TERNARY:
                    return !(bool)(children[0]) ? children[2].Value : children[1].Value;
                case IE_BRACE:
                    return DicValue(this);
                default:
                    return 0;
                }
            }
        }

        /// <summary>
        /// Collects each distinct name held by a non-constant leaf. With bCheckRef, nothing is
        /// collected when there is no pool, and only names the pool accepts through IsReference are
        /// added. With bCheckRef false, every name is taken.
        /// </summary>
        public void GetReferences(List<string> output, bool bCheckRef = true) {
            if ((bCheckRef && referencePool == null) || output == null) {
                return;
            }

            if (epsType == IE_NSEXPR) {
                if(isConstant || epsObj.GetType() != typeof(string)) {
                    return;
                }

                var val = (string)epsObj;
                if(!output.Contains(val)) {
                    if (!bCheckRef || referencePool.IsReference(val)) {
                        output.Add(val);
                    }
                }
            } else if (epsType == IE_BRACE) {
                children[0].GetReferences(output);
                for (int i = 0; i < listChildren.Count; i++) {
                    listChildren[i].GetReferences(output, bCheckRef);
                }
            } else{
                for (int i = 0; i < children.Length; i++) {
                    children[i].GetReferences(output, bCheckRef);
                }
            }
        }

        #region Parser
        /// <summary>
        /// A node is complete when no more operands can attach. That means a paren after its ')', a
        /// ternary after ':' and its third operand, or a lookup after '}'. Any other node is
        /// complete once its last slot is filled, so leaves always are.
        /// </summary>
        private bool IsFull {
            get {
                if (epsType == IE_PAREN) {
                    return childIndex == 1;
                } else if (epsType == IE_TERNARY) {
                    return childIndex == 2 && children[2] != null;
                } else if (epsType == IE_BRACE) {
                    return childIndex == 2;
                }
                return children.Length == 0 || children[children.Length - 1] != null;
            }
        }

        /// <summary>
        /// Adds one token and returns the node the next token attaches to, or null if the token
        /// cannot fit. Closing tokens climb past complete nodes to the nearest open paren, ternary
        /// or lookup. Other tokens climb past complete nodes that bind at least as tightly,
        /// stopping at an open paren. They then either wrap the reached node as their left operand
        /// or fill its open slot.
        /// </summary>
        public EpsTree Append(int type, string val, bool isConstant) {
            EpsTree current = this;

            switch (type) {
            case IE_PAREN_END:
                while (current != null && (current.epsType != IE_PAREN || current.IsFull)) {
                    if (current.IsFull) {
                        current = current.parent;
                    } else {
                        current = null;
                    }
                }

                // A ')' with nothing inside is rejected. Setting childIndex to 1 marks the paren
                // complete.
                if (current == null || current.children[0] == null) {
                    return null;
                }
                current.childIndex = 1;
                return current;
            case IE_COLON:
                while (current != null && (current.epsType != IE_TERNARY || current.IsFull)) {
                    if (current.IsFull) {
                        current = current.parent;
                    } else {
                        current = null;
                    }
                }

                // The ':' needs a middle operand and must be this ternary's first colon. Setting
                // childIndex to 2 opens the third slot.
                if (current == null || current.children[1] == null || current.childIndex > 1) {
                    return null;
                }
                current.childIndex = 2;
                return current;
            case IE_BRACE_END:
            case IE_KEY:
            case IE_NEXT:
                while (current != null && (current.epsType != IE_BRACE || current.IsFull)) {
                    if (current.IsFull) {
                        current = current.parent;
                    } else {
                        current = null;
                    }
                }

                if (current == null || current.children[1] == null) {
                    return null;
                }

                // The operand waiting in slot 1 becomes the next entry. Entries alternate key and
                // value, so after adding, '#' needs an odd count and ',' an even one. '}' accepts
                // either, and an odd total leaves a default. Clearing slot 1 frees it for the next
                // operand.
                current.listChildren.Add(current.children[1]);

                if (type == IE_BRACE_END) {
                    current.childIndex = 2;
                } else {
                    bool bSted = type == IE_KEY;
                    if((bSted) ^ ((current.listChildren.Count % 2) == 1)) {
                        return null;
                    }

                    current.children[1] = null;
                }

                return current;
            default:
                // Example 1+2*3: at '*', the climb goes from leaf 2 up to '+', which binds more
                // loosely. The else branch then gives 2 to '*' as its left operand, and '*' takes
                // '+''s second slot, giving 1+(2*3).
                for(; current.parent != null && IsPreviours(current.epsType, type) && current.IsFull; current = current.parent) {
                }

                if(IsPreviours(current.epsType, type) && current.IsFull) {
                    // Only a token with two or more slots can take the completed node as its left
                    // operand. The new node then replaces that node in its parent's open slot.
                    if(!current.IsFull || (type & MaxChild) < 2) {
                        return null;
                    }

                    EpsTree eps = new EpsTree(type, val, isConstant);
                    var p = current.parent;
                    if (p != null) {
                        p.children[p.childIndex] = eps;
                        eps.parent = p;
                    }
                    current.parent = eps;
                    eps.children[0] = current;
                    eps.childIndex = 1;
                    return eps;
                } else {
                    // An operand already waiting in the open slot must become the left child of a
                    // binary or ternary token. An empty slot accepts only a leaf or a one-slot
                    // token such as '!' or '('.
                    if(current.childIndex >= current.children.Length) {
                        return null;
                    }

                    var leaf = current.children[current.childIndex];
                    if((!(leaf == null)) ^ ((type & MaxChild) > 1)) {
                        return null;
                    }
                    EpsTree eps = new EpsTree(type, val, isConstant);
                    if (leaf != null) {
                        leaf.parent = eps;
                        eps.children[0] = leaf;
                        eps.childIndex = 1;
                    }
                    current.children[current.childIndex] = eps;
                    eps.parent = current;
                    return eps;
                }
            }
        }

        private EpsTree AppendToSwitch(EpsTree oldTree, int type, string val, bool isConstant) {
            return oldTree;
        }
        #endregion


        /// <summary>
        /// Builds a node from ready operands without parsing; the operand count must equal the
        /// type's slot count. childIndex is set so that IsFull is true once the slots are filled,
        /// for every type except a lookup. A paren is marked closed. Only the downward links are
        /// set.
        /// </summary>
        public static EpsTree CombineTree(int type, string val, params EpsTree[] childNode) {
            int childCount = type & MaxChild;
            if (childCount != childNode.Length) {
                return null;
            }

            EpsTree ret = new EpsTree(type, val, false);
            for(int i = 0; i < childCount; ++i) {
                ret.children[i] = childNode[i];
            }

            if (type == IE_PAREN) {
                ret.childIndex = 1;
            } else if (childCount > 0) {
                ret.childIndex = childCount - 1;
            }

            return ret;
        }

        /// <summary>
        /// Both operands are evaluated, with a null side counting as 0. If either value is a
        /// string, the operators work on text: + concatenates, - removes every occurrence of the
        /// right text, * and % join with a newline, and / replaces the right text with a newline.
        /// Otherwise they use integer arithmetic on boxed ints, so 7/2 gives 3, and a zero divisor
        /// throws as in C#.
        /// </summary>
        public static object operator +(EpsTree lhs, EpsTree rhs) {
            var lhsObj = lhs != null ? lhs.Value : 0;
            var rhsObj = rhs != null ? rhs.Value : 0;
            if(lhsObj.GetType() == typeof(string) || rhsObj.GetType() == typeof(string)) {
                return lhsObj.ToString() + rhsObj.ToString();
            }
            return (int)lhsObj + (int)rhsObj;
        }

        public static object operator -(EpsTree lhs, EpsTree rhs) {
            var lhsObj = lhs != null ? lhs.Value : 0;
            var rhsObj = rhs != null ? rhs.Value : 0;
            if(lhsObj.GetType() == typeof(string) || rhsObj.GetType() == typeof(string)) {
                return lhsObj.ToString().Replace(rhsObj.ToString(), string.Empty);
            }
            return (int)lhsObj - (int)rhsObj;
        }

        public static object operator *(EpsTree lhs, EpsTree rhs) {
            var lhsObj = lhs != null ? lhs.Value : 0;
            var rhsObj = rhs != null ? rhs.Value : 0;
            if(lhsObj.GetType() == typeof(string) || rhsObj.GetType() == typeof(string)) {
                return lhsObj.ToString() + '\n' + rhsObj.ToString();
            }
            return (int)lhsObj * (int)rhsObj;
        }

        public static object operator %(EpsTree lhs, EpsTree rhs) {
            var lhsObj = lhs != null ? lhs.Value : 0;
            var rhsObj = rhs != null ? rhs.Value : 0;
            if(lhsObj.GetType() == typeof(string) || rhsObj.GetType() == typeof(string)) {
                return lhsObj.ToString() + '\n' + rhsObj.ToString();
            }
            return (int)lhsObj % (int)rhsObj;
        }

        public static object operator /(EpsTree lhs, EpsTree rhs) {
            var lhsObj = lhs != null ? lhs.Value : 0;
            var rhsObj = rhs != null ? rhs.Value : 0;
            if(lhsObj.GetType() == typeof(string) || rhsObj.GetType() == typeof(string)) {
                return lhsObj.ToString().Replace(rhsObj.ToString(), "\n");
            }
            return (int)lhsObj / (int)rhsObj;
        }

        /// <summary>
        /// If either side is a string, both sides are compared as text with string.CompareTo, which
        /// is culture-sensitive. Otherwise the ints are compared.
        /// </summary>
        public static bool operator >(EpsTree lhs, EpsTree rhs) {
            var lhsObj = lhs != null ? lhs.Value : 0;
            var rhsObj = rhs != null ? rhs.Value : 0;
            if(lhsObj.GetType() == typeof(string) || rhsObj.GetType() == typeof(string)) {
                return lhsObj.ToString().CompareTo(rhsObj.ToString()) > 0;
            }
            return (int)lhsObj > (int)rhsObj;
        }

        public static bool operator >=(EpsTree lhs, EpsTree rhs) {
            var lhsObj = lhs != null ? lhs.Value : 0;
            var rhsObj = rhs != null ? rhs.Value : 0;
            if(lhsObj.GetType() == typeof(string) || rhsObj.GetType() == typeof(string)) {
                return lhsObj.ToString().CompareTo(rhsObj.ToString()) >= 0;
            }
            return (int)lhsObj >= (int)rhsObj;
        }

        public static bool operator <(EpsTree lhs, EpsTree rhs) {
            var lhsObj = lhs != null ? lhs.Value : 0;
            var rhsObj = rhs != null ? rhs.Value : 0;
            if(lhsObj.GetType() == typeof(string) || rhsObj.GetType() == typeof(string)) {
                return lhsObj.ToString().CompareTo(rhsObj.ToString()) < 0;
            }
            return (int)lhsObj < (int)rhsObj;
        }

        public static bool operator <=(EpsTree lhs, EpsTree rhs) {
            var lhsObj = lhs != null ? lhs.Value : 0;
            var rhsObj = rhs != null ? rhs.Value : 0;
            if(lhsObj.GetType() == typeof(string) || rhsObj.GetType() == typeof(string)) {
                return lhsObj.ToString().CompareTo(rhsObj.ToString()) <= 0;
            }
            return (int)lhsObj <= (int)rhsObj;
        }

        /// <summary>
        /// Truth value used by !, ^, &amp;&amp;, || and ?:. A string is true only if it is exactly
        /// "true", and any non-zero int is true. A null tree counts as 0, so it is false.
        /// </summary>
        public static implicit operator bool(EpsTree tree) {
            object obj = tree != null ? tree.Value : 0;
            if(obj.GetType() == typeof(string)) {
                return (string)obj == "true";
            }
            return (int)obj != 0;
        }

        #region helper 
        /// <summary>
        /// Eps lists every character that ends a plain operand. The table is built on first use and
        /// maps each operator text to its type code.
        /// </summary>
        public class EpsHelper {
            public const string Eps = "+-*/&|!^=()?:<>%{#,}";

            private static EpsHelper _helper;
            private Dictionary<string, int> _expDict;

            private EpsHelper() {
                _expDict = new Dictionary<string, int>();

                _expDict["("] = IE_PAREN;
                _expDict[")"] = IE_PAREN_END;

                _expDict["!"] = IE_NOT;

                _expDict["*"] = IE_MUL;
                _expDict["%"] = IE_MOD;
                _expDict["/"] = IE_DIV;

                _expDict["+"] = IE_ADD;
                _expDict["-"] = IE_SUB;

                _expDict[">"] = IE_GT;
                _expDict["<"] = IE_LT;
                _expDict[">="] = IE_GE;
                _expDict["<="] = IE_LE;

                _expDict["!="] = IE_NE;
                _expDict["=="] = IE_EQ;

                _expDict["^"] = IE_XOR;

                _expDict["&&"] = IE_AND;
                _expDict["||"] = IE_OR;

                _expDict["?"] = IE_TERNARY;
                _expDict[":"] = IE_COLON;

                _expDict["{"] = IE_BRACE;     //hashtable get
                _expDict["#"] = IE_KEY;     //key and value
                _expDict[","] = IE_NEXT;    //next key and value
                _expDict["}"] = IE_BRACE_END;     //end end value
            }

            private static EpsHelper Helper {
                get {
                    if (_helper == null) {
                        _helper = new EpsHelper();
                    }
                    return _helper;
                }
            }

            /// <summary>
            /// Text not in the table, such as names and numbers, yields IE_NSEXPR and becomes a
            /// leaf.
            /// </summary>
            public static int GetOperator(string eps) {
                return Helper._expDict.ContainsKey(eps) ? Helper._expDict[eps] : IE_NSEXPR;
            }

            /// <summary>
            /// Returns where the token starting at start ends. An operator character also takes the
            /// next character when the pair is in the table, so &gt;= is one token. A quoted token
            /// runs through its closing quote. A plain token stops before the next operator
            /// character or quote, or runs to the end.
            /// </summary>
            private static int NextOffset(char[] chars, int start) {
                char ch = chars[start];
                bool bText = ch == '\"';
                bool bEps = !bText ? Eps.IndexOf(ch) >= 0 : false;
                if (bEps) {
                    if(start < chars.Length - 1 && Eps.IndexOf(chars[start + 1]) >= 0) {
                        //prevent two eps or one
                        if (GetOperator(new string(chars, start, 2)) != IE_NSEXPR) {
                            return start + 2;
                        }
                    }
                    
                    return start + 1;
                } else {
                    for (int i = start + 1; i < chars.Length; i++) {
                        char ch2 = chars[i];
                        if(ch2 == '\"') {
                            return bText ? (i+1) : i;
                        } else if(!bText && Eps.IndexOf(ch2) >= 0) {
                            return i;
                        }
                    }
                }

                return chars.Length;
            }

            /// <summary>
            /// Feeds tokens to Append, keeping the node it returns as the next attach point. Each
            /// token is trimmed, and blank tokens are skipped. Quoted tokens lose their quotes and
            /// become constant leaves, so operator characters inside them stay text. Any rejected
            /// token makes the result null.
            /// </summary>
            public static EpsTree GetExpression(string value) {
                if (string.IsNullOrEmpty(value)) {
                    return null;
                }

                EpsTree exp = null;

                bool bConstant;
                char[] chars = value.ToCharArray();
                for (int i = 0; i < chars.Length;) {
                    int nextOffset = NextOffset(chars, i);
                    string expression = new string(chars, i, nextOffset - i).Trim();
                    i = nextOffset;
                    if (string.IsNullOrEmpty(expression)) {
                        continue;
                    }
                    bConstant = expression.StartsWith("\"") && expression.EndsWith("\"");
                    if (bConstant) {
                        if (expression.Length < 2) {
                            return null;
                        }
                        expression = expression.Substring(1, expression.Length - 2);
                    }

                    if (exp == null) {
                        exp = new EpsTree(!bConstant ? GetOperator(expression) : IE_NSEXPR, expression, bConstant);
                    } else {
                        exp = exp.Append(!bConstant ? GetOperator(expression) : IE_NSEXPR, expression, bConstant);
                        if (exp == null) {
                            return null;
                        }
                    }

                }

                // The last node must be complete. The climb then stops at the root or at an open
                // node, and an open node means null: "(1" climbs from 1 to the unclosed paren and
                // fails.
                if (exp == null || !exp.IsFull) {
                    return null;
                }

                for(; exp.parent != null && exp.IsFull; exp = exp.parent) {
                }

                if (!exp.IsFull) {
                    return null;
                }

                return exp;
            }
        }
        #endregion

        // The value and text under the names callers use.
        public object currentValue { get { return Value; } }
        // The value read as a number (a task demand's count, e.g. the stars asked for).
        public double nValue { get { return System.Convert.ToDouble(Value, System.Globalization.CultureInfo.InvariantCulture); } }
        public string Text { get { return Output; } }
        public string condID { get { return Output; } }
    }
}
