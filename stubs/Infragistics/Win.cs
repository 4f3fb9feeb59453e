// Stand-in for the Infragistics WinForms base library (Infragistics.Win) and its tool tips
// (Infragistics.Win.UltraWinToolTip): the shared enums, the bindable value list that maps a cell's value to
// the text shown, and a tool tip manager that shows a titled WinForms ToolTip per control.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win
{
    public enum DefaultableBoolean { Default, True, False }

    public enum ToolTipDisplayStyle { Default, UseAPIDefaults, Office2007 }

    public class BindableValueList
    {
        public object DataSource { get; set; }
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
        public BindingContext BindingContext { get; set; }

        /// <summary>
        /// The display member of the item whose value member equals value; value itself when none does.
        /// </summary>
        internal object GetText(object value)
        {
            foreach (object item in (IList)ListBindingHelper.GetList(DataSource))
            {
                PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(item);
                if (Equals(properties[ValueMember].GetValue(item), value))
                    return properties[DisplayMember].GetValue(item);
            }
            return value;
        }
    }
}

namespace Infragistics.Win.UltraWinToolTip
{
    public class UltraToolTipManager : Component
    {
        private readonly List<ToolTip> tips = new List<ToolTip>();

        public Control ContainingControl { get; set; }
        public ToolTipDisplayStyle DisplayStyle { get; set; }

        public void SetToolTip(Control control, string title, string text)
        {
            ToolTip tip = new ToolTip();
            tip.ToolTipTitle = title;
            tip.SetToolTip(control, text);
            tips.Add(tip);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                tips.ForEach(tip => tip.Dispose());
            base.Dispose(disposing);
        }
    }
}
