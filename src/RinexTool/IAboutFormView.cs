/*
 * Lets the About form's presenter react to OK and close the form.
 */
using System;

namespace RinexTool
{
    public interface IAboutFormView
    {
        event EventHandler OnOkButtonClick;
        void Close();
    }
}
