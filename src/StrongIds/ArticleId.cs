/*
 * Int32Key wrapper for article ids: AId exposes Value, and None is one shared instance from the
 * private constructor.
 */
using GallaTor.Domain.DataModels;
using GallaTor.Domain.StrongIds;

namespace Lordaren.LegacyV5.InterServices.Facturation.StrongIds;

public sealed class ArticleId : Int32Key<ArticleId>
{
	public ArticleId(int id) : base(id) {}

	private ArticleId() {}

	public int AId => Value;

	public static ArticleId None { get; } = new ArticleId();
}
