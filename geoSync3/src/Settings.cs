using System.IO;
using System.Reflection;
using System.Collections.Specialized;
using System.Xml;

/// <summary>
/// Settings 类
/// </summary>
public class Settings
{
    private static NameValueCollection m_settings;
    private static string m_settingsPath;

    /// <summary>
    /// Constructor for Settings class.
    /// </summary>
    static Settings()
    {
        // app.config is looked for next to the executing assembly; if it is missing, the static
        // constructor throws and any use of Settings then fails.
        m_settingsPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
        m_settingsPath += "\\app.config";

        if (!File.Exists(m_settingsPath))
            throw new FileNotFoundException(m_settingsPath + " could not be found.");

        XmlDocument doc = new XmlDocument();
        doc.Load(m_settingsPath);

        XmlElement root = doc.DocumentElement;
        // Values are read by position, not by key: the first child of the root element must hold
        // five entries in exactly this order, or wrong values are loaded or an exception is
        // thrown.
        XmlNodeList nodes = root.ChildNodes.Item(0).ChildNodes;

        m_settings = new NameValueCollection();

        m_settings.Add("MapDocPath", nodes.Item(0).Attributes["value"].Value);
        m_settings.Add("ZoomInIncrement", nodes.Item(1).Attributes["value"].Value);
        m_settings.Add("ZoomOutIncrement", nodes.Item(2).Attributes["value"].Value);
        m_settings.Add("POISearchField", nodes.Item(3).Attributes["value"].Value);
        m_settings.Add("POISearchRadius", nodes.Item(4).Attributes["value"].Value);
    }

    /// <summary>
    /// Path to MapDocument
    /// </summary>
    public static string MapDocPath
    {
        get 
        { 
            return m_settings.Get("MapDocPath");
        }
        set
        {
            // Setters change only the in-memory copy; Update must be called to write them to disk.
            m_settings.Set("MapDocPath", value);
        }
    }

    /// <summary>
    /// Value that determines how much map will be zoomed in in one step.
    /// </summary>
    public static string ZoomInIncrement
    {
        get 
        { 
            // Values are returned as raw strings, and callers do any numeric parsing themselves.
            return m_settings.Get("ZoomInIncrement");
        }
        set
        {
            m_settings.Set("ZoomInIncrement", value);
        }
    }

    /// <summary>
    /// Value that determines how much map will be zoomed out in one step.
    /// </summary>
    public static string ZoomOutIncrement
    {
        get 
        { 
            return m_settings.Get("ZoomOutIncrement");
        }
        set
        {
            m_settings.Set("ZoomOutIncrement", value);
        }
    }

    /// <summary>
    /// Name of the field to be searched in POI layers.
    /// </summary>
    public static string POISearchField
    {
        get
        {
            return m_settings.Get("POISearchField");
        }
        set
        {
            m_settings.Set("POISearchField", value);
        }
    }
    /// <summary>
    /// Searching radius, expressed in pixels, for POI layers.
    /// </summary>
    public static string POISearchRadius
    {
        get
        {
            return m_settings.Get("POISearchRadius");
        }
        set
        {
            m_settings.Set("POISearchRadius", value);
        }
    }

    /// <summary>
    /// app.config 값들을 업데이트함
    /// </summary>
    public static void Update()
    {
        // Overwrites the whole file with only the appSettings entries held in memory, in the order
        // they were added, so that order stays the same for the positional reads on the next
        // start.
        XmlTextWriter writer = new XmlTextWriter(m_settingsPath, System.Text.Encoding.UTF8);

        writer.WriteStartDocument();
        writer.WriteStartElement("configuration");
        writer.WriteStartElement("appSettings");

        for (int i = 0; i < m_settings.Count; i++)
        {
            writer.WriteStartElement("add");
            writer.WriteStartAttribute("key", string.Empty);
            writer.WriteString(m_settings.GetKey(i));
            writer.WriteEndAttribute();
            writer.WriteStartAttribute("value", string.Empty);
            writer.WriteString(m_settings.Get(i));
            writer.WriteEndAttribute();
            writer.WriteEndElement();
        }

        writer.WriteEndElement();
        writer.WriteEndElement();
        writer.Close();
    }
}
