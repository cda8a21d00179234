/*
 * Int32Key wrapper for TVA sector ids: StId exposes Value, and None is one shared instance from
 * the private constructor.
 */
using GallaTor.Domain.DataModels;
using GallaTor.Domain.StrongIds;

namespace Lordaren.LegacyV5.InterServices.Facturation.StrongIds;

public sealed class SecteurTvaId : Int32Key<SecteurTvaId>
{
	public SecteurTvaId(int id) : base(id) {}

	private SecteurTvaId() {}

	public int StId => Value;

	public static SecteurTvaId None { get; } = new SecteurTvaId();
}
