/*
 * Key made of the two strings CdOrganisme and IdCategorie, equal only when both match by ordinal
 * string comparison.
 */
using GallaTor.Domain.DataModels;

namespace Lordaren.LegacyV5.InterServices.Facturation.StrongIds;

public sealed class CategorieArticleId : IEquatable<CategorieArticleId>, IDataModelKey
{
	/// <summary>
	/// Each read returns a new instance with both parts set to "*", still equal by value to any
	/// other None.
	/// </summary>
	public static CategorieArticleId None { get => new CategorieArticleId(); }
	public CategorieArticleId(string cdOrganisme, string idCategorie)
	{
		ArgumentException.ThrowIfNullOrEmpty(cdOrganisme, nameof(cdOrganisme));
		ArgumentException.ThrowIfNullOrEmpty(idCategorie, nameof(idCategorie));

		CdOrganisme = cdOrganisme;
		IdCategorie = idCategorie;
	}
	private CategorieArticleId() => (CdOrganisme, IdCategorie) = ("*", "*");
	public string CdOrganisme { get; init; }
	public string IdCategorie { get; init; }

	/// <summary>
	/// Two nulls compare equal and a single null does not; otherwise Equals compares the parts.
	/// </summary>
	public static bool operator == (CategorieArticleId obj1, CategorieArticleId obj2)
	{
		if (ReferenceEquals(obj1, obj2)) return true;
		if (ReferenceEquals(obj1, null)) return false;
		if (ReferenceEquals(obj2, null)) return false;
		return obj1.Equals(obj2);
	}
	public static bool operator != (CategorieArticleId obj1, CategorieArticleId obj2)
		=> !(obj1 == obj2);
	
	public bool Equals(CategorieArticleId other)
	{
		if (other == null) return false;

		if (this.CdOrganisme != other.CdOrganisme) return false;
		if (this.IdCategorie != other.IdCategorie) return false;
		
		return true;
	}
	public override bool Equals(object obj)
		=> Equals(obj as CategorieArticleId);
	/// <summary>
	/// Equal keys give equal hashes because the hash uses only the two compared parts.
	/// </summary>
	public override int GetHashCode()
		=> CdOrganisme.GetHashCode() | IdCategorie.GetHashCode();
	/// <summary>
	/// Parts A and B print as A||B.
	/// </summary>
	public override string ToString()
		=> $"{CdOrganisme}||{IdCategorie}";
}
