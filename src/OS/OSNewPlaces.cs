using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Evrovo;

namespace OS
{
    /// <summary>
    /// Lists the places around a point chosen on the map, so they can be added to the workbook.
    /// </summary>
    public class OSNewPlaces : Form
    {
        public OSNewPlaces(List<LatitudeLongitude> center, double radius)
        {
            throw new NotImplementedException();
        }
    }
}
