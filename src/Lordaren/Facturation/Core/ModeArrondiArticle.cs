/*
 * Declares an internal enum with two values, Exact and Arrondi.
 */
#nullable enable

namespace Lordaren.Facturation.Core
{
    internal enum ModeArrondiArticle
    {
        /// <summary>
        /// Declared first, so it has value zero and is the default.
        /// </summary>
        Exact,
        Arrondi
    }
}
