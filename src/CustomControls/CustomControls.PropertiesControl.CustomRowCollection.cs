/*
 * Add overloads that create a CustomRow and append it. The one-argument form keeps the
 * constructor's colors, White and Moccasin; the other sets both colors from its arguments.
 */
using System.Collections.ObjectModel;
using System.Drawing;

namespace CustomControls
{
    public class CustomRowCollection : Collection<CustomRow>
    {
        #region Public Methods
        public void Add(string name)
        {
            CustomRow crwItem = new CustomRow();
            crwItem.Name = name;
            crwItem.DefaultRowColor = Color.White;
            base.Items.Add(crwItem);
        }
        public void Add(string name, Color rowColor, Color changedColor)
        {
            CustomRow crwItem = new CustomRow();
            crwItem.Name = name;
            crwItem.DefaultRowColor = rowColor;
            crwItem.ChangedRowColor = changedColor;
            base.Items.Add(crwItem);
        }
        #endregion
    }
}
