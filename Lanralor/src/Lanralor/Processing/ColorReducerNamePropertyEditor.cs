/*
 * Shares the ColorReducers folder among the low, high and infinite range color reducer name
 * editors.
 */
namespace Lanralor.Processing;
public abstract class ColorReducerNamePropertyEditor : ScriptFileNamePropertyEditor
{
    protected override string FilePath
    {
        get
        {
            return "ColorReducers";
        }
    }
}
