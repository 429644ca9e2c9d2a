/*
 * Exposes the four mod options as read-only booleans. Each read is forwarded to the MCM global
 * settings object for MCM_WIC, so values always reflect the current MCM menu state rather than a
 * stored copy. A lazily created singleton gives callers one shared instance.
 */
using MCM.Abstractions.Base.Global;
using TaleWorlds.CampaignSystem;
using TaleWorlds.ObjectSystem;
using System.Xml.Serialization;
using TaleWorlds.Core;
using TaleWorlds.MountAndBlade;

namespace Women_In_Calradia
{
    public class MCMConfig
    {
        private static MCMConfig _instance;
        /// <summary>
        /// Never yields null: the getter creates an instance on first use, and the setter replaces
        /// a null assignment with a fresh one.
        /// </summary>
        public static MCMConfig Instance

        {
            get
            {
                if (_instance is null)
                {
                    _instance = new MCMConfig();
                }
                return _instance;
            }
            set
            {
                _instance = value is null ? new MCMConfig() : value;
            }
        }
        public bool No_Aging_Mode
        {
            get
            {
                return GlobalSettings<MCM_WIC>.Instance.No_Aging_Mode;
            }
        }
        public bool Additional_Interactions
        {
            get
            {
                return GlobalSettings<MCM_WIC>.Instance.Additional_Interactions;
            }
        }
        public bool Merchant
        {
            get
            {
                return GlobalSettings<MCM_WIC>.Instance.Merchant;
            }
        }
        public bool Male_Companions
        {
            get
            {
                return GlobalSettings<MCM_WIC>.Instance.Male_Companions;
            }
        }
    }
}
