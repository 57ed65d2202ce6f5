/*
 * Copies a SecureString into a plain string through unmanaged memory, which is zeroed and freed in
 * finally even if the copy throws.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace RemoteSignature.Extensions
{
    internal static class SecureStringExtensions
    {
        public static string ToPlainString(this SecureString value)
        {
            IntPtr pointer = Marshal.SecureStringToGlobalAllocUnicode(value);
            try
            {
                return Marshal.PtrToStringUni(pointer);
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(pointer);
            }
        }
    }
}
