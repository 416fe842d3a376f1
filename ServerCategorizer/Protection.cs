/*
 * Answers licensing questions by calling exports of a native library. GetFunction loads the
 * library once, caches its handle and resolves an export by name. Each wrapper turns the pointer
 * into a matching delegate, calls it, and usually maps exceptions to a fixed fallback. Protection
 * also keeps one client-slot counter per client type, which AddRef takes and Release returns,
 * capped by the limits in gl. WinApi wraps the kernel32 calls for loading and formats system error
 * text.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using ServerInterface;

namespace ServerCategorizer
{
    #region StructInfo
    /// <summary>
    /// The sequential layout must match the native structure field for field: six one-byte flags,
    /// then three ints. Reordering the fields would misread the data.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct ProtectionInfo2
    {
        public byte isAddinAllowed; // = информация о возможности запуска Аддина
        public byte isAnotherCopy; // = информация о общем колве копий Программы можно ли еще запустить
        public byte isExpired;  // = информация о истечении времени триала
        public byte isProtected; // = информация о правильно установленном коде защиты
        public byte isReminderDaysLeft;  // = информация о приближении конца триала (закончится через некоторое время)
        public byte isRegistered;
        public int copiesAllowed;
        public int copiesRunning;
        public int daysLeft;
    }
    #endregion

    #region Delegate
    /// <summary>
    /// The native export receives a managed callback as a function pointer. The callback's string
    /// argument arrives as UTF-16 because of LPWStr.
    /// </summary>
    internal delegate void FunctionDll(FunctionDotNet val);

    internal delegate void FunctionDotNet([MarshalAs(UnmanagedType.LPWStr)]string val);

    internal delegate string delegateGetBuyNowUrl();

    /// <summary>
    /// Returns a raw pointer, which GetBuyNowUrl reads as a Unicode string.
    /// </summary>
    internal delegate IntPtr delegateGetBuyNowUrl2();


    internal delegate void delegateGetProtectionInfo(ref ProtectionInfo2 info);

    /// <summary>
    /// I1 makes the marshaller read a one-byte return value instead of the default four-byte BOOL.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    internal delegate bool delegateInstallKey([MarshalAs(UnmanagedType.LPWStr)]string name, [MarshalAs(UnmanagedType.LPWStr)]string key);

    [return: MarshalAs(UnmanagedType.I1)]
    internal delegate bool delegateIsAddinAllowed();

    [return: MarshalAs(UnmanagedType.I1)]
    internal delegate bool delegateIsAnotherAppCopy(out int countAllowed, out int countRunning);

    [return: MarshalAs(UnmanagedType.I1)]
    internal delegate bool delegateIsKeyExpired();

    [return: MarshalAs(UnmanagedType.I1)]
    internal delegate bool delegateIsProtected([MarshalAs(UnmanagedType.LPTStr)]out System.Text.StringBuilder nameUser);
    #endregion

    #region WinApi
    internal static class WinApi
    {
        /// <summary>
        /// SetLastError lets the error code be read after a failed call.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "FreeLibrary", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern bool FreeLibrary(IntPtr hModule);

        [DllImport("kernel32.dll", EntryPoint = "GetLastError", CharSet = CharSet.Auto)]
        internal static extern int GetLastError();

        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", CharSet = CharSet.Ansi)]
        internal static extern IntPtr GetProcAddress(IntPtr InModule, string nameFunction);

        [DllImport("kernel32.dll", EntryPoint = "LoadLibrary", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern IntPtr LoadLibrary(string FileName);

        [DllImport("kernel32.dll", EntryPoint = "FormatMessage")]
        private static extern int FormatMessage(int dwFlags, int lpSource, int dwMessageId, int dwLanguageId, ref string lpBuffer, int nSize, int Arguments);

        /// <summary>
        /// Текст системного сообщения по коду ошибки
        /// </summary>
        public static string GetErrorMessage(int errorCode)
        {
            int FORMAT_MESSAGE_ALLOCATE_BUFFER = 0x00000100;
            int FORMAT_MESSAGE_IGNORE_INSERTS = 0x00000200;
            int FORMAT_MESSAGE_FROM_SYSTEM = 0x00001000;
            int messageSize = 255;
            string msgBuffer = "";
            // ALLOCATE_BUFFER makes the system allocate the text, FROM_SYSTEM takes system message
            // tables, and IGNORE_INSERTS leaves placeholders unexpanded.
            int flags = FORMAT_MESSAGE_ALLOCATE_BUFFER | FORMAT_MESSAGE_FROM_SYSTEM | FORMAT_MESSAGE_IGNORE_INSERTS;

            int retVal = FormatMessage(flags, 0, errorCode, 0, ref msgBuffer, messageSize, 0);
            // FormatMessage returns 0 when it fails, and that is reported as null.
            if (retVal == 0)
                return null;

            return msgBuffer;
        }
    }
    #endregion

    #region Protection
    /// <summary>
    /// Защита 
    /// </summary>
    internal static class Protection
    {
        #region сервисные
        /// <summary>
        /// Returns true only while a slot for that client type is free. Unknown types get false.
        /// </summary>
        internal static bool IsNextClientAllowed(TYPE_CLIENT typeClient)
        {
            if (typeClient == TYPE_CLIENT.ADDIN) return (countAddin > 0);
            if (typeClient == TYPE_CLIENT.STAND_ALONE) return (countStandalone > 0);

            return false;
        }

        /// <summary>
        /// Returns false once AddRef has driven the counter below zero, which means more clients
        /// were taken than allowed.
        /// </summary>
        internal static bool IsClientCountValid(TYPE_CLIENT typeClient)
        {
            if (typeClient == TYPE_CLIENT.ADDIN) return (countAddin >= 0);
            if (typeClient == TYPE_CLIENT.STAND_ALONE) return (countStandalone >= 0);
            return false;
        }

        /// <summary>
        /// Post-decrement tests the old value and always decrements. With countAddin at 1, the
        /// first call returns true and leaves 0. The next call returns false and leaves -1.
        /// </summary>
        internal static bool AddRef(TYPE_CLIENT typeClient)
        {
            if (typeClient == TYPE_CLIENT.ADDIN)
                return countAddin-- > 0;
            else if (typeClient == TYPE_CLIENT.STAND_ALONE)
                return countStandalone-- > 0;

            return false;
        }

        /// <summary>
        /// Gives a slot back without going past the gl limit. For example, -1 goes to 0, 0 goes to
        /// 1, and 1 stays 1. The new count is returned, or -1 for an unknown type.
        /// </summary>
        internal static sbyte Release(TYPE_CLIENT typeClient)
        {
            if (typeClient == TYPE_CLIENT.ADDIN)
            {
                if (countAddin < gl.MAX_ADDIN)
                    countAddin++;
                return countAddin;
            }
            else if (typeClient == TYPE_CLIENT.STAND_ALONE)
            {
                if (countStandalone < gl.MAX_STANDALONE)
                    countStandalone++;
                return countStandalone;
            }

            return -1;
        }
        #endregion

        #region интерфейсные функции
        /// <summary>
        /// просто строчка в dll, нет ничего общего с ProtectionInfo
        /// </summary>
        internal static string GetBuyNowUrl()
        {
            // When the library or the export is missing, GetFunction throws ExceptionServer, and
            // that exception reaches the caller because it is thrown outside the try.
            IntPtr pFun = GetFunction("GetBuyNowUrl");

            delegateGetBuyNowUrl2 d = (delegateGetBuyNowUrl2)Marshal.GetDelegateForFunctionPointer(pFun, typeof(delegateGetBuyNowUrl2));
            IntPtr ptr = IntPtr.Zero;
            try
            {
                ptr = d();
            }
            catch (Exception)
            {
            }
            // If the native call threw, ptr is still IntPtr.Zero, and PtrToStringUni returns null.
            String result = Marshal.PtrToStringUni(ptr);

            return result;
        }

        internal static ProtectionInfo GetProtectionInfo()
        {
            // Starts zeroed, so if the native call throws, every flag reads false and every count
            // reads 0.
            ProtectionInfo2 info = new ProtectionInfo2();
            IntPtr pFun = GetFunction("GetProtectionInfo");

            delegateGetProtectionInfo d = null;
            d = (delegateGetProtectionInfo)Marshal.GetDelegateForFunctionPointer(pFun, typeof(delegateGetProtectionInfo));
            try
            {
                d(ref info);
            }
            catch (ExecutionEngineException)
            {
            }
            catch (Exception)
            {
            }
            
            ProtectionInfo ret = new ProtectionInfo();
            // Any nonzero byte counts as true.
            ret.isAddinAllowed = info.isAddinAllowed > 0 ? true : false;
            ret.isAnotherCopy = info.isAnotherCopy > 0 ? true : false;
            ret.isRegistered = info.isRegistered > 0 ? true : false;
            ret.isProtected = info.isProtected > 0 ? true : false;
            ret.isExpired = info.isExpired > 0 ? true : false;
            ret.copiesAllowed = info.copiesAllowed;
            ret.copiesRunning = info.copiesRunning;
            ret.isReminderDaysLeft = info.isReminderDaysLeft > 0 ? true : false;
            ret.daysLeft = info.daysLeft;
            return ret;
        }

        internal static bool InstallKey(string name, string key)
        {
            IntPtr pFun = GetFunction("InstallKey");
            delegateInstallKey d = (delegateInstallKey)Marshal.GetDelegateForFunctionPointer(pFun, typeof(delegateInstallKey));

            bool ret = false;
            try
            {
                ret = d(name, key);
            }
            catch (Exception)
            {
            }
            return ret;
        }

        internal static bool IsAddinAllowed()
        {
            IntPtr pFun = GetFunction("IsAddinAllowed");
            delegateIsAddinAllowed d = (delegateIsAddinAllowed)Marshal.GetDelegateForFunctionPointer(pFun, typeof(delegateIsAddinAllowed));

            bool ret = false;
            try
            {
                ret = d();
            }
            catch (Exception)
            {
                return false;
            }
            return ret;
        }

        internal static bool IsAnotherAppCopy(out int countAllowed, out int countRunning)
        {
            IntPtr pFun = GetFunction("IsAnotherAppCopy");
            delegateIsAnotherAppCopy d = (delegateIsAnotherAppCopy)Marshal.GetDelegateForFunctionPointer(pFun, typeof(delegateIsAnotherAppCopy));
            // No try block here, so exceptions from the native call reach the caller.
            return d(out countAllowed, out countRunning);
        }

        internal static bool IsKeyExpired()
        {
            IntPtr pFun = GetFunction("IsKeyExpired");
            delegateIsKeyExpired d = (delegateIsKeyExpired)Marshal.GetDelegateForFunctionPointer(pFun, typeof(delegateIsKeyExpired));

            // Defaults to true, so a failing call is read as an expired key.
            bool ret = true;
            try
            {
                ret = d();
            }
            catch (Exception)
            {
                return true;
            }
            return ret;
        }

        internal static bool IsProtected(out string nameUser)
        {
            nameUser = null;
            IntPtr pFun = GetFunction("IsProtected");
            delegateIsProtected d = (delegateIsProtected)Marshal.GetDelegateForFunctionPointer(pFun, typeof(delegateIsProtected));

            bool ret = false;
            // The out parameter replaces this builder with what the native side returns, so
            // nameUser is set only when that result is not null.
            System.Text.StringBuilder name = new System.Text.StringBuilder(256);
            try
            {
                ret = d(out name);
            }
            catch (Exception)
            {
                return false;
            }

            if (name != null)
                nameUser = name.ToString();

            return ret;
        }
        #endregion

        /// <summary>
        /// Loads its own copy of the library apart from the cached handle, passes a managed
        /// callback to the "UseObject" export, then frees the library. Returns false when loading
        /// or the export lookup fails.
        /// </summary>
        internal static bool IsSDKMayLoad()
        {
            IntPtr pLibrary = WinApi.LoadLibrary("Converter.dll");
            if (pLibrary == IntPtr.Zero)
            {
                int ec = WinApi.GetLastError();
                string err = WinApi.GetErrorMessage(ec);
                return false;
            }

            IntPtr pFun = WinApi.GetProcAddress(pLibrary, "UseObject");
            if (pFun == IntPtr.Zero)
            {
                int ec = WinApi.GetLastError();
                string err = WinApi.GetErrorMessage(ec);
                return false;
            }
            
            FunctionDll dll = (FunctionDll) Marshal.GetDelegateForFunctionPointer(pFun, typeof(FunctionDll));
            dll(new FunctionDotNet(GalroTia.Renlatec.License.SetBuffer));

            WinApi.FreeLibrary(pLibrary);
            return true;
        }

        /// <summary>
        /// Caches the handle after the first load that succeeds. A failed load leaves zero, so the
        /// next call tries again.
        /// </summary>
        private static IntPtr GetLibrary()
        {
            if (hModuleGlobal == IntPtr.Zero)
            {
                hModuleGlobal = WinApi.LoadLibrary("Converter.dll");
            }
            return hModuleGlobal;
        }

        /// <summary>
        /// A load exception, a zero handle and a missing export all raise the same ExceptionServer
        /// with code Protection, which is 2 because GENERAL starts at 1.
        /// </summary>
        private static IntPtr GetFunction(string nameFunction)
        {
            IntPtr pLibrary;
            try
            {
                pLibrary = GetLibrary();
            }
            catch (Exception)
            {
                throw new ExceptionServer(Properties.Resources.errProtection, (int)CODE_ERROR.Protection);
            }

            if (pLibrary == IntPtr.Zero)
            {
                throw new ExceptionServer(Properties.Resources.errProtection, (int)CODE_ERROR.Protection);
            }

            IntPtr pFun = WinApi.GetProcAddress(pLibrary, nameFunction);
            if (pFun == IntPtr.Zero)
            {
                throw new ExceptionServer(Properties.Resources.errProtection, (int)CODE_ERROR.Protection);
            }

            return pFun;
        }

        #region private static fields
        /// <summary>
        /// дескриптор библиотеки защиты
        /// </summary>
        private static IntPtr hModuleGlobal = IntPtr.Zero;

        /// <summary>
        /// Число доступных пользователей для Addin-а - 1!
        /// </summary>
        private static sbyte countAddin = (sbyte)gl.MAX_ADDIN;
        /// <summary>
        /// Число доступных пользователей для Standalone - 1!
        /// </summary>
        private static sbyte countStandalone = (sbyte)gl.MAX_STANDALONE;
        #endregion
    }




    #endregion
}
