/*
 * Holds one article of a facture, either loaded from a dynamic database record or built from
 * explicit values. After its stored fields are set, ArticleHelper.Evaluate(this) derives the unit
 * prices and the Brut, Remise and Net amounts that the pass-through properties read back.
 * SetParentElements and PopulateFromDb both assign fields first and evaluate last, because the
 * helper reads this object's current state.
 */
using GallaTor.Domain.DataModels;
using GallaTor.Domain.Models;
using Lordaren.Facturation.Core;
using Lordaren.Facturation.Converters;
using Lordaren.LegacyV5.InterServices.Facturation.Helpers;
using Lordaren.LegacyV5.InterServices.Facturation.StrongIds;

namespace Lordaren.LegacyV5.InterServices.Facturation.DataModels;

public sealed class Article : DataModel<ArticleId, Article>
//Helpers are declared before constructors, just in case the constructor calls methods from a helper.
{
    /// <summary>
    /// Field initializers run before the base constructor and the body, so the helper already
    /// exists when LoadFromDb reaches PopulateFromDb.
    /// </summary>
    readonly ArticleHelper _innerHelper = new();

    /// <summary>
    /// The base receives ArticleId.None here, while PopulateFromDb returns the id read from
    /// poco.IdArticle.
    /// </summary>
    private Article(dynamic model) : base(ArticleId.None)
    {
        LoadFromDb(model);
    }

    //Used when saving in a new Facture.
    private Article(
        FactureId codeFacture,
        decimal nbElements,
        TarifArticleId cdTarifArticle,
        string observations,
        decimal tauxRemise,
        string octagriCleRDO,
        DateOnly parentDtCreation,
        TypePieceFacturation parentTypePiece)
        : base(ArticleId.None)
    {
        CodeFacture = codeFacture;
        NbElements = nbElements;
        CdTarifArticle = cdTarifArticle;
        Observations = observations;
        TauxRemise = tauxRemise;
        OctagriCleRDO = octagriCleRDO;
        ParentDtCreation = parentDtCreation;
        ParentTypePiece = parentTypePiece;
    }

    public FactureId CodeFacture
    {
        get;
        private set;
    }
    public decimal NbElements
    {
        get;
        private set;
    }
    public TarifArticleId CdTarifArticle
    {
        get;
        private set;
    }
    public string Observations
    {
        get;
        private set;
    }
    public decimal TauxRemise
    {
        get;
        private set;
    }
    public string OctagriCleRDO
    {
        get;
        private set;
    }
    public TarifArticle TarifArticle
    {
        get;
        private set;
    }

    public DateOnly ParentDtCreation
    {
        get;
        private set;
    }

    public TypePieceFacturation ParentTypePiece
    {
        get;
        private set;
    }

    //Pass through properties to ArticleHelper
    public decimal PrixUnitaireBrutHT
    {
        get
        {
            return _innerHelper.PrixUnitaireBrutHT;
        }
    }

    public decimal PrixUnitaireRemiseHT
    {
        get
        {
            return _innerHelper.PrixUnitaireRemiseHT;
        }
    }

    public decimal PrixUnitaireNetHT
    {
        get
        {
            return _innerHelper.PrixUnitaireNetHT;
        }
    }

    public Montant Brut
    {
        get
        {
            return _innerHelper.Brut;
        }
    }

    public Montant Remise
    {
        get
        {
            return _innerHelper.Remise;
        }
    }

    public Montant Net
    {
        get
        {
            return _innerHelper.Net;
        }
    }

    //Used when grouping articles
    internal void SetParentElements(DateOnly parentDtCreation, TypePieceFacturation parentTypePiece)
    {
        ParentDtCreation = parentDtCreation;
        ParentTypePiece = parentTypePiece;

        // Re-evaluation is needed because the parent date and piece type have just changed, and
        // the helper reads them from this object.
        _innerHelper.Evaluate(this);
    }

    protected override ArticleId PopulateFromDb(dynamic poco, string typeName)
    {
        CodeFacture = new FactureId(poco.CdFacture);
        NbElements = poco.NbElements;
        CdTarifArticle = new TarifArticleId(poco.CdTarifArticle);
        Observations = poco.Observations;
        TauxRemise = poco.TauxRemise;
        OctagriCleRDO = poco.OctagriCleRDO;

        // The nested tariff record is turned into a TarifArticle before Evaluate runs, so the
        // helper sees it.
        this.TarifArticle = BuildDataModel<TarifArticle>(poco.TarifArticle);

        // The record carries a DateTime, and converting it to a DateOnly drops the time of day.
        ParentDtCreation = DateOnly.FromDateTime(poco.ParentDtCreation);
        // The piece type is stored as a string and mapped back to the enum.
        ParentTypePiece = TypePieceFacturationConverter.FromString(poco.ParentTypePiece);

        // This runs only after every field above is assigned, so the derived prices never see
        // partly loaded data.
        _innerHelper.Evaluate(this);

        return new ArticleId(poco.IdArticle);
    }
}
