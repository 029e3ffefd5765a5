/*
 * Tests a Bing Maps key with one fixed point lookup, and only a 403 Forbidden reply marks the key
 * as rejected.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using System.Net;


namespace PeldaRix
{
    public class bingstuff
    {


        public static bool CheckKey(string key)
        {

            // Online geocoding access to Bing Maps

            try
            {
                // Asks for XML output so that XElement can parse the reply.
                string findThisLocation = @"http://dev.virtualearth.net/REST/v1/Locations/-29.88324,_31.0280814?o=xml&key=" + key;

                WebClient webClient = new WebClient();
                System.Xml.Linq.XElement response = System.Xml.Linq.XElement.Parse(webClient.DownloadString(findThisLocation));
                var ns = (XNamespace)"http://schemas.microsoft.com/search/local/ws/rest/v1";

                var location = response.Descendants(ns + "Location").FirstOrDefault();
                string longitude = location.Element(ns + "Point").Element(ns + "Longitude").Value;


            }
            catch (Exception e)
            {
                // Matches the exact exception message text. Any other failure, such as a network
                // error, a reply with no Location or an unparseable reply, still returns true.
                if (e.Message == "The remote server returned an error: (403) Forbidden.")
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }

            return true;

           
        }
    }
}
