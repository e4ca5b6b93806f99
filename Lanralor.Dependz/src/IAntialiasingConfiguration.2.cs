/*
 * Editable configuration exposing a read-only antialiasing level and merge cell size.
 */
using Got.Libraries;
using Newtonsoft.Json;

namespace Lanralor.Dependz;

public interface IAntialiasingConfiguration: IEditableConfiguration {
    int CellSizeForSourceCellMerging { get; }
    int Level { get; }
}
