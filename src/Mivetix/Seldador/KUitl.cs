using System.Security.Cryptography;
using System.Text;

namespace Mivetix.Seldador
{
    /// <summary>
    /// 签名工具: MD5 of the UTF-8 text as hex. Md5 gives lower-case hex (the signs the account and
    /// media services take); Md5_mq, for the crowdfunding message service, gives upper-case hex.
    /// </summary>
    public class KUitl
    {
        static KUitl _instance;

        public KUitl()
        {
        }

        public static KUitl Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new KUitl();
                return _instance;
            }
        }

        public string Md5(string data)
        {
            return Hex(data, "x2");
        }

        public string Md5_mq(string data)
        {
            return Hex(data, "X2");
        }

        string Hex(string data, string format)
        {
            MD5 md5 = MD5.Create();
            byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(data));
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < hash.Length; i++)
                sb.Append(hash[i].ToString(format));
            return sb.ToString();
        }
    }
}
