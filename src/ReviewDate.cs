/*
 * One review entry with an id, a name, a month and a day. ReviewDateString puts the day first, so
 * Date 5, Month 3, Name "Audit" becomes "5/3 - Audit".
 */
namespace O365ApiTest
{
    public class ReviewDate
    {
        #region Properties
        public int Id { get; set; }

        public string Name { get; set; }

        public int Month { get; set; }

        public int Date { get; set; }
        #endregion

        public string ReviewDateString
        {
            get
            {
                return Date + "/" + Month + " - " + Name;
            }
        }

        public ReviewDate(int id, string name, int month, int date)
        {
            Id = id;
            Name = name;
            Month = month;
            Date = date;
        }
    }
}
