/*
 * Models a KML document as nested serializable types: a document holds folders, a folder holds
 * placemarks, and each placemark's polygon has an outer boundary ring that stores a coordinate
 * string. Two test routines use these types. TestSave builds one folder of two triangle placemarks
 * on the Document field and passes the whole kml object to Utility.SaveAsXml. TestLoad reads a KML
 * file with LINQ to XML, flattens one polygon's coordinates into a text file and returns null.
 */
using Evrovo;
using Evrovo.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.IO;

namespace KML
{
    public class kml
    {
        public Document Document;

        public kml TestLoad()
        {
            // Names without this namespace would not match elements in the KML 2.2 namespace, so
            // every lookup below is prefixed with ns.
            XNamespace ns = XNamespace.Get("http://www.opengis.net/kml/2.2");

            XDocument doc = XDocument.Load(Evrovo.Utility.Utility.GetExecutingAssemblyLocation() + @"\AliceAndBobTest.kml");

            // Each placemark needs name and Polygon/outerBoundaryIs/LinearRing/coordinates
            // children; Element returns null for a missing child, so the next Element or Value
            // call throws.
            var placemarkDetails = doc.Descendants(ns + "Placemark").Select(placemark => new
            {
                Name = placemark.Element(ns + "name").Value,
                Coords = placemark.Element(ns + "Polygon").Element(ns + "outerBoundaryIs").Element(ns + "LinearRing").Element(ns + "coordinates")
            }).ToList();

            string coordinates = "";
            if (placemarkDetails != null)
            {
                // Index 2 takes the third placemark, so the file must contain at least three; KML
                // separates coordinate tuples with spaces.
                string[] coordArray = placemarkDetails[2].Coords.Value.Split(' ');

                // The bound stops one short, so the last space-separated token is never written.
                for (int i = 0; i < coordArray.Length - 1; i++)
                {
                    string[] latLonArray = coordArray[i].Split(',');
                    // Only the first two comma fields are kept and the altitude becomes 0, so
                    // "-97.83,30.39,12" is written as "-97.83,30.39,0" plus a newline.
                    coordinates += latLonArray[0] + "," + latLonArray[1] + ",0\n";
                }
            }

            // Test writing text file
            System.IO.File.WriteAllText(@"C:\Users\jdoe\Downloads\coordinates.txt", coordinates);
            return null;
        }
        public void TestSave()
        {
            Document = new Document();

            Folder facilityFolder = new Folder();
            facilityFolder.name = "Facility Polygons";
            facilityFolder.description = "Any polygons drawn by the user";

            Placemark polygon1 = new Placemark("Facility Polygon");
            // Polygon's constructor also creates outerBoundaryIs and its LinearRing, so the
            // chained assignment below needs no null checks.
            polygon1.Polygon = new Polygon();
            // KML tuples are longitude,latitude,altitude separated by spaces; this ring has three
            // points.
            polygon1.Polygon.outerBoundaryIs.LinearRing.coordinates =
                "-97.833116769786401,30.393498187201752,0 -97.831171683046459,30.396392636948064,0 -97.828359723185984,30.394231243673625,0";
            facilityFolder.Add(polygon1);


            // Add another one, just because
            Placemark polygon2 = new Placemark("Facility Polygon");
            polygon2.Polygon = new Polygon();
            polygon2.Polygon.outerBoundaryIs.LinearRing.coordinates =
                "-99.833116769786401,32.393498187201752,0 -99.831171683046459,32.396392636948064,0 -99.828359723185984,32.394231243673625,0";

            facilityFolder.Add(polygon2);

            Document.Add(facilityFolder);

            Evrovo.Utility.Utility.SaveAsXml(this, Evrovo.Utility.Utility.GetExecutingAssemblyLocation() + @"\AliceAndBob.kml");
        }
    }


    public class Document:List<Folder>
    {
        // For serialization
        public Document()
            : base()
        { }
    }

    [XmlType(TypeName = "Folder")]
    public class Folder : List<Placemark>
    {
        public string name;
        public string description;

        // For serialization
        public Folder()
            : base()
        { }
    }

    public class Placemark
    {
        public string name;
        public string description;
        public Polygon Polygon;

        // For serialization
        public Placemark()
        { }

        public Placemark(string name)
        {
            this.name = name;
        }
    }
    public class Polygon
    {
        public outerBoundaryIs outerBoundaryIs;
        public Polygon()
        {
            outerBoundaryIs = new outerBoundaryIs();
        }
    }

    public class outerBoundaryIs
    {
        public LinearRing LinearRing;
        public outerBoundaryIs()
        {
            LinearRing = new LinearRing();
        }
    }

    public class LinearRing
    {
        public string coordinates;
    }
}
