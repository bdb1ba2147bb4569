namespace miriRexNET
{
    using System;
    using System.Runtime.InteropServices;
    using System.ComponentModel;
    using System.Windows.Forms;
    
    /// <summary>
    /// Graphical support class
    /// </summary>
    [Description(@"Graphical support class")]
    public class Graph : IDisposable
    {
        // Pointer to the underlying C++ object

        public unsafe miriRex.Graph *This = null;

        // Flag to release the memory in the delete destructor only for objects that have
        // been allocated by operator new, as opposed to those passed as arguments, that
        // are treated as persistant

        public bool Allocated = false;

        #region // Constructors

        /// <summary>Releases the underlying C++ object when owned</summary>
        [Description(@"Finalizer")]
        private unsafe void Destroy()
        {
            // Only objects created through operator new are owned, so only they are deleted here.
            // Wrappers built around a pointer passed in from elsewhere leave that object alive.
            if (Allocated == true)
            {
                Module1.delete(This);
            }
            // The pointer is cleared even when nothing was deleted, so this wrapper no longer
            // refers to the native object after disposal.
            This = null;
        }
        
        /// <summary>Basic constructor (safe code)</summary>
        [Description(@"Constructor")]
        public unsafe Graph()
        {
            // This wrapper created the native object, so Destroy must delete it.
            Allocated = true;
            // This allocates one native Graph object. The wrapper owns it until Dispose is called.
            This = (miriRex.Graph *)Module1.@new(1);
            // This keeps the wrapper reachable until the native allocation has finished and the
            // pointer has been stored.
            GC.KeepAlive(this);
        }
                    
        /// <summary>Initializing constructor (reserved)</summary>
        [Description(@"Initializing constructor (reserved)")]
        public unsafe Graph(miriRex.Graph *This)
        {
            // The pointer belongs to the caller. Disposing this wrapper only drops the reference
            // and never deletes the native object.
            Allocated = false;
            this.This = This;
        }
                    
        #endregion
        
        #region // Methods
        //# Public
        
        //# --> The graphics device to draw to; under Windows, assign a valid device context handle (HDC parameter)
        [Description(@"The graphics device to draw to; under Windows, assign a valid device context handle (HDC parameter)")]
        public static unsafe void UseGraphics(global::System.Drawing.Graphics DrawTo)
        {
            // GetHdc locks the Graphics object until ReleaseHdc is called, so every UseGraphics
            // must be followed by ReleaseGraphics on the same Graphics. The handle is kept in the
            // native DrawTo slot, pointer-sized.
            nint DrawTo_handle = DrawTo.GetHdc();
            *((nint *)Module1.DrawTo()) = DrawTo_handle;
        }
        /// <summary>
        /// This reads the handle back from the DrawTo slot rather than from the Graphics object. If
        /// DrawTo is reassigned between UseGraphics and this call, a different value is handed to
        /// ReleaseHdc.
        /// </summary>
        public static unsafe void ReleaseGraphics(global::System.Drawing.Graphics DrawTo)
        {
            nint DrawTo_handle;
            // The handle is read back from the DrawTo slot.
            DrawTo_handle = *((nint *)Module1.DrawTo());
            DrawTo.ReleaseHdc(DrawTo_handle);
        }
        
        #endregion
        
        #region // Properties
        
        /// <summary>
        /// This is a raw pointer to the native drawing-target slot. The setter copies the handle that
        /// the given pointer points at into that slot; it does not store the pointer itself.
        /// </summary>
        public static unsafe void **DrawTo
        {
            get
            {
                
                // The getter returns the slot's address, not the value held in it.
                return Module1.DrawTo();
            }
            set
            {
                
                *((nint *)Module1.DrawTo()) = *((nint *)value);
            }
        }
        
        //# --> Drawing zoom factor; 1 for true scale, < 1 for reduction, > 1 for magnification
        [Description(@"Drawing zoom factor; 1 for true scale, < 1 for reduction, > 1 for magnification")]
        public static double Zoom
        {
            set
            {
                
                // The value is forwarded unchanged to the native side. Per the description, 1 is
                // true scale, 0.5 draws at half size and 2 at double size.
                Module1.Zoom = value;
            }
            get
            {
                
                return Module1.Zoom;
            }
        }
        
        //# --> Resets shifting
        [Description(@"Resets shifting")]
        public static void Offset()
        {
            
            // With no arguments, this resets the shift that Offset(X, Y) set, so later drawing is
            // no longer displaced.
            Module1.Offset();
            
        }
        
        //# --> Shifts all subsequent drawing by the given vector
        [Description(@"Shifts all subsequent drawing by the given vector")]
        public static void Offset(int X, int Y)
        {
            
            // The shift affects every later drawing call until it is reset. For example, with
            // Offset(10, 5), a Dot at (0, 0) lands at (10, 5).
            Module1.Offset(X, Y);
            
        }
        
        //# --> Images drawing resolution, in dots per inch; 72 DPI by default
        [Description(@"Images drawing resolution, in dots per inch; 72 DPI by default")]
        public static double Resolution
        {
            set
            {
                
                // This is a global native setting and is not tied to any Graph instance.
                Module1.Resolution = value;
            }
            get
            {
                
                return Module1.Resolution;
            }
        }
        
        //# --> Height of characters, in pixels; the width is set proportionally
        [Description(@"Height of characters, in pixels; the width is set proportionally")]
        public static int TextSize
        {
            set
            {
                
                // Only the height is set. The native side derives the character width from it.
                Module1.TextSize = value;
            }
            get
            {
                
                return Module1.TextSize;
            }
        }
        
        //# --> Sets the way the Alpha plane of Rgba images is handled for display
        [Description(@"Sets the way the Alpha plane of Rgba images is handled for display")]
        public static AlphaModes AlphaRendering
        {
            set
            {
                
                // The managed and native enums are converted by casting, so their member values
                // must stay identical.
                Module1.AlphaRendering = (miriRex.AlphaModes)value;
            }
            get
            {
                
                return (AlphaModes)Module1.AlphaRendering;
            }
        }
        
        //# --> Set the property DrawTo to this value to use the application window as the drawing target
        [Description(@"Set the property DrawTo to this value to use the application window as the drawing target")]
        public static unsafe void *DrawToDefault
        {
            set
            {
                
                // Assigning this value to DrawTo sends drawing to the application window.
                Module1.DrawToDefault = value;
            }
            get
            {
                
                return Module1.DrawToDefault;
            }
        }
        
        //# --> Draw into the given image rather than a graphics device; this allows to inlay. After drawing, always invoke the ReleaseImage method
        [Description(@"Draw into the given image rather than a graphics device; this allows to inlay. After drawing, always invoke the ReleaseImage method")]
        public static unsafe void DrawToImage(Image Dst)
        {
            
            // This redirects all later drawing into the image's native pixels. ReleaseImage must
            // be called on the same image once drawing is finished.
            Module1.DrawToImage(Dst.This);
            
        }
        
        //# --> To be called after an image has been modified via DrawToImage
        [Description(@"To be called after an image has been modified via DrawToImage")]
        public static unsafe void ReleaseImage(Image Dst)
        {
            
            // This ends drawing into an image that was started by DrawToImage.
            Module1.ReleaseImage(Dst.This);
            
        }
        
        //# --> Sets the color of the dots or crosses markers for all subsequent drawing operations
        [Description(@"Sets the color of the dots or crosses markers for all subsequent drawing operations")]
        public static PredefinedColors DotColor
        {
            set
            {
                
                // Like all color settings, this is global state and applies to every later drawing
                // call on any thread that uses this module.
                Module1.DotColor = (miriRex.PredefinedColors)value;
            }
            get
            {
                
                return (PredefinedColors)Module1.DotColor;
            }
        }
        
        //# --> Sets the color of the lines or outlines for all subsequent drawing operations
        [Description(@"Sets the color of the lines or outlines for all subsequent drawing operations")]
        public static PredefinedColors LineColor
        {
            set
            {
                
                Module1.LineColor = (miriRex.PredefinedColors)value;
            }
            get
            {
                
                return (PredefinedColors)Module1.LineColor;
            }
        }
        
        //# --> Sets the color of the filling for subsequent drawing operations; the default is NoColor, no filling is made
        [Description(@"Sets the color of the filling for subsequent drawing operations; the default is NoColor, no filling is made")]
        public static PredefinedColors FillColor
        {
            set
            {
                
                // NoColor, the default, turns filling off. Any other color fills closed shapes as
                // well as the text background.
                Module1.FillColor = (miriRex.PredefinedColors)value;
            }
            get
            {
                
                return (PredefinedColors)Module1.FillColor;
            }
        }
        
        //# --> Color to use for the text annotations; the color of the text backgounrd is set via FillColor
        [Description(@"Color to use for the text annotations; the color of the text backgounrd is set via FillColor")]
        public static PredefinedColors TextColor
        {
            set
            {
                
                // The text background comes from FillColor, not from this property.
                Module1.TextColor = (miriRex.PredefinedColors)value;
            }
            get
            {
                
                return (PredefinedColors)Module1.TextColor;
            }
        }
        
        //# --> Thickness, in pixels
        [Description(@"Thickness, in pixels")]
        public static int LineThickness
        {
            set
            {
                
                Module1.LineThickness = value;
            }
            get
            {
                
                return Module1.LineThickness;
            }
        }
        
        //# --> Relative location of the origin point of the text, for alignment purposes
        [Description(@"Relative location of the origin point of the text, for alignment purposes")]
        public static void TextOrigin(int X, int Y)
        {
            
            // This sets the text alignment origin used by every later Text call.
            Module1.TextOrigin(X, Y);
            
        }
        
        //# --> Name of the current text font
        [Description(@"Name of the current text font")]
        public static unsafe String GetTextFont
        {
            get
            {
                
                // The native string is copied into a new managed String, so the result stays valid
                // after later native calls.
                return new String(Module1.GetTextFont());
            }
        }
        
        //# --> Some of the drawing functions force predefined colors by default using a color code (green=OK, red=NOK); setting the AutoColor flag to false disables this behavior
        [Description(@"Some of the drawing functions force predefined colors by default using a color code (green=OK, red=NOK); setting the AutoColor flag to false disables this behavior")]
        public static bool AutoColor
        {
            set
            {
                
                // With AutoColor left on, some drawing functions replace the chosen colors with
                // the green/red code.
                Module1.AutoColor = value;
            }
            get
            {
                
                return Module1.AutoColor;
            }
        }
        
        //# --> When true, as by default, zoomed out images a pre-filtered to avoid aliasing
        [Description(@"When true, as by default, zoomed out images a pre-filtered to avoid aliasing")]
        public static bool SmoothZoom
        {
            set
            {
                
                // This turns the anti-aliasing pre-filter on or off for zoomed-out images.
                Module1.SmoothZoom = value;
            }
            get
            {
                
                return Module1.SmoothZoom;
            }
        }
        
        #endregion
        
        #region // Methods
        
        //# --> Draws a single point or a small circle using integer coordinates, in the current DotColor
        [Description(@"Draws a single point or a small circle using integer coordinates, in the current DotColor")]
        public static void Dot(double X, double Y, int Size)
        {
            
            // The coordinates are doubles but are documented as integer positions. Size is passed
            // through unchanged.
            Module1.Dot(X, Y, Size);
            
        }
        
        //# --> Draws a small cross at the given point using integer coordinates, in the current DotColor
        [Description(@"Draws a small cross at the given point using integer coordinates, in the current DotColor")]
        public static void Cross(double X, double Y, int Size)
        {
            
            Module1.Cross(X, Y, Size);
            
        }
        
        //# --> Draws a straight line segment between two points using floating-point coordinates
        [Description(@"Draws a straight line segment between two points using floating-point coordinates")]
        public static void Line(double X0, double Y0, double X1, double Y1, int ArrowHeads)
        {
            
            // ArrowHeads is passed through unchanged to choose which ends get arrows.
            Module1.Line(X0, Y0, X1, Y1, ArrowHeads);
            
        }
        
        //# --> Draws an axis aligned rectangle using integer coordinates
        [Description(@"Draws an axis aligned rectangle using integer coordinates")]
        public static void Box(double X, double Y, double Width, double Height)
        {
            
            Module1.Box(X, Y, Width, Height);
            
        }
        
        //# --> Draws a rotated rectangle in the current LineColor, and fills with the current FillColor
        [Description(@"Draws a rotated rectangle in the current LineColor, and fills with the current FillColor")]
        public static void Rectangle(double Xc, double Yc, double Width, double Height, double Angle)
        {
            
            // Angle is interpreted in the current AngleUnit, since Status.AngleUnit converts
            // angles from that unit to radians.
            Module1.Rectangle(Xc, Yc, Width, Height, Angle);
            
        }
        
        //# --> Draws a circle of given center and radius in the current LineColor, and fills with the current FillColor
        [Description(@"Draws a circle of given center and radius in the current LineColor, and fills with the current FillColor")]
        public static void Circle(double Xc, double Yc, double Radius)
        {
            
            Module1.Circle(Xc, Yc, Radius);
            
        }
        
        //# --> Draws a circular arc of given center and radius, between two given angles
        [Description(@"Draws a circular arc of given center and radius, between two given angles")]
        public static void Arc(double Xc, double Yc, double Radius, double Angle0, double Angle1, [MarshalAs(UnmanagedType.U1)] bool Direct, int ArrowHeads)
        {
            
            // Direct is passed through unchanged to choose the sweep direction between Angle0 and
            // Angle1.
            Module1.Arc(Xc, Yc, Radius, Angle0, Angle1, Direct, ArrowHeads);
            
        }
        
        //# --> Draws an ellipse of arbitrary orientation in the current LineColor, and fills with the current FillColor
        [Description(@"Draws an ellipse of arbitrary orientation in the current LineColor, and fills with the current FillColor")]
        public static void Ellipse(double Xc, double Yc, double Width, double Height, double Angle)
        {
            
            Module1.Ellipse(Xc, Yc, Width, Height, Angle);
            
        }
        
        //# --> Draws an ellipse
        [Description(@"Draws an ellipse")]
        public static void EllipseArc(double Xc, double Yc, double Width, double Height, double Angle, double Angle0, double Angle1, [MarshalAs(UnmanagedType.U1)] bool Geometric, [MarshalAs(UnmanagedType.U1)] bool Direct, int ArrowHeads)
        {
            
            // Geometric and Direct are marshalled as one-byte booleans (U1) to match the native
            // bool size.
            Module1.EllipseArc(Xc, Yc, Width, Height, Angle, Angle0, Angle1, Geometric, Direct, ArrowHeads);
            
        }
        
        //# --> Draws an ASCII text string using integer coordinates
        [Description(@"Draws an ASCII text string using integer coordinates")]
        public static unsafe void Text(double X, double Y, string Label)
        {
            // The managed string is copied to unmanaged memory as null-terminated UTF-16, passed
            // to the native call, and freed straight afterwards. The native side must not keep the
            // pointer after Text returns.
            char *Label_unsafe;
            
            // This allocates unmanaged memory that the FreeHGlobal below releases.
            IntPtr Label_handle = Marshal.StringToHGlobalUni(Label);
            Label_unsafe = (char *)Label_handle.ToPointer();
            // The text is drawn at (X, Y) using the current TextColor, TextSize and TextOrigin.
            Module1.Text(X, Y, Label_unsafe);
            
            // The unmanaged copy is freed only after the native call has returned, because the
            // pointer is only valid until then.
            Marshal.FreeHGlobal((IntPtr)Label_unsafe);
        }
        /// <summary>
        /// This overload takes an already null-terminated 8-bit string owned by the caller. Nothing
        /// is copied or freed here.
        /// </summary>
        [Description(@"Draws an ASCII text string using integer coordinates")]
        public static unsafe void Text(double X, double Y, sbyte *Label)
        {
            
            Module1.Text(X, Y, Label);
            
        }
        
        //# --> Draws a dragging handle
        [Description(@"Draws a dragging handle")]
        public static void Handle(double X, double Y, [MarshalAs(UnmanagedType.U1)] bool Round, int Size)
        {
            
            // Round and Size are passed through unchanged to set the shape and size of the drawn
            // handle.
            Module1.Handle(X, Y, Round, Size);
            
        }
        
        //# --> Fill the current Window with a solid color to erase it
        [Description(@"Fill the current Window with a solid color to erase it")]
        public static void EraseWindow(PredefinedColors Color)
        {
            
            // The window is filled with the given color. The current FillColor is not used.
            Module1.EraseWindow((miriRex.PredefinedColors)Color);
            
        }
        
        //# --> Block until the graphics window is closed by the GUI
        [Description(@"Block until the graphics window is closed by the GUI")]
        public static void WaitClose()
        {
            
            // This call blocks the calling thread until the window is closed.
            Module1.WaitClose();
            
        }
        
        #endregion
        
        /// <summary>Translation of miriRexNET dragging handle to Forms cursor</summary>
        [Description(@"Translation of miriRexNET dragging handle to Forms cursor")]
        public static Cursor Cursor(DraggingHandles Handle)
        {
            // Each handle is mapped to the resize cursor along the axis it moves. Top and bottom
            // edges resize vertically, left and right edges horizontally.
            switch (Handle)
            {
                // The upper and bottom sides both resize vertically.
                case DraggingHandles.NHandle:
                case DraggingHandles.SHandle:
                    return Cursors.SizeNS;
                // The top left and bottom right corners lie on the same diagonal, so both use the NW-SE cursor.
                case DraggingHandles.NWHandle:
                    return Cursors.SizeNWSE;
                case DraggingHandles.WHandle:
                case DraggingHandles.EHandle:
                    return Cursors.SizeWE;
                // The bottom left and upper right corners lie on the other diagonal and use the NE-SW cursor.
                case DraggingHandles.SWHandle:
                    return Cursors.SizeNESW;
                case DraggingHandles.SEHandle:
                    return Cursors.SizeNWSE;
                case DraggingHandles.NEHandle:
                    return Cursors.SizeNESW;
                // The whole-object handle moves the whole region, so it gets the move cursor.
                case DraggingHandles.AllHandle:
                    return Cursors.SizeAll;
                default:
                    // Any other value, including no handle hit, gets the default arrow.
                    return Cursors.Default;
            }
        }
        
        /// <summary>Defines which method is used to clean up unmanaged resources</summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool User)
        {
            // Destroy runs whatever the User flag is, so both disposal paths free an owned object.
            Destroy();
        }
        
        /// <summary>Defines which method is used to clean up unmanaged resources</summary>
        public void Dispose()
        {
            // Dispose(true) releases the native object. SuppressFinalize then marks this wrapper
            // as already cleaned up.
            Dispose(true);
            GC.SuppressFinalize(this);
            // This keeps the wrapper reachable until disposal has fully finished.
            GC.KeepAlive(this);
        }
    }

    #region // Status

    /// <summary>The class that handles global features such as the error status, the drawing context, stopwatches...</summary>
    [Description(@"The class that handles global features such as the error status, the drawing context, stopwatches...")]
    public class Status : IDisposable
    {
        // Pointer to the underlying C++ object

        public unsafe miriRex.Status *This = null;

        // Flag to release the memory in the delete destructor only for objects that have
        // been allocated by operator new, as opposed to those passed as arguments, that
        // are treated as persistant

        public bool Allocated = false;

        #region // Constructors

        /// <summary>Releases the underlying C++ object when owned</summary>
        [Description(@"Finalizer")]
        private unsafe void Destroy()
        {
            // Status wrappers are only ever built around external pointers, so Allocated stays
            // false and no delete happens.
            if (Allocated == true)
            {
                Module1.delete(This);
            }
            // The pointer is cleared even when nothing was deleted.
            This = null;
        }

        /// <summary>Initializing constructor (reserved)</summary>
        [Description(@"Initializing constructor (reserved)")]
        public unsafe Status(miriRex.Status *This)
        {
            // The native Status object belongs to the caller and is never deleted by this wrapper.
            Allocated = false;
            this.This = This;
        }
                    
        #endregion
        
        #region // Properties
        
        //# Error management
        
        //# --> The error code of the last failing operation
        [Description(@"The error code of the last failing operation")]
        public static unsafe ErrorCodes Error
        {
            // The error code is read through a raw pointer to the native error slot, as an int
            // cast to ErrorCodes.
            get
            {
                
                // The managed and native ErrorCodes values must match because they are converted
                // by casting.
                return (ErrorCodes)(*((int *)Module1.GetError()));
            }
            // Writing here overwrites the native error slot directly. Assigning a "no error" code
            // clears the last failure.
            set
            {
                
                *((int *)Module1.GetError()) = (int)value;
            }
        }
        
        //# --> The verbose error message of the last failing operation
        [Description(@"The verbose error message of the last failing operation")]
        public static unsafe String AsciiError
        {
            get
            {
                
                // The native message is copied into a managed String at the moment of the call. It
                // reflects the last failure at that time.
                return new String(Module1.GetAsciiError());
            }
        }
        
        //# --> The verbose error message of the last failing operation
        [Description(@"The verbose error message of the last failing operation")]
        public static unsafe String UnicodeError
        {
            get
            {
                
                return new String(Module1.GetUnicodeError());
            }
        }
        
        //# --> Gives the name of the function where the last failure arose
        [Description(@"Gives the name of the function where the last failure arose")]
        public static unsafe String AsciiFunction
        {
            get
            {
                
                // This gives the function name that goes with the failure reported by Error.
                return new String(Module1.GetAsciiFunction());
            }
        }
        
        //# --> Gives the name of the function where the last failure arose
        [Description(@"Gives the name of the function where the last failure arose")]
        public static unsafe String UnicodeFunction
        {
            get
            {
                
                return new String(Module1.GetUnicodeFunction());
            }
        }
        
        //# -- Callbacks

        //# --> Set the ErrorCallback property as this value so that no automatic action is taken in case of an operation failure; OBSOLETE
        [Description(@"Set the ErrorCallback property as this value so that no automatic action is taken in case of an operation failure; OBSOLETE")]
        public static unsafe void *IgnoreError
        {
            get
            {
                
                // The callback selectors below are returned as opaque native pointers.
                return Module1.IgnoreError();
            }
        }
        
        //# --> Set the ErrorCallback property as this value so that an exception of type Status is thrown in case of an operation failure; OBSOLETE
        [Description(@"Set the ErrorCallback property as this value so that an exception of type Status is thrown in case of an operation failure; OBSOLETE")]
        public static unsafe void *ThrowError
        {
            get
            {
                
                return Module1.ThrowError();
            }
        }
        
        //# --> Set the ErrorCallback property as this value so that an error message appear in a message box in case of an operation failure; OBSOLETE
        [Description(@"Set the ErrorCallback property as this value so that an error message appear in a message box in case of an operation failure; OBSOLETE")]
        public static unsafe void *ShowError
        {
            get
            {
                
                return Module1.ShowError();
            }
        }
        
        //# --> Set the ErrorCallback property as this value so that an error message is displayed on the standard output (console) in case of an operation failure; OBSOLETE
        [Description(@"Set the ErrorCallback property as this value so that an error message is displayed on the standard output (console) in case of an operation failure; OBSOLETE")]
        public static unsafe void *PrintError
        {
            get
            {
                
                return Module1.PrintError();
            }
        }
        
        //# --> Set the ErrorCallback property as this value so that a debugger assertion is triggered in case of an operation failure; OBSOLETE
        [Description(@"Set the ErrorCallback property as this value so that a debugger assertion is triggered in case of an operation failure; OBSOLETE")]
        public static unsafe void *AssertError
        {
            get
            {
                
                return Module1.AssertError();
            }
        }
        
        //# --> Set the error condition behavior
        [Description(@"Set the error condition behavior")]
        public static void ErrorBehavior(PredefinedBehaviors Behavior)
        {
            
            // This selects one of the predefined error behaviors; the value is converted by
            // casting.
            Module1.ErrorBehavior((miriRex.PredefinedBehaviors)Behavior);
            
        }
        
        //# --> When an error condition is raised, this user-definable callback function is invoked
        [Description(@"When an error condition is raised, this user-definable callback function is invoked")]
        public static unsafe void *ErrorCallback
        {
            get
            {
                
                // This only reads the current callback pointer. No setter is exposed here.
                return Module1.ErrorCallback();
            }
        }
        
        //# --> Pointer to user-defined context data which is passed to the error handling function
        [Description(@"Pointer to user-defined context data which is passed to the error handling function")]
        public static unsafe void *ErrorContext
        {
            set
            {
                
                // The pointer is stored unchanged and later passed to the error callback. The
                // caller is responsible for keeping whatever it points at alive.
                Module1.ErrorContext = value;
            }
            get
            {
                
                return Module1.ErrorContext;
            }
        }
        //# --> Reserved for internal use
        [Description(@"Reserved for internal use")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool Raise(ErrorCodes Code, sbyte *Function)
        {
            
            // This returns the native result as a one-byte bool. The function name must be a
            // null-terminated 8-bit string.
            return Module1.Raise((miriRex.ErrorCodes)Code, Function);
            
        }
        
        //# Numerical controls
        
        //# --> A conversion factor applied to angles, from the desired unit to radians. The FromDegrees and FromRadians predefined factors are available
        [Description(@"A conversion factor applied to angles, from the desired unit to radians. The FromDegrees and FromRadians predefined factors are available")]
        public static double AngleUnit
        {
            set
            {
                
                // Angles passed into the library are multiplied by this factor to get radians. For
                // example, with FromDegrees, 90 * factor gives pi/2.
                Module1.AngleUnit = value;
            }
            get
            {
                
                return Module1.AngleUnit;
            }
        }
        
        //# --> Set the AngleUnit property to work with angles in degrees
        [Description(@"Set the AngleUnit property to work with angles in degrees")]
        public static double FromDegrees
        {
            get
            {
                
                // This returns the predefined degrees-to-radians factor, meant to be assigned to
                // AngleUnit.
                return Module1.FromDegrees();
            }
        }
        
        //# --> Set the AngleUnit property to work with angles in radians
        [Description(@"Set the AngleUnit property to work with angles in radians")]
        public static double FromRadians
        {
            get
            {
                
                return Module1.FromRadians();
            }
        }
        
        //# --> A reverse conversion factor applied to angles, from radians to the desired unit. The ToDegrees and ToRadians predefined factors are available
        [Description(@"A reverse conversion factor applied to angles, from radians to the desired unit. The ToDegrees and ToRadians predefined factors are available")]
        public static double UnitAngle
        {
            set
            {
                
                // Angles returned from the library are multiplied by this factor, going from
                // radians to the desired unit. It should be set to match AngleUnit.
                Module1.UnitAngle = value;
            }
            get
            {
                
                return Module1.UnitAngle;
            }
        }
        
        //# --> Conversion factor of radians to degrees
        [Description(@"Conversion factor of radians to degrees")]
        public static double ToDegrees
        {
            get
            {
                
                // This is the radians-to-degrees factor, meant to be assigned to UnitAngle.
                return Module1.ToDegrees();
            }
        }
        
        //# --> Conversion factor of radians to radians; reserved for interna use
        [Description(@"Conversion factor of radians to radians; reserved for interna use")]
        public static double ToRadians
        {
            get
            {
                
                return Module1.ToRadians();
            }
        }
        
        //# Running time utilities
        //# --> Start a stopwatch
        [Description(@"Start a stopwatch")]
        public static void StartWatch(int Index, [MarshalAs(UnmanagedType.U1)] bool Accumulate)
        {
            
            // Index picks one of several independent stopwatches. Accumulate is passed through
            // unchanged.
            Module1.StartWatch(Index, Accumulate);
            
        }
        
        //# --> Get the elapsed time of a stopwatch
        [Description(@"Get the elapsed time of a stopwatch")]
        public static int ReadWatch(int Index, [MarshalAs(UnmanagedType.U1)] bool Current)
        {
            
            // This reads the stopwatch with the same Index that was given to StartWatch. Current
            // is passed through unchanged.
            return Module1.ReadWatch(Index, Current);
            
        }
        
        //# --> Initiate a timeout sequence
        [Description(@"Initiate a timeout sequence")]
        public static void Timeout(int Index, int Delay)
        {
            
            // This starts the countdown for the given Index. Expired with the same Index checks
            // it.
            Module1.Timeout(Index, Delay);
            
        }
        
        //# --> Query to test expiry of a timeout delay
        [Description(@"Query to test expiry of a timeout delay")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool Expired(int Index)
        {
            
            // This returns true once the delay set by Timeout for this Index has elapsed.
            return Module1.Expired(Index);
            
        }
        
        //# --> Suspend the process for the given duration
        [Description(@"Suspend the process for the given duration")]
        public static void Wait(double Delay)
        {
            
            Module1.Wait(Delay);
            
        }
        
        //# Processor structure and control
        
        //# --> Vector instruction set supported by the machine
        [Description(@"Vector instruction set supported by the machine")]
        public static SIMDLevels SIMDLevel
        {
            set
            {
                
                // This overrides which vector instruction set the native side uses.
                Module1.SIMDLevel = (miriRex.SIMDLevels)value;
            }
            get
            {
                
                return (SIMDLevels)Module1.SIMDLevel;
            }
        }
        
        //# Text and image controll
        
        //# --> Return the code of the last key pressed
        [Description(@"Return the code of the last key pressed")]
        public static int Key([MarshalAs(UnmanagedType.U1)] bool Wait)
        {
            
            // With Wait true, the call blocks until a key is pressed.
            return Module1.Key(Wait);
            
        }
        //# --> The current version of the software (major.minor format), as an UNICODE character string
        [Description(@"The current version of the software (major.minor format), as an UNICODE character string")]
        public static unsafe String UnicodeVersion
        {
            get
            {
                
                return new String(Module1.GetUnicodeVersion());
            }
        }
        
        //# --> The current version of the software (major.minor format), as an ASCII character string
        [Description(@"The current version of the software (major.minor format), as an ASCII character string")]
        public static unsafe String AsciiVersion
        {
            get
            {
                
                return new String(Module1.GetAsciiVersion());
            }
        }
        
        //# Multi-threading control
        //# --> Forces the creation of thread-related resources; can be called once by each thread of the application
        [Description(@"Forces the creation of thread-related resources; can be called once by each thread of the application")]
        public static void AttachThread()
        {
            
            // This should be called once per thread, before that thread uses the library.
            Module1.AttachThread();
            
        }
        
        //# --> Forces the release of thread-related resources; should be called once by each thread of the application to avoid memory leaks at shutdown
        [Description(@"Forces the release of thread-related resources; should be called once by each thread of the application to avoid memory leaks at shutdown")]
        public static void ReleaseThread()
        {
            
            // Each thread that attached should call this before it exits, so its per-thread
            // resources are freed.
            Module1.ReleaseThread();
            
        }
        
        //# --> Enter a critical section for mutual exclusion to ensure thread-safe operation
        [Description(@"Enter a critical section for mutual exclusion to ensure thread-safe operation")]
        public static void EnterSection()
        {
            
            // Every EnterSection must be matched by a LeaveSection on the same thread, or other
            // threads stay blocked.
            Module1.EnterSection();
            
        }
        
        //# --> exits the critical section
        [Description(@" exits the critical section")]
        public static void LeaveSection()
        {
            
            Module1.LeaveSection();
            
        }
        
        //# Picture description
        
        //# --> Reserved for internal use
        [Description(@"Reserved for internal use")]
        public static bool Shallow
        {
            set
            {
                
                // This is a global native flag and is forwarded unchanged.
                Module1.Shallow = value;
            }
            get
            {
                
                return Module1.Shallow;
            }
        }
        
        //# --> Quality parameter used for saving images under the JPEG format, in range [0..100]; 85 by default
        [Description(@"Quality parameter used for saving images under the JPEG format, in range [0..100]; 85 by default")]
        public static int JpegQuality
        {
            set
            {
                
                // The value is forwarded unchanged. The documented range is 0 to 100, with 85 as
                // the default.
                Module1.JpegQuality = value;
            }
            get
            {
                
                return Module1.JpegQuality;
            }
        }
        
        //# --> Specifies how conversions from Rgb images to Gray are to be performed, using one of Value_HSV (default), Lightness_HLS or Luma_YUV
        [Description(@"Specifies how conversions from Rgb images to Gray are to be performed, using one of Value_HSV (default), Lightness_HLS or Luma_YUV")]
        public static ColorComponents RgbLumaDefault
        {
            set
            {
                
                // This affects every later Rgb-to-Gray conversion that does not name a component.
                Module1.RgbLumaDefault = (miriRex.ColorComponents)value;
            }
            get
            {
                
                return (ColorComponents)Module1.RgbLumaDefault;
            }
        }
        
        #endregion
        
        /// <summary>Defines which method is used to clean up unmanaged resources</summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool User)
        {
            // Dispose() always passes true, so Destroy runs only on the User == false path.
            if (!User)
                Destroy();
        }
        
        /// <summary>Defines which method is used to clean up unmanaged resources</summary>
        public void Dispose()
        {
            // With User true, the override above skips Destroy. The native Status object is left
            // as it is.
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
    #endregion

    #region // Quad

    /// <summary>A straight or curved rectangle that defines an area of interest, from which pixels can be resampled</summary>
    [Description(@"A straight or curved rectangle that defines an area of interest, from which pixels can be resampled")]
    public class Quad : IDisposable
    {
        // Pointer to the underlying C++ object

        public unsafe miriRex.Quad *This = null;

        // Flag to release the memory in the delete destructor only for objects that have
        // been allocated by operator new, as opposed to those passed as arguments, that
        // are treated as persistant

        public bool Allocated = false;

        #region // Constructors

        /// <summary>Releases the underlying C++ object when owned</summary>
        [Description(@"Finalizer")]
        private unsafe void Destroy()
        {
            // A Quad is deleted only when it owns its native object. Wrapped pointers are left to
            // their owner.
            if (Allocated == true)
            {
                Module1.delete(This);
            }
            // The pointer is cleared so the property getters below no longer refer to the native
            // object.
            This = null;
        }
        

        /// <summary>Initializing constructor (reserved)</summary>
        [Description(@"Initializing constructor (reserved)")]
        public unsafe Quad(miriRex.Quad *This)
        {
            // The native Quad is borrowed, and disposing this wrapper does not free it.
            Allocated = false;
            this.This = This;
        }
                    
        #endregion
        
        #region // Methods
        
        //# --> Locate the area of interest at a given origin point (upper-left corner), with a given size
        [Description(@"Locate the area of interest at a given origin point (upper-left corner), with a given size")]
        public unsafe void Set(int XLeft, int YTop, int Width, int Height)
        {
            
            // Integer upper-left corner and size give an axis-aligned region.
            Module1.Set(This, XLeft, YTop, Width, Height);
            
            // This keeps the wrapper reachable until the native call has returned and This is no
            // longer in use.
            GC.KeepAlive(this);
        }
        
        //# --> Locate the area of interest at a given origin point (upper-left corner)
        [Description(@"Locate the area of interest at a given origin point (upper-left corner)")]
        public unsafe void SetOrigin(double Xo, double Yo, double Width, double Height, double Angle, double Bend)
        {
            
            // The region is anchored at its upper-left corner. Angle uses the current AngleUnit,
            // and Bend gives the curvature.
            Module1.SetOrigin(This, Xo, Yo, Width, Height, Angle, Bend);
            
            GC.KeepAlive(this);
        }
        
        //# --> Locate the area of interest at a given middle point (meeting point of the medians)
        [Description(@"Locate the area of interest at a given middle point (meeting point of the medians)")]
        public unsafe void SetMiddle(double Xm, double Ym, double Width, double Height, double Angle, double Bend)
        {
            
            // The region is placed by the point where its medians meet, instead of by its corner.
            Module1.SetMiddle(This, Xm, Ym, Width, Height, Angle, Bend);
            
            GC.KeepAlive(this);
        }
        
        //# --> Locate the area of interest at a given center point (curvature center - pertains to curved zones only)
        [Description(@"Locate the area of interest at a given center point (curvature center - pertains to curved zones only)")]
        public unsafe void SetCenter(double Xc, double Yc, double Radius, double Angle)
        {
            
            // This overload builds a circular arc region from a center, a radius and an angle.
            Module1.SetCenter(This, Xc, Yc, Radius, Angle);
            
            GC.KeepAlive(this);
        }
        //# For circular arcs
        
        //# --> Locate the area of interest at a given center point (curvature center - pertains to curved zones only)
        [Description(@"Locate the area of interest at a given center point (curvature center - pertains to curved zones only)")]
        public unsafe void SetCenter(double Xc, double Yc, double Width, double Height, double Angle, double Bend)
        {
            
            // This overload uses the curvature center for an elliptical region.
            Module1.SetCenter(This, Xc, Yc, Width, Height, Angle, Bend);
            
            GC.KeepAlive(this);
        }
        //# For ellipses
        
        //# --> Locate the area of interest at a given center point (curvature center - pertains to curved zones only)
        [Description(@"Locate the area of interest at a given center point (curvature center - pertains to curved zones only)")]
        public unsafe void SetWedge(double Xc, double Yc, double InnerRadius, double OuterRadius, double BegAngle, double EndAngle)
        {
            
            // This builds a wedge between two radii around a center, spanning from BegAngle to
            // EndAngle.
            Module1.SetWedge(This, Xc, Yc, InnerRadius, OuterRadius, BegAngle, EndAngle);
            
            GC.KeepAlive(this);
        }
        //# For spiral-like regions (wedges)
        
        //# --> Resample the inside of the area of interest, giving a new image
        [Description(@"Resample the inside of the area of interest, giving a new image")]
        public unsafe void Sample(Image Src, Image Dst, [MarshalAs(UnmanagedType.U1)] bool Interpolate)
        {
            
            // This resamples the region of Src into Dst. Interpolate is passed through unchanged.
            Module1.Sample(This, Src.This, Dst.This, Interpolate);
            
            GC.KeepAlive(this);
        }
        
        //# --> Draw the outline of the area of interest, possibly decorated with handles and anchors
        [Description(@"Draw the outline of the area of interest, possibly decorated with handles and anchors")]
        public unsafe void Draw([MarshalAs(UnmanagedType.U1)] bool Anchors, [MarshalAs(UnmanagedType.U1)] bool Handles)
        {
            
            // Anchors and Handles pick the decorations drawn with the outline, using the current
            // drawing state.
            Module1.Draw(This, Anchors, Handles);
            
            GC.KeepAlive(this);
        }
        
        //# --> Checks if the cursor is placed over a dragging handle or anchor
        [Description(@"Checks if the cursor is placed over a dragging handle or anchor")]
        public unsafe DraggingHandles HitHandle(double XCursor, double YCursor, [MarshalAs(UnmanagedType.U1)] bool Anchors)
        {
            
            // The hit handle is also recorded in the static Handle property, which is shared by
            // all Quads. Drag then acts on that recorded handle.
            miriRex.DraggingHandles Result = Module1.HitHandle(This, XCursor, YCursor, Anchors);
            
            GC.KeepAlive(this);
            // The native enum is cast to the managed DraggingHandles, so the values of the two
            // enums must match.
            return (DraggingHandles)Result;
        }
        
        //# --> Move or resize the area of interest by pulling the last handle or anchor that was hit; the limits of the passed image cannot be crossed
        [Description(@"Move or resize the area of interest by pulling the last handle or anchor that was hit; the limits of the passed image cannot be crossed")]
        public unsafe void Drag(double XCursor, double YCursor, Image Src)
        {
            
            // This moves or resizes the region using the last handle recorded by HitHandle. It
            // stays within the bounds of Src.
            Module1.Drag(This, XCursor, YCursor, Src.This);
            
            GC.KeepAlive(this);
        }
        
        //# --> Move or resize the area of interest by pulling the last handle or anchor that was hit
        [Description(@"Move or resize the area of interest by pulling the last handle or anchor that was hit")]
        public unsafe void Drag(double XCursor, double YCursor, int Width, int Height)
        {
            
            // This is the same as the image overload, but bounded by an explicit Width and Height.
            Module1.Drag(This, XCursor, YCursor, Width, Height);
            
            GC.KeepAlive(this);
        }
        
        #endregion
        
        #region // Properties
        
        //# --> Abscissa of the origin or center point of the area of interest
        [Description(@"Abscissa of the origin or center point of the area of interest")]
        public unsafe double X
        {
            // The native Quad layout is read directly: six doubles at byte offsets 0, 8, 16, 24,
            // 32 and 40, then a flag byte at 48. These offsets must match the native struct
            // exactly.
            get
            {
                
                // X is the first double, at offset 0.
                return (*((double *)This));
            }
        }
        
        //# --> Ordinate of the origin or center point of the area of interest
        [Description(@"Ordinate of the origin or center point of the area of interest")]
        public unsafe double Y
        {
            get
            {
                
                // Y is the second double, at byte offset 8.
                return (*((double *)((byte *)This + 8)));
            }
        }
        
        //# --> Width or radius of the area of interest, in pixels (straight or curved); for a curved zone, the middle arc is used
        [Description(@"Width or radius of the area of interest, in pixels (straight or curved); for a curved zone, the middle arc is used")]
        public unsafe double W
        {
            get
            {
                
                // W is at offset 16. For a curved region it holds the middle arc's length or
                // radius.
                return (*((double *)((byte *)This + 16)));
            }
        }
        
        //# --> Height of the area of interest, in pixels
        [Description(@"Height of the area of interest, in pixels")]
        public unsafe double H
        {
            get
            {
                
                // H is at offset 24.
                return (*((double *)((byte *)This + 24)));
            }
        }
        
        //# --> Direction angle of the top side of the area of interest, in radians, between 0 and one turn
        [Description(@"Direction angle of the top side of the area of interest, in radians, between 0 and one turn")]
        public unsafe double A
        {
            get
            {
                
                // A is at offset 32, in radians, whatever AngleUnit is set to.
                return (*((double *)((byte *)This + 32)));
            }
        }
        
        //# --> Bending angle the area of interest, in radians, between one negative turn and one positive turn
        [Description(@"Bending angle the area of interest, in radians, between one negative turn and one positive turn")]
        public unsafe double B
        {
            get
            {
                
                // B is at offset 40, in radians, ranging from minus one turn to plus one turn.
                return (*((double *)((byte *)This + 40)));
            }
        }
        
        //# --> When true, the area of interest is straight and has horizontal and vertical sides
        [Description(@"When true, the area of interest is straight and has horizontal and vertical sides")]
        public unsafe bool Aligned
        {
            set
            {
                // The six flags share the byte at offset 48: bit 0 is Aligned, 1 Thin, 2 Curved, 3
                // FullCircle, 4 FullRadius and 5 Middle.
                bool value_bitfield = value;
                // A one-bit field, so the mask is 1, shifted to this flag's bit.
                const int nmask = (1 << 1) - 1;
                const int offset = 0;
                const sbyte cmask = (sbyte)(nmask << offset);
                {
                    // This is a read-modify-write that clears only this bit and then sets it from
                    // the value. For example, byte 0b101 with Aligned set false becomes 0b100, and
                    // the other flags are kept.
                    miriRex.Quad *Flags = (miriRex.Quad *)((byte *)This + 48);
                    *((sbyte *) Flags) = (sbyte)((*((byte *)Flags) & ~cmask) | ((((value_bitfield ? 1 : 0) << offset) & cmask)));
                }
            }
            get
            {
                
                // Bit 0 of the flag byte is tested.
                return ((*((byte *)((byte *)This + 48))) & ((1 << 1) - 1)) != 0;
            }
        }
        
        //# --> When true, the area of interest degenerates to a line segment/circular arc, by having a zero height
        [Description(@"When true, the area of interest degenerates to a line segment/circular arc, by having a zero height")]
        public unsafe bool Thin
        {
            set
            {
                bool value_bitfield = value;
                const int nmask = (1 << 1) - 1;
                // Thin uses bit 1. Setting it on byte 0b101 gives 0b111.
                const int offset = 1;
                const sbyte cmask = (sbyte)(nmask << offset);
                {
                    miriRex.Quad *Flags = (miriRex.Quad *)((byte *)This + 48);
                    *((sbyte *) Flags) = (sbyte)((*((byte *)Flags) & ~cmask) | ((((value_bitfield ? 1 : 0) << offset) & cmask)));
                }
            }
            get
            {
                
                // The getter masks bit 1 and shifts it down before testing.
                return (((*((byte *)((byte *)This + 48))) & ((1 << 1) - 1) << 1) >> 1) != 0;
            }
        }
        
        //# --> When true, the area of interest is curved rather than straight
        [Description(@"When true, the area of interest is curved rather than straight")]
        public unsafe bool Curved
        {
            set
            {
                bool value_bitfield = value;
                const int nmask = (1 << 1) - 1;
                // Curved uses bit 2, with mask 0b100.
                const int offset = 2;
                const sbyte cmask = (sbyte)(nmask << offset);
                {
                    miriRex.Quad *Flags = (miriRex.Quad *)((byte *)This + 48);
                    *((sbyte *) Flags) = (sbyte)((*((byte *)Flags) & ~cmask) | ((((value_bitfield ? 1 : 0) << offset) & cmask)));
                }
            }
            get
            {
                
                return (((*((byte *)((byte *)This + 48))) & ((1 << 1) - 1) << 2) >> 2) != 0;
            }
        }
        
        //# --> When true, the area of interest, if curved, has a bending angle corresponding to a full circle, i.e. minus one turn or plus one turn and the zone is a ring or a disk
        [Description(@"When true, the area of interest, if curved, has a bending angle corresponding to a full circle, i.e. minus one turn or plus one turn and the zone is a ring or a disk")]
        public unsafe bool FullCircle
        {
            set
            {
                bool value_bitfield = value;
                const int nmask = (1 << 1) - 1;
                // FullCircle uses bit 3, with mask 0b1000.
                const int offset = 3;
                const sbyte cmask = (sbyte)(nmask << offset);
                {
                    miriRex.Quad *Flags = (miriRex.Quad *)((byte *)This + 48);
                    *((sbyte *) Flags) = (sbyte)((*((byte *)Flags) & ~cmask) | ((((value_bitfield ? 1 : 0) << offset) & cmask)));
                }
            }
            get
            {
                
                return (((*((byte *)((byte *)This + 48))) & ((1 << 1) - 1) << 3) >> 3) != 0;
            }
        }
        
        //# --> When true, the smallest arc of the curve degenerates to the center point and the zone is a wedge or a disk
        [Description(@"When true, the smallest arc of the curve degenerates to the center point and the zone is a wedge or a disk")]
        public unsafe bool FullRadius
        {
            set
            {
                bool value_bitfield = value;
                const int nmask = (1 << 1) - 1;
                // FullRadius uses bit 4, with mask 0b10000.
                const int offset = 4;
                const sbyte cmask = (sbyte)(nmask << offset);
                {
                    miriRex.Quad *Flags = (miriRex.Quad *)((byte *)This + 48);
                    *((sbyte *) Flags) = (sbyte)((*((byte *)Flags) & ~cmask) | ((((value_bitfield ? 1 : 0) << offset) & cmask)));
                }
            }
            get
            {
                
                return (((*((byte *)((byte *)This + 48))) & ((1 << 1) - 1) << 4) >> 4) != 0;
            }
        }
        
        //# --> When true, the area of interest can be dragged around its middle edge rather than its top and bottom edges
        [Description(@"When true, the area of interest can be dragged around its middle edge rather than its top and bottom edges")]
        public unsafe bool Middle
        {
            set
            {
                bool value_bitfield = value;
                const int nmask = (1 << 1) - 1;
                // Middle uses bit 5, with mask 0b100000.
                const int offset = 5;
                const sbyte cmask = (sbyte)(nmask << offset);
                {
                    miriRex.Quad *Flags = (miriRex.Quad *)((byte *)This + 48);
                    *((sbyte *) Flags) = (sbyte)((*((byte *)Flags) & ~cmask) | ((((value_bitfield ? 1 : 0) << offset) & cmask)));
                }
            }
            get
            {
                
                return (((*((byte *)((byte *)This + 48))) & ((1 << 1) - 1) << 5) >> 5) != 0;
            }
        }
        
        //# --> Identity of the last handle/anchor that was hit, as defined by enum DraggingHandles
        [Description(@"Identity of the last handle/anchor that was hit, as defined by enum DraggingHandles")]
        public static DraggingHandles Handle
        {
            set
            {
                
                // This is static native state, so there is one last-hit handle for all Quads
                // together, not one per region.
                Module1.DraggedHandle = (miriRex.DraggingHandles)value;
            }
            get
            {
                
                return (DraggingHandles)Module1.DraggedHandle;
            }
        }
        
        //# --> Approximate orientation of the last handle/anchor that was hit; used for selecting a relevant cursor
        [Description(@"Approximate orientation of the last handle/anchor that was hit; used for selecting a relevant cursor")]
        public static int HandleOctant
        {
            set
            {
                
                // This is shared with HandleOctant for all Quads, and is set by the native hit
                // test to choose a cursor.
                Module1.HandleOctant = value;
            }
            get
            {
                
                return Module1.HandleOctant;
            }
        }
        
        #endregion
        
        /// <summary>Defines which method is used to clean up unmanaged resources</summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool User)
        {
            // Destroy runs for both disposal paths but frees only owned objects.
            Destroy();
        }
        
        /// <summary>Defines which method is used to clean up unmanaged resources</summary>
        public void Dispose()
        {
            // This releases an owned native Quad. SuppressFinalize then marks the wrapper as
            // cleaned up.
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
    #endregion
}
