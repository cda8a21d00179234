/*
 * Totals an invoice by summing its articles' gross, discount and net amounts and subtracting its
 * diminutions. It then counts the valid payments to work out what is still owed. Evaluate resets
 * every figure first, so one instance can be reused across invoices. The amount owed is rounded
 * according to the same mode that ArticleHelper uses.
 */
using Lordaren.Facturation.Core;
using Lordaren.LegacyV5.InterServices.Facturation.DataModels;
using GallaTor.Domain.Models;

namespace Lordaren.LegacyV5.InterServices.Facturation.Helpers;

internal sealed class FactureHelper
{
    public Montant Brut { get; private set; } = new();
    public Montant Remise { get; private set; } = new();
    public Montant Net { get; private set; } = new();
    public Montant Diminution { get; private set; } = new();
    public Montant Total { get; private set; } = new();
    public string Statut { get; private set; }
    public decimal TotalPaye { get; private set; } = 0m;
    public decimal ResteAPayer { get; private set; } = 0m;
    public int NbArticles { get; private set; } = 0;
    public int NbPaiements { get; private set; } = 0;
    public DateTime? DerniereDatePaiement { get; private set; } = null;
    public decimal AjustementSuiteTitre { get; private set; } = 0m;
    public decimal TotalAjuste { get; private set; } = 0m;
	
	public void Evaluate(Facture facture)
	{
		this.EvaluateMontants(facture);
		this.DetermineStatut(facture);
	}
	
	private void EvaluateMontants(Facture fact)
	{
		this.Brut = new();
		this.Remise = new();
		this.Net = new();
		this.Diminution = new();
		this.Total = new();
		
		this.TotalPaye = 0m;
		this.ResteAPayer = 0m;
		
		this.NbArticles = 0;
		this.NbPaiements = 0;
		this.DerniereDatePaiement = null;
	
		this.AjustementSuiteTitre = 0m;
		this.TotalAjuste = 0m;
		
		if (fact.Articles is not null)
		{
			foreach (var art in fact.Articles)
			{
				// Each article gets the invoice's creation date and type before its amounts are
				// read.
				art.SetParentElements(fact.DtCreation, fact.TypeFacture);
				this.Brut += art.Brut;
				this.Remise += art.Remise;
				this.Net += art.Net;
				this.NbArticles++;
			}
		}
		if (fact.Diminutions is not null)
		{
			foreach (var dim in fact.Diminutions)
			{
				this.Diminution += dim.Total;
			}
		}
		
		this.Total = this.Net - this.Diminution;
		this.TotalAjuste = this.Total.Ttc - this.AjustementSuiteTitre;
		if (fact.Paiements is not null)
		{
			foreach (var pmt in fact.Paiements)
			{
				// Payments that have an incident, or that are diminution payments, are neither
				// counted nor added. The latest payment date is kept, and a null date never
				// replaces a known one.
				if (!pmt.HasIncidentPaiment && !pmt.IsPaiementDiminution)
				{
					this.TotalPaye += pmt.MontantPaye;
					this.NbPaiements++;
					if (this.DerniereDatePaiement is null) this.DerniereDatePaiement = pmt.DtPaiement;
					else if (this.DerniereDatePaiement is not null && pmt.DtPaiement is not null && this.DerniereDatePaiement < pmt.DtPaiement) this.DerniereDatePaiement = pmt.DtPaiement;
				}
			}
		}

		var modeArrondi = ArticleHelper.GetModeArrondi(fact.DtCreation, fact.TypeFacture);
		// In exact mode both figures are rounded to 2 decimals with decimal.Round's default
		// banker's rounding before subtracting, so 10.125 becomes 10.12 here. In rounded mode the
		// plain difference is kept.
		this.ResteAPayer = (modeArrondi == ModeArrondiArticle.Exact) ? decimal.Round(this.TotalAjuste, 2) - decimal.Round(this.TotalPaye, 2) : this.TotalAjuste - this.TotalPaye;
	}
	
	private void DetermineStatut(Facture fact)
	{

	}
}
