using System.Reflection;
using NorteZa.MapControls;
using Xunit;

namespace geoSync3.Tests
{
    // NorteZa.MapControls' embedded resources: the layer panel builds from its designer resources, and
    // Setup.GetInfo reads the Chinese (default) and English string tables the dialogs take their texts from.
    [Collection("WinForms")]
    public class MapControlsResourceTests
    {
        static string GetInfo(string key)
        {
            return (string)typeof(Setup).GetMethod("GetInfo", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { key });
        }

        [Fact]
        public void LayerControlBuildsAndSetupReadsBothLanguages()
        {
            using (LayerControl layers = new LayerControl())
                Assert.Null(layers.Map);
            Setup.Language = LanguageType.English;
            Assert.Equal("Go to XY", GetInfo("FrmXYCaption"));
            Setup.Language = LanguageType.Chinese;
            Assert.Equal("移动地图", GetInfo("FrmXYCaption"));
        }
    }
}
