// Stand-in for the Janus edit controls (UIButton, UIComboBox), not the product: Windows Forms' Button and
// ComboBox with only the members the add-in calls.
using System.Windows.Forms;

namespace Janus.Windows.UI
{
    public enum VisualStyle { Office2007 }
}

namespace Janus.Windows.EditControls
{
    public enum ComboStyle { Combo, DropDownList }

    public class UIButton : Button
    {
        public bool HighlightActiveButton { get; set; }
        public bool ShowFocusRectangle { get; set; }
        /// <summary>
        /// VisualStyle and the two flags above are only stored: the button keeps the plain Windows
        /// Forms look, while Janus draws it in the chosen style.
        /// </summary>
        public Janus.Windows.UI.VisualStyle VisualStyle { get; set; }
    }

    public class FormatStyle
    {
        public int Alpha { get; set; }
    }

    public class UIComboBoxItem
    {
        public string Text { get; set; }
        public object Value { get; set; }
        public bool IsSeparator { get; set; }
        public FormatStyle FormatStyle { get; } = new FormatStyle();

        public override string ToString()
        {
            return Text;
        }
    }

    public class UIComboBox : ComboBox
    {
        public ComboStyle ComboStyle
        {
            get { return DropDownStyle == ComboBoxStyle.DropDownList ? ComboStyle.DropDownList : ComboStyle.Combo; }
            set { DropDownStyle = value == ComboStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; }
        }

        public new UIComboBoxItem SelectedItem
        {
            get { return (UIComboBoxItem)base.SelectedItem; }
            set { base.SelectedItem = value; }
        }
    }
}
