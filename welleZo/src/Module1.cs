namespace welleZo
{
    /// <summary>
    /// The program's globals.
    /// </summary>
    static class Module1
    {
        /// <summary>
        /// True while a window of the comparator is grabbed and follows the cursor.
        /// </summary>
        public static bool Grabbed;
    }
}
