#nullable enable

namespace Lordaren.Facturation.Core
{
    /// <summary>
    /// The kind of billing piece an invoice or an ordered item belongs to.
    /// </summary>
    public enum TypePieceFacturation
    {
        Commande,
        BonLivraison,
        Facture,
        Avoir,
        Litige
    }
}
