// The small list of places the stand-in geocoders answer from (gazetteer.csv), and the word matching
// they share: a place matches when every word of the query is one of its words.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace WebServices
{
    class Place
    {
        public string Id, Name, Street, District, City, Region, RegionCode, Postcode, Country, Iso2, Iso3;
        public double Lat, Lng;
        public HashSet<string> Words = new HashSet<string>();
        /// <summary>Words of the row's own level (name, street and postcode for an address; the city,
        /// region or country otherwise) that its coarser levels do not have.</summary>
        public HashSet<string> OwnWords = new HashSet<string>();

        /// <summary>"address" when the row has a street, else "city", "region" or "country".</summary>
        public string Kind
        {
            get { return Street != "" ? "address" : City != "" ? "city" : Region != "" ? "region" : "country"; }
        }

        /// <summary>Half the side of the bounding box, in degrees, by kind.</summary>
        public double Span
        {
            get { return Kind == "address" ? 0.0015 : Kind == "city" ? 0.15 : Kind == "region" ? 1.5 : 5.0; }
        }

        /// <summary>Zoom level a map would use for this kind of place.</summary>
        public int Zoom
        {
            get { return Kind == "address" ? 17 : Kind == "city" ? 12 : Kind == "region" ? 7 : 5; }
        }

        /// <summary>The non-empty parts from the most to the least precise, without repeats.</summary>
        public string Display
        {
            get { return JoinDistinct(Name, Street, District, City, Region, Postcode, Country); }
        }

        /// <summary>A postal-style one-line address: "street, city, region postcode, country".</summary>
        public string Formatted
        {
            get { return JoinDistinct(Street, City, (Region + " " + Postcode).Trim(), Country); }
        }

        static string JoinDistinct(params string[] parts)
        {
            var seen = new List<string>();
            foreach (var p in parts)
                if (p != "" && !seen.Any(s => string.Equals(s, p, StringComparison.OrdinalIgnoreCase)))
                    seen.Add(p);
            return string.Join(", ", seen);
        }
    }

    class Gazetteer
    {
        public readonly List<Place> Places = new List<Place>();

        public static Gazetteer Load(string path)
        {
            var g = new Gazetteer();
            string[] header = null;
            foreach (var raw in File.ReadAllLines(path, Encoding.UTF8))
            {
                var line = raw.Trim();
                if (line == "" || line.StartsWith("#")) continue;
                var cells = SplitCsv(line);
                if (header == null) { header = cells.Select(c => c.Trim().ToLowerInvariant()).ToArray(); continue; }
                Func<string, string> col = name =>
                {
                    int i = Array.IndexOf(header, name);
                    return i >= 0 && i < cells.Count ? cells[i].Trim() : "";
                };
                var p = new Place
                {
                    Id = col("id"), Name = col("name"), Street = col("street"), District = col("district"),
                    City = col("city"), Region = col("region"), RegionCode = col("regioncode"), Postcode = col("postcode"), Country = col("country"),
                    Iso2 = col("iso2").ToUpperInvariant(), Iso3 = col("iso3").ToUpperInvariant(),
                    Lat = double.Parse(col("lat"), CultureInfo.InvariantCulture),
                    Lng = double.Parse(col("lng"), CultureInfo.InvariantCulture),
                };
                foreach (var w in WordsOf(p.Name, p.Street, p.District, p.City, p.Region, p.RegionCode, p.Postcode, p.Country, p.Iso2, p.Iso3))
                    p.Words.Add(w);
                if (p.Postcode != "") p.Words.Add(p.Postcode.Replace(" ", "").ToLowerInvariant());
                var own = p.Kind == "address" ? WordsOf(p.Name, p.Street, p.Postcode, p.Postcode.Replace(" ", ""))
                        : p.Kind == "city" ? WordsOf(p.City) : p.Kind == "region" ? WordsOf(p.Region, p.RegionCode) : WordsOf(p.Country, p.Iso2, p.Iso3);
                var coarser = p.Kind == "address" ? WordsOf(p.City, p.Region, p.RegionCode, p.Country, p.Iso2, p.Iso3)
                            : p.Kind == "city" ? WordsOf(p.Region, p.RegionCode, p.Country, p.Iso2, p.Iso3) : p.Kind == "region" ? WordsOf(p.Country, p.Iso2, p.Iso3) : new List<string>();
                p.OwnWords = new HashSet<string>(own.Where(w => !coarser.Contains(w)));
                if (p.OwnWords.Count == 0) p.OwnWords = new HashSet<string>(own);
                g.Places.Add(p);
            }
            return g;
        }

        /// <summary>
        /// The places holding every word of the query (case-insensitive) and at least one of their own
        /// words, so "London" gives the city and not the addresses in it, the least wordy first.
        /// No words gives no place.
        /// </summary>
        public List<Place> Find(IEnumerable<string> queryParts, Func<Place, bool> filter = null)
        {
            var words = WordsOf(queryParts.ToArray());
            if (words.Count == 0) return new List<Place>();
            return Places.Where(p => words.All(w => p.Words.Contains(w)) && words.Any(w => p.OwnWords.Contains(w)) && (filter == null || filter(p)))
                         .OrderBy(p => p.Words.Count).ToList();
        }

        /// <summary>The place nearest to a point, if one lies within maxKm.</summary>
        public List<Place> Nearest(double lat, double lng, double maxKm)
        {
            var best = Places.OrderBy(p => Km(lat, lng, p.Lat, p.Lng)).FirstOrDefault();
            var list = new List<Place>();
            if (best != null && Km(lat, lng, best.Lat, best.Lng) <= maxKm) list.Add(best);
            return list;
        }

        /// <summary>The addresses within the given metres of a point, the nearest first.</summary>
        public List<Place> Within(double lat, double lng, double metres)
        {
            return Places.Where(p => p.Kind == "address" && Km(lat, lng, p.Lat, p.Lng) * 1000 <= metres)
                         .OrderBy(p => Km(lat, lng, p.Lat, p.Lng)).ToList();
        }

        /// <summary>True when code names this place's country by ISO 2 or 3 letters or by name.</summary>
        public static bool CountryIs(Place p, string code)
        {
            code = code.Trim();
            return code.Equals(p.Iso2, StringComparison.OrdinalIgnoreCase)
                || code.Equals(p.Iso3, StringComparison.OrdinalIgnoreCase)
                || code.Equals(p.Country, StringComparison.OrdinalIgnoreCase);
        }

        static double Km(double lat1, double lng1, double lat2, double lng2)
        {
            double r = Math.PI / 180, dLat = (lat2 - lat1) * r, dLng = (lng2 - lng1) * r;
            double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2)
                     + Math.Cos(lat1 * r) * Math.Cos(lat2 * r) * Math.Sin(dLng / 2) * Math.Sin(dLng / 2);
            return 6371 * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
        }

        /// <summary>Lower-case runs of letters and digits.</summary>
        public static List<string> WordsOf(params string[] texts)
        {
            var words = new List<string>();
            foreach (var t in texts)
            {
                if (t == null) continue;
                var sb = new StringBuilder();
                foreach (char c in t + " ")
                {
                    if (char.IsLetterOrDigit(c)) sb.Append(char.ToLowerInvariant(c));
                    else if (sb.Length > 0) { words.Add(sb.ToString()); sb.Clear(); }
                }
            }
            return words;
        }

        static List<string> SplitCsv(string line)
        {
            var cells = new List<string>();
            var sb = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (quoted)
                {
                    if (c == '"' && i + 1 < line.Length && line[i + 1] == '"') { sb.Append('"'); i++; }
                    else if (c == '"') quoted = false;
                    else sb.Append(c);
                }
                else if (c == '"') quoted = true;
                else if (c == ',') { cells.Add(sb.ToString()); sb.Clear(); }
                else sb.Append(c);
            }
            cells.Add(sb.ToString());
            return cells;
        }
    }
}
