/*
 * Marks the standard values offered for a script file name as an exclusive list.
 */
using System.ComponentModel;

namespace Lanralor.Processing;
public class ScriptFileNameTypeConverter : StringConverter
{
    public override bool GetStandardValuesExclusive(ITypeDescriptorContext? context)
    {
        return true;
    }
}
