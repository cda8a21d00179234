/*
 * Key made of the three strings CdOrganisme, CdCategorie and IdReference; two keys are equal only
 * when all three match by ordinal string comparison.
 */
using GallaTor.Domain.DataModels;

namespace Lordaren.LegacyV5.InterServices.Facturation.StrongIds;

public sealed class ReferenceArticleId : IEquatable<ReferenceArticleId>, IDataModelKey
{
	/// <summary>
	/// Each read returns a new instance with all three parts set to "*", equal by value to every
	/// other None.
	/// </summary>
	public static ReferenceArticleId None { get => new ReferenceArticleId(); }
	/// <summary>
	/// All three parts must be non-null and non-empty, or ArgumentException is thrown.
	/// </summary>
	public ReferenceArticleId(string cdOrganisme, string cdCategorie, string idReference)
	{
		ArgumentException.ThrowIfNullOrEmpty(cdOrganisme, nameof(cdOrganisme));
		ArgumentException.ThrowIfNullOrEmpty(cdCategorie, nameof(cdCategorie));
		ArgumentException.ThrowIfNullOrEmpty(idReference, nameof(idReference));

		CdOrganisme = cdOrganisme;
		CdCategorie = cdCategorie;
		IdReference = idReference;
	}
	private ReferenceArticleId() => (CdOrganisme, CdCategorie, IdReference) = ("*", "*", "*");
	public string CdOrganisme { get; init; }
	public string CdCategorie { get; init; }
	public string IdReference { get; init; }

	/// <summary>
	/// Two nulls compare equal and a single null does not; otherwise Equals compares the parts.
	/// </summary>
	public static bool operator == (ReferenceArticleId obj1, ReferenceArticleId obj2)
	{
		if (ReferenceEquals(obj1, obj2)) return true;
		if (ReferenceEquals(obj1, null)) return false;
		if (ReferenceEquals(obj2, null)) return false;
		return obj1.Equals(obj2);
	}
	public static bool operator != (ReferenceArticleId obj1, ReferenceArticleId obj2)
		=> !(obj1 == obj2);
	
	public bool Equals(ReferenceArticleId other)
	{
		if (other == null) return false;

		if (this.CdOrganisme != other.CdOrganisme) return false;
		if (this.CdCategorie != other.CdCategorie) return false;
		if (this.IdReference != other.IdReference) return false;
		
		return true;
	}
	public override bool Equals(object obj)
		=> Equals(obj as ReferenceArticleId);
	/// <summary>
	/// The hash uses only the three compared parts, so equal keys hash alike.
	/// </summary>
	public override int GetHashCode()
		=> CdOrganisme.GetHashCode() | CdCategorie.GetHashCode() | IdReference.GetHashCode();
	/// <summary>
	/// Parts A, B and C print as A||B||C.
	/// </summary>
	public override string ToString()
		=> $"{CdOrganisme}||{CdCategorie}||{IdReference}";
}
