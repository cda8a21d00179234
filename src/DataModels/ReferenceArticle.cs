/*
 * Holds an article reference whose fields are either passed in directly or read from a dynamic
 * database row, with its nested category built through the base class. Both constructors start
 * from ReferenceArticleId.None, and only the database path yields a real composite identifier.
 */
using GallaTor.Domain.DataModels;
using Lordaren.LegacyV5.InterServices.Facturation.StrongIds;

namespace Lordaren.LegacyV5.InterServices.Facturation.DataModels;

public sealed class ReferenceArticle : 
    DataModel<ReferenceArticleId, ReferenceArticle>
{
    public string LibReference { get; private set; } = string.Empty;

    private ReferenceArticle(dynamic model) : base(ReferenceArticleId.None)
    {
        LoadFromDb(model);
    }

    /// <summary>
    /// Builds an unsaved reference. CategorieArticle is not assigned here, so it keeps its
    /// null-forgiven default.
    /// </summary>
    private ReferenceArticle(
        string libReference,
        string? refFournisseur,
        string? typeSpecial,
        bool estArticleCotisation,
        int? cdOffreService,
        string? codeExterne
    ) : base(ReferenceArticleId.None)
    {
        LibReference = libReference;
        RefFournisseur = refFournisseur;
        TypeSpecial = typeSpecial;
        EstArticleCotisation = estArticleCotisation;
        CdOffreService = cdOffreService;
        CodeExterne = codeExterne;
    }


    public string? RefFournisseur { get; private set; }
    public string? TypeSpecial { get; private set; }
    public bool EstArticleCotisation { get; private set; }
    public int? CdOffreService { get; private set; }
    public string? CodeExterne { get; private set; }
    public CategorieArticle CategorieArticle { get; private set; } = null!;

    /// <summary>
    /// Properties are read by name at runtime, so a row lacking one of them fails only when this
    /// runs.
    /// </summary>
    protected override ReferenceArticleId PopulateFromDb(dynamic poco, string typeName)
    {
        LibReference = poco.LibReference;
        RefFournisseur = poco.RefFournisseur;
        TypeSpecial = poco.TypeSpecial;
        EstArticleCotisation = poco.EstArticleCotisation;
        CdOffreService = poco.CdOffreService;
        CodeExterne = poco.CodeExterne;
        CategorieArticle = BuildDataModel<CategorieArticle>(poco.CategorieArticle);
        // The identifier combines the organisme, category and reference codes read from the same
        // row.
        return new ReferenceArticleId(poco.CdOrganisme, poco.CdCategorie, poco.IdReference);
    }
}
