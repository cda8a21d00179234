/*
 * Holds one payment made against an invoice. A database row, passed as a dynamic object, is mapped
 * onto the properties by PopulateFromDb, which returns the payment's own id separately from the
 * copied fields. The second constructor builds a payment from explicit values, with its id left at
 * None.
 */
using GallaTor.Domain.DataModels;

namespace Lordaren.LegacyV5.InterServices.Facturation.DataModels;

public sealed class Paiement : DataModel<StrongIds.PaiementId, Paiement>
{
    /// <summary>
    /// The base is given None first; the real id is only known once LoadFromDb has read the row.
    /// </summary>
    private Paiement(dynamic model)
        : base(StrongIds.PaiementId.None)
    {
        LoadFromDb(model);
    }

    private Paiement(
        StrongIds.FactureId codeFacture,
        DateTime? dtPaiement,
        decimal montantPaye,
        string cdTypePaiement,
        DateTime? dtValidation,
        string cdTypeValidation,
        int? cdBordereau,
        string? detail,
        bool estAutomatique,
        string? origine,
        DateTime? dtConstatIncidentPaiement)
        : base(StrongIds.PaiementId.None)
    {
        CodeFacture = codeFacture;
        DtPaiement = dtPaiement;
        MontantPaye = montantPaye;
        CdTypePaiement = cdTypePaiement;
        DtValidation = dtValidation;
        CdTypeValidation = cdTypeValidation;
        CdBordereau = cdBordereau;
        Detail = detail;
        EstAutomatique = estAutomatique;
        Origine = origine;
        DtConstatIncidentPaiement = dtConstatIncidentPaiement;
    }

    public StrongIds.FactureId CodeFacture { get; private set; }
    public DateTime? DtPaiement { get; private set; }
    public decimal MontantPaye { get; private set; }
    public string CdTypePaiement { get; private set; }
    public DateTime? DtValidation { get; private set; }
    public string CdTypeValidation { get; private set; }
    public int? CdBordereau { get; private set; }
    public string? Detail { get; private set; }
    public bool EstAutomatique { get; private set; }
    public string? Origine { get; private set; }
    public DateTime? DtConstatIncidentPaiement { get; private set; }

    /// <summary>
    /// True as soon as an incident date is recorded, whatever its value.
    /// </summary>
    public bool HasIncidentPaiment => DtConstatIncidentPaiement.HasValue;
    /// <summary>
    /// Exact, case-sensitive comparison, so "z" or " Z" gives false.
    /// </summary>
    public bool IsPaiementDiminution => CdTypePaiement == "Z";

    protected override StrongIds.PaiementId PopulateFromDb(dynamic poco, string typeName)
    {
        // The raw CdFacture column is wrapped in the typed invoice id.
        CodeFacture = new StrongIds.FactureId(poco.CdFacture);
        // Members of a dynamic are bound at run time, so a missing column or an incompatible type
        // throws here rather than at compile time.
        DtPaiement = poco.DtPaiement;
        MontantPaye = poco.MontantPaye;
        CdTypePaiement = poco.CdTypePaiement;
        DtValidation = poco.DtValidation;
        CdTypeValidation = poco.CdTypeValidation;
        CdBordereau = poco.CdBordereau;
        Detail = poco.Detail;
        EstAutomatique = poco.EstAutomatique;
        Origine = poco.Origine;
        DtConstatIncidentPaiement = poco.DtConstatIncidentPaiement;

        // The id is returned rather than assigned, so the base class decides where it is stored.
        return new StrongIds.PaiementId(poco.IdPaiement);
    }
}
