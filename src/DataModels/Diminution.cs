/*
 * Models a reduction recorded against an invoice: the invoice id, an amount split into
 * excluding-tax, tax and including-tax parts, a decimal UBE count, a CVO species and a comment.
 * PopulateFromDb reads a dynamic row, fills every property and returns the reduction's own
 * identifier. A private constructor also builds one directly from values, keeping the None
 * identifier.
 */
using System.ComponentModel;
using GallaTor.Domain.DataModels;
using GallaTor.Domain.Models;
using Lordaren.LegacyV5.InterServices.Facturation.StrongIds;

namespace Lordaren.LegacyV5.InterServices.Facturation.DataModels;

/// <summary>
/// Représente un <see cref="Diminution"/>.
/// </summary>
[DisplayName("Diminution")]
public sealed class Diminution : DataModel<DiminutionId, Diminution>
{
    #region Constructors
    private Diminution(dynamic model) : base(DiminutionId.None) =>
        this.LoadFromDb(model);

    /// <summary>
    /// Values are stored exactly as passed, with no range or null checks.
    /// </summary>
    private Diminution(FactureId codeFacture, Montant total, decimal nbUbe, string especeCvo, string commentaire) : base(DiminutionId.None)
    {
        CodeFacture = codeFacture;
        Total = total;
        NbUbe = nbUbe;
        EspeceCVO = especeCvo;
        Commentaire = commentaire;
    }

    #endregion

    #region Database Properties

    /// <summary>
    /// Code de la facture.
    /// </summary>
    public FactureId CodeFacture { get; private set; }

    /// <summary>
    /// Montant de la diminution.
    /// </summary>
    public Montant Total { get; private set; }

    /// <summary>
    /// Nombre d'UBE déduites.
    /// </summary>
    public decimal NbUbe { get; private set; }

    /// <summary>
    /// Espèce CVO.
    /// </summary>
    public string EspeceCVO { get; private set; }

    /// <summary>
    /// Commentaires éventuels.
    /// </summary>
    public string Commentaire { get; private set; }

    #endregion

    #region DataModels Overrides

    /// <inheritdoc />
    protected override DiminutionId PopulateFromDb(dynamic poco, string typeName)
    {
        CodeFacture = new FactureId(poco.CdFacture);
        // The three row amounts are combined into one Montant in HT, TVA, TTC order.
        Total = new Montant(poco.MontantHT, poco.MontantTVA, poco.MontantTTC);
        NbUbe = poco.NbUbe;
        EspeceCVO = poco.EspeceCVO;
        Commentaire = poco.Commentaire;
        // Unlike the category's composite key, this identifier comes from a single column.
        return new DiminutionId(poco.IdDiminution);
    }

    #endregion
}
