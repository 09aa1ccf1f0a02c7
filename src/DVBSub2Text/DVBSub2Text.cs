/*
 * Defines two value holders for stream sources, one for UDP multicast and one for HTTP, and a
 * class that checks a stored registration. The check reads a username and a base64 signature from
 * application settings, decodes the signature, loads a fixed RSA public key and verifies the
 * signature over the ASCII bytes of the username with SHA-1. A bad signature format or an
 * exception during verification gives false rather than an error.
 */
using System;

namespace DVBSub2Text
{
    struct UdpSource
    {
        public uint lMip;  // multicast ip
        public uint lNip; // network interface ip
        public uint nic_index; // network interface index
        public ushort sPort;   //port

        /// <summary>
        /// Values are stored exactly as given, with no byte-order conversion or validation.
        /// </summary>
        public UdpSource(uint mip, uint nip, uint nic_ind, ushort port)
        {
            lMip = mip;
            lNip = nip;
            nic_index = nic_ind;
            sPort = port;
        }
    }

    /// <summary>
    /// Every part is kept as a string, the port included, so parsing and checking are left to
    /// whoever uses it.
    /// </summary>
    struct HttpSource
    {
        public string m_host;
        public string m_port;
        public string m_auth;
        public string m_path;
        public string m_query;

        public HttpSource(string host, string port, string auth, string path, string query)
        {
            m_host = host;
            m_port = port;
            m_auth = auth;
            m_path = path;
            m_query = query;
        }
    }

    class Register
    {
        public Register() { }

        /// <summary>
        /// Reads the saved username and signature from settings and passes them to the two-argument
        /// overload.
        /// </summary>
        public bool isRegistered()
        {
            string username = Properties.Settings.Default.RegUsername;
            string signature = Properties.Settings.Default.RegKey;
            return isRegistered(username, signature);
        }
        public bool isRegistered(string username,string signature)
        {
            bool registered = false;


            using (System.Security.Cryptography.RSACryptoServiceProvider rsa = new System.Security.Cryptography.RSACryptoServiceProvider())
            {
                // Convert the username to a byte array.
                byte[] dataBytes = new System.Text.ASCIIEncoding().GetBytes(username);

                // Convert the signature from base 64.
                byte[] signBytes;
                // A signature that is not valid base64 ends the check with false before any key is
                // loaded.
                try { signBytes = Convert.FromBase64String(signature); }
                catch { return registered; }

                // Exceptions from key import or verification are only written to the console, so
                // the method returns false instead of throwing.
                try
                {
                    // Import key parameters into RSA.
                    rsa.FromXmlString("<RSAKeyValue><Modulus>0gTeQonXU7UX2nJ/vCH4S6If9/N5dtXiOL4CHVpUQnKysB6O2YmvQh+jwHZl3Is7l/yCW8XSE7Lf2Vp9/yPz6Q==</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>");
                    // Verify the data using the signature.
                    registered = rsa.VerifyData(dataBytes, System.Security.Cryptography.CryptoConfig.MapNameToOID("SHA1"), signBytes);
                }
                catch (Exception ce)
                {
                    Console.WriteLine(ce.Message);
                }
                finally
                {
                    // Set the keycontainer to be cleared when rsa is garbage collected.
                    rsa.PersistKeyInCsp = false;
                }
            }
            // True only when VerifyData accepted the signature against the built-in key.
            return registered;
        }
    }
}
