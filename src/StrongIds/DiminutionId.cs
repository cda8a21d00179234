/*
 * Int32Key wrapper for diminution ids: DId exposes Value, and None is one shared instance from the
 * private constructor.
 */
using GallaTor.Domain.DataModels;
using GallaTor.Domain.StrongIds;

namespace Lordaren.LegacyV5.InterServices.Facturation.StrongIds;

public sealed class DiminutionId : Int32Key<DiminutionId>
{
	public DiminutionId(int id) : base(id) {}

	private DiminutionId() {}

	public int DId => Value;

	public static DiminutionId None { get; } = new DiminutionId();
}
