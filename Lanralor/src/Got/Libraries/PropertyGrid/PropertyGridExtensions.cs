/*
 * Finds a grid item's category by walking up from the item itself to the first Category item.
 * Failing that, it uses the item descriptor's Category; a null item gives "".
 */
using System.Windows.Forms;

namespace Got.Libraries.PropertyGrid
{
	public static class PropertyGridExtensions
	{
		public static string GetParentCategoryName(this GridItem gridItem)
		{
			if (gridItem == null) return "";
			GridItem currentItem = gridItem;
			do
			{
				if (currentItem.GridItemType == GridItemType.Category) return currentItem.Label;
				currentItem = currentItem.Parent;
			} while (currentItem != null);
			return gridItem.PropertyDescriptor.Category;
		}
	}
}
