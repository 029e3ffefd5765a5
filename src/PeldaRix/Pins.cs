/*
 * Maps pin icon numbers to localised display names, held in a static table that the static
 * constructor fills once, and looks them up in both directions.
 */
using Evrovo.Utility;
using System.Collections.Generic;
using System.Linq;

namespace PeldaRix
{
    public static class Pins
    {
        private static Dictionary<int, string> pins;

        static Pins()
        {
            // The keys are not contiguous, so a number is valid only if it is added here;
            // Dictionary.Add throws on a repeated key.
            pins = new Dictionary<int, string>();
            
            pins.Add(0, I18n.Pins._Default);
            pins.Add(2, I18n.Pins.BlueankaranGlow);
            pins.Add(4, I18n.Pins.BlueRing);
            pins.Add(36, I18n.Pins.ExplosionAround);
            pins.Add(21, I18n.Pins.ScotchWhiskey);
            pins.Add(31, I18n.Pins.SprongBloodStab);
            pins.Add(34, I18n.Pins.BoomCOVID19);
            pins.Add(9, I18n.Pins.BluePoliceCar);
            pins.Add(10, I18n.Pins.Gas);
            pins.Add(22, I18n.Pins.CriminalActivity);
            pins.Add(40, I18n.Pins.brewery);
            pins.Add(11, I18n.Pins.FireTruckAlarmSiren);
            pins.Add(12, I18n.Pins.SportUtilityVehicle);
            pins.Add(13, I18n.Pins.Vegetables);
            pins.Add(14, I18n.Pins.Grapes);
            pins.Add(46, I18n.Pins.BlueRingGlow);
            pins.Add(47, I18n.Pins.Beverage);
            pins.Add(48, I18n.Pins.Mining);
            pins.Add(49, I18n.Pins.OilTanker);
            pins.Add(50, I18n.Pins.FACTORYpiped);
            pins.Add(51, I18n.Pins.House);

        }
        public static bool IsPinValid(int pinNo)
        {
            return pins.ContainsKey(pinNo);
        }

        public static string GetPinName(int pinNo)
        {
            if (IsPinValid(pinNo))
            {
                return pins[pinNo];
            }
            return null;
        }

        public static int GetPinNo(string pin)
        {
            // Searches the values one by one and takes the first match; an unmatched search gives
            // the default pair, turned into -1 below. The name stored under 36 returns 36.
            KeyValuePair<int, string> result = pins.FirstOrDefault(a => a.Value == pin);
            if (result.Equals(default(KeyValuePair<int, string>)))
            {
                return -1;
            }
            return result.Key;
        }
    }
}
