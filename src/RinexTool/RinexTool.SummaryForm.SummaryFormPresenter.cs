/*
 * Connects a summary view to the shared RinexDB.Instance. Conversion completion is handed to the
 * view, conversion errors appear in a message box, and a timer ticks a progress bar in a loop. The
 * db events are joined in the constructor and left when the view reports disposal, so the
 * longer-lived singleton stops calling into a disposed view.
 */
using System;
using System.Windows.Forms;

namespace RinexTool
{
    public class SummaryFormPresenter
    {
        ISummaryFormView view;
        RinexDB db = RinexDB.Instance;

        public SummaryFormPresenter(ISummaryFormView View)
        {
            view = View;

            view.Button1_Click += new EventHandler(view_Button1_Click);
            view.ButtonStop_Click += new EventHandler(view_ButtonStop_Click);
            view.Timer1_Tick += new EventHandler(view_Timer1_Tick);
            view.FormDisposed += new EventHandler(view_FormDisposed);
            db.RinexConversionComplete += new EventHandler(db_RinexConversionComplete);
            db.RinexConversionError += new RinexDB.RinexConversionErrorEventHandler(db_RinexConversionError);
        }

        void view_FormDisposed(object sender, EventArgs e)
        {
            // Removing with new delegate instances works because delegates compare equal by target
            // and method.
            view.Timer1_Tick -= new EventHandler(view_Timer1_Tick);
            db.RinexConversionComplete -= new EventHandler(db_RinexConversionComplete);
            db.RinexConversionError -= new RinexDB.RinexConversionErrorEventHandler(db_RinexConversionError);
        }

        void db_RinexConversionComplete(object sender, EventArgs e)
        {
            view.db_RinexConversionComplete();
        }

        void db_RinexConversionError(string message)
        {
            MessageBox.Show(message);
        }

        delegate void Invoker(object sender, EventArgs e);

        void view_Button1_Click(object sender, EventArgs e)
        {
            view.FormDialogResult = DialogResult.OK;
            view.Close();
        }

        void view_ButtonStop_Click(object sender, EventArgs e)
        {
            // Once the view reports finishedConversion, this swaps panel1 for panel2 and keeps the
            // form open; before that it stops the conversion and closes.
            if (view.finishedConversion)
            {
                view.panel1_Visible = false;
                view.panel2_Visible = true;
            }
            else
            {
                db.StopRinexConversionProcess();
                view.Close();
            }
        }

        void view_Timer1_Tick(object sender, EventArgs e)
        {
            // The bar isn't tied to conversion progress: it steps by one per tick and wraps. For
            // example, minimum 0 and maximum 3 give 0, 1, 2, 3, 0.
            if (view.progressBar1_Value < view.progressBar1_Maximum)
            {
                view.progressBar1_Value++;
            }
            else
            {
                //Reset Progres Bar Value to Minimum to start circulating again
                view.progressBar1_Value = view.progressBar1_Minimum;
            }
        }
    }
}
