/*
 * Computes the gross, discount and net amounts of one invoice line, both per unit excluding tax
 * and as Montant totals. The public Evaluate picks a rounding mode from the parent piece's date
 * and type through GetModeArrondi, then the private overload fills the properties. FactureHelper
 * calls GetModeArrondi too, so both use the same mode for a piece. Results stay on the instance
 * until the next Evaluate call.
 */
using Lordaren.Facturation.Core;
using Lordaren.LegacyV5.InterServices.Facturation.DataModels;
using GallaTor.Domain.Models;

namespace Lordaren.LegacyV5.InterServices.Facturation.Helpers;

internal sealed class ArticleHelper
{
    public Montant Brut { get; private set; } = new();
    public Montant Remise { get; private set; } = new();
    public Montant Net { get; private set; } = new();
	public decimal PrixUnitaireBrutHT { get; private set; } = default;
	public decimal PrixUnitaireRemiseHT { get; private set; } = default;
	public decimal PrixUnitaireNetHT { get; private set; } = default;
	public decimal TauxRemise { get; private set; } = default;

	public void Evaluate(Article article)
	{
		var mode = GetModeArrondi(article.ParentDtCreation, article.ParentTypePiece);
		Evaluate(article, mode);
	}

	/// <summary>
	/// Pieces created before the fixed cutoff date always use exact amounts. After it, Facture
	/// stays exact while Commande, BonLivraison, Avoir and Litige are rounded, and any other type
	/// throws InvalidOperationException.
	/// </summary>
	internal static ModeArrondiArticle GetModeArrondi(DateOnly dtPiece, TypePieceFacturation typePiece)
	{
		if (dtPiece < new DateOnly(2008, 03, 18)) return ModeArrondiArticle.Exact;

		return typePiece switch
		{
			TypePieceFacturation.Commande => ModeArrondiArticle.Arrondi,
			TypePieceFacturation.BonLivraison => ModeArrondiArticle.Arrondi,
			TypePieceFacturation.Facture => ModeArrondiArticle.Exact,
			TypePieceFacturation.Avoir => ModeArrondiArticle.Arrondi,
			TypePieceFacturation.Litige => ModeArrondiArticle.Arrondi,
			_ => throw new InvalidOperationException($"Le type de pièce '{Enum.GetName(typePiece)}' n'est pas pris en charge par la fonction {nameof(GetModeArrondi)}().")
		};
	}

	
	private void Evaluate(Article art, ModeArrondiArticle modeArrondi)
	{
		// Without a tariff the three totals become new empty Montant values and no price is
		// computed.
		if (art.TarifArticle is null)
		{
			Brut = new Montant();
			Remise = new Montant();
			Net = new Montant();
			return;
		}

		var tarifArticle = art.TarifArticle;
		// The discount counts only when the tariff allows it and the line's rate is positive. The
		// rate is used as a fraction, so 0.10 takes a tenth of the unit price.
		var remiseApplicable = tarifArticle.Remisable && art.TauxRemise > 0m;
		
		switch(modeArrondi)
		{
			// Exact mode keeps full decimal precision: totals are unit price times quantity, tax
			// comes from Montant.AppliqueTva, and Net is the Montant difference Brut minus Remise.
			case ModeArrondiArticle.Exact:
				this.PrixUnitaireBrutHT = tarifArticle.MontantUnitHT;
				this.Brut = new(this.PrixUnitaireBrutHT * art.NbElements);
				this.Brut.AppliqueTva(tarifArticle.TauxTva);
				if (remiseApplicable)
				{
					this.PrixUnitaireRemiseHT = tarifArticle.MontantUnitHT * art.TauxRemise;
					this.Remise = new(this.PrixUnitaireRemiseHT * art.NbElements);
					this.Remise.AppliqueTva(tarifArticle.TauxTva);
				}
				this.PrixUnitaireNetHT = this.PrixUnitaireBrutHT - this.PrixUnitaireRemiseHT;
				this.Net = this.Brut - this.Remise;
				break;
				
			// Rounded mode rounds half away from zero, with unit prices to 3 decimals and amounts
			// to 2, and TTC is the sum of the rounded HT and TVA. For 12.345 per unit, 3 items and
			// a 0.20 rate, HT 37.035 gives 37.04, TVA 7.408 gives 7.41 and TTC is 44.45.
			case ModeArrondiArticle.Arrondi:
				this.PrixUnitaireBrutHT = tarifArticle.MontantUnitHT;
				var brutHT = decimal.Round(this.PrixUnitaireBrutHT * art.NbElements, 2, MidpointRounding.AwayFromZero);
				var brutTva = decimal.Round(brutHT * tarifArticle.TauxTva, 2, MidpointRounding.AwayFromZero);
				var brutTtc = decimal.Round(brutHT + brutTva, 2, MidpointRounding.AwayFromZero);
				this.Brut = new(brutHT, brutTva, brutTtc);
				if (remiseApplicable)
				{
					this.PrixUnitaireRemiseHT = decimal.Round(tarifArticle.MontantUnitHT * art.TauxRemise, 3, MidpointRounding.AwayFromZero);
					var remiseHT = decimal.Round(this.PrixUnitaireRemiseHT * art.NbElements, 2, MidpointRounding.AwayFromZero);
					var remiseTva = decimal.Round(remiseHT * tarifArticle.TauxTva, 2, MidpointRounding.AwayFromZero);
					var remiseTtc = decimal.Round(remiseHT + remiseTva, 2, MidpointRounding.AwayFromZero);
					this.Remise = new(remiseHT, remiseTva, remiseTtc);
				}
				// Net is recomputed from the rounded unit price instead of Brut minus Remise, so
				// in rounding mode it can differ from that difference by a cent; the rate counts
				// only where the discount above applies.
				this.PrixUnitaireNetHT = decimal.Round(this.PrixUnitaireBrutHT * (1 - (remiseApplicable ? art.TauxRemise : 0m)), 3, MidpointRounding.AwayFromZero);
				var netHT = decimal.Round(this.PrixUnitaireNetHT * art.NbElements, 2, MidpointRounding.AwayFromZero);
				var netTva = decimal.Round(netHT * tarifArticle.TauxTva, 2, MidpointRounding.AwayFromZero);
				var netTtc = decimal.Round(netHT + netTva, 2, MidpointRounding.AwayFromZero);
				this.Net = new(netHT, netTva, netTtc);
				break;
				
			default:
				throw new InvalidOperationException($"Le mode d'arrondi '{Enum.GetName(modeArrondi)}' n'est pas pris en charge par la fonction {nameof(Evaluate)}().");
		}
	}
}
