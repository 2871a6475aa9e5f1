namespace com.elvitix.core.expression {
    /// <summary>
    /// Source of the values of the names a formula refers to.
    /// </summary>
    public interface ReferencePool {
        /// <summary>The value of a name.</summary>
        object GetValue(string name);

        /// <summary>Whether the pool counts the name as one of its references.</summary>
        bool IsReference(string name);
    }
}
