/*
 * Keeps a list of root strings and finds them by layer name using a substring match. AddRoot
 * appends, GetRoot returns the first entry that contains the name, and RemoveRoot deletes that
 * first entry.
 */
using System;
using System.Collections.Generic;

namespace geoSync3
{
    public class DataRoot
    {
        List<String> dataroot = new List<string>();

        public void AddRoot(string rootname)
        {
            dataroot.Add(rootname);
        }
        public string GetRoot(string layername)
        {
            for (int i = 0; i < dataroot.Count; i++)
            {
                // Substring match: layer "road" matches "C:\data\road.shp" but also
                // "railroad.shp", and an empty name matches the first entry.
                if (-1 != dataroot[i].IndexOf(layername))
                    return dataroot[i];
            }
            // The literal text "null" is returned, not a null reference.
            return "null";
        }
        public int RemoveRoot(string layername)
        {
            for (int i = 0; i < dataroot.Count; i++)
            {
                if (-1 != dataroot[i].IndexOf(layername))
                {
                    dataroot.RemoveAt(i);
                    // Only the first matching entry goes; returns 1 then, 0 when nothing matched.
                    return 1;
                }
            }

            return 0;
        }
    } 
}
