/*
 * Describes one row of the properties control: its name and tag, the colors stored for its default
 * and changed states, and its cells. Both constructors start the colors at White and Moccasin.
 */
using System.Drawing;

namespace CustomControls
{
    public class CustomRow
    {
        #region Public Field Values
        /// <summary>
        /// Created with the row and exposed through a getter only, so callers add cells to this
        /// collection instead of replacing it.
        /// </summary>
        private CustomRowItemCollection _rowItems = new CustomRowItemCollection();
        #endregion
        #region Public Information
        public string Name
        {
            get;
            set;
        }
        public string Tag
        {
            get;
            set;
        }
        public Color DefaultRowColor
        {
            get;
            set;
        }
        public Color ChangedRowColor
        {
            get;
            set;
        }
        public CustomRowItemCollection Items
        {
            get { return _rowItems; }
        }
        #endregion
        #region Constructors
        public CustomRow()
        {
            this.DefaultRowColor = Color.White;
            this.ChangedRowColor = Color.Moccasin;
        }
        public CustomRow(string name)
        {
            this.Name = name;
            this.DefaultRowColor = Color.White;
            this.ChangedRowColor = Color.Moccasin;
        }
        #endregion
    }
}
