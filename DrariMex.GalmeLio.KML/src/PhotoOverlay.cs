/*
 * Describes a photo overlay: an icon-based overlay with a rotation, a projection shape, an
 * optional position point and a view volume. Both constructors only pass through to Overlay.
 */
namespace DrariMex.GalmeLio.KML
{
    public enum PhotoOverlayShape
    {
        Rectangle,
        Cylinder,
        Sphere
    }

    public class PhotoOverlay : Overlay
    {
        private double m_rotation;
        private PhotoOverlayShape m_shape;
        private Point m_point;
        private ViewVolume m_viewVolume;

        [Kml(Name = "rotation", OmitValue = 0.0)]
        public double Rotation
        {
            get { return m_rotation; }
            set { m_rotation = value; }
        }

        /// <summary>
        /// Rectangle is both the OmitValue and the enum's zero value, so an unset shape matches it.
        /// </summary>
        [Kml(Name = "shape", OmitValue = PhotoOverlayShape.Rectangle)]
        public PhotoOverlayShape Shape
        {
            get { return m_shape; }
            set { m_shape = value; }
        }

        public Point Point
        {
            get { return m_point; }
            set { m_point = value; }
        }

        /// <summary>
        /// Marked required, yet neither constructor sets it, so it stays null until a caller
        /// assigns one.
        /// </summary>
        [Kml(IsRequired = true)]
        public ViewVolume ViewVolume
        {
            get { return m_viewVolume; }
            set { m_viewVolume = value; }
        }

        public PhotoOverlay()
        {
        }

        public PhotoOverlay(Icon icon)
            : base(icon)
        {
        }
    }

}
