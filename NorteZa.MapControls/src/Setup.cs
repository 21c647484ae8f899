/*
 * Holds the process-wide UI language and the ResourceManager that GetInfo reads localized strings
 * from; setting Language swaps the manager, so later lookups use the new table.
 */
using System.Text;
using System.Resources;
using System.Reflection;
using System.Data;

using NorteZa.MapControls.ResourceFile;

namespace NorteZa.MapControls
{
    // 语言类型
    public enum LanguageType:int { Chinese, English };
    public class Setup
    {
        // 语言
        private static LanguageType _Language = LanguageType.Chinese;
        /// <summary>
        /// Starts on the Chinese resources to match the default language.
        /// </summary>
        private static ResourceManager temp =new ResourceManager("NorteZa.MapControls.ResourceFile.Language-Chinese", typeof(Language_Chinese).Assembly); 

        #region 公共属性

        /// <summary>
        /// 获取或设置语言类型
        /// </summary>
        public static LanguageType Language
        {
            get
            {
                return _Language;
            }
            set
            {
                _Language = value;

                // Later GetInfo calls read from the newly selected table; values outside the enum
                // keep the previous manager.
                switch (_Language)
                {
                    default:
                        break;
                    case LanguageType.Chinese:
                        temp = new ResourceManager("NorteZa.MapControls.ResourceFile.Language-Chinese", typeof(Language_Chinese).Assembly); 
                        break;
                    case LanguageType.English:
                        temp = new ResourceManager("NorteZa.MapControls.ResourceFile.Language-English", typeof(Language_English).Assembly); 
                        break;
                }
            }
        }

        #endregion

        #region 内部方法

        internal static string GetInfo(string str)
        {
            // Looks the key up in the current language's resources; ResourceManager.GetString
            // returns null for a missing key.
            return temp.GetString(str);
        }

        #endregion
    }
}
