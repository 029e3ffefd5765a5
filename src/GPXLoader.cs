/*
 * Reads a GPX file with LINQ to XML and flattens its waypoints, route points and track points into
 * one list of string-valued records. Each loader parses the file anew and projects the matching
 * namespace-qualified elements into anonymous objects. It then copies them into gpxRec instances
 * that it appends to the shared recs list. loadGPX runs the three loaders in turn on the same
 * file, so records come out waypoints first, then routes, then tracks. Nothing clears recs, so
 * repeated loads accumulate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

public class GPXLoader
{
    /// <summary>
    /// Created empty by the constructor and only appended to afterwards; callers read results here,
    /// with every value kept as the raw XML text rather than a parsed number.
    /// </summary>
    public List<gpxRec> recs;
    private XDocument loadGPXDoc(string sFile)
    {
        return XDocument.Load(sFile);
    }

    private XNamespace GetXNamespace()
    {
        // Every element lookup is combined with this namespace, so GPX elements declared under a
        // different namespace are not matched and yield no records.
        return XNamespace.Get(@"http://www.topografix.com/GPX/1/1");
    }

    public void LoadGPXWaypoints(string sFile)
    {
        var xdoc = loadGPXDoc(sFile);
        var gpx = GetXNamespace();

        // The query is deferred and only runs during the foreach below. A wpt without a lat or lon
        // attribute throws NullReferenceException there, after earlier waypoints have already been
        // added to recs.
        var waypoints = from wpt in xdoc.Descendants(gpx + "wpt")
                        select new
                        {
                            Latitude = wpt.Attribute("lat").Value,
                            Longitude = wpt.Attribute("lon").Value,
                            Elevation = wpt.Element(gpx + "ele") != null ?
                                         wpt.Element(gpx + "ele").Value : null,
                            Name = wpt.Element(gpx + "name") != null ?
                                         wpt.Element(gpx + "name").Value : null,                           
                            Time = wpt.Element(gpx + "time") != null ?
                                         wpt.Element(gpx + "time").Value : null
                        };

        foreach (var waypoint in waypoints)
        {
            gpxRec rec = new gpxRec();
            rec.type = "waypoint";

            rec.lat = waypoint.Latitude;
            rec.lng = waypoint.Longitude;

            //elevation is null if it did not exist in the input XML
            rec.ele = waypoint.Elevation;

            //name is null if it did not exist in the input XML
            rec.name = waypoint.Name;     

            //time is null if it did not exist in the input XML
            rec.time = waypoint.Time;

            recs.Add(rec);

        }

    }

    public void LoadGPXTracks(string sFile)
    {
        var xdoc = loadGPXDoc(sFile);
        var gpx = GetXNamespace();

        // Descendants on each trk collects every trkpt of all its trkseg children in document
        // order, so segment boundaries are lost and several segments come out as one run of
        // points.
        var trackpoints = from trk in xdoc.Descendants(gpx + "trk")
                      select new
                          {
                               Name = trk.Element(gpx + "name") != null ?
                                   trk.Element(gpx + "name").Value : null,
                               Segs = from trkpt in trk.Descendants(gpx + "trkpt")
                               select new
                               {
                                   Latitude = trkpt.Attribute("lat").Value,
                                   Longitude = trkpt.Attribute("lon").Value,
                                   Elevation = trkpt.Element(gpx + "ele") != null ? trkpt.Element(gpx + "ele").Value : null,
                                   Time = trkpt.Element(gpx + "time") != null ? trkpt.Element(gpx + "time").Value : null
                               }
                          };


        foreach (var trk in trackpoints)
        {
            foreach (var trkpt in trk.Segs)
            {
                gpxRec rec = new gpxRec();
                rec.type = "trackpoint";

                rec.lat = trkpt.Latitude;
                rec.lng = trkpt.Longitude;

                //elevation is null if it did not exist in the input XML
                rec.ele = trkpt.Elevation;

                //trkpt.Time can be null if time data doesnt exist in spec
                rec.time = trkpt.Time;

                recs.Add(rec);
            }
        }

    }

    public void LoadGPXroutes(string sFile)
    {
        var xdoc = loadGPXDoc(sFile);
        var gpx = GetXNamespace();

        var routepoints = from rt in xdoc.Descendants(gpx + "rte")
                 select new
                     {                         
                     Name = rt.Element(gpx + "name") != null ?
                         rt.Element(gpx + "name").Value : null,
                         Segs = from rtept in rt.Descendants(gpx + "rtept")
                             select new
                                 {
                                    Latitude = rtept.Attribute("lat").Value,
                                    Longitude = rtept.Attribute("lon").Value,
                                    Elevation = rtept.Element(gpx + "ele") != null ? rtept.Element(gpx + "ele").Value : null,
                                    Time = rtept.Element(gpx + "time") != null ? rtept.Element(gpx + "time").Value : null
                         }
                     };



        foreach (var rt in routepoints)
        {
            foreach (var rtept in rt.Segs)
            {
                gpxRec rec = new gpxRec();
                rec.type = "trackpoint";

                rec.lat = rtept.Latitude;
                rec.lng = rtept.Longitude;

                //elevation is null if it did not exist in the input XML
                rec.ele = rtept.Elevation;

                //rtept.Time can be null if time data doesnt exist in spec
                rec.time = rtept.Time;

                recs.Add(rec);
            }
        }
    }

    /// <summary>
    /// Order fixes the output sequence: waypoints, then route points, then track points. The file
    /// is loaded and parsed three times, and if a later load throws, records added by earlier loads
    /// stay in recs.
    /// </summary>
    public void loadGPX(string sFile) //merge the track, waypoints,routes
    {              
        LoadGPXWaypoints(sFile);
        LoadGPXroutes(sFile);
        LoadGPXTracks(sFile);
    }


    public GPXLoader()
    {
        recs = new List<gpxRec>();
    }
}


public class gpxRec
{
    public string type;
    public string lat;
    public string lng;
    public string ele;
    public string name;
    public string cmt;
    public string time;

    /// <summary>
    /// Every field except time starts as an empty string, while time stays null until a loader
    /// assigns it. The loaders set ele and time to null when the element is absent, but track and
    /// route points never set name or cmt, so those stay empty.
    /// </summary>
    public gpxRec()
    {
        type = "";
        lat = "";
        lng = "";
        ele = "";
        name = "";
        cmt = "";
    }
}
