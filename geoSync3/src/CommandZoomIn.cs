/*
 * Makes the map's scale value smaller by a fixed factor on each click, then redraws the map.
 */
using NorteZa.MapControls.Tools;
using NorteZa.Carto;

namespace geoSync3
{
    /// <summary>
    /// 지도를 확대하는 툴
    /// </summary>
    public class CommandZoomIn : CommandClass
    {
        /// <summary>
        /// 키우는 비율
        /// </summary>
        private double _increment = 1;

        public CommandZoomIn(double increment)
        {
            _increment = increment;
        }
        protected override void OnClick()
        {

            Map map = Map.Map;
            // With an increment of 2, a scale of 10000 becomes 5000, and an increment of 1 leaves
            // it unchanged.
            map.MapScale = map.MapScale / _increment;

            Map.MapRefresh();
        }
    }
}
