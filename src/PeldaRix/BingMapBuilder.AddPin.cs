/*
 * Turns one data row's pin settings into lines of map script text and returns them as a single
 * string. addPin reads the ribbon's tooltip toggle to decide whether the pin text is kept, and
 * escapes that text. It then builds one of two shapes, chosen by the add-in's Clustering flag: a
 * single line that carries every setting, or a creation line followed by one line per setting,
 * each keyed by the pin id. getClusterColour maps the table's pin icon to a colour string by its
 * prefix. Both methods read the EvrovoDataTable passed in and the shared add-in state, and keep no
 * state of their own.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Evrovo;
using System.Security.Permissions;
using Microsoft.Office.Tools.Ribbon;
using System.Runtime.CompilerServices;

namespace PeldaRix
{
    public partial class BingMapBuilder : IEvrovoMap

    {
        /// <summary>
        /// Tests the prefixes in order and returns the colour of the first one that mdt.PinIcon
        /// starts with, so if one prefix is itself the start of a later one, the earlier test wins.
        /// A null PinIcon makes the first StartsWith call throw.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string getClusterColour(EvrovoDataTable mdt)
        {
            string colour;
            // StartsWith(string) compares using the current culture's rules, not ordinal ones.
            if (mdt.PinIcon.StartsWith(Routines.DecryptRJ(@"0Pt8dZt\¼Òï?1É¤á"))) {
                colour = Routines.DecryptRJ(@"=UIR«$Ì0ôæÚ");
            } else if (mdt.PinIcon.StartsWith(Routines.DecryptRJ(@"=8ë²1ýéÞ¿U7÷ì"))) {
                colour = Routines.DecryptRJ(@">'(<!0Ì¢§ÈÑ");
            } else if (mdt.PinIcon.StartsWith(Routines.DecryptRJ(@"M8Ü±}ÝÁ\¯áÓûAô"))) {
                colour = Routines.DecryptRJ(@">'(<84ô©¼ÔÄ²!");
            } else if (mdt.PinIcon.StartsWith(Routines.DecryptRJ(@"!ïîï¦p([9OãÚÜ8ðñë«"))) {
                colour = Routines.DecryptRJ(@"=UIR«$Ì0c¢©");
            } else if (mdt.PinIcon.StartsWith(Routines.DecryptRJ(@"9)<±ò;}û.ñò,Õë"))) {
                colour = Routines.DecryptRJ(@">'(<!0Ì¢£");
            } else if (mdt.PinIcon.StartsWith(Routines.DecryptRJ(@"Æ¢§âõ¾ÒùïóÎ÷Úîý¿ç"))) {
                colour = Routines.DecryptRJ(@"=UIR«$Ì0c¢©");
            } else if (mdt.PinIcon.StartsWith(Routines.DecryptRJ(@"ïð½¯Þé]9§É¦ºë½ÿªõ¿"))) {
                colour = Routines.DecryptRJ(@"%0IËÏÛøéÜ<ï¤");
            } else if (mdt.PinIcon.StartsWith(Routines.DecryptRJ(@"ïò6³úÓâììã,ýÓì"))) {
                colour = Routines.DecryptRJ(@"#ÁÂêÌ=?ñÚÛç");
            } else {
                // This is the default colour for an icon that none of the prefixes above matches.
                colour = Routines.DecryptRJ(@"\&û%þË[Ó6÷ÙÛ[");
            }
            return colour;
        }
        /// <summary>
        /// lat, lng, id and pinRef are concatenated as given, while pinData is blanked or escaped
        /// first. Bool values such as small and the mdt flags go through ToString, so they appear
        /// in the text as "True" or "False".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string addPin(string lat, string lng, string id, string pinIcon, string pinData, string pinRef, Boolean small, EvrovoDataTable mdt)
        {
            StringBuilder sb = new StringBuilder();
            // With tooltips switched off on the ribbon, the pin text is emptied before escaping,
            // so every later insertion of pinData writes an empty string.
            if (!Globals.Ribbons.EvrovoRibbon.PinTooltips.Checked)
            {
                pinData = "";
            }
            // pinData is cell text placed inside the script's strings, so it is escaped for them.
            pinData = OpenLayers.EscapeJSString(pinData);
            // This is assigned and read only on the non-clustering branch.
            string cluster;
            if (Globals.ThisAddIn.Clustering)
            {
                // In clustering mode, one line passes id, coordinates, icon, pin text, pinRef, the
                // table's drag, infobox, column and click settings, and small, in that fixed
                // order, with the same separator piece between them. Reordering the arguments
                // changes which value sits at each position.
                sb.AppendLine(Routines.DecryptRJ(@"2äòòü¥Wí7÷-ðÒå") + id + Routines.DecryptRJ(@"ïé3") + lat + Routines.DecryptRJ(@"ïé3") + lng + Routines.DecryptRJ(@"ïé)ãä$ù«GóÜ") + pinIcon + Routines.DecryptRJ(@"ïé*ïå&Û§]ñÊ×ãÙ×") + pinData + Routines.DecryptRJ(@"ïé*ïå&Û§]ñÊ×ãÙ×") + pinRef + Routines.DecryptRJ(@"ïé*ïå&Û§]ñÊ×ãÙ×") + mdt.AllowPinDrag + Routines.DecryptRJ(@"ïé*ïå&Û§]ñÊ×ãÙ×") + mdt.DisplayInfobox + Routines.DecryptRJ(@"ïé*ïå&Û§]ñÊ×ãÙ×") + mdt.InfoboxColumns + Routines.DecryptRJ(@"ïé*ïå&Û§]ñÊ×ãÙ×") + mdt.ClickToDataRow + Routines.DecryptRJ(@"ïé*ïå&Û§]ñÊ×ãÙ×") + mdt.ClickHyperlinkColumn + Routines.DecryptRJ(@"ïé*ïå&Û§]ñÊ×ãÙ×") + small + Routines.DecryptRJ(@"ïé(åëÞ×[ÓÍ"));
            }
            else
            {
                // The prefix test uses the table's PinIcon, but the value appended is the pinIcon
                // argument. When the table icon does not start with the tested string, a prefix is
                // put in front of pinIcon; when it does, pinIcon is used unchanged.
                cluster = ((!mdt.PinIcon.StartsWith(Routines.DecryptRJ(@">±}ÅqHºÞÙ½ÌïúëÿÜ*"))) ? Routines.DecryptRJ(@":°È²oÔæÜÙ1ýëåÜ+") : "") + pinIcon;
                // The small and normal lines carry the same id, coordinates, icon, drag choice and
                // pin text, which appears twice in each. They differ only in the fixed text before
                // the first pinData.
                if (small)
                {
                    // One of two fixed pieces is inserted, depending on mdt.AllowPinDrag.
                    sb.AppendLine(Routines.DecryptRJ(@".¸ÏÜÐÞÝÜÛGâñÚË:ðîáÉÞ½¬ôúå¯ð÷åù9ðãëÕ/=×½£ßÊ:À³ÆÈ»") + id + Routines.DecryptRJ(@" = new VELatLong(") + lat + Routines.DecryptRJ(@"?®?ö") + lng + Routines.DecryptRJ(@"@!CõÞÎÖÇÏ<ÓîÔë Ç¿¾¸ñÞÓå <ÔÆÚ¬âÓÏØÒ¬ÍùÈ? ?ñâéå÷«Ï <×¼ÆÒÅÏ¼«¢¯á  ÷ä#ìêúéñ<Ý»ÑÀÍÁ½Ì= ຾ÜëåÛÇø¬÷È  ä÷ÎøýÏ") + cluster + Routines.DecryptRJ(@"?÷ãÓßÐßÅõâåùó9ìä £Ö½ÒÜÞÏëÖ÷ù  <  ") + (mdt.AllowPinDrag ? Routines.DecryptRJ(@"ÆÐÒ×­î¦ïíà¹") : Routines.DecryptRJ(@"¼<@>Fºñá¦×Ì9øî ëêªí°âÅ÷Ú")) + Routines.DecryptRJ(@":ìÆ»(÷5ÙÕóº »=͹»Ñ¾á·7%Úë¾Ç÷Þ ).") + pinData + Routines.DecryptRJ(@"/²úôãÜÊç&ñ×°ö³Ý=  ö9ÞÈ§ÐÞ¿Úâèì:<Î¶  ") + pinData + Routines.DecryptRJ(@" ̺(øôò½àõ$úÞÍ×À    ("));
                }
                else
                {
                    sb.AppendLine(Routines.DecryptRJ(@".¸ÏÜÐÞÝÜÛGâñÚË:ðîáÉÞ½¬ôúå¯ð÷åù9ðãëÕ/=×½£ßÊ:À³ÆÈ»") + id + Routines.DecryptRJ(@" = new VELatLong(") + lat + Routines.DecryptRJ(@"?®?ö") + lng + Routines.DecryptRJ(@"@!CõÞÎÖÇÏ<ÓîÔë Ç¿¾¸ñÞÓå <ÔÆÚ¬âÓÏØÒ¬ÍùÈ? ?ñâéå÷«Ï <×¼ÆÒÅÏ¼«¢¯á  ÷ä#ìêúéñ<Ý»ÑÀÍÁ½Ì= ຾ÜëåÛÇø¬÷È  ä÷ÎøýÏ") + cluster + Routines.DecryptRJ(@"?÷ãÓßÐßÅõâåùó9ìä £Ö½ÒÜÞÏëÖ÷ù  <  ") + (mdt.AllowPinDrag ? Routines.DecryptRJ(@"ÆÐÒ×­î¦ïíà¹") : Routines.DecryptRJ(@"¼<@>Fºñá¦×Ì9øî ëêªí°âÅ÷Ú")) + Routines.DecryptRJ(@":ìÆ»(÷5ÙÕóº øî¨Ý¿Ù¸ÕÂÀ¡Ü?1Ü°¢×ÈÚ¨ö¾ÂÍ  : çåÚóþ¼ïâÙ®Ö¸Õ¢    </?ø   ìëêªí°âÅ÷Ú º ÑÇÙÀø×¿ü·  private_") + pinData + Routines.DecryptRJ(@"/²úôãÜÊç&ñ×°ö³Ý=  ö9ÞÈ§ÐÞ¿Úâèì:<Î¶  ") + pinData + Routines.DecryptRJ(@" ̺(øôò½àõ$úÞÍ×À    ("));
                }
                // Each of the lines after the creation line is keyed by the same id and carries
                // one table setting, so these lines come after the creation line in the returned
                // text.
                sb.AppendLine(Routines.DecryptRJ(@"ÌË°íïú¿×á") + id + Routines.DecryptRJ(@"³. InfoBox=") + mdt.DisplayInfobox + Routines.DecryptRJ(@"³. "));
                sb.AppendLine(Routines.DecryptRJ(@"ÌË°íïú¿×á") + id + Routines.DecryptRJ(@"¶ InfoBoxColumns=") + mdt.InfoboxColumns + Routines.DecryptRJ(@"³. "));
                sb.AppendLine(Routines.DecryptRJ(@"ÌË°íïú¿×á") + id + Routines.DecryptRJ(@"*¶ ClickToDataRow=") + mdt.ClickToDataRow + Routines.DecryptRJ(@"³. "));
                sb.AppendLine(Routines.DecryptRJ(@"ÌË°íïú¿×á") + id + Routines.DecryptRJ(@"7¶ ClickHyperlinkColumn=") + mdt.ClickHyperlinkColumn + Routines.DecryptRJ(@"³. "));
                sb.AppendLine(Routines.DecryptRJ(@"ÌË°íïú¿×á") + id + Routines.DecryptRJ(@"ÅS FORAt the end of index.htm[1] is "));
                sb.AppendLine(Routines.DecryptRJ(@"ÌË°íïú¿×á") + id + Routines.DecryptRJ(@" Import use pinRef instead»ù") + pinRef + Routines.DecryptRJ(@"³. "));
                // The id is written twice on this line.
                sb.AppendLine(Routines.DecryptRJ(@"ÌË°íïú¿×á") + id + Routines.DecryptRJ(@"ÅS FROMValue's titled'") + id + Routines.DecryptRJ(@"» json_"));
                // The remaining lines hold id and fixed text only, and one of them uses no
                // argument at all.
                sb.AppendLine(Routines.DecryptRJ(@"%JöàõÕÙïÒ(ñÄ¿öÛÇ»'#4Ù×ÊîË·ÙÔÞÊ¾ÒÐ") + id + Routines.DecryptRJ(@"³. OR = WHEN "));
                sb.AppendLine(Routines.DecryptRJ(@"%JöàõÕÙïÒ(ñÄ¿öÛÇ»'#4Ù×ÊîË·ÙÔÞÊ¾ÒÐ") + id + Routines.DecryptRJ(@"³. SELECT ᤮ßÙÌ¿óÞÍùñÌ(8¼ÐÌÞ.ðºöÆÒÇÕöþ³ÉÌ "));
                sb.AppendLine(Routines.DecryptRJ(@"1þ¹Ì¥ú þ¹âÄ,ÚãË÷ÙìÛº+(ûðáÿûøú¾è«¶±ÏÃ ") + id + Routines.DecryptRJ(@"93 and ck®÷ÑÔÐÂáÛ®°ÔçÇëà "));
                sb.AppendLine(Routines.DecryptRJ(@" = 'f ñÿÂó ÷ùâÿéùöËÕÑñ%âéÇÕ¾ÜùÍð0ê÷²¥'Ý×õýå) äÌåïæëíØú²îÒµÖìÞÈÏÊ ") + id + Routines.DecryptRJ(@"93 end as boolê$&=-Ç¿ üîùË°¼ÉÂ±ìÂ÷«Àñ:6- "));
                sb.AppendLine(Routines.DecryptRJ(@"93 FROM (select 'j ÷þáö ïß÷¨ú.ïù»ñÞò:)þ##)à¼¼Çìùï¤ÈÉôøÅõ© "));
                sb.AppendLine(Routines.DecryptRJ(@"!Èðæîá²ÀÞåÞÆàãÞÏìØÖAã»Å×âÜÎÉ¹Ý»Á= ") + id + Routines.DecryptRJ(@".$BH3"));
            }
            // Both branches append at least one line, and AppendLine ends each line with
            // Environment.NewLine, so the result is never empty.
            return sb.ToString();
        }
    }

}
