/*
 * Fills a Facture from a dynamically typed database row: it copies each column onto the matching
 * property, turns DateTime columns into DateOnly and the invoice-type text into a
 * TypePieceFacturation, and builds the article, reduction and payment child lists. Once everything
 * is loaded it runs the helper's Evaluate on the finished object, then returns the strong id read
 * from the row.
 */
using GallaTor.Domain.DataModels;
using Lordaren.Facturation.Converters;
using Lordaren.Facturation.Core;
using Lordaren.LegacyV5.InterServices.Facturation.Helpers;
using Lordaren.LegacyV5.InterServices.Facturation.StrongIds;

namespace Lordaren.LegacyV5.InterServices.Facturation.DataModels;

public sealed partial class Facture
{
    /// <summary>
    /// Every poco member is bound at run time, so a missing or misnamed column fails here when the
    /// code runs rather than at compile time.
    /// </summary>
    protected override FactureId PopulateFromDb(dynamic poco, string typeName)
    {
        Annee = poco.Annee;
        NumOrdre = poco.NumOrdre;
        CdOrganisme = poco.CdOrganisme;
        // DtCreation is converted without a null check, matching its non-nullable DateOnly
        // property.
        DtCreation = DateOnly.FromDateTime(poco.DtCreation);
        UserCreation = poco.UserCreation;
        OrigineCreation = poco.OrigineCreation;
        // DateOnly.FromDateTime takes a non-nullable DateTime, so a null value is kept as null
        // rather than handed to it; the same applies to DtAnnulation and DtRealisationPrestation.
        DtMiseEnFact = poco.DtMiseEnFact is null ? null : DateOnly.FromDateTime(poco.DtMiseEnFact);
        CdDemandeFact = poco.CdDemandeFact;
        // Unlike the dates around it, DtLimitePaiement is assigned as is, so the runtime value
        // must already convert to DateOnly?; DtValeur and DerniereDatePaiement are handled the
        // same way.
        DtLimitePaiement = poco.DtLimitePaiement;
        Annule = poco.Annule;
        DtAnnulation = poco.DtAnnulation is null ? null : DateOnly.FromDateTime(poco.DtAnnulation);
        MotifAnnulation = poco.MotifAnnulation;
        UserAnnulation = poco.UserAnnulation;
        SectCL = poco.SectCL;
        // The stored invoice type is text and is mapped to the enum through the converter.
        TypeFacture = TypePieceFacturationConverter.FromString(poco.TypeFacture);
        CdCommande = poco.CdCommande;
        CdLotPaiements = poco.CdLotPaiements;
        OrdreLotPaiements = poco.OrdreLotPaiements;
        CdPrestation = poco.CdPrestation;
        MoisCL = poco.MoisCL;
        Observations = poco.Observations;
        TypeTiers = poco.TypeTiers;
        CdComplCotisation = poco.CdComplCotisation;
        DtValeur = poco.DtValeur;
        Statut = poco.Statut;
        BrutHT = poco.BrutHT;
        BrutTVA = poco.BrutTVA;
        BrutTTC = poco.BrutTTC;
        RemiseHT = poco.RemiseHT;
        RemiseTVA = poco.RemiseTVA;
        RemiseTTC = poco.RemiseTTC;
        NetHT = poco.NetHT;
        NetTVA = poco.NetTVA;
        NetTTC = poco.NetTTC;
        TotalPaye = poco.TotalPaye;
        ResteAPayer = poco.ResteAPayer;
        NbArticles = poco.NbArticles;
        NbPaiements = poco.NbPaiements;
        DerniereDatePaiement = poco.DerniereDatePaiement;
        DtRealisationPrestation = poco.DtRealisationPrestation is null ? null : DateOnly.FromDateTime(poco.DtRealisationPrestation);
        NumDetenteur = poco.NumDetenteur;
        CdBordereauATM = poco.CdBordereauATM;
        CdMuseTitre = poco.CdMuseTitre;
        AjustementSuiteTitre = poco.AjustementSuiteTitre;
        TauxRemise = poco.TauxRemise;
        NumeroTiers = poco.NumeroTiers;
        Destinataire1 = poco.Destinataire1;
        Destinataire2 = poco.Destinataire2;
        ComplAdresse = poco.ComplAdresse;
        AdresseVoie = poco.AdresseVoie;
        DistribSpeciale = poco.DistribSpeciale;
        CPostal = poco.CPostal;
        Commune = poco.Commune;
        Pays = poco.Pays;
        DiminutionHT = poco.DiminutionHT;
        DiminutionTVA = poco.DiminutionTVA;
        DiminutionTTC = poco.DiminutionTTC;
        TotalHT = poco.TotalHT;
        TotalTVA = poco.TotalTVA;
        TotalTTC = poco.TotalTTC;
        OctagriUserCreation = poco.OctagriUserCreation;
        // Each child collection replaces the empty list the property started with, built per
        // element type by BuildDataModels.
        Articles = BuildDataModels<Article>(poco.Articles);
        Diminutions = BuildDataModels<Diminution>(poco.Diminutions);
        Paiements = BuildDataModels<Paiement>(poco.Paiements);

        // Evaluate runs only after every scalar property and all three child lists are set, so it
        // sees the fully loaded invoice; moving it earlier would hand it partly filled state.
        _innerHelper.Evaluate(this);

        // The id comes from the row's IdFacture, not from any property set above.
        return new FactureId(poco.IdFacture);
    }
}
