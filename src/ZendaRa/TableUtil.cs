namespace ZendaRa
{
    public class TableUtil
    {
        /// <summary>
        /// Splits one table cell on '|', e.g. "100000|100001" gives two ids.
        /// </summary>
        public static string[] LoadStringArray(string cell)
        {
            return cell.Split('|');
        }
    }
}
