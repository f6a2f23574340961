/*
 * Closes the about view when its OK button raises OnOkButtonClick.
 */
using System;

namespace RinexTool
{
    class AboutFormPresenter
    {
        IAboutFormView view;
        public AboutFormPresenter(IAboutFormView View)
        {
            view = View;

            view.OnOkButtonClick += new EventHandler(view_OnOkButtonClick);
        }

        void view_OnOkButtonClick(object sender, EventArgs e)
        {
            view.Close();
        }
    }
}
