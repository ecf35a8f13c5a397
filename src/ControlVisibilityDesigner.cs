/*
 * Controls how a designer lets a control be resized, based on one boolean property of that
 * control. The property name comes from ln.fbp; when the property is false every edge can be
 * dragged, when it is true only the top and bottom edges can, so only the height changes. A
 * control without the property keeps the base rules.
 */
using System.ComponentModel;
using System.Windows.Forms.Design;

// ReSharper disable once CheckNamespace

internal sealed class ControlVisibilityDesigner : ControlDesigner
{
    #region Public Constructors

    public ControlVisibilityDesigner()
    {
    }

    #endregion Public Constructors

    #region Public Properties

    public override SelectionRules SelectionRules
    {
        get
        {
            SelectionRules selectionRules = base.SelectionRules;
            PropertyDescriptor propertyDescriptor = TypeDescriptor.GetProperties(base.Component)[ln.fbp(400508277)];
            bool flag = propertyDescriptor != null;
            if (flag)
            {
                // The cast throws if the property exists but is not a bool.
                bool flag2 = (bool)propertyDescriptor.GetValue(base.Component);
                bool flag3 = !flag2;
                if (flag3)
                {
                    selectionRules = (SelectionRules.Visible |
                                      SelectionRules.Moveable |
                                      SelectionRules.AllSizeable);
                }
                else
                {
                    selectionRules = (SelectionRules.Visible |
                                      SelectionRules.Moveable |
                                      SelectionRules.TopSizeable |
                                      SelectionRules.BottomSizeable);
                }
            }
            SelectionRules result = selectionRules;
            return result;
        }
    }
    #endregion Public Properties
}
