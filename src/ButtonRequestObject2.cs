/*
 * Subclass of the button request object that passes its arguments straight to the base
 * constructors. The icon-first constructor also writes the given image into the Icon stream as
 * PNG.
 */
using MSDataViewer.AddInViews;
using System;

using System.Drawing;
using System.Drawing.Imaging;


namespace Summary2AddIn
{
    class ButtonRequestObject2 : ButtonRequestObject
    {
        
        public ButtonRequestObject2(System.Guid buttonId, System.Drawing.Image icon, bool isChecked, bool showString, bool showIcon, string text, string category, bool visible)
            : base(buttonId, icon, isChecked, showString, showIcon, text, category, visible)
        {
            
        }

        public ButtonRequestObject2(Image icon, Guid buttonId, string name, string category, bool visible) : base(icon, buttonId, name, category, visible)
        {
            if (icon != null)
            {
                // Icon is emptied before the save so no bytes it already held are left after the
                // new PNG data.
                Icon.SetLength(0);
                icon.Save(Icon, ImageFormat.Png);
            }

        }
 
        
    }
}
