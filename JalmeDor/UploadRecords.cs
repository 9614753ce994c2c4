/*
 * Field-only records for the import code. Ticrecord marks which stock columns a file holds,
 * Ttemprecord and Tcustomerrecord each hold one checked row as text, and TcustomerTransevent
 * chooses between customers and suppliers.
 */
namespace JalmeDor
{
    /// <summary>
    /// 库存导入时选择的列：为true表示文件中包含该列
    /// </summary>
    public class Ticrecord
    {
        /// <summary>
        /// frmMain.UploadStock sets each flag only when the column list holds its exact title, such
        /// as "型号*" for ICPModel or "Marking" for ICMarking.
        /// </summary>
        public bool ICPModel;
        public bool ICPProductor;
        public bool ICPPackage;
        public bool ICPProductDate;
        public bool ICPQuantity;
        public bool ICPCostPrice;
        public bool ICPPrice;
        public bool ICDescription;
        public bool ICPackaging;
        public bool ICStoreLocation;
        public bool ICMarking;
        public bool ICPmemo;
    }

    /// <summary>
    /// 检测通过的一行库存
    /// </summary>
    public class Ttemprecord
    {
        /// <summary>
        /// Every value stays a string, quantities and prices included; nothing here parses them.
        /// </summary>
        public string module;
        public string productor;
        public string year;
        public string package;
        public string count;
        public string inprice;
        public string outprice;
        public string Case;
        public string descript;
        public string Memo;
        public string Location;
        public string Mark;
    }

    /// <summary>
    /// 检测通过的一行客户、供应商档案
    /// </summary>
    public class Tcustomerrecord
    {
        public string Pcode;
        public string CompanyName;
        public string Person;
        public string Postion;
        public string Tel;
        public string Mobile;
        public string Fax;
        public string QQ;
        public string Email;
        public string Address;
        public string Memo;
        public string Postal;
        public string Weburl;
        public bool IsCustomer;
    }

    /// <summary>
    /// 客户档案导入的参数：true为客户，false为供应商
    /// </summary>
    public class TcustomerTransevent
    {
        /// <summary>
        /// Set from the isCustomer argument of frmMain.UploadCustomer.
        /// </summary>
        public bool Iscustomer;
    }
}
