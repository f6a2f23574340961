/*
 * Holds column descriptions and adds Add shortcuts that build a CustomColumn and append it in one
 * call. Each overload fills only its own arguments, so Tag stays null or TextAlign stays Left, the
 * enum's zero value, where not given. Items is Collection's inner list, so these adds don't pass
 * through InsertItem.
 */
using System.Collections.ObjectModel;
using System.Windows.Forms;

namespace CustomControls
{
    public class CustomColumnCollection : Collection<CustomColumn>
    {
        #region Public Methods
        public void Add(string name, string text, string tag, int width)
        {
            CustomColumn cc = new CustomColumn();
            cc.Name = name;
            cc.Text = text;
            cc.Width = width;
            cc.Tag = tag;
            base.Items.Add(cc);
        }
        public void Add(string name, string text, int width)
        {
            CustomColumn cc = new CustomColumn();
            cc.Name = name;
            cc.Text = text;
            cc.Width = width;
            base.Items.Add(cc);
        }
        public void Add(string name, string text, int width, HorizontalAlignment textAlign)
        {
            CustomColumn cc = new CustomColumn();
            cc.Name = name;
            cc.Text = text;
            cc.Width = width;
            cc.TextAlign = textAlign;
            base.Items.Add(cc);
        }
        #endregion
    }
}
