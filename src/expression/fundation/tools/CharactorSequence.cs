using System;
using System.Collections.Generic;

namespace expression.fundation.tools
{
    /// <summary>
    /// Splits a text into atoms for the expression parser: quoted texts, operators (the longest
    /// one of the operator set that matches) and the names or numbers between them. It also
    /// keeps the bounds of the fragment (one statement) that ExpressionBuilder is reading.
    /// </summary>
    public class CharactorSequence
    {
        /// <summary>The operators ExpressionBuilder registers.</summary>
        static readonly string[] defaultOperators = {
            "(", ")", "{", "}", "[", "]", "+", "+=", "-", "-=", "*", "*=", "/", "/=", "%", "%=",
            "&", "&=", "|", "|=", "<<", "<<=", ">>", ">>=", ">", "<", ">=", "<=", "!=", "==",
            "||", "||=", "&&", "&&=", "^", "^=", "!", "~", "?", ":", ",", "=", ";", ";;" };

        string text = string.Empty;
        int offset;
        List<string> operators = new List<string>();

        int fragmentStart;
        bool fragmentEnded = true;
        string fragment = string.Empty;
        int errorOffset = -1;

        /// <summary>When true a name runs on over spaces up to the next operator or quote.</summary>
        public bool keepSpaces = false;
        /// <summary>When false the quotes of a quoted text are dropped from its atom.</summary>
        public bool keepQuotes = true;

        public CharactorSequence() { SetOperators(defaultOperators); }
        public CharactorSequence(string expr) : this() { Reload(expr); }

        /// <summary>Replaces the operator set.</summary>
        public void SetOperators(params string[] ops)
        {
            operators = new List<string>(ops);
            // Longest first, so that "<<=" wins over "<<" and "<".
            operators.Sort((a, b) => b.Length.CompareTo(a.Length));
        }

        /// <summary>Starts over on a new text.</summary>
        public void Reload(string expr)
        {
            text = expr ?? string.Empty;
            offset = 0;
            fragmentStart = 0;
            fragmentEnded = true;
            fragment = string.Empty;
            errorOffset = -1;
        }

        public bool hasNext { get { return offset < text.Length; } }

        /// <summary>True once the fragment being read is complete.</summary>
        public bool fragmentEnd { get { return fragmentEnded; } }

        /// <summary>The text of the last fragment read.</summary>
        public string currentFragment { get { return fragment; } }

        /// <summary>Offset at which the current fragment went wrong, -1 when it did not.</summary>
        public int errorPosition { get { return errorOffset; } }

        public void StartFragment()
        {
            fragmentStart = offset;
            fragmentEnded = false;
            errorOffset = -1;
        }

        public void EndFragment()
        {
            fragment = text.Substring(fragmentStart, offset - fragmentStart).Trim();
            fragmentEnded = true;
        }

        /// <summary>Marks the current offset as the place where the fragment went wrong.</summary>
        public void Mark()
        {
            if (errorOffset < 0) { errorOffset = offset; }
        }

        /// <summary>Skips white space.</summary>
        public void fixCharsOffset()
        {
            while (offset < text.Length && char.IsWhiteSpace(text[offset])) { offset++; }
        }

        string operatorAt(int at)
        {
            for (int i = 0; i < operators.Count; i++)
            {
                string op = operators[i];
                if (op.Length > 0 && string.CompareOrdinal(text, at, op, 0, op.Length) == 0) { return op; }
            }
            return null;
        }

        /// <summary>The next atom, or null at the end of the text.</summary>
        public string nextAtom()
        {
            if (offset >= text.Length) { return null; }
            char c = text[offset];
            if (c == '"' || c == '\'')
            {
                int start = offset++;
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                while (offset < text.Length && text[offset] != c)
                {
                    if (text[offset] == '\\' && offset + 1 < text.Length) { offset++; }
                    sb.Append(text[offset++]);
                }
                if (offset < text.Length) { offset++; }
                // The parser knows a text by its leading double quote.
                return keepQuotes ? "\"" + sb.ToString() + "\"" : sb.ToString();
            }
            string op = operatorAt(offset);
            if (op != null)
            {
                offset += op.Length;
                return op;
            }
            int begin = offset;
            while (offset < text.Length)
            {
                c = text[offset];
                if (c == '"' || c == '\'' || operatorAt(offset) != null) { break; }
                if (!keepSpaces && char.IsWhiteSpace(c)) { break; }
                offset++;
            }
            return text.Substring(begin, offset - begin).Trim();
        }

        /// <summary>Skips white space, then reads the next atom.</summary>
        public string fixedNextAtom()
        {
            fixCharsOffset();
            return nextAtom();
        }
    }
}
