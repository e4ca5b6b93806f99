/*
 * Basic list of gradient marks with a clone typed to this list, validation, filling to a capacity,
 * and add, insert and remove operations; AddMark and InsertMark report their outcome as booleans.
 */
namespace Lanralor.Dependz;

public interface IGradientPaletteMarkList: IBasicList<IGradientPaletteMark> {
    new IGradientPaletteMarkList Clone();
    void FillToCapacity(int capacity);
    void Validate();
    bool AddMark(IGradientPaletteMark mark);
    bool InsertMark(IGradientPaletteMark mark, int markIndex);
    void AddMarks(IList<IGradientPaletteMark> marks);
    void RemoveMark(int markIndex);
    void Clear();
}
