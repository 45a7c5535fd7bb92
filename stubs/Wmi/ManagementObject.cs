/*
 * Stand-in for the one WMI query the tool makes (System.Management is not implemented by Mono):
 * new ManagementObject("win32_logicaldisk.deviceid=\"X:\"").Get(), ["FreeSpace"], Dispose(). It answers
 * from the real free space of the file system that holds the tool's log folder: the device id holds
 * only the first character of that folder's full path ("C:" on Windows, always "/:" here), so the
 * folder is read where the tool reads it, the registry value AvLogMgr "Output Path" (default: the
 * current directory).
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace System.Management
{
	public class ManagementObject : IDisposable
	{
		private ulong freeSpace;

		public ManagementObject(string path)
		{
		}

		// statvfs(3) of Linux x86_64: eight-byte fields, f_frsize second and f_bavail fifth.
		[DllImport("libc", SetLastError = true)]
		private static extern int statvfs(string path, ulong[] buffer);

		public void Get()
		{
			ulong[] buffer = new ulong[16];
			string folder = ".";
			using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Calranex Systems\Calranex Unity\AvLogMgr"))
				if (key != null)
					folder = (string)key.GetValue("Output Path", ".");
			if (statvfs(Path.GetFullPath(folder), buffer) != 0)
				throw new IOException("statvfs failed: " + Marshal.GetLastWin32Error());
			freeSpace = buffer[4] * buffer[1];
		}

		// The query holds nothing open here.
		public void Dispose()
		{
		}

		public object this[string propertyName]
		{
			get
			{
				if (propertyName.ToLower() != "freespace")
					throw new ArgumentException("Not found: " + propertyName);
				return freeSpace;
			}
		}
	}
}
