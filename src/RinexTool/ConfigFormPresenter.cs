/*
 * Presenter that ties configuration view events to the shared RinexDB singleton. Edits in the
 * properties grid mark the data as changed, and the two version events switch the RINEX 2 flag.
 * The process button starts conversion, and a change to the BinaryFile property rebinds the grid.
 * The database subscription made in the constructor is removed when the view reports disposal.
 */
using System;

namespace RinexTool
{
	public class ConfigFormPresenter
	{
		private IConfigControlView view;
		private RinexDB db = RinexDB.Instance;
		
		public ConfigFormPresenter(IConfigControlView View)
		{
			view = View;
			view.ProcessRinexClick += new EventHandler(view_ProcessRinexClick);
			db.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(db_PropertyChanged);
			view.RinexConvertTypeChangedV2 += new EventHandler(view_RinexConvertTypeChangedV2);
			view.RinexConvertTypeChangedV3 += new EventHandler(view_RinexConvertTypeChangedV3);
			view.ControlDisposed += new EventHandler(view_ControlDisposed);
			view.PropertiesControlDataChanged += new EventHandler(view_PropertiesControlDataChanged);
		}
		void view_PropertiesControlDataChanged(object sender, EventArgs e)
		{
			db.DataChanged = true;
		}
		void view_ControlDisposed(object sender, EventArgs e)
		{
			// A new delegate to the same method and target compares equal, so this removes the
			// constructor's handler and stops the long-lived singleton from calling into a
			// disposed view.
			db.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(db_PropertyChanged);
		}
		void db_PropertyChanged(object sender,  System.ComponentModel.PropertyChangedEventArgs e)
		{
			if(e.PropertyName == "BinaryFile")
			{
				view.propertiesControlView1_Bind();
			}
		}
		
		void view_ProcessRinexClick(object sender, EventArgs e)
		{
			// Results 1 to 3 show a message about a missing input and stop here; any other value
			// falls through to the summary form.
			int dbResult = db.ConvertToRinex();
			if(dbResult == 1)
			{
				System.Windows.Forms.MessageBox.Show("Binary file does not exist");
				return;
			}
			else if(dbResult == 2)
			{
				System.Windows.Forms.MessageBox.Show("Enter a filename for the observation file");
				return;
			}
			else if(dbResult == 3)
			{
				System.Windows.Forms.MessageBox.Show("Enter a filename for the navigation file");
				return;
			}
			view.ShowSummaryForm();
		}
		void view_RinexConvertTypeChangedV2(object sender, EventArgs e)
		{
			db.ConvertToRINEX2 = true;
		}
		
		void view_RinexConvertTypeChangedV3(object sender, EventArgs e)
		{
			db.ConvertToRINEX2 = false;
		}
	}
}
