/*
 * Checks with xUnit that the data models load from the EnregistrementsFacture records through
 * DataModel.BuildDataModel and are priced as expected. Most tests take a new record, change or
 * remove one member of the dynamic object, then load it, so that each case reaches one rule. The
 * rules covered are rounding by date and piece type, remise only on remisable tarifs with a
 * positive rate, a null tarif, invoice totals and a missing column. The expected figures are
 * traced from the record values.
 */
using FactureExemple;
using GallaTor.Domain.DataModels;
using Lordaren.Facturation.Converters;
using Lordaren.Facturation.Core;
using Lordaren.LegacyV5.InterServices.Facturation.DataModels;
using Lordaren.LegacyV5.InterServices.Facturation.Helpers;
using Lordaren.LegacyV5.InterServices.Facturation.StrongIds;
using Microsoft.CSharp.RuntimeBinder;

namespace Lordaren.LegacyV5.InterServices.Facturation.Tests;

public class FacturationTests
{
    #region Jobs

    [Fact]
    public void UneFactureNonAnnuleeSeCharge()
    {
        Facture facture = DataModel.BuildDataModel<Facture>(EnregistrementsFacture.Facture());

        Assert.Equal(1001, facture.Id.FId);
        Assert.Equal(TypePieceFacturation.Facture, facture.TypeFacture);
        // DtCreation is a DateTime in the record and is expected back as a DateOnly of the same
        // day.
        Assert.Equal(new DateOnly(2026, 3, 2), facture.DtCreation);
        Assert.Equal(new DateOnly(2026, 3, 3), facture.DtMiseEnFact);
        Assert.Null(facture.DtAnnulation);
        Assert.Equal([1, 2], facture.Articles.Select(article => article.Id.AId));
        Assert.Equal(12m, Assert.Single(facture.Diminutions).Total.Ttc);
        Assert.Equal([1, 2], facture.Paiements.Select(paiement => paiement.Id.PId));
    }

    [Fact]
    public void UneLigneEstChiffreeArrondieOuExacte()
    {
        // The first article record is taken from the dynamic list and loaded on its own, keeping
        // its ParentTypePiece of Commande.
        dynamic enregistrement = EnregistrementsFacture.Facture().Articles[0];

        Article arrondie = DataModel.BuildDataModel<Article>(enregistrement);
        // Rounded mode: 12.345 × 0.10 = 1.2345 is expected as 1.235 per unit, and the line remise
        // 3 × 1.235 = 3.705 as 3.71. Net is then expected as 33.33 HT, 6.67 TVA and 40.00 TTC.
        Assert.Equal(1.235m, arrondie.PrixUnitaireRemiseHT);
        Assert.Equal(3.71m, arrondie.Remise.Ht);
        Assert.Equal((33.33m, 6.67m, 40.00m), (arrondie.Net.Ht, arrondie.Net.Tva, arrondie.Net.Ttc));

        // The same record object is changed and loaded again. With Facture as the piece type the
        // remise is exact, 37.035 × 0.10 = 3.7035, and Net equals Brut minus Remise with no
        // rounding.
        enregistrement.ParentTypePiece = "Facture";
        Article exacte = DataModel.BuildDataModel<Article>(enregistrement);
        Assert.Equal(3.7035m, exacte.Remise.Ht);
        Assert.Equal(exacte.Brut.Ht - exacte.Remise.Ht, exacte.Net.Ht);
        Assert.Equal(exacte.Brut.Ttc - exacte.Remise.Ttc, exacte.Net.Ttc);
    }

    [Fact]
    public void UneFactureChiffreSesLignesAvecSaDateEtSonType()
    {
        Facture facture = DataModel.BuildDataModel<Facture>(EnregistrementsFacture.Facture());

        var ligne = facture.Articles[0];
        // Loaded through the invoice, the line is expected to take the invoice's type instead of
        // its own Commande, which gives the exact 33.3315 HT.
        Assert.Equal(TypePieceFacturation.Facture, ligne.ParentTypePiece);
        Assert.Equal(33.3315m, ligne.Net.Ht);
    }

    [Fact]
    public void UnTarifChargeSonSecteurEtSaReference()
    {
        TarifArticle tarif = DataModel.BuildDataModel<TarifArticle>(EnregistrementsFacture.Facture().Articles[0].TarifArticle);

        Assert.Equal(11, tarif.Id.TaId);
        Assert.Equal(0.20m, tarif.TauxTva);
        // The key is built from the tarif's organisme, category and reference codes, and must
        // equal the nested reference's own key.
        Assert.Equal(new ReferenceArticleId("ORG01", "ANA", "LAIT"), tarif.CodeReferenceArticle);
        Assert.Equal(tarif.CodeReferenceArticle, tarif.ReferenceArticle.Id);
        Assert.Equal(new CategorieArticleId("ORG01", "ANA"), tarif.ReferenceArticle.CategorieArticle.Id);
    }

    [Fact]
    public void UnPaiementSignaleIncidentEtDiminution()
    {
        dynamic enregistrement = EnregistrementsFacture.Facture();
        // Only payment 1 gets an incident date. Payment 2, of type Z, is expected to be a
        // diminution without an incident.
        enregistrement.Paiements[0].DtConstatIncidentPaiement = new DateTime(2026, 3, 15);

        Facture facture = DataModel.BuildDataModel<Facture>(enregistrement);

        Assert.Equal((true, false), (facture.Paiements[0].HasIncidentPaiment, facture.Paiements[0].IsPaiementDiminution));
        Assert.Equal((false, true), (facture.Paiements[1].HasIncidentPaiment, facture.Paiements[1].IsPaiementDiminution));
    }

    [Fact]
    public void LesClesCompositesComparentLeursParties()
    {
        Assert.Equal(new ReferenceArticleId("O", "C", "R"), new ReferenceArticleId("O", "C", "R"));
        Assert.NotEqual(new ReferenceArticleId("O", "C", "R"), new ReferenceArticleId("O", "X", "R"));
        // None equals itself under ==, ToString joins the parts with "||", and an empty part is
        // expected to throw ArgumentException.
        Assert.True(ReferenceArticleId.None == ReferenceArticleId.None);
        Assert.Equal("O||C||R", new ReferenceArticleId("O", "C", "R").ToString());
        Assert.Throws<ArgumentException>(() => new ReferenceArticleId("O", "", "R"));

        Assert.True(new CategorieArticleId("O", "C") == new CategorieArticleId("O", "C"));
        Assert.False(new CategorieArticleId("O", "C") == CategorieArticleId.None);
        Assert.Equal("O||C", new CategorieArticleId("O", "C").ToString());
        Assert.Throws<ArgumentException>(() => new CategorieArticleId("", "C"));
    }

    [Fact]
    public void UnTypeDePieceSeLitDeSonTexte()
    {
        Assert.Equal(TypePieceFacturation.BonLivraison, TypePieceFacturationConverter.FromString("BonLivraison"));
        Assert.Throws<ArgumentException>(() => TypePieceFacturationConverter.FromString("Devis"));
        // "1" is rejected even though Enum.Parse would accept a numeric string, because FromString
        // first checks the text against the member names. Null fails the same check.
        Assert.Throws<ArgumentException>(() => TypePieceFacturationConverter.FromString("1"));
        Assert.Throws<ArgumentException>(() => TypePieceFacturationConverter.FromString(null));
    }

    #endregion

    #region Règles

    [Theory]
    [InlineData(2008, 3, 17, TypePieceFacturation.Commande, ModeArrondiArticle.Exact)]
    [InlineData(2008, 3, 18, TypePieceFacturation.Commande, ModeArrondiArticle.Arrondi)]
    [InlineData(2008, 3, 18, TypePieceFacturation.BonLivraison, ModeArrondiArticle.Arrondi)]
    [InlineData(2008, 3, 18, TypePieceFacturation.Facture, ModeArrondiArticle.Exact)]
    [InlineData(2008, 3, 18, TypePieceFacturation.Avoir, ModeArrondiArticle.Arrondi)]
    [InlineData(2008, 3, 18, TypePieceFacturation.Litige, ModeArrondiArticle.Arrondi)]
    internal void LeModeArrondiSuitLaDateEtLeTypeDePiece(int annee, int mois, int jour, TypePieceFacturation type, ModeArrondiArticle attendu)
    {
        // A Commande dated 2008-03-17 is expected to be exact and one dated 2008-03-18 rounded. A
        // Facture stays exact, and a value outside the enum throws InvalidOperationException.
        Assert.Equal(attendu, ArticleHelper.GetModeArrondi(new DateOnly(annee, mois, jour), type));
        Assert.Throws<InvalidOperationException>(() => ArticleHelper.GetModeArrondi(new DateOnly(2008, 3, 18), (TypePieceFacturation)99));
    }

    [Theory]
    [InlineData("Commande")]
    [InlineData("Facture")]
    public void UneRemiseNePorteQueSurUnTarifRemisableAvecUnTauxPositif(string typePiece)
    {
        dynamic enregistrement = EnregistrementsFacture.Facture();
        dynamic nonRemisable = enregistrement.Articles[1];
        nonRemisable.ParentTypePiece = typePiece;
        dynamic sansTaux = enregistrement.Articles[0];
        sansTaux.ParentTypePiece = typePiece;
        // A zero rate on a remisable tarif, and any rate on a non-remisable one, are both expected
        // to leave Remise at zero and Net equal to Brut, in both piece types.
        sansTaux.TauxRemise = 0m;

        foreach (Article ligne in new[] { DataModel.BuildDataModel<Article>(nonRemisable), DataModel.BuildDataModel<Article>(sansTaux) })
        {
            Assert.Equal(0m, ligne.Remise.Ttc);
            Assert.Equal(ligne.PrixUnitaireBrutHT, ligne.PrixUnitaireNetHT);
            Assert.Equal((ligne.Brut.Ht, ligne.Brut.Ttc), (ligne.Net.Ht, ligne.Net.Ttc));
        }
    }

    [Fact]
    public void UneLigneSansTarifEstANul()
    {
        dynamic enregistrement = EnregistrementsFacture.Facture().Articles[0];
        // Set to null rather than removed, so the member still exists, loading succeeds and all
        // three amounts are expected to be zero.
        enregistrement.TarifArticle = null;

        Article ligne = DataModel.BuildDataModel<Article>(enregistrement);

        Assert.Null(ligne.TarifArticle);
        Assert.Equal((0m, 0m, 0m), (ligne.Brut.Ttc, ligne.Remise.Ttc, ligne.Net.Ttc));
    }

    [Fact]
    public void LesTotauxDUneFactureLaissentDeCoteIncidentsEtDiminutions()
    {
        dynamic enregistrement = EnregistrementsFacture.Facture();
        // Adds a VIR payment of 20 and a CHQ payment of 30 that has an incident. TotalPaye is
        // expected as 50 + 20 = 70 over 2 payments, leaving out the incident and the Z diminution.
        // That is also why the last payment date is 2026-03-20, not 2026-03-25.
        enregistrement.Paiements.Add(EnregistrementsFacture.Paiement(3, "VIR", 20m, new DateTime(2026, 3, 20)));
        dynamic incident = EnregistrementsFacture.Paiement(4, "CHQ", 30m, new DateTime(2026, 3, 25));
        incident.DtConstatIncidentPaiement = new DateTime(2026, 3, 28);
        enregistrement.Paiements.Add(incident);
        Facture facture = DataModel.BuildDataModel<Facture>(enregistrement);

        var helper = new FactureHelper();
        helper.Evaluate(facture);

        Assert.Equal(2, helper.NbArticles);
        Assert.Equal((124.3315m, 136.0028m), (helper.Net.Ht, helper.Net.Ttc));
        // Total TTC is Net TTC less the 12 TTC diminution, 136.0028 − 12 = 124.0028. ResteAPayer,
        // 124.0028 − 70 = 54.0028, is expected as 54.00.
        Assert.Equal(124.0028m, helper.Total.Ttc);
        Assert.Equal((70m, 2), (helper.TotalPaye, helper.NbPaiements));
        Assert.Equal(new DateTime(2026, 3, 20), helper.DerniereDatePaiement);
        Assert.Equal(54.00m, helper.ResteAPayer);
    }

    [Fact]
    public void UnEnregistrementSansUneColonneEchoue()
    {
        dynamic enregistrement = EnregistrementsFacture.Facture();
        ((IDictionary<string, object>)enregistrement).Remove("NumOrdre");

        // The dictionary view of the ExpandoObject is used to delete NumOrdre. Reading that
        // missing member during loading is expected to throw RuntimeBinderException.
        Assert.Throws<RuntimeBinderException>(() => DataModel.BuildDataModel<Facture>(enregistrement));
    }

    #endregion
}
