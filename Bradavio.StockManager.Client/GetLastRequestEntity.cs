/*
 * Plain data holder for a user ID and two free-form strings, ProductNameStr and Time. Nothing is
 * parsed or validated.
 */
namespace Bradavio.StockManager.Client
{
    public class GetLastRequestEntity
    {
        private int _UserID;
        private string _productNameStr;
        private string _Time;

        public int UserID
        {
            get { return _UserID; }
            set { _UserID = value; }
        }

        public string ProductNameStr
        {
            get { return _productNameStr; }
            set { _productNameStr = value; }
        }

        public string Time
        {
            get { return _Time; }
            set { _Time = value; }
        }
    }
}
