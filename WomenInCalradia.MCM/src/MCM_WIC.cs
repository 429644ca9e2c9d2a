/*
 * Declares a global settings class for the MCM library, which builds an in-game options page from
 * the attributes on its properties and saves their values. It offers four on/off toggles, each
 * defaulting to true, under one group whose heading advises setting them before starting a new
 * game.
 */
using MCM.Abstractions.Attributes;
using MCM.Abstractions.Attributes.v2;
using MCM.Abstractions.Base.Global;
using TaleWorlds.Localization;

namespace Women_In_Calradia
{
    public class MCM_WIC : AttributeGlobalSettings<MCM_WIC>
    {
        /// <summary>
        /// Together with FolderName, this keys where MCM keeps the saved values, so editing either
        /// separates them from values already saved.
        /// </summary>
        public override string Id => "WomenInCalraida_MCM";

        /// <summary>
        /// The {=id} prefix lets the game look up a translated name, falling back to the text after
        /// it.
        /// </summary>
        public override string DisplayName => new TextObject("{=mcmwicmodname}Women in Calradia").ToString();

        public override string FolderName => "WomenInCalraida";

        public override string FormatType => "json2";

        /// <summary>
        /// RequireRestart = false lets a change apply without restarting; Order places the toggles
        /// 0 to 3 within the group.
        /// </summary>
        [SettingPropertyBool("{=mcmwictitle00}Preserve Age", Order = 0, RequireRestart = false, HintText = "{=mcmwichint00}Keeps the age of added characters until you hire them.")]
        [SettingPropertyGroup("{=mcmwicgroup00}It is recommended to configure these settings before starting a new game.")]
        public bool No_Aging_Mode { get; set; } = true;

        [SettingPropertyBool("{=mcmwictitle01}Extra Interactions", Order = 1, RequireRestart = false, HintText = "{=mcmwichint01}Applies the additional interactions provided by this mod.")]
        [SettingPropertyGroup("{=mcmwicgroup00}It is recommended to configure these settings before starting a new game.")]
        public bool Additional_Interactions { get; set; } = true;

        [SettingPropertyBool("{=mcmwictitle02}A Suspicious Peddler", Order = 2, RequireRestart = false, HintText = "{=mcmwichint02}Adds a suspicious peddler to the world with extra features.")]
        [SettingPropertyGroup("{=mcmwicgroup00}It is recommended to configure these settings before starting a new game.")]
        public bool Merchant { get; set; } = true;

        [SettingPropertyBool("{=mcmwictitle03}Male Companions", Order = 3, RequireRestart = false, HintText = "{=mcmwichint03}Adds three male companions. (For male characters, the face and body skin may not align perfectly.)")]
        [SettingPropertyGroup("{=mcmwicgroup00}It is recommended to configure these settings before starting a new game.")]
        public bool Male_Companions { get; set; } = true;
    }
}
