namespace PeldaRix
{
    public static class Constant
    {
        /// <summary>The icon that stands for "no symbol" on route and polygon tables.</summary>
        public const string BLANK_ICON = "blank.png";
    }

    public static class EvrovoGateway
    {
        /// <summary>
        /// Written before a table's name and info-box columns on the tables' sheet. Loading keeps
        /// what it reads, so the prefix stays empty.
        /// </summary>
        public const string NamePrepend = "";
    }

    public static class KeyResources
    {
        /// <summary>The name of the worksheet control that held the map key's URL in earlier versions.</summary>
        public const string Url = "EvrovoKeyUrl";
    }
}
