/*
 * Base for map tools: each explicit ITool member forwards to a protected virtual hook for the same
 * event, so subclasses override only the hooks they need and the rest do nothing. OnCreate goes
 * through OnToolCreate, which stores the MapControl in Map, so overrides should call the base
 * version before using Map.
 */
using System;
using NorteZa.Carto;

namespace NorteZa.MapControls.Tools
{
	/// <summary>
	/// Summary description for ToolClass.
	/// </summary>
    public abstract class ToolClass : ITool
    {
        /// <summary>
        /// Null until OnCreate runs; the subclasses' hooks read it.
        /// </summary>
        protected internal MapControl Map;
        protected virtual void OnDoubleClick(object sender, System.EventArgs e)
        {

        }

        protected virtual void OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {

        }

        protected virtual void OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {

        }

        protected virtual void OnMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {

        }

        protected virtual void OnToolUpdated(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// The overrides in ToolDrawGeometry and ToolPan call this first, so Map is set before they
        /// use it.
        /// </summary>
        protected virtual void OnToolCreate(MapControl Map)
        {
            this.Map = Map;
        }

        void ITool.OnCreate(MapControl Map)
        {
            OnToolCreate(Map);
        }

        void ITool.OnDoubleClick(object sender, System.EventArgs e)
        {
            OnDoubleClick(sender, e);
        }

        void ITool.OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            OnMouseDown(sender, e);
        }

        void ITool.OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            OnMouseMove(sender, e);
        }

        void ITool.OnMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            OnMouseUp(sender, e);
        }

        void ITool.OnToolUpdated(object sender, System.EventArgs e)
        {
            OnToolUpdated(sender, e);
        }

    }
}
