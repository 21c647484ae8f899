/*
 * Declares the managed entry points into the native library KMGisLib through platform invoke. They
 * cover maps, display conditions, layers, feature layers, geometries, data rows, styles, renders
 * and labels. Native objects cross the boundary as plain int handles: a create or get call returns
 * one, and later calls take it as their first argument. A map handle thus leads to its
 * display-condition and layer handles, and a feature layer leads to its geometry, data-row and
 * render handles. The class keeps no state and frees nothing itself, so handles live only as ints
 * in the callers and are released through the explicit DELETE entry points. Text travels in
 * StringBuilder buffers, and out values come back through ref parameters that the native side
 * writes into.
 */
using System.Runtime.InteropServices;
using System.Text;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;



namespace NorteZa.Carto
{
	/// <summary>
	/// Every member is a static extern binding, so callers use the class only through its static
	/// members. Each attribute names its EntryPoint explicitly, so renaming a C# method keeps the
	/// native symbol it binds. The attributes set no CharSet or calling convention, so the defaults
	/// apply: ANSI text for StringBuilder arguments and the platform's default convention.
	/// </summary>
	class VC
	{
		//map 
		[DllImport ("KMGisLib", EntryPoint = "KWG_MAP_CREATE")]
		public extern static int KWG_MAP_CREATE(System.Text.StringBuilder map_name);
		/// <summary>
		/// The handle passed here stays in the caller's variable after the call, because nothing in
		/// this class clears it.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_MAP_DELETE")]
		public extern static void KWG_MAP_DELETE(int map_ptr);

		/// <summary>
		/// This call loads into an existing map handle, so a map from KWG_MAP_CREATE has to exist
		/// first. The file name is marshaled from the StringBuilder as ANSI text, and the int
		/// result is handed back to the caller unchanged.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_MAP_FROMKMD")]
		public extern static int KWG_MAP_FROMKMD(int map_ptr,System.Text.StringBuilder kmd_file);
		/// <summary>
		/// Takes the same shape of arguments as KWG_MAP_FROMKMD: a map handle and a file name in a
		/// StringBuilder.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_MAP_SAVEKMD")]
		public extern static int KWG_MAP_SAVEKMD(int map_ptr,System.Text.StringBuilder kmd_file);

		/// <summary>
		/// No length argument is passed. The builder's Capacity therefore sets the size of the
		/// buffer the native side writes into, and the text is copied back into the builder after
		/// the call.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_MAP_GET_NAME")]
		public extern static void KWG_MAP_GET_NAME(int map_ptr,System.Text.StringBuilder map_name);
		/// <summary>
		/// Returns the display-condition handle for a map. That handle is the first argument of
		/// every KWG_DISPLAYCONDITION_ entry point below.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_MAP_GET_DISPLAYCONDITION")]
		public extern static int KWG_MAP_GET_DISPLAYCONDITION(int map_ptr);

		/// <summary>
		/// The layer handle is attached to the map. The REMOVE, MOVE and GET calls after this one
		/// address layers by index rather than by handle.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_MAP_ADD_LAYER")]
		public extern static int KWG_MAP_ADD_LAYER(int map_ptr,int layer_ptr);
		/// <summary>
		/// With default marshaling, the bool result arrives as a 4-byte Win32 BOOL, and any nonzero
		/// value reads as true.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_MAP_REMOVE_LAYER")]
		public extern static bool KWG_MAP_REMOVE_LAYER(int map_ptr,int layer_index);
		/// <summary>
		/// Both indexes refer to positions in the same map's layer list.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_MAP_MOVE_LAYER")]
		public extern static bool KWG_MAP_MOVE_LAYER(int map_ptr, int layer_oldindex, int layer_newindex);
		/// <summary>
		/// Takes an index and returns a layer handle. Pairs with KWG_MAP_GET_LAYERCOUNT to walk the
		/// map's layers.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_MAP_GET_LAYER")]
		public extern static int KWG_MAP_GET_LAYER(int map_ptr,int layer_index);
		/// <summary>
		/// Gives the count used to bound the indexes passed to the GET, REMOVE and MOVE layer
		/// calls.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_MAP_GET_LAYERCOUNT")]
		public extern static int KWG_MAP_GET_LAYERCOUNT(int map_ptr);

		//displaycondition 
		[DllImport ("KMGisLib", EntryPoint = "KWG_DISPLAYCONDITION_GET_FULLENVLOPE")]
		public extern static void KWG_DISPLAYCONDITION_GET_FULLENVLOPE(int displaycondition_ptr, ref double minx,ref double miny,ref double maxx,ref double maxy);

		/// <summary>
		/// The setter takes the four bounds by value, while the getters write through ref doubles.
		/// Because C# ref arguments must be definitely assigned, callers initialize four doubles,
		/// pass each by ref, and read them after the call.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_DISPLAYCONDITION_SET_ENVLOPE")]
		public extern static void KWG_DISPLAYCONDITION_SET_ENVLOPE(int displaycondition_ptr, double minx,double miny,double maxx,double maxy);
		/// <summary>
		/// Has the same four-ref shape as the FULLENVLOPE getter above. The native side writes
		/// through pointers to the caller's four variables.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_DISPLAYCONDITION_GET_ENVLOPE")]
		public extern static void KWG_DISPLAYCONDITION_GET_ENVLOPE(int displaycondition_ptr, ref double minx,ref double miny,ref double maxx,ref double maxy);

		/// <summary>
		/// The scale is set by value here. Its getter returns void and delivers the value through a
		/// ref double instead of a return value.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_DISPLAYCONDITION_SET_SCALE")]
		public extern static void KWG_DISPLAYCONDITION_SET_SCALE(int displaycondition_ptr, double scale);
		/// <summary>
		/// The value comes back only through the ref argument, so the caller's variable keeps its
		/// old value if nothing is written.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_DISPLAYCONDITION_GET_SCALE")]
		public extern static void KWG_DISPLAYCONDITION_GET_SCALE(int displaycondition_ptr, ref double scale);

		/// <summary>
		/// The center is read through two ref doubles and written through two by-value doubles.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_DISPLAYCONDITION_GET_CENTER")]
		public extern static void KWG_DISPLAYCONDITION_GET_CENTER(int displaycondition_ptr, ref double x, ref double y);
		/// <summary>
		/// Takes the x and y center by value.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_DISPLAYCONDITION_SET_CENTER")]
		public extern static void KWG_DISPLAYCONDITION_SET_CENTER(int displaycondition_ptr, double x, double y);

		/// <summary>
		/// The frame is set in whole ints. Width and height are then read back one at a time by the
		/// two getters below.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_DISPLAYCONDITION_SET_FRAME")]
		public extern static void KWG_DISPLAYCONDITION_SET_FRAME(int displaycondition_ptr, int width, int height);
		/// <summary>
		/// Returns as a plain int the width given to KWG_DISPLAYCONDITION_SET_FRAME.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_DISPLAYCONDITION_GET_FRAME_WIDTH")]
		public extern static int KWG_DISPLAYCONDITION_GET_FRAME_WIDTH(int displaycondition_ptr);
		/// <summary>
		/// Returns as a plain int the height given to KWG_DISPLAYCONDITION_SET_FRAME.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_DISPLAYCONDITION_GET_FRAME_HEIGHT")]
		public extern static int KWG_DISPLAYCONDITION_GET_FRAME_HEIGHT(int displaycondition_ptr);
		/// <summary>
		/// Unlike the int frame getters, this call returns both sizes as doubles through ref
		/// arguments in one call.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_DISPLAYCONDITION_GET_FRAME_METER")]
		public extern static void KWG_DISPLAYCONDITION_GET_FRAME_METER(int displaycondition_ptr, ref double width, ref double height);

		/// <summary>
		/// Sets both values in one call. They are read back separately as ints by the two getters
		/// that follow.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_DISPLAYCONDITION_SET_SMALLEST_PIXEL")]
		public extern static void KWG_DISPLAYCONDITION_SET_SMALLEST_PIXEL(int displaycondition_ptr, int width, int height);
		/// <summary>
		/// Returns the width half of the pair set by KWG_DISPLAYCONDITION_SET_SMALLEST_PIXEL.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_DISPLAYCONDITION_GET_SMALLEST_WIDTH_PIXEL")]
		public extern static int KWG_DISPLAYCONDITION_GET_SMALLEST_WIDTH_PIXEL(int displaycondition_ptr); 
		/// <summary>
		/// Returns the height half of the pair set by KWG_DISPLAYCONDITION_SET_SMALLEST_PIXEL.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_DISPLAYCONDITION_GET_SMALLEST_HEIGHT_PIXEL")]
		public extern static int KWG_DISPLAYCONDITION_GET_SMALLEST_HEIGHT_PIXEL(int displaycondition_ptr); 

		/// <summary>
		/// The box is supplied by the caller as four by-value doubles. The result is written only
		/// through the ref scale argument, not returned.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_DISPLAYCONDITION_MATH_SCALE")]
		public extern static void KWG_DISPLAYCONDITION_MATH_SCALE(int displaycondition_ptr, double minx, double miny, double max,double maxy, ref double scale); 

		/// <summary>
		/// Takes another native handle as an int, the projection, rather than a value.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_DISPLAYCONDITION_SET_PROJECTION")]
		public extern static void KWG_DISPLAYCONDITION_SET_PROJECTION(int displaycondition_ptr, int projection_ptr);
		/// <summary>
		/// Returns the projection as an int handle.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_DISPLAYCONDITION_GET_PROJECTION")]
		public extern static int KWG_DISPLAYCONDITION_GET_PROJECTION(int displaycondition_ptr); 

		/// <summary>
		/// Takes the coordinate system as an int handle, in the same way as the projection.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_DISPLAYCONDITION_SET_COORDINATESYSTEM")]
		public extern static void KWG_DISPLAYCONDITION_SET_COORDINATESYSTEM(int displaycondition_ptr, int coordinatesystem_ptr);
		/// <summary>
		/// Returns the coordinate system as an int handle.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_DISPLAYCONDITION_GET_COORDINATESYSTEM")]
		public extern static int KWG_DISPLAYCONDITION_GET_COORDINATESYSTEM(int displaycondition_ptr); 

		/// <summary>
		/// The angle crosses as an int, unlike the double coordinates used elsewhere.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_DISPLAYCONDITION_SET_ANGLE")]
		public extern static void KWG_DISPLAYCONDITION_SET_ANGLE(int displaycondition_ptr, int angle);
		/// <summary>
		/// Returns the angle as an int.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_DISPLAYCONDITION_GET_ANGLE")]
		public extern static int KWG_DISPLAYCONDITION_GET_ANGLE(int displaycondition_ptr); 

		/// <summary>
		/// The center is set by two doubles and read back through two ref doubles.
		/// KWG_DISPLAYCONDITION_CLEAR_ANGLECENTER below takes only the handle.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_DISPLAYCONDITION_SET_ANGLECENTER")]
		public extern static void KWG_DISPLAYCONDITION_SET_ANGLECENTER(int displaycondition_ptr, double x,double y);
		/// <summary>
		/// Writes the center's x and y through the two ref arguments.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_DISPLAYCONDITION_GET_ANGLECENTER")]
		public extern static void KWG_DISPLAYCONDITION_GET_ANGLECENTER(int displaycondition_ptr, ref double x, ref double y); 

		/// <summary>
		/// Takes nothing but the handle and returns nothing.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_DISPLAYCONDITION_CLEAR_ANGLECENTER")]
		public extern static void KWG_DISPLAYCONDITION_CLEAR_ANGLECENTER(int displaycondition_ptr);

		/// <summary>
		/// The color is passed as a single int.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_DISPLAYCONDITION_SET_SELECTION_COLOR")]
		public extern static void KWG_DISPLAYCONDITION_SET_SELECTION_COLOR(int displaycondition_ptr, int color); 
		/// <summary>
		/// Returns the color as a single int.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_DISPLAYCONDITION_GET_SELECTION_COLOR")]
		public extern static int KWG_DISPLAYCONDITION_GET_SELECTION_COLOR(int displaycondition_ptr); 

		/// <summary>
		/// The line width is an int.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_DISPLAYCONDITION_SET_SELECTION_LINE_WIDTH")]
		public extern static void KWG_DISPLAYCONDITION_SET_SELECTION_LINE_WIDTH(int displaycondition_ptr, int width); 
		/// <summary>
		/// Returns the line width as an int.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_DISPLAYCONDITION_GET_SELECTION_LINE_WIDTH")]
		public extern static int KWG_DISPLAYCONDITION_GET_SELECTION_LINE_WIDTH(int displaycondition_ptr);

		/// <summary>
		/// Takes a point as two by-value doubles and writes the result through two ref doubles. It
		/// also takes a projection handle and an anglelock flag, which is marshaled as a 4-byte
		/// BOOL.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_DISPLAYCONDITION_GET_DISPLAYPOINT")]
		public extern static void KWG_DISPLAYCONDITION_GET_DISPLAYPOINT(int displaycondition_ptr, double x1, double y1,ref double x2, ref double y2,int projection_ptr,bool anglelock); 
		/// <summary>
		/// Has the same argument shape as KWG_DISPLAYCONDITION_GET_DISPLAYPOINT: a point in by
		/// value, a point out by ref, a projection handle and an anglelock flag.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_DISPLAYCONDITION_GET_MAP_POINT")]
		public extern static void KWG_DISPLAYCONDITION_GET_MAP_POINT(int displaycondition_ptr, double x1, double y1,ref double x2, ref double y2,int projection_ptr,bool anglelock); 
		/// <summary>
		/// Takes int pixel coordinates and writes double coordinates through the refs. Its bool
		/// result arrives as a 4-byte BOOL.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_DISPLAYCONDITION_PIXEL_TO_MAP")]
		public extern static bool KWG_DISPLAYCONDITION_PIXEL_TO_MAP(int displaycondition_ptr, int x1, int y1,ref double x2, ref double y2); 
		/// <summary>
		/// Runs the other way from KWG_DISPLAYCONDITION_PIXEL_TO_MAP: double coordinates go in and
		/// int pixel coordinates come out through ref ints. A bool is returned.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_DISPLAYCONDITION_MAP_TO_PIXEL")]
		public extern static bool KWG_DISPLAYCONDITION_MAP_TO_PIXEL(int displaycondition_ptr, double x1, double y1,ref int x2, ref int y2); 

		/// <summary>
		/// All three label-dodge getters take only the display-condition handle and return a bool.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_DISPLAYCONDITION_GET_LABEL_DODGE")]
		public extern static bool KWG_DISPLAYCONDITION_GET_LABEL_DODGE(int displaycondition_ptr); 
		/// <summary>
		/// Returns a bool for the display-condition handle.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_DISPLAYCONDITION_GET_LABEL_OPENDODGE")]
		public extern static bool KWG_DISPLAYCONDITION_GET_LABEL_OPENDODGE(int displaycondition_ptr); 
		/// <summary>
		/// Returns a bool for the display-condition handle.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_DISPLAYCONDITION_GET_LABEL_CLOSEDODGE")]
		public extern static bool KWG_DISPLAYCONDITION_GET_LABEL_CLOSEDODGE(int displaycondition_ptr); 

		//layer 
		[DllImport ("KMGisLib", EntryPoint = "KWG_LAYER_DELETE")]
		public extern static void KWG_LAYER_DELETE(int layer_ptr);
		/// <summary>
		/// The return type is the LayerType enum, which is marshaled as its underlying integer. The
		/// enum's member values therefore have to match the codes the native side returns.
		/// KWG_FEATURELAYER_GET_TYPE returns a plain int instead.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_LAYER_GET_TYPE")]
		public extern static LayerType KWG_LAYER_GET_TYPE(int layer_ptr);
		/// <summary>
		/// The name is written into the caller's StringBuilder, whose Capacity sets the buffer
		/// size.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_LAYER_GET_NAME")]
		public extern static void KWG_LAYER_GET_NAME(int layer_ptr,System.Text.StringBuilder layer_name);
		/// <summary>
		/// The caption is written into the caller's buffer in the same way as the name.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_LAYER_GET_CAPTION")]
		public extern static void KWG_LAYER_GET_CAPTION(int layer_ptr,System.Text.StringBuilder layer_caption);
		/// <summary>
		/// The setter also takes a StringBuilder, which is marshaled as an in/out ANSI buffer
		/// holding the new caption.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_LAYER_SET_CAPTION")]
		public extern static void KWG_LAYER_SET_CAPTION(int layer_ptr,System.Text.StringBuilder layer_caption);

		/// <summary>
		/// Visibility crosses in both directions as a 4-byte BOOL.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_LAYER_SET_VISIBLE")]
		public extern static void KWG_LAYER_SET_VISIBLE(int layer_ptr,bool visible);
		/// <summary>
		/// Returns the visibility flag as a bool.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_LAYER_GET_VISIBLE")]
		public extern static bool KWG_LAYER_GET_VISIBLE(int layer_ptr);
		/// <summary>
		/// Each scale setter takes a double by value, and each getter writes through a ref double.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_LAYER_SET_MINSCALE")]
		public extern static void KWG_LAYER_SET_MINSCALE(int layer_ptr,double scale);
		/// <summary>
		/// The value comes back only through the ref argument.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_LAYER_GET_MINSCALE")]
		public extern static void KWG_LAYER_GET_MINSCALE(int layer_ptr,ref double scale);
		/// <summary>
		/// Takes the scale as a double by value.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_LAYER_SET_MAXSCALE")]
		public extern static void KWG_LAYER_SET_MAXSCALE(int layer_ptr,double scale);
		/// <summary>
		/// The value comes back only through the ref argument.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_LAYER_GET_MAXSCALE")]
		public extern static void KWG_LAYER_GET_MAXSCALE(int layer_ptr,ref double scale);
		/// <summary>
		/// Takes the flag as a 4-byte BOOL.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_LAYER_SET_LAYERAUTO")]
		public extern static void KWG_LAYER_SET_LAYERAUTO(int layer_ptr,bool b);
		/// <summary>
		/// Returns the flag as a bool.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_LAYER_GET_LAYERAUTO")]
		public extern static bool KWG_LAYER_GET_LAYERAUTO(int layer_ptr);

		/// <summary>
		/// Returns the handle of the map the layer belongs to, which reverses KWG_MAP_GET_LAYER.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_LAYER_GET_MAP")]
		public extern static int KWG_LAYER_GET_MAP(int layer_ptr);

		//featurelayer 
		[DllImport ("KMGisLib", EntryPoint = "KWG_FEATURELAYER_GET_TYPE")]
		public extern static int KWG_FEATURELAYER_GET_TYPE(int featurelayer_ptr);
		/// <summary>
		/// Returns an int code for the layer's geometry type.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_FEATURELAYER_GET_GEOMETRYTYPE")]
		public extern static int KWG_FEATURELAYER_GET_GEOMETRYTYPE(int featurelayer_ptr);
		/// <summary>
		/// The label index is an int in both directions.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_FEATURELAYER_GET_LABELINDEX")]
		public extern static int KWG_FEATURELAYER_GET_LABELINDEX(int featurelayer_ptr);
		/// <summary>
		/// Takes the new label index as an int.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_FEATURELAYER_SET_LABELINDEX")]
		public extern static void KWG_FEATURELAYER_SET_LABELINDEX(int featurelayer_ptr,int index);
		/// <summary>
		/// Returns a further native handle as an int.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_FEATURELAYER_GET_LABELCACHE")]
		public extern static int KWG_FEATURELAYER_GET_LABELCACHE(int featurelayer_ptr); 

		/// <summary>
		/// Field indexes (nfield) used by the TYPE, DECIMAL and NAME calls are bounded by this
		/// count.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_FEATURELAYER_GET_FIELD_COUNT")]
		public extern static int KWG_FEATURELAYER_GET_FIELD_COUNT(int featurelayer_ptr);
		/// <summary>
		/// Addresses the field by its nfield index.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_FEATURELAYER_GET_FIELD_TYPE")]
		public extern static int KWG_FEATURELAYER_GET_FIELD_TYPE(int featurelayer_ptr,int nfield);
		/// <summary>
		/// Addresses the field by its nfield index.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_FEATURELAYER_GET_FIELD_DECIMAL")]
		public extern static int KWG_FEATURELAYER_GET_FIELD_DECIMAL(int featurelayer_ptr,int nfield);
		/// <summary>
		/// Returns a bool and fills the caller's StringBuilder, whose Capacity must hold the
		/// longest field name expected.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_FEATURELAYER_GET_FIELD_NAME")]
		public extern static bool KWG_FEATURELAYER_GET_FIELD_NAME(int featurelayer_ptr, int nfield, System.Text.StringBuilder field_name);
		/// <summary>
		/// Returns a data-row handle for row nrow. Its cells are read through KWG_DATAROW_GET_CELL.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_FEATURELAYER_GET_DATAROW")]
		public extern static int KWG_FEATURELAYER_GET_DATAROW(int featurelayer_ptr, int nrow);
		/// <summary>
		/// Returns a new data-row handle, which can be filled with KWG_DATAROW_SET_CELL and passed
		/// to ADD_FEATURE or UPDATE_DATAROW.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_FEATURELAYER_NEW_DATAROW")]
		public extern static int KWG_FEATURELAYER_NEW_DATAROW(int featurelayer_ptr);

		/// <summary>
		/// Each edit call takes only the layer handle, apart from EDIT_STOP's save flag, and
		/// returns a 4-byte BOOL.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_FEATURELAYER_IS_EDIT")]
		public extern static bool KWG_FEATURELAYER_IS_EDIT(int featurelayer_ptr);
		/// <summary>
		/// Returns a 4-byte BOOL.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_FEATURELAYER_EDIT_BEGIN")]
		public extern static bool KWG_FEATURELAYER_EDIT_BEGIN(int featurelayer_ptr);
		/// <summary>
		/// Returns a 4-byte BOOL.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_FEATURELAYER_EDIT_SAVE")]
		public extern static bool KWG_FEATURELAYER_EDIT_SAVE(int featurelayer_ptr);
		/// <summary>
		/// The save flag lets one call both end the edit and say whether to keep it.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_FEATURELAYER_EDIT_STOP")]
		public extern static bool KWG_FEATURELAYER_EDIT_STOP(int featurelayer_ptr, bool save); 
		/// <summary>
		/// Takes only the layer handle and returns a bool.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_FEATURELAYER_COMPRESS")]
		public extern static bool KWG_FEATURELAYER_COMPRESS(int featurelayer_ptr);

		/// <summary>
		/// Combines a data-row handle and a geometry handle into one feature. The int result is
		/// returned to the caller as is.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_FEATURELAYER_ADD_FEATURE")]
		public extern static int KWG_FEATURELAYER_ADD_FEATURE(int featurelayer_ptr, int row_ptr, int geo_ptr);
		/// <summary>
		/// Takes an int n plus three by-value coordinates.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_FEATURELAYER_ADD_POINT")]
		public extern static bool KWG_FEATURELAYER_ADD_POINT(int featurelayer_ptr, int n, double x, double y, double z);
		/// <summary>
		/// Replaces row nrow with the contents of a data-row handle.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_FEATURELAYER_UPDATE_DATAROW")]
		public extern static bool KWG_FEATURELAYER_UPDATE_DATAROW(int featurelayer_ptr, int nrow, int row_ptr);
		/// <summary>
		/// Addresses the feature by index.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_FEATURELAYER_DELETE_FEATURE")]
		public extern static bool KWG_FEATURELAYER_DELETE_FEATURE(int featurelayer_ptr, int nfeature);

		/// <summary>
		/// Bounds the ngeometry index taken by the GET and UPDATE geometry calls.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_FEATURELAYER_GET_GEOMETRY_COUNT")]
		public extern static int KWG_FEATURELAYER_GET_GEOMETRY_COUNT(int featurelayer_ptr); 
		/// <summary>
		/// Returns a geometry handle for index ngeometry.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_FEATURELAYER_GET_GEOMETRY")]
		public extern static int KWG_FEATURELAYER_GET_GEOMETRY(int featurelayer_ptr, int ngeometry); 
		/// <summary>
		/// Takes a geometry handle to store at index ngeometry.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_FEATURELAYER_UPDATE_GEOMETRY")]
		public extern static bool KWG_FEATURELAYER_UPDATE_GEOMETRY(int featurelayer_ptr, int ngeometry, int geometry_ptr);

        /// <summary>
        /// Has the same four-ref shape as the display-condition envelope getters.
        /// </summary>
        [DllImport("KMGisLib", EntryPoint = "KWG_FEATURELAYER_GET_ENVLOPE")]
        public extern static void KWG_FEATURELAYER_GET_ENVLOPE(int featurelayer_ptr, ref double minx, ref double miny, ref double maxx, ref double maxy);

		/// <summary>
		/// Takes the projection as an int handle.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_FEATURELAYER_SET_PROJECTION")]
		public extern static void KWG_FEATURELAYER_SET_PROJECTION(int featurelayer_ptr,int projection_ptr);
		/// <summary>
		/// Returns the projection as an int handle.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_FEATURELAYER_GET_PROJECTION")]
		public extern static int KWG_FEATURELAYER_GET_PROJECTION(int featurelayer_ptr); 

		/// <summary>
		/// The marshaler passes the address of the referenced int. Passing ref to the first element
		/// of an int array therefore exposes that array's storage, which is pinned for the call
		/// because int is blittable. No separate capacity is passed, so the array has to be large
		/// enough for what the native side writes, and nIdCount can be read and written through its
		/// ref.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_FEATURELAYER_GET_GROUPIDLIST")]
		public extern static bool KWG_FEATURELAYER_GET_GROUPIDLIST (int featurelayer_ptr, int nField, ref int arr_nId, ref int nIdCount);


		/// <summary>
		/// The flag is marshaled as a 4-byte BOOL.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_FEATURELAYER_SET_ANGLELOCK")]
		public extern static void KWG_FEATURELAYER_SET_ANGLELOCK(int featurelayer_ptr, bool anglelock);
		/// <summary>
		/// Returns the flag as a bool.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_FEATURELAYER_GET_ANGLELOCK")]
		public extern static bool KWG_FEATURELAYER_GET_ANGLELOCK(int featurelayer_ptr);

		/// <summary>
		/// Takes a render handle from KWG_SIMPLERENDER_CREATE or KWG_GROUPRENDER_CREATE.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_FEATURELAYER_SET_RENDER")]
		public extern static void KWG_FEATURELAYER_SET_RENDER(int featurelayer_ptr,int render_ptr);
		/// <summary>
		/// Returns the render handle, whose kind KWG_RENDER_GET_TYPE reports.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_FEATURELAYER_GET_RENDER")]
		public extern static int KWG_FEATURELAYER_GET_RENDER(int featurelayer_ptr);

		/// <summary>
		/// The flag is marshaled as a 4-byte BOOL.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_FEATURELAYER_SET_SELECTABLE")]
		public extern static void KWG_FEATURELAYER_SET_SELECTABLE(int featurelayer_ptr,bool selectable);
		/// <summary>
		/// Returns the flag as a bool.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_FEATURELAYER_GET_SELECTABLE")]
		public extern static bool KWG_FEATURELAYER_GET_SELECTABLE(int featurelayer_ptr);

		/// <summary>
		/// Follows the layer scale pattern: the setter takes a double by value and the getter
		/// writes through a ref double.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_FEATURELAYER_SET_LABEL_MINSCALE")]
		public extern static void KWG_FEATURELAYER_SET_LABEL_MINSCALE(int featurelayer_ptr, double scale); 
		/// <summary>
		/// The value comes back only through the ref argument.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_FEATURELAYER_GET_LABEL_MINSCALE")]
		public extern static void KWG_FEATURELAYER_GET_LABEL_MINSCALE(int featurelayer_ptr, ref double scale); 
		/// <summary>
		/// Takes the scale as a double by value.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_FEATURELAYER_SET_LABEL_MAXSCALE")]
		public extern static void KWG_FEATURELAYER_SET_LABEL_MAXSCALE(int featurelayer_ptr, double scale);
		/// <summary>
		/// The value comes back only through the ref argument.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_FEATURELAYER_GET_LABEL_MAXSCALE")]
		public extern static void KWG_FEATURELAYER_GET_LABEL_MAXSCALE(int featurelayer_ptr, ref double scale); 

		/// <summary>
		/// Pass ref to the first element of an int array of ids, together with that array's length
		/// in count. The native side sees the array through that address.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_FEATURELAYER_SET_SELECTION")]
		public extern static void KWG_FEATURELAYER_SET_SELECTION(int featurelayer_ptr, ref int list_id, int count); 
		/// <summary>
		/// Returns the selection count as an int.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_FEATURELAYER_GET_SELECTION_COUNT")]
		public extern static int KWG_FEATURELAYER_GET_SELECTION_COUNT(int featurelayer_ptr); 

		/// <summary>
		/// Takes only a name and returns a handle. It needs no existing layer handle.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_KRASTER_OPEN")]
		public extern static int KWG_KRASTER_OPEN(System.Text.StringBuilder kraster_name); 

		/// <summary>
		/// The spatial index engine goes in and out as an int handle. KWG_SPATIAL_CREATE and
		/// KWG_SPATIAL_OPEN below each take a feature layer and return such an int.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_FEATURELAYER_SET_SPATIAL_INDEX_ENGINE")]
		public extern static void KWG_FEATURELAYER_SET_SPATIAL_INDEX_ENGINE(int featurelayer_ptr, int p_spatial_index_engine); 
		/// <summary>
		/// Returns the spatial index engine as an int handle.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_FEATURELAYER_GET_SPATIAL_INDEX_ENGINE")]
		public extern static int KWG_FEATURELAYER_GET_SPATIAL_INDEX_ENGINE(int featurelayer_ptr); 
		/// <summary>
		/// The driver is an int handle. KWG_KDI_OPEN below returns an int of this kind.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_FEATURELAYER_SET_DATA_INDEX_ENGINE")]
		public extern static void KWG_FEATURELAYER_SET_DATA_INDEX_ENGINE(int featurelayer_ptr, int p_drv);  
		/// <summary>
		/// Returns the data index engine as an int handle.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_FEATURELAYER_DATA_INDEX_ENGINE")]
		public extern static int KWG_FEATURELAYER_DATA_INDEX_ENGINE(int featurelayer_ptr); 

		/// <summary>
		/// Query text goes in as ANSI from the StringBuilder. Result ids are written through ref
		/// ids, usually the first element of a caller-sized int array, and count comes back through
		/// its ref.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_FEATURELAYER_SEARCHBYSQL")]
		public extern static bool KWG_FEATURELAYER_SEARCHBYSQL(int featurelayer_ptr,System.Text.StringBuilder psql,ref int ids,ref int count); 
		/// <summary>
		/// POINTD is passed by value, so it is marshaled according to that struct's own layout. The
		/// ids and count outputs work as in KWG_FEATURELAYER_SEARCHBYSQL.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_FEATURELAYER_SEARCHBYPOINT")]
		public extern static bool KWG_FEATURELAYER_SEARCHBYPOINT(int featurelayer_ptr, POINTD pt, double buffer, System.Text.StringBuilder psql, ref int ids, ref int count); 
		/// <summary>
		/// Here the points go as ref to the first POINTD of an array, with ptscount giving how many
		/// follow.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_FEATURELAYER_SEARCHBYPOLYGON")]
		public extern static bool KWG_FEATURELAYER_SEARCHBYPOLYGON(int featurelayer_ptr, ref POINTD pts, int ptscount, System.Text.StringBuilder psql, ref int ids, ref int count);

		//geometry 
		[DllImport ("KMGisLib", EntryPoint = "KWG_GEOMETRY_CREATE")]
		public extern static int KWG_GEOMETRY_CREATE(int geometry_type, int segment_count, ref int segment_pointcount);
		/// <summary>
		/// KWG_GEOMETRY_CREATE above takes a segment count and ref to the first element of a
		/// per-segment point-count array. For example, two segments of 3 and 5 points means
		/// segment_count 2 and a ref to the 3 in {3, 5}.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_GEOMETRY_DELETE")]
		public extern static void KWG_GEOMETRY_DELETE(int geometry_ptr);
		/// <summary>
		/// Takes only the geometry handle.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_GEOMETRY_CLEAR")]
		public extern static void KWG_GEOMETRY_CLEAR(int geometry_ptr);
		/// <summary>
		/// Returns an int geometry type code.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_GEOMETRY_GET_TYPE")]
		public extern static int KWG_GEOMETRY_GET_TYPE(int geometry_ptr);
		/// <summary>
		/// Each bound has its own getter writing one ref double, so a full box takes four calls.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_GEOMETRY_GET_MINX")]
		public extern static void KWG_GEOMETRY_GET_MINX(int geometry_ptr, ref double minx);
		/// <summary>
		/// Writes one bound through the ref double.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_GEOMETRY_GET_MINY")]
		public extern static void KWG_GEOMETRY_GET_MINY(int geometry_ptr, ref double miny);
		/// <summary>
		/// Writes one bound through the ref double.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_GEOMETRY_GET_MAXX")]
		public extern static void KWG_GEOMETRY_GET_MAXX(int geometry_ptr, ref double maxx);
		/// <summary>
		/// Writes one bound through the ref double.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_GEOMETRY_GET_MAXY")]
		public extern static void KWG_GEOMETRY_GET_MAXY(int geometry_ptr, ref double maxy);

		/// <summary>
		/// Returns the number of segments, which bounds the nsegment index used below.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_GEOMETRY_GET_SEGMENT_COUNT")]
		public extern static int KWG_GEOMETRY_GET_SEGMENT_COUNT(int geometry_ptr);
		/// <summary>
		/// Gives the total that bounds npoint for the single-index point calls.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_GEOMETRY_GET_POINT_COUNT")]
		public extern static int KWG_GEOMETRY_GET_POINT_COUNT(int geometry_ptr);
		/// <summary>
		/// Gives the count that bounds npoint within one segment for the SEGMENT_POINT calls.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_GEOMETRY_GET_SEGMENT_POINT_COUNT")]
		public extern static int KWG_GEOMETRY_GET_SEGMENT_POINT_COUNT(int geometry_ptr,int nsegment);

		/// <summary>
		/// The point getters address a point by one overall index, and each writes a single
		/// coordinate through a ref double.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_GEOMETRY_GET_POINTX")]
		public extern static void KWG_GEOMETRY_GET_POINTX(int geometry_ptr, int npoint,ref double x);
		/// <summary>
		/// Writes one coordinate through the ref double.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_GEOMETRY_GET_POINTY")]
		public extern static void KWG_GEOMETRY_GET_POINTY(int geometry_ptr, int npoint,ref double y);
		/// <summary>
		/// Writes one coordinate through the ref double.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_GEOMETRY_GET_POINTZ")]
		public extern static void KWG_GEOMETRY_GET_POINTZ(int geometry_ptr, int npoint,ref double z);

		/// <summary>
		/// These segment variants address a point by segment and position within it instead.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_GEOMETRY_GET_SEGMENT_POINTX")]
		public extern static void KWG_GEOMETRY_GET_SEGMENT_POINTX(int geometry_ptr, int nsegment, int npoint,ref double x);
		/// <summary>
		/// Addresses the point by segment and position within it.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_GEOMETRY_GET_SEGMENT_POINTY")]
		public extern static void KWG_GEOMETRY_GET_SEGMENT_POINTY(int geometry_ptr, int nsegment, int npoint,ref double y);
		/// <summary>
		/// Addresses the point by segment and position within it.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_GEOMETRY_GET_SEGMENT_POINTZ")]
		public extern static void KWG_GEOMETRY_GET_SEGMENT_POINTZ(int geometry_ptr, int nsegment, int npoint,ref double z);

		/// <summary>
		/// The setters write one coordinate each and report through a 4-byte BOOL.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_GEOMETRY_SET_POINTX")]
		public extern static bool KWG_GEOMETRY_SET_POINTX(int geometry_ptr, int npoint,double x);
		/// <summary>
		/// Writes one coordinate and returns a bool.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_GEOMETRY_SET_POINTY")]
		public extern static bool KWG_GEOMETRY_SET_POINTY(int geometry_ptr, int npoint, double y);
		/// <summary>
		/// Writes one coordinate and returns a bool.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_GEOMETRY_SET_POINTZ")]
		public extern static bool KWG_GEOMETRY_SET_POINTZ(int geometry_ptr, int npoint, double z);

		/// <summary>
		/// Addresses the point by segment and position and sets one coordinate.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_GEOMETRY_SET_SEGMENT_POINTX")]
		public extern static bool KWG_GEOMETRY_SET_SEGMENT_POINTX(int geometry_ptr, int nsegment,int npoint, double x);
		/// <summary>
		/// Addresses the point by segment and position and sets one coordinate.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_GEOMETRY_SET_SEGMENT_POINTY")]
		public extern static bool KWG_GEOMETRY_SET_SEGMENT_POINTY(int geometry_ptr, int nsegment, int npoint, double y);
		/// <summary>
		/// Addresses the point by segment and position and sets one coordinate.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_GEOMETRY_SET_SEGMENT_POINTZ")]
		public extern static bool KWG_GEOMETRY_SET_SEGMENT_POINTZ(int geometry_ptr, int nsegment, int npoint, double z);

		/// <summary>
		/// Takes only the geometry handle and returns nothing.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_GEOMETRY_MATH_BOUND")]
		public extern static void KWG_GEOMETRY_MATH_BOUND(int geometry_ptr);

		//datarow
		[DllImport ("KMGisLib", EntryPoint = "KWG_DATAROW_DELETE")]
		public extern static void KWG_DATAROW_DELETE(int datarow_ptr); 
		/// <summary>
		/// Takes only the row handle.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_DATAROW_CLEAR")]
		public extern static void KWG_DATAROW_CLEAR(int datarow_ptr);

		/// <summary>
		/// Cell text is written into the caller's StringBuilder for field nfield, whose Capacity
		/// sets the buffer size.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_DATAROW_GET_CELL")]
		public extern static bool KWG_DATAROW_GET_CELL(int datarow_ptr, int nfield, System.Text.StringBuilder cell_string);
		/// <summary>
		/// Cell text is passed as ANSI for field nfield.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_DATAROW_SET_CELL")]
		public extern static bool KWG_DATAROW_SET_CELL(int datarow_ptr,int nfield,System.Text.StringBuilder cell_string);

		//memorylayer,shapelayer,... 
		[DllImport ("KMGisLib", EntryPoint = "KWG_MEMORYLAYER_CREATE")]
		public extern static int KWG_MEMORYLAYER_CREATE(System.Text.StringBuilder name, System.Text.StringBuilder caption, int geometry_type,
		                                                int maxrecs,
		                                                System.Text.StringBuilder fld_names, System.Text.StringBuilder fld_types, ref int fld_lens, ref int fld_decs,
		                                                int fld_count);

		/// <summary>
		/// Takes a feature layer and a name and returns an int handle. KWG_SPATIAL_OPEN has the
		/// same shape.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_SPATIAL_CREATE")]
		public extern static int KWG_SPATIAL_CREATE(int featurelayer_ptr,System.Text.StringBuilder sie_name);
		/// <summary>
		/// Takes a feature layer and a name and returns an int handle.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_SPATIAL_OPEN")]
		public extern static int KWG_SPATIAL_OPEN(int featurelayer_ptr,System.Text.StringBuilder sie_name);

		/// <summary>
		/// Takes a file name, a driver type code and a flag that is marshaled as a 4-byte BOOL, and
		/// returns an int handle.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_KDI_OPEN")]
		public extern static int KWG_KDI_OPEN(System.Text.StringBuilder file_name, int drv_type, bool none_create);
		/// <summary>
		/// Creates a row from a layer handle, like KWG_FEATURELAYER_NEW_DATAROW.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_SHAPELAYER_CREATEROW")]
		public extern static int KWG_SHAPELAYER_CREATEROW(int shplayer_ptr);
		/// <summary>
		/// Creates a row from a layer handle, like KWG_FEATURELAYER_NEW_DATAROW.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_MEMLAYER_CREATEROW")]
		public extern static int KWG_MEMLAYER_CREATEROW(int memlayer_ptr);

		//style 
		[DllImport ("KMGisLib", EntryPoint = "KWG_STYLE_CREATE")]
		public extern static int KWG_STYLE_CREATE(); 
		/// <summary>
		/// Releases a handle from KWG_STYLE_CREATE.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_STYLE_DELETE")]
		public extern static void KWG_STYLE_DELETE(int style_ptr);
		/// <summary>
		/// A style holds line-style and point-style handles that are set and read as ints.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_STYLE_SET_LINESTYLE")]
		public extern static void KWG_STYLE_SET_LINESTYLE(int style_ptr,int linestyle_ptr);
		/// <summary>
		/// Returns the line-style handle as an int.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_STYLE_GET_LINESTYLE")]
		public extern static int KWG_STYLE_GET_LINESTYLE(int style_ptr);
		/// <summary>
		/// Takes the point-style handle as an int.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_STYLE_SET_POINTSTYLE")]
		public extern static void KWG_STYLE_SET_POINTSTYLE(int style_ptr,int pointstyle_ptr);
		/// <summary>
		/// Returns the point-style handle as an int.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_STYLE_GET_POINTSTYLE")]
		public extern static int KWG_STYLE_GET_POINTSTYLE(int style_ptr);

		/// <summary>
		/// These polygon-style calls take a handle named style_ptr, and the width and colors cross
		/// as plain ints.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_POLYGONSTYLE_SET_LINEWIDTH")]
		public extern static void KWG_POLYGONSTYLE_SET_LINEWIDTH(int style_ptr, int linewidth);
		/// <summary>
		/// Returns the line width as an int.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_POLYGONSTYLE_GET_LINEWIDTH")]
		public extern static int KWG_POLYGONSTYLE_GET_LINEWIDTH(int style_ptr);
		/// <summary>
		/// Takes the line color as an int.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_POLYGONSTYLE_SET_LINECOLOR")]
		public extern static void KWG_POLYGONSTYLE_SET_LINECOLOR(int style_ptr, int linecolor);
		/// <summary>
		/// Returns the line color as an int.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_POLYGONSTYLE_GET_LINECOLOR")]
		public extern static int KWG_POLYGONSTYLE_GET_LINECOLOR(int style_ptr);
		/// <summary>
		/// Takes the fill color as an int.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_POLYGONSTYLE_SET_FILLCOLOR")]
		public extern static void KWG_POLYGONSTYLE_SET_FILLCOLOR(int style_ptr, int fillcolor);
		/// <summary>
		/// Returns the fill color as an int.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_POLYGONSTYLE_GET_FILLCOLOR")]
		public extern static int KWG_POLYGONSTYLE_GET_FILLCOLOR(int style_ptr);

		//pointsymbol,linestyle,pointstyle 
		[DllImport ("KMGisLib", EntryPoint = "KWG_POINTSYMBOL_GET_TYPE")]
		public extern static int KWG_POINTSYMBOL_GET_TYPE(int pointsymbol_ptr);


		/// <summary>
		/// Takes no arguments and returns a new line-style handle. KWG_LINESTYLE_FROMSID builds one
		/// from an int sid instead.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_LINESTYLE_CREATE")]
		public extern static int KWG_LINESTYLE_CREATE(); 
		/// <summary>
		/// Returns a line-style handle built from the int sid.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_LINESTYLE_FROMSID")]
		public extern static int KWG_LINESTYLE_FROMSID(int sid); 
		/// <summary>
		/// Releases a line-style handle.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_LINESTYLE_DELETE")]
		public extern static void KWG_LINESTYLE_DELETE(int linestyle_ptr);
		/// <summary>
		/// The scale is set by value and read through a ref double.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_LINESTYLE_SET_SCALE")]
		public extern static void KWG_LINESTYLE_SET_SCALE(int linestyle_ptr, double scale);
		/// <summary>
		/// The value comes back only through the ref argument.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_LINESTYLE_GET_SCALE")]
		public extern static void KWG_LINESTYLE_GET_SCALE(int linestyle_ptr, ref double scale);
		/// <summary>
		/// Bounds the nsymbol index used by the SET and GET symbol calls.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_LINESTYLE_GET_SYMBOL_COUNT")]
		public extern static int KWG_LINESTYLE_GET_SYMBOL_COUNT(int linestyle_ptr);
		/// <summary>
		/// Appends a symbol handle.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_LINESTYLE_ADD_SYMBOL")]
		public extern static void KWG_LINESTYLE_ADD_SYMBOL(int linestyle_ptr, int symbol_ptr);  
		/// <summary>
		/// Replaces the symbol at index nsymbol.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_LINESTYLE_SET_SYMBOL")]
		public extern static bool KWG_LINESTYLE_SET_SYMBOL(int linestyle_ptr, int nsymbol, int symbol_ptr);
		/// <summary>
		/// Returns the symbol handle at index nsymbol.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_LINESTYLE_GET_SYMBOL")]
		public extern static int KWG_LINESTYLE_GET_SYMBOL(int linestyle_ptr, int nsymbol);
		/// <summary>
		/// Takes only the line-style handle, unlike KWG_POINTSTYLE_CLEAR_SYMBOL, which also takes
		/// an index.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_LINESTYLE_CLEAR_SYMBOL")]
		public extern static void KWG_LINESTYLE_CLEAR_SYMBOL(int linestyle_ptr); 

		/// <summary>
		/// The width and color of a line symbol are plain ints.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_LINESYMBOL_GET_WIDTH")]
		public extern static int KWG_LINESYMBOL_GET_WIDTH(int linesymbol_ptr);
		/// <summary>
		/// Takes the width as an int.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_LINESYMBOL_SET_WIDTH")]
		public extern static void KWG_LINESYMBOL_SET_WIDTH(int linesymbol_ptr,int width);
		/// <summary>
		/// Returns the color as an int.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_LINESYMBOL_GET_COLOR")]
		public extern static int KWG_LINESYMBOL_GET_COLOR(int linesymbol_ptr);
		/// <summary>
		/// Takes the color as an int.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_LINESYMBOL_SET_COLOR")]
		public extern static void KWG_LINESYMBOL_SET_COLOR(int linesymbol_ptr,int color);

		/// <summary>
		/// Takes no arguments and returns a point-style handle.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_POINTSTYLE_CREATE")]
		public extern static int KWG_POINTSTYLE_CREATE();
		/// <summary>
		/// Releases a point-style handle.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_POINTSTYLE_DELETE")]
		public extern static void KWG_POINTSTYLE_DELETE(int pointstyle_ptr);  
		/// <summary>
		/// Bounds the nsymbol index used by the SET, GET and CLEAR symbol calls.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_POINTSTYLE_GET_SYMBOL_COUNT")]
		public extern static int KWG_POINTSTYLE_GET_SYMBOL_COUNT(int pointstyle_ptr);
		/// <summary>
		/// Appends a symbol handle.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_POINTSTYLE_ADD_SYMBOL")]
		public extern static void KWG_POINTSTYLE_ADD_SYMBOL(int pointstyle_ptr, int symbol_ptr);
		/// <summary>
		/// Replaces the symbol at index nsymbol.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_POINTSTYLE_SET_SYMBOL")]
		public extern static bool KWG_POINTSTYLE_SET_SYMBOL(int pointstyle_ptr, int nsymbol, int symbol_ptr);
		/// <summary>
		/// Returns the symbol handle at index nsymbol.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_POINTSTYLE_GET_SYMBOL")]
		public extern static int KWG_POINTSTYLE_GET_SYMBOL(int pointstyle_ptr, int nsymbol);
		/// <summary>
		/// Takes an nsymbol argument, unlike the line-style clear.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_POINTSTYLE_CLEAR_SYMBOL")]
		public extern static void KWG_POINTSTYLE_CLEAR_SYMBOL(int pointstyle_ptr, int nsymbol);

		//render
		[DllImport ("KMGisLib", EntryPoint = "KWG_RENDER_GET_TYPE")]
		public extern static int KWG_RENDER_GET_TYPE(int render_ptr);
		/// <summary>
		/// Releases a render handle.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_RENDER_DELETE")]
		public extern static void KWG_RENDER_DELETE(int render_ptr); 

		/// <summary>
		/// Takes no arguments and returns a render that carries one style handle through
		/// KWG_SIMPLERENDER_GET_STYLE and KWG_SIMPLERENDER_SET_STYLE.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_SIMPLERENDER_CREATE")]
		public extern static int KWG_SIMPLERENDER_CREATE(); 
		/// <summary>
		/// Returns the render's style handle.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_SIMPLERENDER_GET_STYLE")]
		public extern static int KWG_SIMPLERENDER_GET_STYLE(int simplerender_ptr);
		/// <summary>
		/// Takes the style handle for the render.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_SIMPLERENDER_SET_STYLE")]
		public extern static void KWG_SIMPLERENDER_SET_STYLE(int simplerender_ptr, int style_ptr); 

		/// <summary>
		/// Takes a field index and returns a group-render handle.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_GROUPRENDER_CREATE")]
		public extern static int KWG_GROUPRENDER_CREATE(int nfiled);
		/// <summary>
		/// Returns the field index the render was created with.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_GROUPRENDER_GET_FIELD")]
		public extern static int KWG_GROUPRENDER_GET_FIELD(int grouprender_ptr);
		/// <summary>
		/// Bounds the nstyle index for the GET_STYLE, GET_VALUE and DELETE group-render calls.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_GROUPRENDER_GET_COUNT")]
		public extern static int KWG_GROUPRENDER_GET_COUNT(int grouprender_ptr);
		/// <summary>
		/// Pairs a value string, passed as ANSI text, with a style handle.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_GROUPRENDER_ADD")]
		public extern static void KWG_GROUPRENDER_ADD(int grouprender_ptr, System.Text.StringBuilder value, int style_ptr); 
		/// <summary>
		/// Removes an entry by its value string and returns a bool.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_GROUPRENDER_DELETE_STYLE")]
		public extern static bool KWG_GROUPRENDER_DELETE_STYLE(int grouprender_ptr, System.Text.StringBuilder value);
		/// <summary>
		/// Unlike the other DELETE entry points, this one takes an nstyle index besides the render
		/// handle.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_GROUPRENDER_DELETE")]
		public extern static void KWG_GROUPRENDER_DELETE(int grouprender_ptr, int nstyle); 
		/// <summary>
		/// Takes only the render handle and returns a style handle.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_GROUPRENDER_GET_STYLE_BASE")]
		public extern static int KWG_GROUPRENDER_GET_STYLE_BASE(int grouprender_ptr); 
		/// <summary>
		/// Returns the style handle at index nstyle.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_GROUPRENDER_GET_STYLE")]
		public extern static int KWG_GROUPRENDER_GET_STYLE(int grouprender_ptr, int nstyle); 
		/// <summary>
		/// Writes the value for index nstyle into the caller's buffer.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_GROUPRENDER_GET_VALUE")]
		public extern static bool KWG_GROUPRENDER_GET_VALUE(int grouprender_ptr, int nstyle, System.Text.StringBuilder value);
		/// <summary>
		/// Maps a value string to its int index, the reverse of KWG_GROUPRENDER_GET_VALUE.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_GROUPRENDER_GET_INDEX")]
		public extern static int KWG_GROUPRENDER_GET_INDEX(int grouprender_ptr, System.Text.StringBuilder value); 

		//label 
		[DllImport ("KMGisLib", EntryPoint = "KWG_LABEL_GET_FONTSIZE")]
		public extern static int KWG_LABEL_GET_FONTSIZE(int label_ptr);
		/// <summary>
		/// The font size is an int.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_LABEL_SET_FONTSIZE")]
		public extern static void KWG_LABEL_SET_FONTSIZE(int label_ptr,int fontsize);
		
		/// <summary>
		/// The flag crosses as a 4-byte BOOL in both directions.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_LABEL_GET_ALLOWSAME")]
		public extern static bool KWG_LABEL_GET_ALLOWSAME(int label_ptr);
		/// <summary>
		/// Takes the flag as a 4-byte BOOL.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_LABEL_SET_ALLOWSAME")]
		public extern static void KWG_LABEL_SET_ALLOWSAME(int label_ptr,bool allowsame);
		/// <summary>
		/// The arrangement type is an int code.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_LABEL_GET_ARRANGEMENTTYPE")]
		public extern static int KWG_LABEL_GET_ARRANGEMENTTYPE(int label_ptr);
		/// <summary>
		/// Takes the arrangement type as an int code.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_LABEL_SET_ARRANGEMENTTYPE")]
		public extern static void KWG_LABEL_SET_ARRANGEMENTTYPE(int label_ptr,int type);
		/// <summary>
		/// The level is an int.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_LABEL_GET_LEVEL")]
		public extern static int KWG_LABEL_GET_LEVEL(int label_ptr);
		/// <summary>
		/// Takes the level as an int.
		/// </summary>
		[DllImport ("KMGisLib", EntryPoint = "KWG_LABEL_SET_LEVEL")]
		public extern static void KWG_LABEL_SET_LEVEL(int label_ptr, int level);
	}
}
