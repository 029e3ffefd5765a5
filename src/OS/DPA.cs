/*
 * Plain record pairing a UPRN and address text with latitude and longitude.
 */
using System.Windows.Forms;
using Evrovo;
using System.Drawing.Printing;

namespace OS
{
    public class DPA
    {
       public string UPRN;
       public string ADDRESS;
       public double LAT;
       public double LNG;
    }
}
