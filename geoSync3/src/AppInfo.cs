/*
 * Shares one selected map feature across the application through a static field.
 */
using NorteZa.Carto;

namespace geoSync3
{
	public class AppInfo
	{        
		public static IFeature SelectedFeature;

        public AppInfo()
        {
			
            
        }		
	}

}
