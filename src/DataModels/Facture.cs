/*
 * Holds one invoice as a read-only data model keyed by FactureId: identity, creation and
 * cancellation data, gross, discount, net and total amounts, payment figures, recipient address,
 * and lists of articles, reductions and payments. Every property has a private setter, so values
 * only change from inside the class, through PopulateFromDb in the companion partial file. The
 * only constructor is private and takes a dynamic row.
 */
using GallaTor.Domain.DataModels;
using Lordaren.Facturation.Converters;
using Lordaren.Facturation.Core;
using Lordaren.LegacyV5.InterServices.Facturation.Helpers;
using Lordaren.LegacyV5.InterServices.Facturation.StrongIds;

namespace Lordaren.LegacyV5.InterServices.Facturation.DataModels;

public sealed partial class Facture : DataModel<FactureId, Facture>
{
    /// <summary>
    /// Field initializers run before the base constructor, so this helper already exists when the
    /// constructor body calls LoadFromDb and PopulateFromDb uses it.
    /// </summary>
    private readonly FactureHelper _innerHelper = new();

    /// <summary>
    /// Starts as an empty list so the property is never null before loading; PopulateFromDb swaps
    /// in the built list, as it does for Diminutions and Paiements.
    /// </summary>
    public List<Article> Articles { get; private set; } = new();

    public List<Diminution> Diminutions { get; private set; } = new();

    public List<Paiement> Paiements { get; private set; } = new();

    /// <summary>
    /// The base receives FactureId.None at construction; the id PopulateFromDb reads from the row
    /// is returned to the base's loading step.
    /// </summary>
    private Facture(dynamic model) : base(FactureId.None)
    {
        LoadFromDb(model);
    }

    /// <summary>
    /// Kept as text, unlike NumOrdre, which is a short.
    /// </summary>
    public string Annee { get; private set; }

    public short NumOrdre { get; private set; }

    public string CdOrganisme { get; private set; }

    public DateOnly DtCreation { get; private set; }

    public string UserCreation { get; private set; }

    public string OrigineCreation { get; private set; }

    /// <summary>
    /// DateOnly? because PopulateFromDb keeps a null column as null instead of converting it.
    /// </summary>
    public DateOnly? DtMiseEnFact { get; private set; }

    public int? CdDemandeFact { get; private set; }

    public DateOnly? DtLimitePaiement { get; private set; }

    public bool Annule { get; private set; }

    public DateOnly? DtAnnulation { get; private set; }

    public string MotifAnnulation { get; private set; }

    public string UserAnnulation { get; private set; }

    public string SectCL { get; private set; }

    /// <summary>
    /// Set from the stored text through TypePieceFacturationConverter.
    /// </summary>
    public TypePieceFacturation TypeFacture { get; private set; }

    public int? CdCommande { get; private set; }

    public int? CdLotPaiements { get; private set; }

    public short? OrdreLotPaiements { get; private set; }

    public int CdPrestation { get; private set; }

    public string MoisCL { get; private set; }

    public string Observations { get; private set; }

    public int TypeTiers { get; private set; }

    public int? CdComplCotisation { get; private set; }

    public DateOnly DtValeur { get; private set; }

    public string Statut { get; private set; }

    /// <summary>
    /// All monetary amounts are decimal and copied straight from the row; none is recomputed here.
    /// </summary>
    public decimal BrutHT { get; private set; }

    public decimal BrutTVA { get; private set; }

    public decimal BrutTTC { get; private set; }

    public decimal RemiseHT { get; private set; }

    public decimal RemiseTVA { get; private set; }

    public decimal RemiseTTC { get; private set; }

    public decimal NetHT { get; private set; }

    public decimal NetTVA { get; private set; }

    public decimal NetTTC { get; private set; }

    public decimal TotalPaye { get; private set; }

    public decimal ResteAPayer { get; private set; }

    public int NbArticles { get; private set; }

    public int NbPaiements { get; private set; }

    public DateOnly? DerniereDatePaiement { get; private set; }

    public DateOnly? DtRealisationPrestation { get; private set; }

    public string NumDetenteur { get; private set; }

    public int? CdBordereauATM { get; private set; }

    public int? CdMuseTitre { get; private set; }

    /// <summary>
    /// Nullable, unlike the other amounts, so a missing adjustment stays null rather than becoming
    /// zero.
    /// </summary>
    public decimal? AjustementSuiteTitre { get; private set; }

    public decimal TauxRemise { get; private set; }

    public string NumeroTiers { get; private set; }

    public string Destinataire1 { get; private set; }

    public string Destinataire2 { get; private set; }

    public string ComplAdresse { get; private set; }

    public string AdresseVoie { get; private set; }

    public string DistribSpeciale { get; private set; }

    public string CPostal { get; private set; }

    public string Commune { get; private set; }

    public string Pays { get; private set; }

    public decimal DiminutionHT { get; private set; }

    public decimal DiminutionTVA { get; private set; }

    public decimal DiminutionTTC { get; private set; }

    public decimal TotalHT { get; private set; }

    public decimal TotalTVA { get; private set; }

    public decimal TotalTTC { get; private set; }

    /// <summary>
    /// Last column copied by PopulateFromDb before the child lists are built.
    /// </summary>
    public string OctagriUserCreation { get; private set; }
}
