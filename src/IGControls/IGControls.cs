/*
 * Three subclasses of the standard Windows Forms button, check box and radio button, each hidden
 * from the toolbox, share one override. A mnemonic key is ignored when the control cannot be
 * selected, and is otherwise passed to the base handling.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.IGControls
{
    #region IGButton class

    [ToolboxItem( false )]
    public class IGButton : System.Windows.Forms.Button
    {
        protected override bool ProcessMnemonic( char ch )
        {
            // Returning false marks the key as unhandled, so a control that cannot take focus does
            // not consume it.
            if ( !this.CanSelect )
                return false;

            return base.ProcessMnemonic( ch );
        }
    }

    #endregion // IGButton class

    #region IGCheckBox class

    [ToolboxItem( false )]
    public class IGCheckBox : System.Windows.Forms.CheckBox
    {
        protected override bool ProcessMnemonic( char ch )
        {
            if ( !this.CanSelect )
                return false;

            return base.ProcessMnemonic( ch );
        }
    }

    #endregion // IGCheckBox class

    #region IGRadioButton class

    [ToolboxItem( false )]
    public class IGRadioButton : System.Windows.Forms.RadioButton
    {
        protected override bool ProcessMnemonic( char ch )
        {
            if ( !this.CanSelect )
                return false;

            return base.ProcessMnemonic( ch );
        }
    }

    #endregion // IGRadioButton class
}
