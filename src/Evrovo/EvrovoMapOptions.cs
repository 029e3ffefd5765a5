/*
 * Holds map display settings; the constructor turns pins and pin labels on and sets heatmap radius
 * 25 and blur 60, while the other fields keep their type defaults.
 */
namespace Evrovo
{
    public class EvrovoMapOptions
    {
        public bool ShowPins;
        public bool ShowPinLabels;
        public bool PinClusters;
        public int HeatmapRadius;
        public int HeatmapBlur;
        public LatitudeLongitude MapPosition;
        public int MapZoom;
        public EvrovoMapOptions()
        {
            ShowPins = true;
            ShowPinLabels = true;
            HeatmapRadius = 25;
            HeatmapBlur = 60;
        }
    }
}
