/*
 * Int32Key wrapper for article tariff ids: TaId exposes Value, and None is one shared instance
 * built by the private constructor.
 */
using GallaTor.Domain.DataModels;
using GallaTor.Domain.StrongIds;

namespace Lordaren.LegacyV5.InterServices.Facturation.StrongIds;

public sealed class TarifArticleId : Int32Key<TarifArticleId>
{
	public TarifArticleId(int id) : base(id) {}

	private TarifArticleId() {}

	public int TaId => Value;

	public static TarifArticleId None { get; } = new TarifArticleId();
}
