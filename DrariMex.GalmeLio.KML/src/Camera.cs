/*
 * Models a camera viewpoint as six plain doubles plus an altitude mode. Position (longitude,
 * latitude, altitude) and rotation (heading, tilt, roll) are each kept as separate tagged fields.
 * The Location and Orientation properties are views that build or unpack those fields on demand,
 * and both are marked Write = false, so only the separate fields carry tags for output. Reading
 * either view returns a fresh object, so a caller has to assign it back to change the camera.
 */
namespace DrariMex.GalmeLio.KML
{
    //------------------------------------------------------
    // Camera
    //------------------------------------------------------
    public class Camera : AbstractView
    {
        //------------------------------------------------------

        private double m_longitude;
        private double m_latitude;
        private double m_altitude;

        // The Location element is defined in terms of three double
        // properties: Longitude, Latitude, and Altitude
        [Kml(Write = false, IsRequired = false)]
        public Location Location
        {
            get
            {
                // Builds a new Location on every read, mapping Longitude to X, Latitude to Y and
                // Altitude to Z; editing the returned object leaves the camera unchanged.
                return new Location(new Coordinates(Longitude, 
                                        Latitude, Altitude));
            }
            set
            {
                // Copies the three coordinates out of the given Location and keeps no reference to
                // it; a null Location throws NullReferenceException.
                Longitude = value.Coordinates.X;
                Latitude = value.Coordinates.Y;
                Altitude = value.Coordinates.Z;
            }
        }

        // Together the three Location elements make up the camera
        // position. 

        // longitude
        // The longitude of the point, in decimal degrees. 
        // Values range from -180 to 180. Note the order
        // of longitude, followed by latitude, and followed by altitude.
        [Kml(Name = "longitude", IsRequired = true)]
        public double Longitude
        {
            get
            {
                return m_longitude;
            }
            set
            {
                m_longitude = value;
            }
        }

        // latitude
        // The latitude of the point, in decimal degrees. 
        // Values range from -90 to 90. Note the order
        // of longitude, followed by latitude, and followed by altitude.
        [Kml(Name = "latitude", IsRequired = true)]
        public double Latitude
        {
            get
            {
                return m_latitude;
            }
            set
            {
                m_latitude = value;
            }
        }

        // altitude
        // The distance of the camera from the earth's surface, in meters.
        // Interpreted according to the altitude mode.
        [Kml(Name = "altitude", OmitValue = 0.0)]
        public double Altitude
        {
            // At 0.0 the altitude matches its OmitValue and is left out of the written output.
            get
            {
                return m_altitude;
            }
            set
            {
                m_altitude = value;
            }
        }

        //------------------------------------------------------

        private double m_heading;
        private double m_tilt;
        private double m_roll;

        // The Orientation element is defined in terms of three 
        // properties: double m_heading, double m_tilt, and double m_roll. 
        [Kml(Write = false, IsRequired = false)]
        public Orientation Orientation
        {
            get
            {
                // Like Location, this returns a new Orientation each time, so setting Heading on
                // the result does not rotate the camera; assign a whole Orientation instead.
                return new Orientation(Heading, Tilt, Roll);
            }
            set
            {
                // Copies the three angles one by one, with no range check or normalization; a null
                // Orientation throws NullReferenceException.
                Heading = value.Heading;
                Tilt = value.Tilt;
                Roll = value.Roll;
            }
        }

        // Heading
        // Measured in degrees clockwise from North. 
        // Default is 0.
        // This is based on the hierarchy of transformations in KML. 
        // See http://earth.google.com/kml/kml_tags_21.html#orientation.
        [Kml(Name = "heading", OmitValue = 0.0)]
        public double Heading
        {
            get
            {
                return m_heading;
            }
            set
            {
                m_heading = value;
            }
        }

        // Tilt
        // Indicates the direction in which the camera points, measured 
        // in degrees. Values range from 0 (indicating that the camera 
        // is pointing straight down) to 180 degrees (indicating that the 
        // camera is pointing straight up). Default is 0.
        // This is based on the hierarchy of transformations in KML. See
        // http://earth.google.com/kml/kml_tags_21.html#orientation.
        [Kml(Name = "tilt", OmitValue = 0.0)]
        public double Tilt
        {
            get
            {
                return m_tilt;
            }
            set
            {
                m_tilt = value;
            }
        }

        // Roll
        // Rotation, in degrees, of the camera around the line of 
        // sight. Values range from -180 to 180. Default is 0. 
        // This is based on the hierarchy of transformations in KML. 
        // See http://earth.google.com/kml/kml_tags_21.html#orientation.
        [Kml(Name = "roll", IsRequired = true)]
        public double Roll
        {
            // Unlike heading and tilt, roll has no OmitValue and is marked required, so it has no
            // value at which the omit rule drops it.
            get
            {
                return m_roll;
            }
            set
            {
                m_roll = value;
            }
        }

        //------------------------------------------------------

        private AltitudeMode m_altitudeMode;

        // altitudeMode
        // Specifies how the altitude for a Camera element is interpreted. 
        // Possible values are:
        // *   clampToGround   (default) Indicates to ignore an altitude 
        //                     specification (for example, in < Camera>) 
        //                     and place the object directly on the ground. 
        //                     Google Earth ignores any specified altitude.
        // *   absolute        Interprets the < altitude > value as 
        //                     the distance from sea level.
        // *   relativeToGround Interprets the < altitude > value as the
        //                     distance from the terrain in Google 
        //                     Earth.    
        [Kml(Name = "altitudeMode", OmitValue = AltitudeMode.ClampToGround)]
        public AltitudeMode AltitudeMode
        {
            // The field starts at the enum's default value, and the mode is written only when it
            // differs from ClampToGround.
            get
            {
                return m_altitudeMode;
            }
            set
            {
                m_altitudeMode = value;
            }
        }
    }
}
