/*
 * Looks up what two items alchemize into. The pair matches a recipe in either order. It returns
 * null when no recipe matches or when no item has the result id.
 */
using System.Linq;

public static class AlchemyUtils
{
	public static Item GetRefineItem(int aItemId, int bItemId)
	{
		// Both CSV lists are loaded on every call. With a recipe (A=3, B=7), asking for (7, 3)
		// matches through the second clause. When several recipes match, only the first one found
		// counts.
		Alchemy alchemy = LoadCSVUtils.LoadAlchemyList().FirstOrDefault(alchemyItem => (alchemyItem.aItemId == aItemId && alchemyItem.bItemId == bItemId) || (alchemyItem.aItemId == bItemId && alchemyItem.bItemId == aItemId));
		if (alchemy != null)
		{
			return LoadCSVUtils.LoadItemList().FirstOrDefault(a => a.id == alchemy.alchemizedItemId);
		}
		return null;
	}
}
