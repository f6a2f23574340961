namespace CustomControls
{
	public class OpenFileDialogCEView : FileDialogCEView, IOpenFileDialogCEView
	{
		public OpenFileDialogCEView()
		{
			new OpenFileDialogCEPresenter(this);
			
			menuItem1_Text = "Open";
			FormTitle = "Open File";
		}
	}
}
