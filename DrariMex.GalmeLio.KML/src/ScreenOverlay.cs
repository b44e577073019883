/*
 * An image fixed to the screen: the point of the image (OverlayXY) is pinned to the point of the
 * screen (ScreenXY), and SizeXY gives the image's size on screen.
 */
namespace DrariMex.GalmeLio.KML
{
    //------------------------------------------------------
    // class ScreenOverlay
    //------------------------------------------------------
    public class ScreenOverlay : Overlay
    {
        public ScreenOverlay() {}

        //------------------------------------------------------
        // Properties
        //------------------------------------------------------

        private OverlayXY m_overlayXY;

        public OverlayXY OverlayXY
        {
            get { return m_overlayXY; }
            set { m_overlayXY = value; }
        }

        //------------------------------------------------------

        private ScreenXY m_screenXY;

        public ScreenXY ScreenXY
        {
            get { return m_screenXY; }
            set { m_screenXY = value; }
        }

        //------------------------------------------------------

        private SizeXY m_sizeXY;

        public SizeXY SizeXY
        {
            get { return m_sizeXY; }
            set { m_sizeXY = value; }
        }
    }
}
