/*
 * Routes each of the four option reads to one of two backends. When the SettingsLoader MCM_Mode
 * flag is set, values come from MCMConfig, which queries the MCM menu; otherwise they come from
 * the stored properties of XMLConfig. The flag is checked on every read, so changing it takes
 * effect on the next property access without rebuilding this object.
 */
using MCM.Abstractions.Base.Global;
using TaleWorlds.Core;
using TaleWorlds.MountAndBlade;
using static Women_In_Calradia.SettingsLoader;


namespace Women_In_Calradia
{
    public class Settings
    {
        //Settings that saved across all games on the user's machine.
        private static Settings _instance;
        /// <summary>
        /// Lazily created on first access; assigning null installs a new default instance, so
        /// callers never receive null.
        /// </summary>
        public static Settings Instance
        {
            get
            {
                if (_instance is null)
                {
                    _instance = new Settings();
                }
                return _instance;
            }
            set
            {
                _instance = value is null ? new Settings() : value;
            }
        }

        public bool No_Aging_Mode
        {
            get
            {
                // For example, with MCM_Mode true a change made in the MCM menu is seen here
                // immediately; with it false, only the values on XMLConfig.Instance count.
                if (MCM_Mode)
                {                    
                    return MCMConfig.Instance.No_Aging_Mode;                
                }
                else
                {
                    return XMLConfig.Instance.No_Aging_Mode;
                }
            }
        }
        public bool Additional_Interactions
        {
            get
            {
                if (MCM_Mode)
                {
                    return MCMConfig.Instance.Additional_Interactions;
                }
                else
                {
                    return XMLConfig.Instance.Additional_Interactions;
                }
            }
        }

        public bool Merchant
        {
            get
            {
                if (MCM_Mode)
                {
                    return MCMConfig.Instance.Merchant;
                }
                else
                {
                    return XMLConfig.Instance.Merchant;
                }
            }
        }

        public bool Male_Companions
        {
            get
            {
                if (MCM_Mode)
                {
                    return MCMConfig.Instance.Male_Companions;
                }
                else
                {
                    return XMLConfig.Instance.Male_Companions;
                }
            }
        }
    }
}
