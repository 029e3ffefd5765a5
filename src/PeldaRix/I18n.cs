/*
 * Holds the pin icon names as compile-time string constants, reached as I18n.Pins.House and the
 * like.
 */
namespace PeldaRix
{
    /// <summary>
    /// Display texts of the add-in, in English.
    /// </summary>
    public static class I18n
    {
        /// <summary>Display names of the pin icons.</summary>
        public static class Pins
        {
            /// <summary>
            /// Only this member's text differs from its name: the name has a leading underscore and
            /// the text, "Default", does not.
            /// </summary>
            public const string _Default = "Default";
            public const string BlueankaranGlow = "BlueankaranGlow";
            public const string BlueRing = "BlueRing";
            public const string ExplosionAround = "ExplosionAround";
            public const string ScotchWhiskey = "ScotchWhiskey";
            public const string SprongBloodStab = "SprongBloodStab";
            public const string BoomCOVID19 = "BoomCOVID19";
            public const string BluePoliceCar = "BluePoliceCar";
            public const string Gas = "Gas";
            public const string CriminalActivity = "CriminalActivity";
            public const string brewery = "brewery";
            public const string FireTruckAlarmSiren = "FireTruckAlarmSiren";
            public const string SportUtilityVehicle = "SportUtilityVehicle";
            public const string Vegetables = "Vegetables";
            public const string Grapes = "Grapes";
            public const string BlueRingGlow = "BlueRingGlow";
            public const string Beverage = "Beverage";
            public const string Mining = "Mining";
            public const string OilTanker = "OilTanker";
            public const string FACTORYpiped = "FACTORYpiped";
            /// <summary>
            /// Every value is const, so each is copied into its callers at compile time, and a
            /// changed text shows only after those callers are rebuilt.
            /// </summary>
            public const string House = "House";
        }
    }
}
