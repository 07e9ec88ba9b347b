// Stand-in for the maker's hashing library: it hashes for real with System.Security.Cryptography.
using System.Security.Cryptography;
using System.Text;
using Telvovio.General.ApplicationInterface;

namespace Telvovio.General.ApplicationInterface
{
    public enum GHashAlgEnum
    {
        ALG_SHA_256
    }
}

namespace Telvovio.Security.Service
{
    public class GHash
    {
        // The library's owner argument; the stand-in needs nothing from it.
        public GHash(object owner)
        {
        }

        public string ComputeToHexa(byte[] data, GHashAlgEnum alg)
        {
            StringBuilder sbHex = new StringBuilder();
            using (SHA256 oSha = SHA256.Create())
            {
                foreach (byte bItem in oSha.ComputeHash(data))
                {
                    sbHex.Append(bItem.ToString("x2"));
                }
            }
            return sbHex.ToString();
        }
    }
}
