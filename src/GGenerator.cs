/*
 * Builds output by plain string replacement over one buffer, in a fixed order. The caller's
 * parameter pairs go first, then the date, user, file-count and server placeholders, then, only
 * when forfile is set, one file's metadata and custom fields. Later steps search text that earlier
 * ones inserted, so a parameter value may itself hold placeholders. GenerateForOneFile does not
 * read the item arrays, so a new placeholder needs both a menu entry and its own Replace call.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Telvovio.WsDms.PubTool
{
    /// <summary>
    /// Expands one template part: the user parameters first, then the placeholders of the begin
    /// and end parts, and for the loop part the placeholders of one file.
    /// </summary>
    public static class GGenerator
    {
        // Menu entries: the placeholder, then after a dash its description. ParamItem_Click
        // inserts the text before the first dash, so no placeholder holds a dash.
        public static readonly string[] BeginEndItems = new string[] {
            "@CURRENTDATE@ - aktuální datum",
            "@CURRENTTIME@ - aktuální čas",
            "@USER@ - přihlášený uživatel",
            "@FILESCOUNT@ - počet vybraných souborů",
            "@SERVERURL@ - adresa serveru WSDMS"
        };

        /// <summary>
        /// These are replaced only when forfile is set, so in the begin and end parts they stay as
        /// literal text.
        /// </summary>
        public static readonly string[] LoopItems = new string[] {
            "@FOLDER@ - složka",
            "@FILENAME@ - jméno souboru",
            "@NAME@ - název",
            "@CATEGORY@ - kategorie",
            "@TITLE@ - titulek",
            "@DMSTITLE@ - titulek v DMS",
            "@SHAREDFOR@ - sdíleno pro",
            "@CREATED@ - vytvořeno",
            "@MODIFIED@ - změněno",
            "@CRIPTED@ - šifrováno",
            "@TICKET@ - publikační tiket",
            "@PUBLISHINGTO@ - platnost do",
            "@DOWNFILEURL@ - adresa pro stažení souboru"
        };

        public static string GenerateForOneFile(string pubaddress, string eol, string template, bool forfile, DateTime currentdt,
            string folder, string file, string name, string category,
            string title, string dmstitle, string sharedfor,
            DateTime created, DateTime modified, string cripted,
            string publishingticket, DateTime publishingto, Dictionary<string, string> custom,
            string user, int filescount, string serverurl, Dictionary<string, string> replaceparams)
        {
            if (template == null)
            {
                return "";
            }

            StringBuilder sbText = new StringBuilder(template);

            // A parameter mapped to text containing @DOWNFILEURL@ has that placeholder filled
            // later in the loop part. A key equal to a built-in placeholder takes its place, and
            // an empty key makes Replace throw.
            if (replaceparams != null)
            {
                foreach (KeyValuePair<string, string> oParam in replaceparams)
                {
                    sbText.Replace(oParam.Key, oParam.Value);
                }
            }

            sbText.Replace("@CURRENTDATE@", currentdt.ToShortDateString());
            sbText.Replace("@CURRENTTIME@", currentdt.ToLongTimeString());
            sbText.Replace("@USER@", user);
            sbText.Replace("@FILESCOUNT@", filescount.ToString());
            sbText.Replace("@SERVERURL@", serverurl);

            if (forfile)
            {
                sbText.Replace("@FOLDER@", folder);
                sbText.Replace("@FILENAME@", file);
                sbText.Replace("@NAME@", name);
                sbText.Replace("@CATEGORY@", category);
                // @TITLE@ cannot match inside @DMSTITLE@, nor @NAME@ inside @FILENAME@, as the
                // letter before them is not @, so these lines may run in any order.
                sbText.Replace("@TITLE@", title);
                sbText.Replace("@DMSTITLE@", dmstitle);
                sbText.Replace("@SHAREDFOR@", sharedfor);
                sbText.Replace("@CREATED@", DateText(created));
                sbText.Replace("@MODIFIED@", DateText(modified));
                sbText.Replace("@CRIPTED@", cripted);
                sbText.Replace("@TICKET@", publishingticket);
                sbText.Replace("@PUBLISHINGTO@", DateText(publishingto));
                // Address "A/" and ticket "TA" give "A/TA"; without a ticket the bare address
                // remains.
                sbText.Replace("@DOWNFILEURL@", pubaddress + publishingticket);

                if (custom != null)
                {
                    foreach (KeyValuePair<string, string> oItem in custom)
                    {
                        // Key "color" fills @COLOR@. This runs last, so a custom key named like a
                        // built-in field, such as "title", finds nothing left to replace.
                        sbText.Replace("@" + oItem.Key.ToUpper() + "@", oItem.Value);
                    }
                }
            }

            return sbText.ToString();
        }

        // An unset date gives an empty text, as in the files grid.
        private static string DateText(DateTime date)
        {
            return date == DateTime.MinValue ? "" : date.ToString();
        }
    }
}
