/*
 * Builds the records of invoice 1001 as nested ExpandoObjects, which the example program and the
 * tests pass to DataModel.BuildDataModel. Facture assembles the top record and attaches the lists
 * that Article, Diminution and Paiement produce. Each Article wraps a record from Tarif, which
 * nests a Secteur record plus a reference record and a category record. Every call creates new
 * objects, so a test can change or remove a member before loading without affecting other tests.
 */
using System.Dynamic;

namespace FactureExemple;

/// <summary>
/// The records of one invoice that is not cancelled, as a database layer hands them to the library:
/// ExpandoObjects holding typed values, the nested records included.
/// </summary>
public static class EnregistrementsFacture
{
    /// <summary>
    /// Every column is set even when it is null, because assigning null still creates the member.
    /// Loading a record that lacks a member fails with a RuntimeBinderException, as the
    /// missing-column test shows.
    /// </summary>
    public static dynamic Facture()
    {
        // One DateTime feeds both the invoice's DtCreation and each article's ParentDtCreation, so
        // the lines carry the same date as their invoice.
        var dtCreation = new DateTime(2026, 3, 2);
        dynamic facture = new ExpandoObject();
        facture.IdFacture = 1001;
        facture.Annee = "2026";
        // The cast stores a boxed short, so the member's runtime type is short, not int.
        facture.NumOrdre = (short)12;
        facture.CdOrganisme = "ORG01";
        facture.DtCreation = dtCreation;
        facture.UserCreation = "dupont";
        facture.OrigineCreation = "GUICHET";
        facture.DtMiseEnFact = new DateTime(2026, 3, 3);
        facture.CdDemandeFact = null;
        facture.DtLimitePaiement = (DateOnly?)new DateOnly(2026, 4, 2);
        facture.Annule = false;
        facture.DtAnnulation = null;
        facture.MotifAnnulation = null;
        facture.UserAnnulation = null;
        facture.SectCL = "S1";
        // Must spell a TypePieceFacturation member exactly. The tests expect it to load as
        // TypePieceFacturation.Facture, and expect articles loaded through this invoice to take
        // this type.
        facture.TypeFacture = "Facture";
        facture.CdCommande = 501;
        facture.CdLotPaiements = null;
        facture.OrdreLotPaiements = null;
        facture.CdPrestation = 77;
        facture.MoisCL = "03";
        facture.Observations = "Campagne de printemps";
        facture.TypeTiers = 1;
        facture.CdComplCotisation = null;
        facture.DtValeur = new DateOnly(2026, 3, 2);
        facture.Statut = "EMISE";
        // These totals are stored values. The FactureHelper test expects recomputed figures
        // instead, such as Net HT 124.3315 rather than 124.34.
        facture.BrutHT = 128.04m;
        facture.BrutTVA = 12.41m;
        facture.BrutTTC = 140.45m;
        facture.RemiseHT = 3.70m;
        facture.RemiseTVA = 0.74m;
        facture.RemiseTTC = 4.44m;
        facture.NetHT = 124.34m;
        facture.NetTVA = 11.67m;
        facture.NetTTC = 136.01m;
        facture.TotalPaye = 50m;
        facture.ResteAPayer = 74.01m;
        facture.NbArticles = 2;
        facture.NbPaiements = 1;
        facture.DerniereDatePaiement = (DateOnly?)new DateOnly(2026, 3, 10);
        facture.DtRealisationPrestation = new DateTime(2026, 2, 26);
        facture.NumDetenteur = "FR0123456";
        facture.CdBordereauATM = null;
        facture.CdMuseTitre = null;
        facture.AjustementSuiteTitre = null;
        facture.TauxRemise = 0.10m;
        facture.NumeroTiers = "T000042";
        facture.Destinataire1 = "GAEC des Prés";
        facture.Destinataire2 = null;
        facture.ComplAdresse = null;
        facture.AdresseVoie = "12 route des Champs";
        facture.DistribSpeciale = null;
        facture.CPostal = "35000";
        facture.Commune = "Rennes";
        facture.Pays = "France";
        facture.DiminutionHT = 10m;
        facture.DiminutionTVA = 2m;
        facture.DiminutionTTC = 12m;
        facture.TotalHT = 114.34m;
        facture.TotalTVA = 9.67m;
        facture.TotalTTC = 124.01m;
        facture.OctagriUserCreation = "dupont";
        // Article 1 is 3 × 12.345 HT, remisable, with 20 % TVA. Article 2 is 2 × 45.50 HT, not
        // remisable, with 5.5 % TVA. With exact pricing the first nets 37.035 − 3.7035 = 33.3315
        // HT and the second stays at 91.00 HT, so the invoice nets 124.3315 HT.
        facture.Articles = new List<object>
        {
            Article(1, 3m, dtCreation, Tarif(11, "Analyse de lait", 12.345m, true, "ANA", "LAIT", Secteur(1, 0.20m))),
            Article(2, 2m, dtCreation, Tarif(12, "Boucles d'identification", 45.50m, false, "IDE", "BOUCLE", Secteur(2, 0.055m)))
        };
        // The diminution's 12 TTC is what the totals test subtracts from Net TTC: 136.0028 − 12 =
        // 124.0028.
        facture.Diminutions = new List<object> { Diminution() };
        // Payment 2, of type "Z", is the one the tests expect to read as a diminution and to leave
        // out of TotalPaye.
        facture.Paiements = new List<object>
        {
            Paiement(1, "CHQ", 50m, new DateTime(2026, 3, 10)),
            Paiement(2, "Z", 12m, new DateTime(2026, 3, 12))
        };
        return facture;
    }

    /// <summary>
    /// The tarif key is copied from the tarif record. With ParentTypePiece "Commande" and a 2026
    /// date, a line loaded on its own is priced in rounded mode. For article 1 the tests then
    /// expect a unit remise of 1.235 and a line remise of 3.71.
    /// </summary>
    private static dynamic Article(int idArticle, decimal nbElements, DateTime parentDtCreation, dynamic tarif)
    {
        dynamic article = new ExpandoObject();
        article.IdArticle = idArticle;
        article.CdFacture = 1001;
        article.NbElements = nbElements;
        article.CdTarifArticle = tarif.IdTarifArticle;
        article.Observations = null;
        article.TauxRemise = 0.10m;
        article.OctagriCleRDO = $"RDO-{idArticle}";
        article.TarifArticle = tarif;
        article.ParentDtCreation = parentDtCreation;
        article.ParentTypePiece = "Commande";
        return article;
    }

    /// <summary>
    /// The organisme, category and reference codes are written into the tarif, the reference and
    /// the category records alike. This makes the key the tarif derives from its own columns equal
    /// the nested reference's key, which the tarif test checks.
    /// </summary>
    private static dynamic Tarif(int idTarif, string libelle, decimal montantUnitHT, bool remisable, string cdCategorie, string cdReference, dynamic secteur)
    {
        dynamic categorie = new ExpandoObject();
        categorie.CdOrganisme = "ORG01";
        categorie.IdCategorie = cdCategorie;
        categorie.LibCategorie = $"Catégorie {cdCategorie}";

        dynamic reference = new ExpandoObject();
        reference.CdOrganisme = "ORG01";
        reference.CdCategorie = cdCategorie;
        reference.IdReference = cdReference;
        reference.LibReference = libelle;
        reference.RefFournisseur = null;
        reference.TypeSpecial = null;
        reference.EstArticleCotisation = false;
        reference.CdOffreService = null;
        reference.CodeExterne = null;
        reference.CategorieArticle = categorie;

        dynamic tarif = new ExpandoObject();
        tarif.IdTarifArticle = idTarif;
        tarif.Libelle = libelle;
        tarif.MontantUnitHT = montantUnitHT;
        tarif.DtDebValidite = new DateTime(2026, 1, 1);
        tarif.DtFinValidite = null;
        tarif.CdOrganisme = "ORG01";
        tarif.CdCategorie = cdCategorie;
        tarif.CdReference = cdReference;
        tarif.Remisable = remisable;
        tarif.CdCompteBudgetaire = 706;
        tarif.CdCompteAnalytique = null;
        // Taken from the nested sector so that the key column and the nested record agree.
        tarif.CdSecteurTVA = secteur.IdSecteurTVA;
        tarif.IdentifiantTechnique = $"TA{idTarif}";
        tarif.RythmeFacturation = "PONCTUEL";
        tarif.SecteurTva = secteur;
        tarif.ReferenceArticle = reference;
        return tarif;
    }

    private static dynamic Secteur(int idSecteur, decimal tauxTva)
    {
        dynamic secteur = new ExpandoObject();
        secteur.IdSecteurTVA = idSecteur;
        secteur.CdComptabilite = "4457";
        secteur.CodeTVA = $"T{idSecteur}";
        secteur.TauxTVA = tauxTva;
        // Formatted with the current culture, so 0.20 gives one decimal, such as 20.0 %, with that
        // culture's separator.
        secteur.Libelle = $"TVA {tauxTva:P1}";
        secteur.DtDebValidite = new DateTime(2014, 1, 1);
        secteur.DtFinValidite = null;
        secteur.TypeSecteurTVA = "NORMAL";
        return secteur;
    }

    private static dynamic Diminution()
    {
        dynamic diminution = new ExpandoObject();
        diminution.IdDiminution = 1;
        diminution.CdFacture = 1001;
        diminution.MontantHT = 10m;
        diminution.MontantTVA = 2m;
        diminution.MontantTTC = 12m;
        diminution.NbUbe = 1.5m;
        diminution.EspeceCVO = "BOV";
        diminution.Commentaire = "Réforme";
        return diminution;
    }

    /// <summary>
    /// Internal so that tests can append payments built the same way. DtConstatIncidentPaiement
    /// starts as null, which the tests treat as no incident until they set a date.
    /// </summary>
    internal static dynamic Paiement(int idPaiement, string cdTypePaiement, decimal montantPaye, DateTime dtPaiement)
    {
        dynamic paiement = new ExpandoObject();
        paiement.IdPaiement = idPaiement;
        paiement.CdFacture = 1001;
        paiement.DtPaiement = (DateTime?)dtPaiement;
        paiement.MontantPaye = montantPaye;
        paiement.CdTypePaiement = cdTypePaiement;
        paiement.DtValidation = null;
        paiement.CdTypeValidation = "AUTO";
        paiement.CdBordereau = null;
        paiement.Detail = null;
        paiement.EstAutomatique = false;
        paiement.Origine = null;
        paiement.DtConstatIncidentPaiement = null;
        return paiement;
    }
}
