using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace ClientCategorizer
{
	/// <summary>
	/// The icon the Windows shell shows for a file extension (SHGetFileInfo). Where there is no
	/// Windows shell (mono on Linux) every extension gets the system's generic application icon.
	/// </summary>
	static class CShellIcon
	{
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		private struct SHFILEINFO
		{
			public IntPtr hIcon;
			public int iIcon;
			public uint dwAttributes;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)] public string szDisplayName;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)] public string szTypeName;
		}

		private const uint SHGFI_ICON = 0x100, SHGFI_SMALLICON = 0x1, SHGFI_USEFILEATTRIBUTES = 0x10;
		private const uint FILE_ATTRIBUTE_NORMAL = 0x80;

		[DllImport("shell32.dll", CharSet = CharSet.Auto)]
		private static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags);

		[DllImport("user32.dll")]
		private static extern bool DestroyIcon(IntPtr hIcon);

		/// <summary>
		/// extension: ".txt" or "txt". Returns null when the shell gives no icon.
		/// </summary>
		internal static Icon GetIcon(string extension, bool isSmall)
		{
			if (Environment.OSVersion.Platform != PlatformID.Win32NT)
				return SystemIcons.Application;

			SHFILEINFO info = new SHFILEINFO();
			uint flags = SHGFI_ICON | SHGFI_USEFILEATTRIBUTES | (isSmall ? SHGFI_SMALLICON : 0);
			SHGetFileInfo("file" + (extension.StartsWith(".") ? "" : ".") + extension, FILE_ATTRIBUTE_NORMAL, ref info, (uint)Marshal.SizeOf(info), flags);
			if (info.hIcon == IntPtr.Zero)
				return null;
			Icon icon = (Icon)Icon.FromHandle(info.hIcon).Clone();
			DestroyIcon(info.hIcon);
			return icon;
		}
	}
}
