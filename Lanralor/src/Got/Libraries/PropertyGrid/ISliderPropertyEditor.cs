/*
 * Contract for a slider editor: converts between integer slider steps and double values, and
 * receives the PropertyDescriptor whose value changed.
 */
namespace Got.Libraries.PropertyGrid
{
    using System.ComponentModel;

    public interface ISliderPropertyEditor
    {
        double StepsToValue(int value);
        int ValueToSteps(double value);
        void OnChangeValue(PropertyDescriptor propertyDescriptor);
    }
}
