/*
 * Shortcut Add overloads that build a CustomRowItem and append it to the inner list. The first
 * makes a read-only cell with fixed text. The others bind to a named property of an object, with
 * or without combo box choices, leaving ComboBoxEditing false and Text unset.
 */
using System.Collections.ObjectModel;

namespace CustomControls
{
    public class CustomRowItemCollection : Collection<CustomRowItem>
    {
        #region Public Methods
        public void Add(string text)
        {
            CustomRowItem cri = new CustomRowItem();
            // With MemberName "" and no bound object, the Text assignment below stores the string
            // in the cell itself.
            cri.MemberName = "";
            cri.Text = text;
            cri.BindObject = null;
            cri.Editable = EditMode.ReadOnly;
            cri.CompareItem = false;
            cri.ComboBoxEditing = false;
            base.Items.Add(cri);
        }
        public void Add(object BindingObject, string propertyName,
            EditMode EditModeType, bool compareItem)
        {
            CustomRowItem cri = new CustomRowItem();
            cri.BindObject = BindingObject;
            cri.MemberName = propertyName;
            cri.Editable = EditModeType;
            cri.CompareItem = compareItem;
            base.Items.Add(cri);
        }
        public void Add(object BindingObject, string propertyName,
            EditMode EditModeType, string[] ComboBoxItems, bool ComboBoxListOnly,
            bool compareItem)
        {
            CustomRowItem cri = new CustomRowItem();
            cri.BindObject = BindingObject;
            cri.MemberName = propertyName;
            cri.Editable = EditModeType;
            cri.ComboBoxItems = ComboBoxItems;
            cri.ComboBoxListOnly = ComboBoxListOnly;
            cri.CompareItem = compareItem;
            base.Items.Add(cri);
        }
        #endregion
    }
}
