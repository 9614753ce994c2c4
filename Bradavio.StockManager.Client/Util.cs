/*
 * Static helpers for the Windows client: a wininet cookie import, a disk identifier read through
 * WMI, an MD5 hex digest, and string reads and writes under a registry key that defaults to
 * HKEY_CURRENT_USER. The read helpers fall back to fixed values on any error, while the registry
 * write rethrows.
 */
using System;
using System.Management;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;

namespace Bradavio.StockManager.Client
{
    public sealed class Util
    {
        [DllImport("wininet.dll", EntryPoint = "InternetSetCookie", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool InternetSetCookie(string lpszUrlName, string lbszCookieName, string lpszCookieData);

        /// <summary>
        /// 取第一个硬盘的型号，取不到时返回默认值
        /// </summary>
        public static string GetLogicalDiskSN()
        {
            try
            {
                // Returns the Model of the first drive that reports one, not a serial number. With
                // no drive, no model or any WMI error, the same fixed default is returned.
                ManagementClass diskClass = new ManagementClass("Win32_DiskDrive");
                ManagementObjectCollection disks = diskClass.GetInstances();
                foreach (ManagementObject disk in disks)
                {
                    string model = (string)disk.Properties["Model"].Value;
                    if (!string.IsNullOrEmpty(model))
                    {
                        return model;
                    }
                }
                return "HQ-20-10-06";
            }
            catch
            {
                return "HQ-20-10-06";
            }
        }

        /// <summary>
        /// 计算字符串的MD5值（小写十六进制）
        /// </summary>
        public static string MD5(string s)
        {
            // Encoding.Default is the system code page on .NET Framework, so for non-ASCII input
            // the hash depends on the machine's settings.
            byte[] bytes = Encoding.Default.GetBytes(s);
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            byte[] hash = md5.ComputeHash(bytes);
            string result = "";
            foreach (byte b in hash)
            {
                // Pads each byte to two hex digits, so 0x0A gives "0A" and 0xAB gives "AB", and
                // the result is always 32 characters before lowercasing.
                if (b < 16)
                    result = result + "0" + b.ToString("X");
                else
                    result += b.ToString("X");
            }
            return result.ToLower();
        }

        /// <summary>
        /// 读取注册表字符串值
        /// </summary>
        public static string GetRegistryStr(RegistryKey pKey, string subKey, string name)
        {
            try
            {
                if (pKey == null)
                    pKey = Registry.CurrentUser;
                // A missing subkey makes OpenSubKey return null, and the NullReferenceException
                // that follows is caught, so the caller gets an empty string just as for a missing
                // value. From here pKey is the opened subkey, so the caller's own key is not
                // closed.
                pKey = pKey.OpenSubKey(subKey);
                object value = pKey.GetValue(name);
                pKey.Close();
                if (value != null)
                {
                    return value.ToString();
                }
                return "";
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 写入注册表字符串值
        /// </summary>
        public static void SetRegistryStr(RegistryKey pKey, string subKey, string name, string s)
        {
            try
            {
                if (pKey == null)
                    pKey = Registry.CurrentUser;
                // CreateSubKey opens the key for writing and creates it if missing; the string is
                // stored as a REG_SZ value.
                RegistryKey key = pKey.CreateSubKey(subKey);
                if (key != null)
                {
                    key.SetValue(name, s);
                    key.Close();
                }
            }
            catch (Exception e)
            {
                throw new Exception("注册表操作错误" + e.Message);
            }
        }
    }
}
