/*
 * Wraps a map referenced by the integer m_InPtr and exposes its layers, view extent, scale,
 * rotation, projection and coordinate conversions. Almost every member first fetches a
 * display-condition handle with KWG_MAP_GET_DISPLAYCONDITION and then reads or writes through it.
 * Nothing is cached on the C# side except the EnvelopeUpdate flag. Layer additions, removals and
 * moves, as well as KMD loads, raise LayerChanged. Ownership follows m_Used: when it is false the
 * finalizer or Destory deletes the map, and when it is true this wrapper only borrows it.
 */
using System;
using System.Text;
using System.Drawing;

using NorteZa.Base;
using NorteZa.Style;
using NorteZa.Geometry;
using NorteZa.CoordinateSystem;

namespace NorteZa.Carto
{
    public class Map : NorteZaPtrClass
    {
        /// <summary>
        /// Set to true by the Envelope, MapScale and CenterAt setters. Nothing in this class clears
        /// it, so a caller that reacts to view changes must reset it through EnvelopeUpdate.
        /// </summary>
        private bool _EnvelopeUpdate;
        /// <summary>
        /// Raised with a null sender and null arguments after layer changes. Both constructors
        /// attach the empty OnLayerChanged handler, so direct calls such as LayerChanged(null,
        /// null) have a subscriber and do not throw NullReferenceException.
        /// </summary>
        public event EventHandler LayerChanged;
       /// <summary>
       /// Wraps an existing map handle; passing Used as true makes the finalizer and Destory leave
       /// that map undeleted. _EnvelopeUpdate keeps its default of false here.
       /// </summary>
       internal Map(int InPtr, bool Used)
        {
            m_InPtr = InPtr;
            m_Used = Used;
            LayerChanged += new EventHandler(OnLayerChanged);
        }
        /// <summary>
        /// Creates a new map named MapName and owns it, so either the finalizer or Destory will
        /// delete it.
        /// </summary>
        public Map(string MapName)
        {
            m_InPtr = VC.KWG_MAP_CREATE(new StringBuilder(MapName));
            m_Used = false;
            _EnvelopeUpdate = false;
            LayerChanged += new EventHandler(OnLayerChanged);
        }
        /// <summary>
        /// Runs only when the wrapper is collected. It deletes the map only if this wrapper owns it
        /// and Destory has not already zeroed the pointer.
        /// </summary>
        ~Map()
        {
            if (!m_Used && m_InPtr != 0)
            {
                VC.KWG_MAP_DELETE(m_InPtr);
            }
        }
        /// <summary>
        /// Deletes the native map straight away when this wrapper owns it, as the finalizer
        /// does. It zeroes the pointer afterwards so the finalizer's nonzero check skips a
        /// second delete.
        /// </summary>
        public void Destory()
        {
            if (!m_Used && m_InPtr != 0)
            {
                VC.KWG_MAP_DELETE(m_InPtr);
                m_InPtr = 0;
            }
        }
        /// <summary>
        /// Does nothing; by being subscribed it keeps LayerChanged non-null for the direct
        /// invocations in this class.
        /// </summary>
        private void OnLayerChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Sets the frame size on the display condition; Width and Height read the two frame values
        /// back separately.
        /// </summary>
        public void SetFrameBound(int Width, int Height)
        {
            int Display = VC.KWG_MAP_GET_DISPLAYCONDITION(m_InPtr);
            VC.KWG_DISPLAYCONDITION_SET_FRAME(Display, Width, Height);
        }
        public int Width
        {
            get
            {
                int Display = VC.KWG_MAP_GET_DISPLAYCONDITION(m_InPtr);
                return VC.KWG_DISPLAYCONDITION_GET_FRAME_WIDTH(Display);
            }
        }
        public int Height
        {
            get
            {
                int Display = VC.KWG_MAP_GET_DISPLAYCONDITION(m_InPtr);
                return VC.KWG_DISPLAYCONDITION_GET_FRAME_HEIGHT(Display);
            }
        }
        /// <summary>
        /// WidthMeter and HeightMeter make the same call, KWG_DISPLAYCONDITION_GET_FRAME_METER,
        /// which fills two values. WidthMeter returns the first, Metern.
        /// </summary>
        public double WidthMeter
        {
            get
            {
                int Display = VC.KWG_MAP_GET_DISPLAYCONDITION(m_InPtr);
                // Both out targets start at zero because C# requires arguments passed by ref to be
                // definitely assigned first.
                double Metern = 0, Meterm = 0;
                VC.KWG_DISPLAYCONDITION_GET_FRAME_METER(Display, ref Metern, ref Meterm);
                return Metern;
            }
        }
        /// <summary>
        /// Same call as WidthMeter, but returns the second filled value, Meterm.
        /// </summary>
        public double HeightMeter
        {
            get
            {
                int Display = VC.KWG_MAP_GET_DISPLAYCONDITION(m_InPtr);
                double Metern = 0, Meterm = 0;
                VC.KWG_DISPLAYCONDITION_GET_FRAME_METER(Display, ref Metern, ref Meterm);
                return Meterm;
            }
        }
        /// <summary>
        /// Stores a minimum pixel size on the display condition; MinPixelWidth and MinPixelHeight
        /// read its two parts back one at a time.
        /// </summary>
        public void SetMinPixel(int width, int height)
        {
            int Display = VC.KWG_MAP_GET_DISPLAYCONDITION(m_InPtr);
            VC.KWG_DISPLAYCONDITION_SET_SMALLEST_PIXEL(Display, width, height);
        }
        public int MinPixelWidth
        {
            get
            {
                int Display = VC.KWG_MAP_GET_DISPLAYCONDITION(m_InPtr);
                return VC.KWG_DISPLAYCONDITION_GET_SMALLEST_WIDTH_PIXEL(Display);
            }

        }
        public int MinPixelHeight
        {
            get
            {
                int Display = VC.KWG_MAP_GET_DISPLAYCONDITION(m_InPtr);
                return VC.KWG_DISPLAYCONDITION_GET_SMALLEST_HEIGHT_PIXEL(Display);
            }

        }

        /// <summary>
        /// Map units per frame meter, computed as the envelope width divided by WidthMeter. For
        /// example, MinX 1000, MaxX 3000 and a WidthMeter of 0.2 give 2000 / 0.2 = 10000. A
        /// WidthMeter of zero gives infinity, or NaN when the envelope width is also zero; neither
        /// throws an exception.
        /// </summary>
        public double ScaleRuler
        {
            get
            {
                return (Envelope.MaxX - Envelope.MinX) / WidthMeter;
            }
        }
        /// <summary>
        /// Looks up the layer handle at Index and wraps it according to the layer type. Feature
        /// layers become a FeatureLayerClass over a FeatureClassClass, raster layers a
        /// KRasterLayerClass over a RasterClassClass, and any other type returns null. Every read
        /// builds new wrappers with Used true, so two reads of the same index never give the same
        /// object reference.
        /// </summary>
        public ILayer this[int Index]
        {
            get
            {
                int InPtr = VC.KWG_MAP_GET_LAYER(m_InPtr, Index);
                LayerType LType = VC.KWG_LAYER_GET_TYPE(InPtr);
                switch (LType)
                {
                    case LayerType.FeatureLayer:
                        return new FeatureLayerClass(new FeatureClassClass(InPtr, true));
                    case LayerType.KRasterLayer:
                        return new KRasterLayerClass(new RasterClassClass(InPtr, true));
                    default:
                        return null;
                }
            }
        }
        public string MapName
        {
            get
            {
                // Reads the name into a StringBuilder created with capacity 255.
                StringBuilder sb = new StringBuilder(255);
                VC.KWG_MAP_GET_NAME(m_InPtr, sb);
                return sb.ToString();
            }
        }
        /// <summary>
        /// Rotation kept as an int on the display condition; unlike the extent, scale and center
        /// setters, setting it leaves EnvelopeUpdate unchanged.
        /// </summary>
        public int MapAngle
        {
            get
            {
                int Display = VC.KWG_MAP_GET_DISPLAYCONDITION(m_InPtr);
                return VC.KWG_DISPLAYCONDITION_GET_ANGLE(Display);
            }
            set
            {
                int Display = VC.KWG_MAP_GET_DISPLAYCONDITION(m_InPtr);
                VC.KWG_DISPLAYCONDITION_SET_ANGLE(Display, value);
            }
        }
        /// <summary>
        /// Passes x and y to KWG_DISPLAYCONDITION_SET_ANGLECENTER; ClearMapAngleCenter undoes this
        /// through KWG_DISPLAYCONDITION_CLEAR_ANGLECENTER.
        /// </summary>
        public void SetMapAngleCenter(double x, double y)
        {
            int Display = VC.KWG_MAP_GET_DISPLAYCONDITION(m_InPtr);
            VC.KWG_DISPLAYCONDITION_SET_ANGLECENTER(Display, x, y);
        }
        public void ClearMapAngleCenter()
        {
            int Display = VC.KWG_MAP_GET_DISPLAYCONDITION(m_InPtr);
            VC.KWG_DISPLAYCONDITION_CLEAR_ANGLECENTER(Display);
        }
        public int LayerCount
        {
            get
            {
                // Queried afresh on every read, so the loops below that stop on LayerCount always
                // see the map's current count.
                return VC.KWG_MAP_GET_LAYERCOUNT(m_InPtr);
            }
        }
        /// <summary>
        /// Passes the layer's class handle to the map, and treats a result of zero or more as
        /// success. Only on success is Layer.Class.Used set and LayerChanged raised, so a failed
        /// add changes neither. A null Layer or a null Class throws NullReferenceException before
        /// anything is added.
        /// </summary>
        public void AddLayer(ILayer Layer)
        {
            if (VC.KWG_MAP_ADD_LAYER(m_InPtr, Layer.Class.InPtr) >= 0)
            {
                Layer.Class.Used = true;
                LayerChanged(null, null);
            }
        }
        /// <summary>
        /// Same lookup and type dispatch as the indexer: it returns a new wrapper with Used true,
        /// or null for any other layer type.
        /// </summary>
        public ILayer GetLayer(int Index)
        {
            int InPtr = VC.KWG_MAP_GET_LAYER(m_InPtr, Index);
            LayerType type = VC.KWG_LAYER_GET_TYPE(InPtr);
            StringBuilder LayerName = new StringBuilder(255);
            VC.KWG_LAYER_GET_NAME(InPtr, LayerName);
            LayerName = new StringBuilder(255);
            VC.KWG_LAYER_GET_CAPTION(InPtr, LayerName);
            ILayer Layer;
            switch (type)
            {
                case LayerType.FeatureLayer:
                    Layer = new FeatureLayerClass(new FeatureClassClass(InPtr, true));
                    return Layer;
                case LayerType.KRasterLayer:
                    Layer = new KRasterLayerClass(new RasterClassClass(InPtr, true));
                    return Layer;
                default:
                    return null;
            }
        }
        /// <summary>
        /// Removes by position, and LayerChanged is raised after every call.
        /// </summary>
        public void RemoveAtLayer(int Index)
        {
            VC.KWG_MAP_REMOVE_LAYER(m_InPtr, Index);
            LayerChanged(null, null);
        }
        /// <summary>
        /// Scans positions from zero and removes the first layer whose stored handle equals
        /// Layer.Class.InPtr. It returns right after the removal, because removing a layer shifts
        /// the later positions. When no handle matches, nothing is removed and no event is raised.
        /// </summary>
        public void RemoveAtLayer(ILayer Layer)
        {
            for (int index = 0; index < LayerCount; index++)
            {
                int InPtr = VC.KWG_MAP_GET_LAYER(m_InPtr, index);
                if (InPtr == Layer.Class.InPtr)
                {
                    VC.KWG_MAP_REMOVE_LAYER(m_InPtr, index);
                    LayerChanged(null, null);
                    return;
                }
            }
        }
        /// <summary>
        /// Moves by position, and LayerChanged is raised after every call.
        /// </summary>
        public void MoveAtLayer(int FromIndex, int ToIndex)
        {
            VC.KWG_MAP_MOVE_LAYER(m_InPtr, FromIndex, ToIndex);
            LayerChanged(null, null);
        }
        /// <summary>
        /// Finds the layer the same way RemoveAtLayer(ILayer) does and moves its first match to
        /// ToIndex. With no match it does nothing and raises no event.
        /// </summary>
        public void MoveAtLayer(ILayer Layer, int ToIndex)
        {
            for (int index = 0; index < LayerCount; index++)
            {
                int InPtr = VC.KWG_MAP_GET_LAYER(m_InPtr, index);
                if (InPtr == Layer.Class.InPtr)
                {
                    VC.KWG_MAP_MOVE_LAYER(m_InPtr, index, ToIndex);
                    LayerChanged(null, null);
                    return;
                }
            }
        }
        /// <summary>
        /// Returns a new EnvelopeClass filled from the current view extent. Changing that object
        /// does not change the map; the view changes only by assigning through the setter.
        /// </summary>
        public IEnvelope Envelope
        {
            get
            {
                double minx, miny, maxx, maxy;
                minx = 0; miny = 0; maxx = 0; maxy = 0;
                int Display = VC.KWG_MAP_GET_DISPLAYCONDITION(m_InPtr);
                VC.KWG_DISPLAYCONDITION_GET_ENVLOPE(Display, ref minx, ref miny, ref maxx, ref maxy);
                IEnvelope envelope = new EnvelopeClass();
                envelope.MinX = minx;
                envelope.MinY = miny;
                envelope.MaxX = maxx;
                envelope.MaxY = maxy;
                return envelope;
            }
            // Writes the four bounds to the display condition and then sets EnvelopeUpdate. The
            // value must not be null.
            set
            {
                int Display = VC.KWG_MAP_GET_DISPLAYCONDITION(m_InPtr);
                VC.KWG_DISPLAYCONDITION_SET_ENVLOPE(Display, value.MinX,value.MinY, value.MaxX, value.MaxY);
                EnvelopeUpdate = true;
            }
        }
        public bool EnvelopeUpdate
        {
            get
            {
                return _EnvelopeUpdate;
            }
            set
            {
                _EnvelopeUpdate = value;
            }
        }
        /// <summary>
        /// Passes only the X and Y of the two points to the static CoordinateSystemClass.Distance,
        /// so none of this map's state (scale, projection or coordinate system) enters the result.
        /// </summary>
        public double Distance(IPoint pt1, IPoint pt2)
        {
            return CoordinateSystemClass.Distance(pt1.X, pt1.Y, pt2.X, pt2.Y);
        }
        /// <summary>
        /// Read-only counterpart of Envelope, filled by KWG_DISPLAYCONDITION_GET_FULLENVLOPE. This
        /// class never writes it, and reading it does not touch EnvelopeUpdate.
        /// </summary>
        public IEnvelope FullEnvelope
        {
            get
            {
                double minx, miny, maxx, maxy;
                minx = 0; miny = 0; maxx = 0; maxy = 0;
                int Display = VC.KWG_MAP_GET_DISPLAYCONDITION(m_InPtr);
                VC.KWG_DISPLAYCONDITION_GET_FULLENVLOPE(Display, ref minx, ref miny, ref maxx, ref maxy);
                IEnvelope envelope = new EnvelopeClass();
                envelope.MinX = minx;
                envelope.MinY = miny;
                envelope.MaxX = maxx;
                envelope.MaxY = maxy;
                return envelope;
            }
        }
        /// <summary>
        /// Passes integer x and y to KWG_DISPLAYCONDITION_PIXEL_TO_MAP and returns the two doubles
        /// it fills as a new PointClass.
        /// </summary>
        public IPoint PointToMapPoint(int x, int y)
        {
            int Display = VC.KWG_MAP_GET_DISPLAYCONDITION(m_InPtr);
            IPoint Pt = new PointClass();
            double dx = 0, dy = 0;
            VC.KWG_DISPLAYCONDITION_PIXEL_TO_MAP(Display, x, y, ref dx, ref dy);
            Pt.X = dx;
            Pt.Y = dy;
            return Pt;
        }
        /// <summary>
        /// Goes the opposite way from PointToMapPoint; the filled values are ints, so the returned
        /// Point has whole coordinates.
        /// </summary>
        public Point MapToScreen(double x, double y)
        {
            int Display = VC.KWG_MAP_GET_DISPLAYCONDITION(m_InPtr);
            int ScreenX = 0, ScreenY = 0;
            VC.KWG_DISPLAYCONDITION_MAP_TO_PIXEL(Display, x, y, ref ScreenX, ref ScreenY);
            return new Point(ScreenX, ScreenY);
        }
        /// <summary>
        /// Converts each point in turn, so the result has the same length and order as pts. An
        /// empty array gives an empty result, and a null element throws NullReferenceException.
        /// </summary>
        public Point[] MapToScreen(IPoint[] pts)
        {
            Point[] ptsScreen = new Point[pts.Length];
            for (int i = 0; i < pts.Length; i++)
            {
                ptsScreen[i] = MapToScreen(pts[i].X, pts[i].Y);
            }
            return ptsScreen;
        }
        /// <summary>
        /// Fills a new POINTD through KWG_DISPLAYCONDITION_GET_DISPLAYPOINT, with fixed trailing
        /// arguments 0 and false. The input is a struct passed by value, so it is left unchanged.
        /// </summary>
        public POINTD MappingPoint(POINTD pt)
        {
            int Display = VC.KWG_MAP_GET_DISPLAYCONDITION(m_InPtr);
            POINTD Pt = new POINTD();
            VC.KWG_DISPLAYCONDITION_GET_DISPLAYPOINT(Display, pt.X, pt.Y, ref Pt.X, ref Pt.Y, 0, false);
            return Pt;
        }
        /// <summary>
        /// Counterpart of MappingPoint through KWG_DISPLAYCONDITION_GET_MAP_POINT, passing the same
        /// fixed trailing arguments.
        /// </summary>
        public POINTD UnMappingPoint(POINTD pt)
        {
            POINTD Pt = new POINTD();
            int Display = VC.KWG_MAP_GET_DISPLAYCONDITION(m_InPtr);
            VC.KWG_DISPLAYCONDITION_GET_MAP_POINT(Display, pt.X, pt.Y, ref Pt.X, ref Pt.Y, 0, false);
            return Pt;
        }
        public double MapScale
        {
            get
            {
                int Display = VC.KWG_MAP_GET_DISPLAYCONDITION(m_InPtr);
                double dv = 0;
                VC.KWG_DISPLAYCONDITION_GET_SCALE(Display, ref dv);
                return dv;
            }
            set
            {
                int Display = VC.KWG_MAP_GET_DISPLAYCONDITION(m_InPtr);
                VC.KWG_DISPLAYCONDITION_SET_SCALE(Display, value);
                EnvelopeUpdate = true;
            }
        }
        /// <summary>
        /// Each read returns a new PointClass; writing takes value.X and value.Y, then sets
        /// EnvelopeUpdate.
        /// </summary>
        public IPoint CenterAt
        {
            get
            {
                int Display = VC.KWG_MAP_GET_DISPLAYCONDITION(m_InPtr);
                double centerx = 0, centery = 0;
                VC.KWG_DISPLAYCONDITION_GET_CENTER(Display, ref centerx, ref centery);
                IPoint Pt = new PointClass();
                Pt.X = centerx;
                Pt.Y = centery;
                return Pt;
            }
            set
            {
                int Display = VC.KWG_MAP_GET_DISPLAYCONDITION(m_InPtr);
                VC.KWG_DISPLAYCONDITION_SET_CENTER(Display, value.X, value.Y);
                EnvelopeUpdate = true;
            }
        }
        /// <summary>
        /// Returns null when the display condition reports pointer 0. Otherwise it returns a new
        /// Projection_GaussClass over that pointer with Used true.
        /// </summary>
        public IProjection Pro
        {
            get
            {
                int Display = VC.KWG_MAP_GET_DISPLAYCONDITION(m_InPtr);
                int Pointer = VC.KWG_DISPLAYCONDITION_GET_PROJECTION(Display);
                if (Pointer == 0)
                {
                    return null;
                }
                IProjection Pro = new Projection_GaussClass(Pointer, true);
                return Pro;
            }
            // Passes value.InPtr on, so a null value throws NullReferenceException rather than
            // clearing the projection.
            set
            {
                int Display = VC.KWG_MAP_GET_DISPLAYCONDITION(m_InPtr);
                VC.KWG_DISPLAYCONDITION_SET_PROJECTION(Display, value.InPtr);
            }
        }
        /// <summary>
        /// The flag is read through one call but written through two.
        /// KWG_DISPLAYCONDITION_GET_LABEL_OPENDODGE handles true and
        /// KWG_DISPLAYCONDITION_GET_LABEL_CLOSEDODGE handles false.
        /// </summary>
        public bool LabelDodge
        {
            get
            {
                int Display = VC.KWG_MAP_GET_DISPLAYCONDITION(m_InPtr);
                return VC.KWG_DISPLAYCONDITION_GET_LABEL_DODGE(Display);
            }
            set
            {
                int Display = VC.KWG_MAP_GET_DISPLAYCONDITION(m_InPtr);
                if (value)
                {
                    VC.KWG_DISPLAYCONDITION_GET_LABEL_OPENDODGE(Display);
                }
                else
                {
                    VC.KWG_DISPLAYCONDITION_GET_LABEL_CLOSEDODGE(Display);
                }
            }
        }
        /// <summary>
        /// Follows the same pattern as Pro: pointer 0 gives null, otherwise a new
        /// CoordinateSystemClass with Used true. The setter needs a non-null value.
        /// </summary>
        public ICoordinateSystem CoordinateSystem
        {
            get
            {
                int Display = VC.KWG_MAP_GET_DISPLAYCONDITION(m_InPtr);
                int Pointer = VC.KWG_DISPLAYCONDITION_GET_COORDINATESYSTEM(Display);
                if (Pointer == 0)
                {
                    return null;
                }
                ICoordinateSystem CS = new CoordinateSystemClass(Pointer, true);
                return CS;
            }
            set
            {
                int Display = VC.KWG_MAP_GET_DISPLAYCONDITION(m_InPtr);
                VC.KWG_DISPLAYCONDITION_SET_COORDINATESYSTEM(Display, value.InPtr);
            }
        }


        /// <summary>
        /// Loads the map from a file and then raises LayerChanged; SaveKmd writes the file and
        /// raises nothing.
        /// </summary>
        public void FromKmd(string file)
        {
            VC.KWG_MAP_FROMKMD(m_InPtr, new StringBuilder(file));
            LayerChanged(null, null);
        }
        public void SaveKmd(string file)
        {
            VC.KWG_MAP_SAVEKMD(m_InPtr, new StringBuilder(file));
        }

      
    }
}
