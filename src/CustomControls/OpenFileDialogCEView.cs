namespace CustomControls
{
	public class OpenFileDialogCEView : FileDialogCEView, IOpenFileDialogCEView
	{
		public OpenFileDialogCEView()
		{
			IOpenFileDialogCEView view = this;
			new OpenFileDialogCEPresenter(view);
			
			menuItem1_Text = "Open";
			FormTitle = "Open File";
		}
	}
}
