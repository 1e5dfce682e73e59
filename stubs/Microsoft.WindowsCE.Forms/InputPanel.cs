// Stand-in for the Compact Framework's InputPanel, the device's soft input panel, for running
// under Mono: only the members MiniText uses, with the panel fixed at a Pocket PC keyboard's size.
using System;
using System.Drawing;

namespace Microsoft.WindowsCE.Forms
{
    public class InputPanel
    {
        bool _enabled;

        public event EventHandler EnabledChanged;

        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                {
                    return;
                }

                _enabled = value;
                if (EnabledChanged != null)
                {
                    EnabledChanged(this, EventArgs.Empty);
                }
            }
        }

        public Rectangle Bounds
        {
            get { return new Rectangle(0, 240, 240, 80); }
        }
    }
}
