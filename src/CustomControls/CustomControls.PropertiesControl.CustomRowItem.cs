/*
 * One cell of a CustomRow. Unbound, it keeps its own text. When BindObject is set and MemberName
 * isn't "", Text reads and writes the public property of that name on the bound object by
 * reflection, reading through Convert.ToString. The other properties tell the presenter how the
 * cell is edited.
 */
using System;
using System.Reflection;

namespace CustomControls
{
    public class CustomRowItem
    {
        private object src = null;
        #region Public Properties
        public object BindObject
        {
            get { return src; }
            set { src = value; }
        }
        public bool CompareItem
        {
            get;
            set;
        }
        public string MemberName
        {
            get;
            set;
        }
        public EditMode Editable
        {
            get;
            set;
        }
        public bool ComboBoxListOnly
        {
            get;
            set;
        }
        private string[] _comboboxItems;
        public string[] ComboBoxItems
        {
            get { return _comboboxItems; }
            set { _comboboxItems = value; }
        }
        public bool ComboBoxEditing
        {
            get;
            set;
        }
        public string Tag
        {
            get;
            set;
        }
        private string _text = "";
        public string Text
        {
            get
            {
                // A null MemberName also counts as bound here, and GetProperty with null throws. A
                // null property value reads as "".
                if (src != null && MemberName != "")
                {
                    Type t = src.GetType();
                    // MemberName must name a public property of the bound object's type; otherwise
                    // GetProperty gives null and the next line throws.
                    PropertyInfo info = t.GetProperty(MemberName);
                    object value = info.GetValue(src, null);
                    return (Convert.ToString(value));
                }
                else
                {
                    return (_text);
                }
            }
            set
            {
                if (src != null && MemberName != "")
                {
                    Type t = src.GetType();
                    PropertyInfo info = t.GetProperty(MemberName);
                    // The string is passed unconverted, so the property must take a string; an int
                    // property makes SetValue throw.
                    info.SetValue(src, value, null);
                }
                else
                {
                    _text = value;
                }
            }
        }
        #endregion
    }
}
