/*
 * Cloneable, validatable configuration with calls that bracket an edit.
 */
using Got.Libraries;

namespace Got.Libraries;

public interface IEditableConfiguration {
    IEditableConfiguration CloneEditableConfiguration();

    void Validate(object validationContext = null);

    void OnBeginEdit();

    void OnEndEdit();
}
