/*
 * Minimal generic tuples of one to four items, built as a chain where each larger tuple inherits
 * the smaller one and adds one property. Each constructor hands the leading items to its base
 * constructor and then sets only its own item. So a Tuple<T1, T2, T3> is also a Tuple<T1, T2>, and
 * it can be passed wherever a pair is expected, with the third item not visible there. No class
 * overrides Equals or GetHashCode, so two tuples holding equal items still compare by reference
 * and count as different dictionary keys.
 */
namespace DalteTor.Net.Patterns
{
    /// <summary>
    /// Represents a one-element tuple.
    /// </summary>
    /// <typeparam name="T1">The type of the tuple's element.</typeparam>
    internal class Tuple<T1>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Tuple{T1}">Tuple</see> class.
        /// </summary>
        /// <param name="item1">The current <see cref="Tuple{T1}">Tuple</see> object's first element.</param>
        public Tuple(T1 item1)
        {
            // The only place Item1 is assigned during construction; every derived constructor
            // reaches it through its base call before setting its own item. The setter is public,
            // so the value can still be replaced later.
            Item1 = item1;
        }

        /// <summary>
        /// Gets the value of the current <see cref="Tuple{T1}">Tuple</see> object's element.
        /// </summary>
        public T1 Item1 { get; set; }
    }

    /// <summary>
    /// Represents a two-element tuple, or pair.
    /// </summary>
    /// <typeparam name="T1"> The type of the tuple's first element.</typeparam>
    /// <typeparam name="T2"> The type of the tuple's second element.</typeparam>
    /// <remarks>
    /// <para>A tuple is a fixed-size collection of elements. The elements are not constrained by type; each element in a
    /// tuple can have a different type. A tuple can be used anywhere a binary key-value pair data structure is needed
    /// (especially when the key is not a value type).</para>
    /// </remarks>

    internal class Tuple<T1, T2> : Tuple<T1>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Tuple{T1,T2}">Tuple</see> class.
        /// </summary>
        /// <param name="item1">The tuple's first element value.</param>
        /// <param name="item2">The tuple's second element value.</param>
        public Tuple(T1 item1, T2 item2)
            : base(item1)
        {
            // Runs after the base constructor, so for new Tuple<int, string>(7, "a") Item1 is
            // already 7 when Item2 becomes "a".
            Item2 = item2;
        }

        /// <summary>
        /// Gets the value of the current <see cref="Tuple{T1,T2}">Tuple</see> object's second element.
        /// </summary>
        public T2 Item2 { get; set; }
    }

    /// <summary>
    /// Represents a 3-tuple, or triple.
    /// </summary>
    /// <typeparam name="T1">The type of the tuple's first element.</typeparam>
    /// <typeparam name="T2">The type of the tuple's second element.</typeparam>
    /// <typeparam name="T3">The type of the tuple's third element.</typeparam>
    /// <remarks>
    /// <para>A tuple is a fixed-size collection of elements. The elements are not constrained by type; each element in a
    /// tuple can have a different type.</para>
    /// </remarks>
    internal class Tuple<T1, T2, T3> : Tuple<T1, T2>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Tuple{T1,T2,T3}">Tuple</see> class.
        /// </summary>
        /// <param name="item1">The tuple's first element value.</param>
        /// <param name="item2">The tuple's second element value.</param>
        /// <param name="item3">The tuple's third element value.</param>
        public Tuple(T1 item1, T2 item2, T3 item3)
            : base(item1, item2)
        {
            // For new Tuple<int, int, int>(1, 2, 3) the chain runs Tuple<T1>(1), then sets Item2 =
            // 2, then this line sets Item3 = 3.
            Item3 = item3;
        }

        /// <summary>
        /// Gets the value of the current <see cref="Tuple{T1,T2,T3}">Tuple</see> object's third element.
        /// </summary>
        public T3 Item3 { get; set; }
    }

    /// <summary>
    /// Represents a 4-tuple, or quadruple.
    /// </summary>
    /// <typeparam name="T1">The type of the tuple's first element.</typeparam>
    /// <typeparam name="T2">The type of the tuple's second element.</typeparam>
    /// <typeparam name="T3">The type of the tuple's third element.</typeparam>
    /// <typeparam name="T4">The type of the tuple's fourth element.</typeparam>
    /// <remarks>
    /// <para>A tuple is a fixed-size collection of elements. The elements are not constrained by type; each element in a
    /// tuple can have a different type.</para>
    /// </remarks>
    internal class Tuple<T1, T2, T3, T4> : Tuple<T1, T2, T3>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Tuple{T1,T2,T3,T4}">Tuple</see> class.
        /// </summary>
        /// <param name="item1">The tuple's first element value.</param>
        /// <param name="item2">The tuple's second element value.</param>
        /// <param name="item3">The tuple's third element value.</param>
        /// <param name="item4">The tuple's fourth element value.</param>
        public Tuple(T1 item1, T2 item2, T3 item3, T4 item4)
            : base(item1, item2, item3)
        {
            // Last link of the chain; three base constructors run first and set Item1 to Item3 in
            // order, then this assignment completes the tuple.
            Item4 = item4;
        }

        /// <summary>
        /// Gets the value of the current <see cref="Tuple{T1,T2,T3,T4}">Tuple</see> object's fourth element.
        /// </summary>
        public T4 Item4 { get; set; }
    }

    /// <summary>
    /// Builds tuples with their types inferred from the items.
    /// </summary>
    internal static class Tuple
    {
        public static Tuple<T1, T2> Create<T1, T2>(T1 item1, T2 item2)
        {
            return new Tuple<T1, T2>(item1, item2);
        }
    }
}
