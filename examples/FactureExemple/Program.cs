/*
 * Loads invoice 1001 from its records through DataModel.BuildDataModel. It then prints the header,
 * each article's unit prices with its Brut, Remise and Net amounts, and each payment's incident
 * and diminution flags.
 */
using FactureExemple;
using GallaTor.Domain.DataModels;
using GallaTor.Domain.Models;
using Lordaren.LegacyV5.InterServices.Facturation.DataModels;

// A caller's part: load one invoice from its records, then read its priced lines and its payments.
Facture facture = DataModel.BuildDataModel<Facture>(EnregistrementsFacture.Facture());

// DtAnnulation is null for this invoice, so "-" is printed in its place.
Console.WriteLine($"Facture {facture.Id.FId} ({facture.TypeFacture} du {facture.DtCreation:yyyy-MM-dd}), annulée le {facture.DtAnnulation?.ToString() ?? "-"}");
foreach (var article in facture.Articles)
{
    Console.WriteLine($"Ligne {article.Id.AId}: {article.NbElements} x {article.TarifArticle.Libelle} (remisable: {article.TarifArticle.Remisable}, TVA {article.TarifArticle.TauxTva})");
    Console.WriteLine($"  PU brut HT {article.PrixUnitaireBrutHT}, PU remise HT {article.PrixUnitaireRemiseHT}, PU net HT {article.PrixUnitaireNetHT}");
    Console.WriteLine($"  Brut {Texte(article.Brut)} | Remise {Texte(article.Remise)} | Net {Texte(article.Net)}");
}
foreach (var paiement in facture.Paiements)
    Console.WriteLine($"Paiement {paiement.Id.PId} ({paiement.CdTypePaiement}, {paiement.MontantPaye}): incident {paiement.HasIncidentPaiment}, diminution {paiement.IsPaiementDiminution}");

// Writes the three parts of an amount on one line for the article output.
static string Texte(Montant montant) => $"HT {montant.Ht} TVA {montant.Tva} TTC {montant.Ttc}";
