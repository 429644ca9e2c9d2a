/*
 * Holds the option values used when MCM mode is off, as a settable singleton.
 */
namespace Women_In_Calradia
{
    public class XMLConfig
    {
        // Instance of the settings for XML Mode
        private static XMLConfig _instance;
        public static XMLConfig Instance

        {
            get
            {
                if (_instance is null)
                {
                    _instance = new XMLConfig();
                }
                return _instance;
            }
            set
            {
                _instance = value is null ? new XMLConfig() : value;
            }
        }

        /// <summary>
        /// Auto-properties default to false, so every option is off until a value is assigned to
        /// this instance.
        /// </summary>
        public bool No_Aging_Mode { get; set; }
        public bool Additional_Interactions { get; set; }
        public bool Merchant { get; set; }
        public bool Male_Companions { get; set; }
    }
}
