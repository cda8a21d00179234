#nullable enable

using Lordaren.Facturation.Core;

namespace Lordaren.Facturation.Converters
{
    /// <summary>
    /// Reads a piece type from the text a record holds: the member's name, as written.
    /// </summary>
    internal static class TypePieceFacturationConverter
    {
        public static TypePieceFacturation FromString(string? text)
        {
            if (!Enum.GetNames<TypePieceFacturation>().Contains(text))
                throw new ArgumentException($"Le type de pièce '{text}' n'est pas reconnu.", nameof(text));

            return Enum.Parse<TypePieceFacturation>(text!);
        }
    }
}
