// Stands in for the web services the add-in calls with WebClient over plain http, so the add-in's
// code can run here with no internet:
//   dev.virtualearth.net        REST v1 Locations (query, structured, point) and Imagery (key test)
//   geocoder.example            /02/gws.svc/Locate and LocateCompoundAddress
//   open.mapquestapi.com,
//   www.mapquestapi.com         /geocoding/v1/address (MapQuest XML, or Nominatim-style with format=xml)
//   geocode.arcgis.com          findAddressCandidates (f=xml, json, html)
//   js.arcgis.com               {MapUrl}wms GetCapabilities (the OS map key test)
//   jsonlocator.geocode.data.gov.hk  /locator/v1/search
//   places.arcgis.com, www.ordnancesurvey.co.uk  the OS insight and places pages
// It is run as the HTTP proxy of the add-in's process (http_proxy / https_proxy), listening on
// 127.0.0.1:<port>. Answers are computed from gazetteer.csv. Every CONNECT (https) and every request to
// the licence hosts is refused, so a licence can never be fetched through it. One line per request is
// logged to stdout.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace WebServices
{
    class Request
    {
        public string Method, Target, Host, Path, Query;
        public Dictionary<string, string> Params = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public string Get(string name) { string v; return Params.TryGetValue(name, out v) ? v : null; }
        public string Url { get { return Method == "CONNECT" ? Target : "http://" + Host + Path + (Query != null ? "?" + Query : ""); } }
    }

    class Reply
    {
        public int Status;
        public string ContentType, Note;
        public byte[] Body;

        public Reply(int status, string contentType, string body, string note)
            : this(status, contentType, Encoding.UTF8.GetBytes(body), note) { }
        public Reply(int status, string contentType, byte[] body, string note)
        { Status = status; ContentType = contentType; Body = body; Note = note; }
    }

    static class Program
    {
        static Gazetteer gazetteer;
        static readonly HashSet<string> refusedKeys = new HashSet<string>();
        static readonly object logLock = new object();
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        static readonly string[] LicenceHosts = { "activation.example", "evrovo.com", "evrovo.example", "maps-vendor.example", "mapshop.example" };

        static int Main(string[] args)
        {
            int port = 8931;
            string gazetteerPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "gazetteer.csv");
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--gazetteer" && i + 1 < args.Length) gazetteerPath = args[++i];
                else if (args[i] == "--refuse-key" && i + 1 < args.Length) refusedKeys.Add(args[++i]);
                else if (!int.TryParse(args[i], out port))
                {
                    Console.Error.WriteLine("usage: WebServices.exe [port] [--gazetteer FILE] [--refuse-key KEY]...");
                    return 2;
                }
            }
            gazetteer = Gazetteer.Load(gazetteerPath);
            var listener = new TcpListener(IPAddress.Loopback, port);
            try { listener.Start(); }
            catch (SocketException ex)
            {
                Console.Error.WriteLine("cannot listen on 127.0.0.1:" + port + ": " + ex.Message);
                return 1;
            }
            Log("listening on 127.0.0.1:" + port + " with " + gazetteer.Places.Count + " places from " + gazetteerPath);
            while (true)
            {
                var client = listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        static void Log(string line)
        {
            lock (logLock) { Console.WriteLine(line); Console.Out.Flush(); }
        }

        // ---------------------------------------------------------------- HTTP

        static void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    var stream = client.GetStream();
                    stream.ReadTimeout = 15000;
                    var request = ReadRequest(stream);
                    if (request == null) return;
                    Reply reply;
                    try { reply = Route(request); }
                    catch (Exception ex) { reply = new Reply(500, "text/plain", "stand-in error: " + ex.Message, "error " + ex.GetType().Name + ": " + ex.Message); }
                    var head = "HTTP/1.1 " + reply.Status + " " + Reason(reply.Status) + "\r\n"
                             + "Content-Type: " + reply.ContentType + "\r\n"
                             + "Content-Length: " + reply.Body.Length + "\r\n"
                             + "Connection: close\r\n\r\n";
                    var headBytes = Encoding.ASCII.GetBytes(head);
                    stream.Write(headBytes, 0, headBytes.Length);
                    stream.Write(reply.Body, 0, reply.Body.Length);
                    stream.Flush();
                    Log(request.Method + " " + request.Url + " -> " + reply.Status + " " + reply.Note);
                }
                catch (Exception ex)
                {
                    Log("connection error: " + ex.Message);
                }
            }
        }

        static Request ReadRequest(Stream stream)
        {
            // Head: bytes up to the blank line.
            var head = new MemoryStream();
            int b, matched = 0;
            while (matched < 4 && (b = stream.ReadByte()) >= 0)
            {
                head.WriteByte((byte)b);
                matched = (b == (matched % 2 == 0 ? '\r' : '\n')) ? matched + 1 : (b == '\r' ? 1 : 0);
                if (head.Length > 65536) return null;
            }
            var lines = Encoding.UTF8.GetString(head.ToArray()).Split(new[] { "\r\n" }, StringSplitOptions.None);
            var first = lines[0].Split(' ');
            if (first.Length < 2) return null;
            var r = new Request { Method = first[0].ToUpperInvariant(), Target = first[1] };
            int contentLength = 0;
            foreach (var line in lines.Skip(1))
            {
                int colon = line.IndexOf(':');
                if (colon <= 0) continue;
                var name = line.Substring(0, colon).Trim();
                var value = line.Substring(colon + 1).Trim();
                if (name.Equals("Host", StringComparison.OrdinalIgnoreCase) && r.Host == null) r.Host = value;
                if (name.Equals("Content-Length", StringComparison.OrdinalIgnoreCase)) int.TryParse(value, out contentLength);
            }
            for (int i = 0; i < contentLength && stream.ReadByte() >= 0; i++) { } // a body is read and ignored

            if (r.Method == "CONNECT") { r.Host = r.Target; return r; }
            // Absolute form (as a proxy gets it) or origin form with a Host header.
            string target = r.Target;
            if (target.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
            {
                target = target.Substring(7);
                int slash = target.IndexOf('/');
                r.Host = slash < 0 ? target : target.Substring(0, slash);
                target = slash < 0 ? "/" : target.Substring(slash);
            }
            r.Host = (r.Host ?? "").ToLowerInvariant();
            if (r.Host.Contains(":")) r.Host = r.Host.Substring(0, r.Host.IndexOf(':'));
            int q = target.IndexOf('?');
            r.Path = q < 0 ? target : target.Substring(0, q);
            r.Query = q < 0 ? null : target.Substring(q + 1);
            if (r.Query != null)
                foreach (var pair in r.Query.Split('&'))
                {
                    if (pair == "") continue;
                    int eq = pair.IndexOf('=');
                    var key = Decode(eq < 0 ? pair : pair.Substring(0, eq));
                    if (!r.Params.ContainsKey(key)) r.Params[key] = eq < 0 ? "" : Decode(pair.Substring(eq + 1));
                }
            return r;
        }

        static string Decode(string s) { return Uri.UnescapeDataString(s.Replace('+', ' ')); }

        static string Reason(int status)
        {
            switch (status)
            {
                case 200: return "OK";
                case 400: return "Bad Request";
                case 401: return "Unauthorized";
                case 403: return "Forbidden";
                case 404: return "Not Found";
                case 502: return "Bad Gateway";
                default: return "Error";
            }
        }

        static Reply Route(Request r)
        {
            var hostOnly = r.Method == "CONNECT" ? r.Host.Split(':')[0].ToLowerInvariant() : r.Host;
            if (LicenceHosts.Any(h => hostOnly == h || hostOnly.EndsWith("." + h)))
                return new Reply(403, "text/plain", "Refused: licence requests are not served by this stand-in.", "refused (licence host)");
            if (r.Method == "CONNECT")
                return new Reply(403, "text/plain", "Refused: https is not served by this stand-in.", "refused (CONNECT)");
            switch (r.Host)
            {
                case "dev.virtualearth.net": return Bing(r);
                case "geocoder.example": return Gws(r);
                case "open.mapquestapi.com":
                case "www.mapquestapi.com": return MapQuest(r);
                case "geocode.arcgis.com": return ArcGis(r);
                case "js.arcgis.com": return Wms(r);
                case "jsonlocator.geocode.data.gov.hk": return HongKong(r);
                case "places.arcgis.com":
                case "www.ordnancesurvey.co.uk": return Insight(r);
            }
            return new Reply(502, "text/plain", "The stand-in does not serve " + r.Host + ".", "not served (unknown host)");
        }

        /// <summary>A key parameter that is present but empty, or named by --refuse-key, is refused.</summary>
        static bool Refused(Request r, string keyParam)
        {
            var key = r.Get(keyParam);
            return key != null && (key.Trim() == "" || refusedKeys.Contains(key));
        }

        static Reply NotFound(Request r, string service)
        {
            return new Reply(404, "text/plain", "Not found.", "not found (" + service + " path)");
        }

        static string N(double d) { return d.ToString("0.0#####", Inv); }

        static string Xml(XElement root) { return "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" + root.ToString(); }

        static string Names(List<Place> found)
        {
            return found.Count == 0 ? "no match" : found.Count + " match(es): " + string.Join("; ", found.Select(p => p.Display));
        }

        static string Confidence(Place p) { return p.Kind == "address" ? "High" : p.Kind == "city" ? "Medium" : "Low"; }

        // ---------------------------------------------------------------- Bing Maps REST v1 (XML)
        // Read by Geocoding.cs (Locations/{query}, Locations?addressLine=..) and bingstuff.cs
        // (Locations/{point}?o=xml); answered in XML whatever o= says, as those parsers read XML.

        static readonly XNamespace BingNs = "http://schemas.microsoft.com/search/local/ws/rest/v1";

        static Reply Bing(Request r)
        {
            var path = r.Path.ToLowerInvariant();
            bool imagery = path.StartsWith("/rest/v1/imagery/");
            if (!imagery && !(path == "/rest/v1/locations" || path.StartsWith("/rest/v1/locations/")))
                return NotFound(r, "Bing");
            if (Refused(r, "key") || r.Get("key") == null)
            {
                // The key tests read a 401 (BingGeocodeConfiguration / BingMapsConfiguration, Imagery)
                // and a 403 (bingstuff.CheckKey, Locations) as a bad key.
                int code = imagery ? 401 : 403;
                var error = new XElement(BingNs + "Response",
                    new XElement(BingNs + "StatusCode", code),
                    new XElement(BingNs + "StatusDescription", Reason(code)),
                    new XElement(BingNs + "AuthenticationResultCode", r.Get("key") == null || r.Get("key") == "" ? "NoCredentials" : "InvalidCredentials"),
                    new XElement(BingNs + "ErrorDetails", new XElement(BingNs + "string",
                        "Access was denied. You may have entered your credentials incorrectly, or you might not have access to the requested resource or operation.")),
                    new XElement(BingNs + "TraceId", "stand-in"));
                return new Reply(code, "application/xml; charset=utf-8", Xml(error), "Bing refusal (key empty or refused)");
            }
            if (imagery)
                return new Reply(200, "image/png", Convert.FromBase64String(
                    "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNk+M9QDwADhgGAWjR9awAAAABJRU5ErkJggg=="),
                    "Bing Imagery: a 1x1 PNG");

            List<Place> found;
            string asked;
            var rest = r.Path.Length > "/REST/v1/Locations".Length ? Decode(r.Path.Substring("/REST/v1/Locations/".Length)) : "";
            double lat, lng;
            var point = rest.Split(',');
            if (rest != "" && point.Length == 2
                && double.TryParse(point[0], NumberStyles.Float, Inv, out lat)
                && double.TryParse(point[1], NumberStyles.Float, Inv, out lng))
            {
                asked = "point " + rest;
                found = gazetteer.Nearest(lat, lng, 50);
            }
            else if (rest != "")
            {
                asked = "query \"" + rest + "\"";
                found = gazetteer.Find(new[] { rest });
            }
            else
            {
                var parts = new[] { "q", "query", "addressLine", "locality", "adminDistrict", "postalCode" }.Select(r.Get).ToList();
                asked = "structured \"" + string.Join(",", parts.Where(p => !string.IsNullOrEmpty(p))) + "\"";
                var country = r.Get("countryRegion");
                found = gazetteer.Find(parts, p => string.IsNullOrEmpty(country) || Gazetteer.CountryIs(p, country));
            }
            int max;
            if (!int.TryParse(r.Get("maxResults") ?? "5", out max) || max < 1) max = 5;
            found = found.Take(max).ToList();

            var resources = new XElement(BingNs + "Resources");
            foreach (var p in found)
            {
                var address = new XElement(BingNs + "Address");
                Action<string, string> add = (name, value) => { if (value != "") address.Add(new XElement(BingNs + name, value)); };
                add("AddressLine", p.Street); add("AdminDistrict", p.Region); add("AdminDistrict2", p.District);
                add("CountryRegion", p.Country); add("FormattedAddress", p.Formatted); add("Locality", p.City); add("PostalCode", p.Postcode);
                resources.Add(new XElement(BingNs + "Location",
                    new XElement(BingNs + "Name", p.Display),
                    new XElement(BingNs + "Point", new XElement(BingNs + "Latitude", N(p.Lat)), new XElement(BingNs + "Longitude", N(p.Lng))),
                    // The service calls this BoundingBox; the add-in's parser reads BoundaryBox
                    // (Geocoding.cs:190), and the parser is what this stand-in serves.
                    new XElement(BingNs + "BoundaryBox",
                        new XElement(BingNs + "SouthLatitude", N(p.Lat - p.Span)), new XElement(BingNs + "WestLongitude", N(p.Lng - p.Span)),
                        new XElement(BingNs + "NorthLatitude", N(p.Lat + p.Span)), new XElement(BingNs + "EastLongitude", N(p.Lng + p.Span))),
                    new XElement(BingNs + "EntityType", p.Kind == "address" ? "Address" : p.Kind == "city" ? "PopulatedPlace" : p.Kind == "region" ? "AdminDivision1" : "CountryRegion"),
                    address,
                    new XElement(BingNs + "Confidence", Confidence(p)),
                    new XElement(BingNs + "MatchCode", found.Count == 1 ? "Good" : "Ambiguous")));
            }
            var response = new XElement(BingNs + "Response",
                new XAttribute(XNamespace.Xmlns + "xsi", "http://www.w3.org/2001/XMLSchema-instance"),
                new XAttribute(XNamespace.Xmlns + "xsd", "http://www.w3.org/2001/XMLSchema"),
                new XElement(BingNs + "Copyright", "Local stand-in data."),
                new XElement(BingNs + "StatusCode", 200),
                new XElement(BingNs + "StatusDescription", "OK"),
                new XElement(BingNs + "AuthenticationResultCode", "ValidCredentials"),
                new XElement(BingNs + "TraceId", "stand-in"),
                new XElement(BingNs + "ResourceSets", new XElement(BingNs + "ResourceSet",
                    new XElement(BingNs + "EstimatedTotal", found.Count), resources)));
            return new Reply(200, "application/xml; charset=utf-8", Xml(response), "Bing Locations " + asked + ": " + Names(found));
        }

        // ---------------------------------------------------------------- GWS (frmGeo.GeocodeMethods.cs Parsexml)

        static readonly XNamespace GwsNs = "http://schemas.datacontract.org/2004/07/EvroVo.Services.Contracts.ExternalRequestResponseContracts";

        static Reply Gws(Request r)
        {
            var op = r.Path.ToLowerInvariant();
            if (op != "/02/gws.svc/locate" && op != "/02/gws.svc/locatecompoundaddress") return NotFound(r, "GWS");
            var root = new XElement(GwsNs + "GwsResponse", new XAttribute(XNamespace.Xmlns + "i", "http://www.w3.org/2001/XMLSchema-instance"));
            if (Refused(r, "key") || r.Get("key") == null)
            {
                root.Add(new XElement(GwsNs + "ErrorMessage", "The key is missing or not valid."),
                         new XElement(GwsNs + "Locations"), new XElement(GwsNs + "StatusCode", 401));
                return new Reply(401, "application/xml; charset=utf-8", Xml(root), "GWS refusal (key empty or refused)");
            }
            // Locate takes one free-text address; LocateCompoundAddress takes address lines split by
            // addressLineSeparator (comma). Either way every word given must match.
            var address = r.Get("Address") ?? "";
            var found = gazetteer.Find(address.Split(',', ';', '\n'));
            var locations = new XElement(GwsNs + "Locations");
            foreach (var p in found.Take(5))
            {
                var lines = new XElement(GwsNs + "PostalAddressLines");
                Action<string, string> add = (name, value) => { if (value != "") lines.Add(new XElement(GwsNs + name, value)); };
                add("AddressLine", p.Street); add("AdminDistrict", p.Region); add("AdminDistrict2", p.District);
                lines.Add(new XElement(GwsNs + "Country", p.Country));
                add("FormattedAddress", p.Formatted); add("Locality", p.City); add("PostalCode", p.Postcode);
                // Members in data-contract (alphabetical) order. Latitude/Longitude and the
                // Geocode* pair are the same point, so the parser's distance between them is 0.
                locations.Add(new XElement(GwsNs + "GwsLocation",
                    new XElement(GwsNs + "Confidence", Confidence(p)),
                    new XElement(GwsNs + "Geocodelatitude", N(p.Lat)),
                    new XElement(GwsNs + "Geocodelontitude", N(p.Lng)),
                    new XElement(GwsNs + "Latitude", N(p.Lat)),
                    new XElement(GwsNs + "Location", new XElement(GwsNs + "Latitude", N(p.Lat)), new XElement(GwsNs + "Longitude", N(p.Lng))),
                    new XElement(GwsNs + "Longitude", N(p.Lng)),
                    new XElement(GwsNs + "MatchType", found.Count == 1 ? "Good" : "Ambiguous"),
                    new XElement(GwsNs + "MethodLocatedTo", p.Kind == "address" ? "Rooftop" : "Centroid"),
                    lines,
                    new XElement(GwsNs + "QueryResultDiagnostic", found.Count + " place(s) matched \"" + address.Trim(',') + "\"")));
            }
            root.Add(new XElement(GwsNs + "ErrorMessage"), locations, new XElement(GwsNs + "StatusCode", 200));
            return new Reply(200, "application/xml; charset=utf-8", Xml(root), "GWS " + r.Path.Substring(r.Path.LastIndexOf('/') + 1) + " \"" + address + "\": " + Names(found));
        }

        // ---------------------------------------------------------------- MapQuest geocoding v1
        // address=/location=, no format: MapQuest XML as MapQuest/Geocoder.cs reads it (lat, lng,
        // street, adminArea5..1, postalCode, distanceQualifier, distanceQuantity, substituted1).
        // format=xml (Nominatim's parameter, sent by Nominatim/Geocoder.cs): a Nominatim-style list
        // of <result lat lon display_name class type place_id importance boundingbox/>.

        static Reply MapQuest(Request r)
        {
            if (r.Path.ToLowerInvariant() != "/geocoding/v1/address") return NotFound(r, "MapQuest");
            if (Refused(r, "key"))
                // MapQuestGeocodeConfiguration.cs reads "(400) Bad Request." as a key not recognised.
                return new Reply(400, "text/plain", "The AppKey submitted with this request is invalid.", "MapQuest refusal (key empty or refused)");
            var text = r.Get("location") ?? r.Get("address") ?? r.Get("q") ?? "";
            var found = gazetteer.Find(new[] { text });
            int max;
            if (int.TryParse(r.Get("maxResults"), out max) && max > 0) found = found.Take(max).ToList();

            if ((r.Get("format") ?? "").ToLowerInvariant() == "xml")
            {
                var list = new XElement("searchresults", new XAttribute("querystring", text), new XAttribute("attribution", "Local stand-in data."));
                foreach (var p in found.Take(10))
                    list.Add(new XElement("result",
                        new XAttribute("place_id", p.Id),
                        new XAttribute("boundingbox", N(p.Lat - p.Span) + "," + N(p.Lat + p.Span) + "," + N(p.Lng - p.Span) + "," + N(p.Lng + p.Span)),
                        new XAttribute("lat", N(p.Lat)), new XAttribute("lon", N(p.Lng)),
                        new XAttribute("display_name", p.Display),
                        new XAttribute("class", p.Kind == "address" ? "building" : p.Kind == "country" ? "place" : p.Kind == "region" ? "boundary" : "place"),
                        new XAttribute("type", p.Kind == "address" ? "yes" : p.Kind == "region" ? "administrative" : p.Kind),
                        new XAttribute("importance", p.Kind == "address" ? "0.5" : p.Kind == "city" ? "0.8" : "0.9")));
                return new Reply(200, "text/xml; charset=utf-8", Xml(list), "Nominatim-style search \"" + text + "\": " + Names(found));
            }

            var locations = new XElement("locations");
            foreach (var p in found)
            {
                string qualifier = p.Kind == "address" ? "P1exact" : p.Kind == "city" ? "A5close" : "A1far";
                locations.Add(new XElement("location",
                    new XElement("street", p.Street),
                    new XElement("adminArea5", new XAttribute("type", "City"), p.City),
                    new XElement("adminArea4", new XAttribute("type", "County"), p.District),
                    new XElement("adminArea3", new XAttribute("type", "State"), p.Region),
                    new XElement("adminArea1", new XAttribute("type", "Country"), p.Iso2),
                    new XElement("postalCode", p.Postcode),
                    new XElement("geocodeQuality", p.Kind == "address" ? "POINT" : p.Kind == "city" ? "CITY" : p.Kind == "region" ? "STATE" : "COUNTRY"),
                    new XElement("latLng", new XElement("lat", N(p.Lat)), new XElement("lng", N(p.Lng))),
                    // Read by the parser: 2-character code then exact/close/far; the distance in
                    // metres; and a zoom hint as "name=<zoom>/>".
                    new XElement("distanceQualifier", qualifier),
                    new XElement("distanceQuantity", ((int)(p.Span * 111000)).ToString(Inv)),
                    new XElement("substituted1", "<zoom name=" + p.Zoom + "/>")));
            }
            bool noLocation = text.Trim() == "";
            var response = new XElement("response",
                new XElement("info",
                    new XElement("statusCode", noLocation ? 400 : 0),
                    new XElement("messages", noLocation ? new XElement("message", "Illegal argument from request: Insufficient info for location") : null),
                    new XElement("copyright", new XElement("text", "Local stand-in data."))),
                new XElement("results", new XElement("result",
                    new XElement("providedLocation", new XElement("location", text)), locations)));
            return new Reply(200, "text/xml; charset=utf-8", Xml(response),
                "MapQuest address \"" + text + "\": " + (noLocation ? "no location given" : Names(found)));
        }

        // ---------------------------------------------------------------- ArcGIS findAddressCandidates
        // f=xml: the element names OSGeocoder.cs reads (DisplayY, DisplayX, Score from 0 to
        // 1, GeneralFlag, CntryName, County). f=json: the service's candidates JSON (score 0-100,
        // attributes named by outFields). No f: an HTML page, as the service's default.

        static readonly string[] ArcFields = { "Match_addr", "Addr_type", "AddNum", "StAddr", "City", "Subregion", "Region", "Postal", "Country", "Cntry_Name", "DisplayX", "DisplayY", "Score" };

        static Reply ArcGis(Request r)
        {
            if (r.Path.ToLowerInvariant() != "/arcgis/rest/services/world/geocodeserver/findaddresscandidates") return NotFound(r, "ArcGIS");
            if (Refused(r, "token"))
                return new Reply(403, "application/json; charset=utf-8", "{\"error\":{\"code\":499,\"message\":\"Token Required\",\"details\":[]}}", "ArcGIS refusal (token empty or refused)");
            var text = r.Get("singleLine") ?? "";
            var parts = new[] { text, r.Get("address"), r.Get("city"), r.Get("region"), r.Get("postal") };
            var countries = (r.Get("countryCode") ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            var found = gazetteer.Find(parts, p => countries.Length == 0 || countries.Any(c => Gazetteer.CountryIs(p, c)));
            int max;
            if (int.TryParse(r.Get("maxLocations"), out max) && max > 0) found = found.Take(max).ToList();
            var asked = "\"" + string.Join(",", parts.Where(s => !string.IsNullOrEmpty(s))) + "\"" + (countries.Length > 0 ? " in " + string.Join(",", countries) : "");
            var f = (r.Get("f") ?? "html").ToLowerInvariant();
            if (f == "json" || f == "pjson")
                return new Reply(200, "application/json; charset=utf-8", CandidatesJson(found, r.Get("outFields")), "ArcGIS candidates (json) " + asked + ": " + Names(found));
            if (f == "xml")
            {
                var candidates = new XElement("candidates");
                foreach (var p in found)
                    candidates.Add(new XElement("candidate",
                        new XElement("address", p.Display),
                        new XElement("location", new XElement("x", N(p.Lng)), new XElement("y", N(p.Lat))),
                        new XElement("Score", Score(p).ToString("0.##", Inv)),
                        new XElement("attributes",
                            new XElement("AddNum", HouseNumber(p)), new XElement("City", p.City), new XElement("County", p.District),
                            new XElement("Region", p.Region), new XElement("CntryName", p.Country), new XElement("GeneralFlag", AddrType(p)),
                            new XElement("DisplayX", N(p.Lng)), new XElement("DisplayY", N(p.Lat)))));
                var doc = new XElement("findAddressCandidatesResponse",
                    new XElement("spatialReference", new XElement("wkid", 4326)), candidates);
                return new Reply(200, "application/xml; charset=utf-8", Xml(doc), "ArcGIS candidates (xml) " + asked + ": " + Names(found));
            }
            var html = new StringBuilder("<html><head><title>findAddressCandidates (GeocodeServer)</title></head><body>\n");
            html.Append("<div class=\"breadcrumbs\">Home &gt; services &gt; World (GeocodeServer) &gt; findAddressCandidates</div>\n");
            html.Append("<div class=\"candidates\"><h2>Candidates: " + found.Count + "</h2><ul>\n");
            foreach (var p in found)
                html.Append("<li>" + WebUtility.HtmlEncode(p.Display) + " (score " + (Score(p) * 100).ToString("0", Inv)
                            + ", x " + N(p.Lng) + ", y " + N(p.Lat) + ")</li>\n");
            html.Append("</ul></div>\n</body>\n</html>\n");
            return new Reply(200, "text/html; charset=utf-8", html.ToString(), "ArcGIS candidates (html) " + asked + ": " + Names(found));
        }

        static double Score(Place p) { return p.Kind == "address" ? 1.0 : p.Kind == "city" ? 0.9 : 0.7; }
        static string AddrType(Place p) { return p.Kind == "address" ? "PointAddress" : p.Kind == "city" ? "Locality" : p.Kind == "region" ? "Region" : "Country"; }
        static string HouseNumber(Place p) { var w = p.Street.Split(' ')[0]; return w.Length > 0 && char.IsDigit(w[0]) ? w : ""; }

        static string J(string s)
        {
            var sb = new StringBuilder("\"");
            foreach (char c in s)
            {
                if (c == '"' || c == '\\') sb.Append('\\').Append(c);
                else if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
                else sb.Append(c);
            }
            return sb.Append('"').ToString();
        }

        static string CandidatesJson(List<Place> found, string outFields)
        {
            var wanted = (outFields ?? "").Split(',').Select(s => s.Trim()).ToList();
            var fields = wanted.Contains("*") ? ArcFields : ArcFields.Where(a => wanted.Contains(a, StringComparer.OrdinalIgnoreCase)).ToArray();
            var sb = new StringBuilder("{\"spatialReference\":{\"wkid\":4326,\"latestWkid\":4326},\"candidates\":[");
            for (int i = 0; i < found.Count; i++)
            {
                var p = found[i];
                var values = new Dictionary<string, string>
                {
                    { "Match_addr", J(p.Display) }, { "Addr_type", J(AddrType(p)) }, { "AddNum", J(HouseNumber(p)) },
                    { "StAddr", J(p.Street) }, { "City", J(p.City) }, { "Subregion", J(p.District) }, { "Region", J(p.Region) },
                    { "Postal", J(p.Postcode) }, { "Country", J(p.Iso3) }, { "Cntry_Name", J(p.Country) },
                    { "DisplayX", N(p.Lng) }, { "DisplayY", N(p.Lat) }, { "Score", (Score(p) * 100).ToString("0", Inv) },
                };
                sb.Append(i > 0 ? "," : "").Append("{\"address\":").Append(J(p.Display))
                  .Append(",\"location\":{\"x\":").Append(N(p.Lng)).Append(",\"y\":").Append(N(p.Lat)).Append('}')
                  .Append(",\"score\":").Append((Score(p) * 100).ToString("0", Inv))
                  .Append(",\"attributes\":{").Append(string.Join(",", fields.Select(a => J(a) + ":" + values[a]))).Append('}')
                  .Append(",\"extent\":{\"xmin\":").Append(N(p.Lng - p.Span)).Append(",\"ymin\":").Append(N(p.Lat - p.Span))
                  .Append(",\"xmax\":").Append(N(p.Lng + p.Span)).Append(",\"ymax\":").Append(N(p.Lat + p.Span)).Append("}}");
            }
            return sb.Append("]}").ToString();
        }

        // ---------------------------------------------------------------- OS map WMS (key test)
        // OSMapConfiguration.cs tests the map key with {MapUrl}wms?service=wms&request=GetCapabilities&api=..;
        // it reads nothing from the body, only whether the request fails (401: a bad key).

        static Reply Wms(Request r)
        {
            if (!r.Path.EndsWith("/wms", StringComparison.OrdinalIgnoreCase) || !"GetCapabilities".Equals(r.Get("request"), StringComparison.OrdinalIgnoreCase))
                return NotFound(r, "WMS");
            if (Refused(r, "api") || r.Get("api") == null)
                return new Reply(401, "text/plain", "Invalid API key.", "WMS refusal (api key empty or refused)");
            XNamespace wms = "http://www.opengis.net/wms";
            var layers = new XElement(wms + "Layer", new XElement(wms + "Title", "Stand-in map"));
            foreach (var type in new[] { "Road", "Arial", "Pedestrian", "Dark" })
                layers.Add(new XElement(wms + "Layer", new XElement(wms + "Name", type), new XElement(wms + "Title", type)));
            var caps = new XElement(wms + "WMS_Capabilities", new XAttribute("version", r.Get("version") ?? "1.3.0"),
                new XElement(wms + "Service", new XElement(wms + "Name", "WMS"), new XElement(wms + "Title", "Local stand-in map service")),
                new XElement(wms + "Capability", layers));
            return new Reply(200, "text/xml; charset=utf-8", Xml(caps), "WMS GetCapabilities");
        }

        // ---------------------------------------------------------------- Hong Kong locator
        // The add-in reads it with parseLocJ2 (frmGeo.GeocodeMethods.cs), the parser of the ArcGIS
        // f=json reply too (frmGeo.cs geocodeMethod1xx), so this answers the same candidates JSON.

        static Reply HongKong(Request r)
        {
            if (r.Path.ToLowerInvariant() != "/locator/v1/search") return NotFound(r, "HK locator");
            if (Refused(r, "token"))
                return new Reply(403, "application/json; charset=utf-8", "{\"error\":{\"code\":499,\"message\":\"Token Required\",\"details\":[]}}", "HK locator refusal (token empty or refused)");
            var parts = new[] { r.Get("street"), r.Get("city"), r.Get("state"), r.Get("postalCode") };
            var area = r.Get("geographicarea");
            var country = r.Get("country");
            var found = gazetteer.Find(parts, p => (string.IsNullOrEmpty(area) || Gazetteer.CountryIs(p, area))
                                                && (string.IsNullOrEmpty(country) || Gazetteer.CountryIs(p, country)));
            int max;
            if (int.TryParse(r.Get("maxlocations"), out max) && max > 0) found = found.Take(max).ToList();
            return new Reply(200, "application/json; charset=utf-8", CandidatesJson(found, "*"),
                "HK locator \"" + string.Join(",", parts.Where(s => !string.IsNullOrEmpty(s))) + "\" in " + (area ?? "") + (country != null ? "," + country : "") + ": " + Names(found));
        }

        // ---------------------------------------------------------------- OS insight / places pages
        // OSInsights.cs reads an HTML page (from the first "<div " to "</body>"); errors as
        // application/json {fault:{faultstring}} or application/xml <AddressAPI><error>.
        // OSMapConfiguration.cs tests the insight key with {InsightUrl}postcode?postcode=..&key=..
        // OSNewPlaces.cs asks {PlacesUrl}radius?point=lat,lng&radius=metres&key=.. for the addresses
        // around a point, read as <AddressAPI><results><DPA>.

        static Reply Insight(Request r)
        {
            string[] bases = { "/arcgis/rest/services/places-service/v1_beta3/category/", "/ps/httpi/insightAPI", "/ps/httpi/opennames/nameSearch/1.0" };
            var basePath = bases.FirstOrDefault(b => r.Path.StartsWith(b, StringComparison.OrdinalIgnoreCase));
            if (basePath == null) return NotFound(r, "insight");
            var what = Decode(r.Path.Substring(basePath.Length)).Trim('/');
            if (what.StartsWith("uprns/", StringComparison.OrdinalIgnoreCase)) what = what.Substring(6);
            if (Refused(r, "key") || Refused(r, "productKey") || (r.Get("key") == null && r.Get("productKey") == null))
                return new Reply(401, "application/json; charset=utf-8",
                    "{\"fault\":{\"faultstring\":\"Invalid ApiKey\",\"detail\":{\"errorcode\":\"oauth.v2.InvalidApiKey\"}}}", "insight refusal (key empty or refused)");

            if (what.Equals("postcode", StringComparison.OrdinalIgnoreCase))
            {
                var postcode = (r.Get("postcode") ?? "").Replace(" ", "");
                var found = gazetteer.Places.Where(p => p.Postcode != "" && p.Postcode.Replace(" ", "").Equals(postcode, StringComparison.OrdinalIgnoreCase)).ToList();
                var results = new XElement("results");
                foreach (var p in found)
                    results.Add(new XElement("DPA", new XElement("UPRN", p.Id), new XElement("ADDRESS", p.Display),
                                             new XElement("LAT", N(p.Lat)), new XElement("LNG", N(p.Lng))));
                return new Reply(200, "application/xml; charset=utf-8", Xml(new XElement("AddressAPI", results)), "insight postcode \"" + r.Get("postcode") + "\": " + Names(found));
            }

            if (what.Equals("radius", StringComparison.OrdinalIgnoreCase))
            {
                var point = (r.Get("point") ?? "").Split(',');
                var found = gazetteer.Within(double.Parse(point[0], Inv), double.Parse(point[1], Inv), double.Parse(r.Get("radius") ?? "", Inv));
                var results = new XElement("results");
                foreach (var p in found)
                    results.Add(new XElement("DPA", new XElement("UPRN", p.Id), new XElement("ADDRESS", p.Display),
                                             new XElement("LAT", N(p.Lat)), new XElement("LNG", N(p.Lng))));
                return new Reply(200, "application/xml; charset=utf-8", Xml(new XElement("AddressAPI", results)), "places within " + r.Get("radius") + " m of " + r.Get("point") + ": " + Names(found));
            }

            var place = gazetteer.Places.FirstOrDefault(p => p.Id == what);
            if (place == null)
            {
                var error = new XElement("AddressAPI", new XElement("error", new XElement("statuscode", 404), new XElement("message", "No record was found for UPRN " + what + ".")));
                return new Reply(404, "application/xml; charset=utf-8", Xml(error), "insight UPRN " + what + ": no match");
            }
            var title = r.Get("requestType") ?? "Places";
            var rows = new[] { "UPRN", place.Id, "Name", place.Name, "Address", place.Formatted, "District", place.District,
                               "Country", place.Country, "Latitude", N(place.Lat), "Longitude", N(place.Lng) };
            var html = new StringBuilder("<html><head><title>" + WebUtility.HtmlEncode(title) + "</title></head><body>\n<div class=\"insight\"><h1>"
                                         + WebUtility.HtmlEncode(title) + ": " + WebUtility.HtmlEncode(place.Name) + "</h1>\n<table>\n");
            for (int i = 0; i < rows.Length; i += 2)
                if (rows[i + 1] != "") html.Append("<tr><th>" + rows[i] + "</th><td>" + WebUtility.HtmlEncode(rows[i + 1]) + "</td></tr>\n");
            html.Append("</table></div>\n</body>\n</html>\n");
            return new Reply(200, "text/html; charset=utf-8", html.ToString(), "insight " + title + " for UPRN " + what + ": " + place.Display);
        }
    }
}
