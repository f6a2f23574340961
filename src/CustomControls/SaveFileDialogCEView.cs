/*
 * Save-mode file dialog form that attaches its presenter first, then labels its action item and
 * title for saving.
 */
namespace CustomControls
{
	public class SaveFileDialogCEView : FileDialogCEView, ISaveFileDialogCEView
	{
		public SaveFileDialogCEView()
		{
			new SaveFileDialogCEPresenter(this);
			
			menuItem1_Text = "Save";
			FormTitle = "Save File";
		}
		
		#region Properties
		
		public bool OverwritePrompt { get; set;}
		
		#endregion
		#region Interface
		
		/// <summary>
		/// Forwards to the form's own DialogResult, so a presenter holding the interface sets the
		/// result the dialog returns.
		/// </summary>
		System.Windows.Forms.DialogResult IFileDialogCEView.DialogResult {
			get {return this.DialogResult;}
			set {this.DialogResult = value;}
		}
		
		#endregion
	}
}
