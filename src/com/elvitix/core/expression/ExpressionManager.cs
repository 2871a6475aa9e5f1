namespace com.elvitix.core.expression {
    /// <summary>
    /// The name some callers give the formula parser: it hands on to EpsTree.EpsHelper.
    /// </summary>
    public static class ExpressionManager {
        public static EpsTree GetExpression(string value) {
            return EpsTree.EpsHelper.GetExpression(value);
        }
    }
}
