/*
 * Maps English country and territory names to two-letter codes held as strings, using one
 * Hashtable that the constructor fills and getcode reads. Each new instance builds its own table
 * of entries, so construction does all the work and a lookup only hashes the given name once.
 * Nothing changes the table after the constructor returns, so callers can only query it. A name
 * not entered verbatim, including its casing, punctuation and spacing, gives null rather than an
 * exception.
 */
using System.Collections;

/// <summary>
/// Holds no state beyond the name-to-code table. Callers create an instance, then call getcode as
/// often as needed.
/// </summary>
public class isocode
{
    /// <summary>
    /// Keys are the country names and values are the code strings, both stored as object, so reads
    /// need the cast done in getcode. The default comparer is used, so keys match by ordinal,
    /// case-sensitive string equality.
    /// </summary>
    private System.Collections.Hashtable htCountries; 
    /// <summary>
    /// Fills the table with one Add call per entry. The order of the calls has no effect on
    /// lookups, since a hashtable finds entries by hash, not by position.
    /// </summary>
    public isocode()
    {
        // Created with default capacity, so it grows and rehashes while the entries below are
        // added. This cost is paid once per instance.
        htCountries = new System.Collections.Hashtable();
        // Hashtable.Add throws ArgumentException when a key already exists. Adding a name that
        // duplicates any entry below makes the constructor fail, and no instance is produced.
        // Codes may repeat without error, because only keys are checked.
        htCountries.Add("Afghanistan", "AF");
        htCountries.Add("Aland Islands", "AX");
        htCountries.Add("Albania", "AL");
        htCountries.Add("Algeria", "DZ");
        htCountries.Add("American Samoa", "AS");
        htCountries.Add("Andorra", "AD");
        htCountries.Add("Angola", "AO");
        htCountries.Add("Anguilla", "AI");
        htCountries.Add("Antarctica", "AQ");
        htCountries.Add("Antigua and Barbuda", "AG");
        htCountries.Add("Argentina", "AR");
        htCountries.Add("Armenia", "AM");
        htCountries.Add("Aruba", "AW");
        htCountries.Add("Australia", "AU");
        htCountries.Add("Austria", "AT");
        htCountries.Add("Azerbaijan", "AZ");
        htCountries.Add("Bahamas", "BS");
        htCountries.Add("Bahrain", "BH");
        htCountries.Add("Bangladesh", "BD");
        htCountries.Add("Barbados", "BB");
        htCountries.Add("Belarus", "BY");
        htCountries.Add("Belgium", "BE");
        htCountries.Add("Belize", "BZ");
        htCountries.Add("Benin", "BJ");
        htCountries.Add("Bermuda", "BM");
        htCountries.Add("Bhutan", "BT");
        htCountries.Add("Bolivia", "BO");
        htCountries.Add("Bosnia and Herzegovina", "BA");
        htCountries.Add("Botswana", "BW");
        htCountries.Add("Bouvet Island", "BV");
        htCountries.Add("Brazil", "BR");
        htCountries.Add("British Indian Ocean Territory", "IO");
        htCountries.Add("Brunei Darussalam", "BN");
        htCountries.Add("Bulgaria", "BG");
        htCountries.Add("Burkina Faso", "BF");
        htCountries.Add("Burundi", "BI");
        htCountries.Add("Cambodia", "KH");
        htCountries.Add("Cameroon", "CM");
        htCountries.Add("Canada", "CA");
        htCountries.Add("Cape Verde", "CV");
        htCountries.Add("Cayman Islands", "KY");
        htCountries.Add("Central African Republic", "CF");
        htCountries.Add("Chad", "TD");
        htCountries.Add("Chile", "CL");
        htCountries.Add("China", "CN");
        htCountries.Add("Christmas Island", "CX");
        htCountries.Add("Cocos (Keeling) Islands", "CC");
        htCountries.Add("Colombia", "CO");
        htCountries.Add("Comoros", "KM");
        htCountries.Add("Congo", "CG");
        // The key begins with "The" even though it sits among the C entries. A lookup for this
        // code must pass the full string "The Democratic Republic of The Congo"; "Congo" alone
        // returns "CG" from the entry above.
        htCountries.Add("The Democratic Republic of The Congo", "CD");
        htCountries.Add("Cook Islands", "CK");
        htCountries.Add("Costa Rica", "CR");
        // Keys match only character for character. "Cote D'ivoire" finds "CI", while "Cote
        // d'Ivoire" or a form with an accented letter returns null.
        htCountries.Add("Cote D'ivoire", "CI");
        htCountries.Add("Croatia", "HR");
        htCountries.Add("Cuba", "CU");
        htCountries.Add("Cyprus", "CY");
        htCountries.Add("Czech Republic", "CZ");
        htCountries.Add("Denmark", "DK");
        htCountries.Add("Djibouti", "DJ");
        htCountries.Add("Dominica", "DM");
        htCountries.Add("Dominican Republic", "DO");
        htCountries.Add("Ecuador", "EC");
        htCountries.Add("Egypt", "EG");
        htCountries.Add("El Salvador", "SV");
        htCountries.Add("Equatorial Guinea", "GQ");
        htCountries.Add("Eritrea", "ER");
        htCountries.Add("Estonia", "EE");
        htCountries.Add("Ethiopia", "ET");
        htCountries.Add("Falkland Islands (Malvinas)", "FK");
        htCountries.Add("Faroe Islands", "FO");
        htCountries.Add("Fiji", "FJ");
        htCountries.Add("Finland", "FI");
        htCountries.Add("France", "FR");
        htCountries.Add("French Guiana", "GF");
        htCountries.Add("French Polynesia", "PF");
        htCountries.Add("French Southern Territories", "TF");
        htCountries.Add("Gabon", "GA");
        htCountries.Add("Gambia", "GM");
        htCountries.Add("Georgia", "GE");
        htCountries.Add("Germany", "DE");
        htCountries.Add("Ghana", "GH");
        htCountries.Add("Gibraltar", "GI");
        htCountries.Add("Greece", "GR");
        htCountries.Add("Greenland", "GL");
        htCountries.Add("Grenada", "GD");
        htCountries.Add("Guadeloupe", "GP");
        htCountries.Add("Guam", "GU");
        htCountries.Add("Guatemala", "GT");
        htCountries.Add("Guernsey", "GG");
        htCountries.Add("Guinea", "GN");
        htCountries.Add("Guinea-bissau", "GW");
        htCountries.Add("Guyana", "GY");
        htCountries.Add("Haiti", "HT");
        htCountries.Add("Heard Island and Mcdonald Islands", "HM");
        htCountries.Add("Holy See (Vatican City State)", "VA");
        htCountries.Add("Honduras", "HN");
        htCountries.Add("Hong Kong", "HK");
        htCountries.Add("Hungary", "HU");
        htCountries.Add("Iceland", "IS");
        htCountries.Add("India", "IN");
        htCountries.Add("Indonesia", "ID");
        htCountries.Add("Iran", "IR");
        htCountries.Add("Iraq", "IQ");
        htCountries.Add("Ireland", "IE");
        htCountries.Add("Isle of Man", "IM");
        htCountries.Add("Israel", "IL");
        htCountries.Add("Italy", "IT");
        htCountries.Add("Jamaica", "JM");
        htCountries.Add("Japan", "JP");
        htCountries.Add("Jersey", "JE");
        htCountries.Add("Jordan", "JO");
        htCountries.Add("Kazakhstan", "KZ");
        htCountries.Add("Kenya", "KE");
        htCountries.Add("Kiribati", "KI");
        // "Korea" and "Korea, Republic of" are separate keys with different codes. Each is found
        // only by its own exact string, never by a shared prefix.
        htCountries.Add("Korea", "KP");
        htCountries.Add("Korea, Republic of", "KR");
        htCountries.Add("Kuwait", "KW");
        htCountries.Add("Kyrgyzstan", "KG");
        htCountries.Add("Lao People's Democratic Republic", "LA");
        htCountries.Add("Latvia", "LV");
        htCountries.Add("Lebanon", "LB");
        htCountries.Add("Lesotho", "LS");
        htCountries.Add("Liberia", "LR");
        htCountries.Add("Libyan Arab Jamahiriya", "LY");
        htCountries.Add("Liechtenstein", "LI");
        htCountries.Add("Lithuania", "LT");
        htCountries.Add("Luxembourg", "LU");
        htCountries.Add("Macao", "MO");
        // Names with a trailing comma phrase are stored whole. A caller must pass the text
        // including the comma and the words after it, e.g. "Macedonia, The Former", to get "MK".
        htCountries.Add("Macedonia, The Former", "MK");
        htCountries.Add("Madagascar", "MG");
        htCountries.Add("Malawi", "MW");
        htCountries.Add("Malaysia", "MY");
        htCountries.Add("Maldives", "MV");
        htCountries.Add("Mali", "ML");
        htCountries.Add("Malta", "MT");
        htCountries.Add("Marshall Islands", "MH");
        htCountries.Add("Martinique", "MQ");
        htCountries.Add("Mauritania", "MR");
        htCountries.Add("Mauritius", "MU");
        htCountries.Add("Mayotte", "YT");
        htCountries.Add("Mexico", "MX");
        htCountries.Add("Micronesia, Federated States of", "FM");
        htCountries.Add("Moldova, Republic of", "MD");
        htCountries.Add("Monaco", "MC");
        htCountries.Add("Mongolia", "MN");
        htCountries.Add("Montenegro", "ME");
        htCountries.Add("Montserrat", "MS");
        htCountries.Add("Morocco", "MA");
        htCountries.Add("Mozambique", "MZ");
        htCountries.Add("Myanmar", "MM");
        htCountries.Add("Namibia", "NA");
        htCountries.Add("Nauru", "NR");
        htCountries.Add("Nepal", "NP");
        htCountries.Add("Netherlands", "NL");
        htCountries.Add("Netherlands Antilles", "AN");
        htCountries.Add("New Caledonia", "NC");
        htCountries.Add("New Zealand", "NZ");
        htCountries.Add("Nicaragua", "NI");
        htCountries.Add("Niger", "NE");
        htCountries.Add("Nigeria", "NG");
        htCountries.Add("Niue", "NU");
        htCountries.Add("Norfolk Island", "NF");
        htCountries.Add("Northern Mariana Islands", "MP");
        htCountries.Add("Norway", "NO");
        htCountries.Add("Oman", "OM");
        htCountries.Add("Pakistan", "PK");
        htCountries.Add("Palau", "PW");
        htCountries.Add("Palestinian Territory, Occupied", "PS");
        htCountries.Add("Panama", "PA");
        htCountries.Add("Papua New Guinea", "PG");
        htCountries.Add("Paraguay", "PY");
        htCountries.Add("Peru", "PE");
        htCountries.Add("Philippines", "PH");
        htCountries.Add("Pitcairn", "PN");
        htCountries.Add("Poland", "PL");
        htCountries.Add("Portugal", "PT");
        htCountries.Add("Puerto Rico", "PR");
        htCountries.Add("Qatar", "QA");
        htCountries.Add("Reunion", "RE");
        htCountries.Add("Romania", "RO");
        htCountries.Add("Russian Federation", "RU");
        htCountries.Add("Rwanda", "RW");
        htCountries.Add("Saint Helena", "SH");
        htCountries.Add("Saint Kitts and Nevis", "KN");
        htCountries.Add("Saint Lucia", "LC");
        htCountries.Add("Saint Pierre and Miquelon", "PM");
        htCountries.Add("Saint Vincent and The Grenadines", "VC");
        htCountries.Add("Samoa", "WS");
        htCountries.Add("San Marino", "SM");
        htCountries.Add("Sao Tome and Principe", "ST");
        htCountries.Add("Saudi Arabia", "SA");
        htCountries.Add("Senegal", "SN");
        htCountries.Add("Serbia", "RS");
        htCountries.Add("Seychelles", "SC");
        htCountries.Add("Sierra Leone", "SL");
        htCountries.Add("Singapore", "SG");
        htCountries.Add("Slovakia", "SK");
        htCountries.Add("Slovenia", "SI");
        htCountries.Add("Solomon Islands", "SB");
        htCountries.Add("Somalia", "SO");
        htCountries.Add("South Africa", "ZA");
        htCountries.Add("South Georgia and The South Sandwich Islands", "GS");
        htCountries.Add("Spain", "ES");
        htCountries.Add("Sri Lanka", "LK");
        htCountries.Add("Sudan", "SD");
        htCountries.Add("Suriname", "SR");
        htCountries.Add("Svalbard and Jan Mayen", "SJ");
        htCountries.Add("Swaziland", "SZ");
        htCountries.Add("Sweden", "SE");
        htCountries.Add("Switzerland", "CH");
        htCountries.Add("Syrian Arab Republic", "SY");
        htCountries.Add("Taiwan, Province of China", "TW");
        htCountries.Add("Tajikistan", "TJ");
        htCountries.Add("Tanzania, United Republic of", "TZ");
        htCountries.Add("Thailand", "TH");
        htCountries.Add("Timor-leste", "TL");
        htCountries.Add("Togo", "TG");
        htCountries.Add("Tokelau", "TK");
        htCountries.Add("Tonga", "TO");
        htCountries.Add("Trinidad and Tobago", "TT");
        htCountries.Add("Tunisia", "TN");
        htCountries.Add("Turkey", "TR");
        htCountries.Add("Turkmenistan", "TM");
        htCountries.Add("Turks and Caicos Islands", "TC");
        htCountries.Add("Tuvalu", "TV");
        htCountries.Add("Uganda", "UG");
        htCountries.Add("Ukraine", "UA");
        htCountries.Add("United Arab Emirates", "AE");
        htCountries.Add("United Kingdom", "GB");
        htCountries.Add("United States", "US");
        // "United States" returns "US" and "United States Minor Outlying Islands" returns "UM". A
        // lookup never falls back to a shorter or longer name.
        htCountries.Add("United States Minor Outlying Islands", "UM");
        htCountries.Add("Uruguay", "UY");
        htCountries.Add("Uzbekistan", "UZ");
        htCountries.Add("Vanuatu", "VU");
        htCountries.Add("Venezuela", "VE");
        htCountries.Add("Viet Nam", "VN");
        htCountries.Add("Virgin Islands, British", "VG");
        htCountries.Add("Virgin Islands, U.S.", "VI");
        htCountries.Add("Wallis and Futuna", "WF");
        htCountries.Add("Western Sahara", "EH");
        htCountries.Add("Yemen", "YE");
        htCountries.Add("Zambia", "ZM");
        // Last entry. After this the table is complete, and no member adds, removes or changes
        // entries.
        htCountries.Add("Zimbabwe", "ZW");
    }
    /// <summary>
    /// Returns the code for countryName by a single indexer read on the table. Example:
    /// getcode("Germany") hashes "Germany", finds the entry added above and returns "DE".
    /// getcode("germany") or getcode("Atlantis") finds no key and returns null. Passing null as
    /// countryName makes the Hashtable indexer throw ArgumentNullException.
    /// </summary>
    public string getcode(string countryName)
    {
        // The Hashtable indexer returns null for a missing key instead of throwing, and casting
        // null to string gives null, so callers must check for null before using the result. Every
        // stored value is a string, so the cast does not fail for a key that is present.
        return (string)htCountries[countryName];
    }
}
