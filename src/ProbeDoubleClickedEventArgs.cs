using System;

namespace Summary2AddIn
{
    /// <summary>
    /// A probe row double-clicked in a summary window, with the cursor's screen position at the time.
    /// </summary>
    public class ProbeDoubleClickedEventArgs : EventArgs
    {
        public ProbeDoubleClickedEventArgs(Guid documentID, int probeID, int screenX, int screenY)
        {
            DocumentID = documentID;
            ProbeID = probeID;
            ScreenX = screenX;
            ScreenY = screenY;
        }

        public Guid DocumentID { get; private set; }
        public int ProbeID { get; private set; }
        public int ScreenX { get; private set; }
        public int ScreenY { get; private set; }
    }
}
