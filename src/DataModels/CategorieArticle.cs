/*
 * Maps a stored article-category row onto a model that holds only a label. PopulateFromDb reads a
 * dynamic row: it sets the label and returns a composite identifier. A second private constructor
 * builds a category from a label alone, and it keeps the None identifier.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using GallaTor.Domain.DataModels;
using Lordaren.LegacyV5.InterServices.Facturation.StrongIds;

namespace Lordaren.LegacyV5.InterServices.Facturation.DataModels;

/// <summary>
/// Représente un <see cref="CategorieArticle"/>.
/// </summary>
[DisplayName("Categorie Article")]
public sealed class CategorieArticle : DataModel<CategorieArticleId, CategorieArticle>
{
    #region Constructors
    /// <summary>
    /// Starts from the None identifier, and the row supplies the real one.
    /// </summary>
    private CategorieArticle(dynamic model) : base(CategorieArticleId.None) =>
        this.LoadFromDb(model);
    private CategorieArticle(string libCategorie) : base(CategorieArticleId.None) =>
        LibCategorie = libCategorie;

    #endregion

    #region Properties

    /// <summary>
    /// Libellé de la catégorie.
    /// </summary>
    public string LibCategorie { get; private set; }

    #endregion

    #region DataModels Overrides

    /// <inheritdoc />
    protected override CategorieArticleId PopulateFromDb(dynamic poco, string typeName)
    {
        LibCategorie = poco.LibCategorie;
        // The identifier combines the organisation code with the category id, both read from the
        // same row as the label.
        return new CategorieArticleId(poco.CdOrganisme, poco.IdCategorie);
    }

    #endregion
}
