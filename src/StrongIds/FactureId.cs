/*
 * Int32Key wrapper for invoice ids: FId exposes Value, and None is one shared instance from the
 * private constructor.
 */
using GallaTor.Domain.DataModels;
using GallaTor.Domain.StrongIds;

namespace Lordaren.LegacyV5.InterServices.Facturation.StrongIds;

public sealed class FactureId : Int32Key<FactureId>
{
	public FactureId(int id) : base(id) {}

	private FactureId() {}

	public int FId => Value;

	public static FactureId None { get; } = new FactureId();
}
