/*
 * Holds an article tariff: label, unit price before tax, validity dates, VAT sector, accounting
 * codes and billing rhythm. Instances are made only through the private constructors, either from
 * plain values or from a dynamic database row. Row loading goes through the base type's
 * LoadFromDb, and PopulateFromDb maps the row's columns, builds the related SecteurTva and
 * ReferenceArticle models and returns the tariff's id.
 */
using System;
using GallaTor.Domain.DataModels;
using Lordaren.LegacyV5.InterServices.Facturation.StrongIds;

namespace Lordaren.LegacyV5.InterServices.Facturation.DataModels;

public sealed class TarifArticle
    : DataModel<TarifArticleId, TarifArticle>
{
    /// <summary>
    /// Starts with the empty TarifArticleId.None and fills the properties from the dynamic row
    /// through LoadFromDb.
    /// </summary>
    private TarifArticle(dynamic model) : base(TarifArticleId.None)
    {
        LoadFromDb(model);
    }

    /// <summary>
    /// Sets only the plain values and ids, so SecteurTva and ReferenceArticle stay null until
    /// assigned elsewhere.
    /// </summary>
    private TarifArticle(string libelle,
        decimal montantUnitHT,
        DateTime dtDebValidite,
        DateTime? dtFinValidite,
        ReferenceArticleId codeReferenceArticle,
        bool remisable,
        int? cdCompteBudgetaire,
        int? cdCompteAnalytique,
        SecteurTvaId cdSecteurTVA,
        string identifiantTechnique,
        string rythmeFacturation) : base(TarifArticleId.None)
    {
        Libelle = libelle;
        MontantUnitHT = montantUnitHT;
        DtDebValidite = dtDebValidite;
        DtFinValidite = dtFinValidite;
        CodeReferenceArticle = codeReferenceArticle;
        Remisable = remisable;
        CdCompteBudgetaire = cdCompteBudgetaire;
        CdCompteAnalytique = cdCompteAnalytique;
        CdSecteurTVA = cdSecteurTVA;
        IdentifiantTechnique = identifiantTechnique;
        RythmeFacturation = rythmeFacturation;
    }

    public string Libelle { get; private set; }
    public decimal MontantUnitHT { get; private set; }
    public DateTime DtDebValidite { get; private set; }
    public DateTime? DtFinValidite { get; private set; }
    public ReferenceArticleId CodeReferenceArticle { get; private set; }
    public bool Remisable { get; private set; }
    public int? CdCompteBudgetaire { get; private set; }
    public int? CdCompteAnalytique { get; private set; }
    public SecteurTvaId CdSecteurTVA { get; private set; }
    public string IdentifiantTechnique { get; private set; }
    public string RythmeFacturation { get; private set; }

    public SecteurTva SecteurTva { get; private set; }
    public ReferenceArticle ReferenceArticle { get; private set; }

    /// <summary>
    /// Reads through SecteurTva, so this throws a NullReferenceException while SecteurTva is null.
    /// </summary>
    public decimal TauxTva => SecteurTva.TauxTva;

    protected override TarifArticleId PopulateFromDb(dynamic poco, string typeName)
    {
        Libelle = poco.Libelle;
        MontantUnitHT = poco.MontantUnitHT;
        DtDebValidite = poco.DtDebValidite;
        DtFinValidite = poco.DtFinValidite;
        // The article reference is a composite key of three row columns: CdOrganisme, CdCategorie
        // and CdReference.
        CodeReferenceArticle = new ReferenceArticleId(poco.CdOrganisme, poco.CdCategorie, poco.CdReference);
        Remisable = poco.Remisable;
        CdCompteBudgetaire = poco.CdCompteBudgetaire;
        CdCompteAnalytique = poco.CdCompteAnalytique;
        CdSecteurTVA = new SecteurTvaId(poco.CdSecteurTVA);
        IdentifiantTechnique = poco.IdentifiantTechnique;
        RythmeFacturation = poco.RythmeFacturation;
        // Nested models are built from the row's own SecteurTva and ReferenceArticle members.
        SecteurTva = BuildDataModel<SecteurTva>(poco.SecteurTva);
        ReferenceArticle = BuildDataModel<ReferenceArticle>(poco.ReferenceArticle);
        // The returned id is the row's IdTarifArticle, in place of the None used at construction.
        return new TarifArticleId(poco.IdTarifArticle);
    }
}
