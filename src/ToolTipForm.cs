using System;
using System.Security.Permissions;
#if !InfragisticsWFA
#endif
using System.Drawing.Design;
using System.Drawing;
using System.Windows.Forms;



using Infragistics.Win;

namespace Infragistics.Win
{
    internal class ToolTipForm : System.Windows.Forms.Form, System.Windows.Forms.IMessageFilter
    {
        private ToolTip toolTip = null;
        private System.Windows.Forms.Control owningControl = null;
        private bool filterAdded = false;

        protected bool canAddMessageFilter = true;

        public ToolTipForm(ToolTip toolTip, System.Windows.Forms.Control owningControl)
        {
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolTip;
            this.AccessibleName = toolTip.ToolTipText;

            this.toolTip = toolTip;
            this.owningControl = owningControl;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ControlBox = false;

            if (!this.IsFullTrust)
            {
                this.MinimumSize = System.Drawing.Size.Empty;
            }
            
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.Selectable, false);
            this.SetStyle(ControlStyles.DoubleBuffer, true);

            this.Visible = false;
            this.CreateControl();
            this.Hide();
        }

        protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
        {
            // Don't paint the background as we customized all its appearance.
            //
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // dismiss the tool-tip on mouse press.
            //
            if (this.toolTip != null)
                this.toolTip.Hide();
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            Rectangle cr = this.ClientRectangle;
            this.toolTip.OnPaint( e.Graphics, cr );
        }

        public System.Windows.Forms.Control OwningControl
        {
            get
            {
                return this.owningControl;
            }
        }

        private void AddFilter()
        {
            if (this.filterAdded)
                return;

            if (!this.canAddMessageFilter)
                return;

            if (this.IsDisposed || this.Disposing)
                return;

            try
            {
                // You need unmanaged code permission to Application.AddMessageFilter.
                //
                System.Security.Permissions.SecurityPermission perm = new System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode);
                perm.Assert();

                // The Utilities class shares one filter among the tool-tip classes,
                // so there are fewer filters to process.
                //
                Utilities.AddMessageFilter(this);
            }
            catch
            {
                this.canAddMessageFilter = false;

                // ignore
                return;
            }

            this.filterAdded = true;
        }

        private void RemoveFilter()
        {
            if (!this.filterAdded)
                return;

            this.filterAdded = false;

            // The Utilities class shares one filter among the tool-tip classes,
            // so there are fewer filters to process.
            //
            Utilities.RemoveMessageFilter(this);
        }

        bool IMessageFilter.PreFilterMessage(ref Message m)
        {
            switch (m.Msg)
            {
                case NativeWindowMethods.WM_NCLBUTTONDOWN:
                case NativeWindowMethods.WM_NCRBUTTONDOWN:
                case NativeWindowMethods.WM_NCMBUTTONDOWN:
                case NativeWindowMethods.WM_LBUTTONDOWN:
                case NativeWindowMethods.WM_RBUTTONDOWN:
                case NativeWindowMethods.WM_MBUTTONDOWN:
                    {
                        this.Hide();
                        break;
                    }
            }

            return false;
        }

        protected override void OnClosed(System.EventArgs e)
        {
            this.RemoveFilter();
            base.OnClosed(e);
        }

        protected override void OnLoad(System.EventArgs e)
        {
            this.AddFilter();
            base.OnLoad(e);
        }

        // OnVisibleChanged will be fired even if we never have to add the
        // message filter.
        //
        protected override void OnVisibleChanged(System.EventArgs e)
        {
            if (this.Visible)
                this.AddFilter();
            else if (this.filterAdded && this.IsHandleCreated)
            {
                this.BeginInvoke(new System.Windows.Forms.MethodInvoker(this.RemoveFilter));
            }

            base.OnVisibleChanged(e);
        }

        protected override void OnHandleDestroyed(System.EventArgs e)
        {
            this.RemoveFilter();
            base.OnHandleDestroyed(e);
        }

        protected override void OnHandleCreated(System.EventArgs e)
        {
            base.OnHandleCreated(e);

            this.AddFilter();
        }

        // abstract this for the V2.0 dependent code
        //
        protected virtual bool IsFullTrust
        {
			
            get
            {
                return false;
            }
        }

		
		#region DisplayShadow

        protected internal virtual bool DisplayShadow
        {
			
            get
            {
                return false;
            }
			
            set
            {
            }
        }
		#endregion // DisplayShadow
    }

    internal class ToolTipFormEx : ToolTipForm
    {
        // Only supported on Windows XP and higher.
        const int CS_DROPSHADOW = 0x20000;

        private bool displayShadow = false;

        public ToolTipFormEx( ToolTip toolTip, System.Windows.Forms.Control owningControl) : base( toolTip, owningControl )
        {
        }

        protected override void OnHandleCreated(System.EventArgs e)
        {
            base.OnHandleCreated(e);

            Infragistics.Win.NativeWindowMethods.MakeTopMost( this, true, false );
        }

        protected override bool IsFullTrust
        {
			
            get
            {
                return true;
            }
        }

        protected override System.Windows.Forms.CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;

                if (this.displayShadow)
                {
                    System.OperatingSystem os = System.Environment.OSVersion;

                    if (os.Platform == PlatformID.Win32NT)
                    {
                        if (os.Version.Major > 5 || (os.Version.Major == 5 && os.Version.Minor >= 1))
                            cp.ClassStyle |= CS_DROPSHADOW;
                    }
                }

                return cp;
            }
        }
		
		#region DisplayShadow

        protected internal override bool DisplayShadow
        {
			
            get
            {
                return this.displayShadow;
            }
			
            set
            {
                if (this.displayShadow == value)
                    return;

                this.displayShadow = value;

                if (this.IsHandleCreated)
                {
                    this.RecreateHandle();
                }
            }
        }
		#endregion // DisplayShadow

    }
}
