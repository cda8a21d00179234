/*
 * Holds one VAT sector record (accounting code, VAT code, rate, label, validity window and type),
 * built either from a dynamic database row passed to LoadFromDb or from explicit values.
 * PopulateFromDb copies the row's columns into the properties and returns the id read from the
 * row.
 */
namespace Lordaren.LegacyV5.InterServices.Facturation.DataModels;

using GallaTor.Domain.DataModels;
using Lordaren.LegacyV5.InterServices.Facturation.StrongIds;
using System;

public sealed class SecteurTva : DataModel<SecteurTvaId, SecteurTva>
{
    private SecteurTva(dynamic model) : base(SecteurTvaId.None)
    {
        LoadFromDb(model);
    }

    /// <summary>
    /// Builds a record from explicit values; the id stays SecteurTvaId.None, since nothing here
    /// assigns a real one.
    /// </summary>
    private SecteurTva(
        string cdComptabilite,
        string codeTva,
        decimal tauxTva,
        string libelle,
        DateTime dtDebutValidite,
        DateTime? dtFinValidite,
        string typeSecteurTva)
        : base(SecteurTvaId.None)
    {
        CdComptabilite = cdComptabilite;
        CodeTva = codeTva;
        TauxTva = tauxTva;
        Libelle = libelle;
        DtDebValidite = dtDebutValidite;
        DtFinValidite = dtFinValidite;
        TypeSecteurTva = typeSecteurTva;
    }

    public string CdComptabilite { get; private set; }
    public string CodeTva { get; private set; }

    public decimal TauxTva { get; private set; }

    public string Libelle { get; private set; }
    public DateTime DtDebValidite { get; private set; }
    public DateTime? DtFinValidite { get; private set; }
    public string TypeSecteurTva { get; private set; }

    /// <summary>
    /// Properties are read from the dynamic row at runtime, so a missing or mistyped column such as
    /// CodeTVA only fails when this runs.
    /// </summary>
    protected override SecteurTvaId PopulateFromDb(dynamic poco, string typeName)
    {
        CdComptabilite = poco.CdComptabilite;
        CodeTva = poco.CodeTVA;
        TauxTva = poco.TauxTVA;
        Libelle = poco.Libelle;
        DtDebValidite = poco.DtDebValidite;
        DtFinValidite = poco.DtFinValidite;
        TypeSecteurTva = poco.TypeSecteurTVA;

        // The id is returned from the IdSecteurTVA column rather than set in this method.
        return new SecteurTvaId(poco.IdSecteurTVA);
    }
}
