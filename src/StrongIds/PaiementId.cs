/*
 * Int32Key wrapper for payment ids: PId exposes Value, and None is one shared instance from the
 * private constructor.
 */
using GallaTor.Domain.DataModels;
using GallaTor.Domain.StrongIds;

namespace Lordaren.LegacyV5.InterServices.Facturation.StrongIds;

public sealed class PaiementId : Int32Key<PaiementId>
{
	public PaiementId(int id) : base(id) {}

	private PaiementId() {}

	public int PId => Value;

	public static PaiementId None { get; } = new PaiementId();
}
