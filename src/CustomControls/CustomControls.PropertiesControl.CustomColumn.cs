/*
 * Plain settable description of one column: name, text, a string tag, width and text alignment,
 * with no checks on any value.
 */
using System.Windows.Forms;

namespace CustomControls
{
    public class CustomColumn
    {
        #region Public Information
        public string Name
        {
            get;
            set;
        }
        public string Text
        {
            get;
            set;
        }
        public string Tag
        {
            get;
            set;
        }
        public int Width
        {
            get;
            set;
        }
        public HorizontalAlignment TextAlign
        {
            get;
            set;
        }
        #endregion
    }
}
