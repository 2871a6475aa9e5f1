namespace expression.fundation
{
    /// <summary>
    /// Atom ids of the operators. The low 16 bits are the binding priority (a higher number binds
    /// tighter), the high bits tell atoms of one priority apart. The compare and logic ids are the
    /// ones ExpressionBuilder registers; colon is 3 (FunctionOperator checks named arguments by it)
    /// and assignment is 4 (EvaluateOperator).
    /// </summary>
    public enum operator_set
    {
        colon = 0x3,
        eval_with = 0x10004,
        if_then = 0x0300,
        or = 0xC0400,
        and = 0xD0500,
        switch_return = 0x0600,
        greatThan = 0x60700,
        lessThan = 0x70700,
        eq = 0x80700,
        notLess = 0x90700,
        notGreat = 0xA0700,
        notEqual = 0xB0700,
        OR_BIT = 0x10800,
        AND_BIT = 0x10900,
        xor = 0xE0A00,
        MOVE_BIT = 0x10B00,
        // add | connect and sub | nagative give the ids of + and -.
        connect = 0x0C00,
        nagative = 0x0C00,
        add = 0x10000,
        sub = 0x20000,
        mul = 0x10D00,
        div = 0x20D00,
        mod = 0x30D00,
        NOT = 0x10E00,
        NOT_BIT = 0x20E00,
    }
}
