namespace expression.fundation.advance
{
    /// <summary>
    /// A named function atom whose arguments are evaluated in order and handed, packed in one
    /// array, to an ArrayArgFunction. reqCount fixes their number; -1 lets any number through.
    /// </summary>
    public class IndexedFunction : FunctionOperator
    {
        ArrayArgFunction function;

        public IndexedFunction(int reqCount, ArrayArgFunction func) : base(reqCount) { function = func; }

        /// <summary> The atom for a function that returns a value. </summary>
        public static IndexedFunction RetFunc(int reqCount, ArrayArgFunction func)
        {
            return new IndexedFunction(reqCount, func);
        }

        public override ExpressionAtom newThisAtom(string name)
        {
            IndexedFunction func = new IndexedFunction(requiredArgCount(), function);
            func.name = name;
            return func;
        }

        public override object getValue(ExpressionBuilder exb)
        {
            object[] args = new object[argsCount()];
            for (int i = 0; i < args.Length; i++) { args[i] = getArgValue(i, exb); }
            return function(args);
        }
    }
}
