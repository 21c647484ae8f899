/*
 * Makes the map's scale value larger by a fixed factor on each click, then redraws the map.
 */
using NorteZa.MapControls.Tools;
using NorteZa.Carto;

namespace geoSync3
{
    /// <summary>
    /// 지도를 축소하는 툴
    /// </summary>
    public class CommandZoomOut : CommandClass
    {
        /// <summary>
        /// 줄이는 비율
        /// </summary>
        private double _increment = 1;

        public CommandZoomOut(double increment)
        {
            _increment = increment;
        }
        protected override void OnClick()
        {
            Map map = Map.Map;
            // With an increment of 2, a scale of 10000 becomes 20000, and an increment of 1 leaves
            // it unchanged.
            map.MapScale = map.MapScale * _increment;

            Map.MapRefresh();
        }
    }
}
