using Got.Libraries;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lanralor.Processing
{
	/// <summary>
	/// Configuration for mosaic generation.
	/// </summary>
	public class MosaicConfiguration : ConfigurationFile
	{
		/// <summary>
		/// The number of rows of the mosaic.
		/// </summary>
		public int Rows { get; set; }
		/// <summary>
		/// The number of columns of the mosaic.
		/// </summary>
		public int Columns { get; set; }
		/// <summary>
		/// The tiles coordinates of the mosaic's composing animations frames.
		/// </summary>
		public MosaicTileCoordinatesList Tiles { get; set; } = new MosaicTileCoordinatesList();

		/// <summary>
		/// Constructor.
		/// </summary>
		public MosaicConfiguration()
		{
		}
		/// <summary>
		/// Constructor.
		/// </summary>
		public MosaicConfiguration(int rows, int columns)
		{
			// Rows and columns are stored as given, with no check that they are positive or match
			// the tile list.
			Rows = rows;
			Columns = columns;
		}

		/// <summary>
		/// Get a mosaic tile with the provided ordered row and ordered column or null if there is no such tile yet.
		/// </summary>
		/// <param name="orderedRow">The ordered row of the mosaic tile.</param>
		/// <param name="orderedColumn">The ordered column of the mosaic tile.</param>
		public MosaicTileCoordinates GetTile(int orderedRow, int orderedColumn)
		{
			// The lookup is linear over all tiles; if duplicates exist, the first match wins.
			return Tiles.FirstOrDefault(x => x.OrderedRow == orderedRow && x.OrderedColumn == orderedColumn);
		}
		/// <summary>
		/// Set an already existing tile to have the values and the ordered position of the provided mosaic tile or set a not already existing one if no tile has the same ordered position yet.
		/// </summary>
		/// <param name="tile">The mosaic tile to set.</param>
		public void SetTile(MosaicTileCoordinates tile)
		{
			// The ordered position acts as the key, so at most one tile is kept for each ordered
			// row and column.
			var existingTile = GetTile(tile.OrderedRow, tile.OrderedColumn);

			if (existingTile != null)
			{
				// The values are copied into the stored tile instead of replacing it, so existing
				// references to that tile see the update; the passed tile itself is not stored.
				existingTile.Copy(tile);
			}
			else
			{
				// A new position stores the caller's instance itself, so later changes to it also
				// change the configuration.
				Tiles.Add(tile);
			}
		}

		/// <inheritdoc cref="ConfigurationFile.Load(string, Type, bool)"/>
		public static new MosaicConfiguration Load(string fileName)
		{
			// The false argument is passed through to the base loader unchanged; its meaning is
			// defined there.
			return (MosaicConfiguration)Load(fileName, typeof(MosaicConfiguration), false);
		}

		/// <inheritdoc cref="ConfigurationFile.OnConfigurationLoaded"/>
		protected override void OnConfigurationLoaded()
		{
		}
	}

	/// <summary>
	/// Mosaic tile coordinates.
	/// </summary>
	public class MosaicTileCoordinates
	{
		/// <summary>
		/// Ordered row of the mosaic tile.
		/// </summary>
		public int OrderedRow { get; set; }
		/// <summary>
		/// Ordered column of the mosaic tile.
		/// </summary>
		public int OrderedColumn { get; set; }
		/// <summary>
		/// Random row of the mosaic tile.
		/// </summary>
		public int RandomRow { get; set; }
		/// <summary>
		/// Random column of the mosaic tile.
		/// </summary>
		public int RandomColumn { get; set; }

		/// <summary>
		/// Constructor.
		/// </summary>
		public MosaicTileCoordinates() { }
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="orderedRow">Ordered row of the mosaic tile.</param>
		/// <param name="orderedColumn">Ordered column of the mosaic tile.</param>
		/// <param name="randomRow">Random row of the mosaic tile.</param>
		/// <param name="randomColumn">Random column of the mosaic tile.</param>
		public MosaicTileCoordinates(int orderedRow, int orderedColumn, int randomRow, int randomColumn)
		{
			OrderedRow = orderedRow;
			OrderedColumn = orderedColumn;
			RandomRow = randomRow;
			RandomColumn = randomColumn;
		}

		/// <summary>
		/// Copy the values and the ordered position of the provided mosaic tile to this one.
		/// </summary>
		/// <param name="tile">The mosaic tile to copy.</param>
		public void Copy(MosaicTileCoordinates tile)
		{
			// Copying the ordered position too is harmless in SetTile, because the positions
			// already match there.
			OrderedRow = tile.OrderedRow;
			OrderedColumn = tile.OrderedColumn;
			RandomRow = tile.RandomRow;
			RandomColumn = tile.RandomColumn;
		}
		/// <summary>
		/// Set ordered row and column.
		/// </summary>
		/// <param name="orderedRow">Ordered row of the mosaic tile.</param>
		/// <param name="orderedColumn">Ordered column of the mosaic tile.</param>
		public void SetOrdered(int orderedRow, int orderedColumn)
		{
			OrderedRow = orderedRow;
			OrderedColumn = orderedColumn;
		}
	}

	/// <summary>
	/// Mosaic tiles coordinates list.
	/// </summary>
	public class MosaicTileCoordinatesList : List<MosaicTileCoordinates>
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public MosaicTileCoordinatesList()
		{
		}
	}
}
